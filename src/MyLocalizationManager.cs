/*
 * Maps text keys to English strings for dialogs. There is one table and no fallback, so LoadKey
 * throws KeyNotFoundException for a key it lacks. Entries with {0} are filled by the caller with
 * string.Format: the key _DIALOG_REWARDS_MC_DONE with 3 gives "You now have 3 continues.", the
 * text CheatTests expects after a reward.
 */
using System.Collections.Generic;

namespace MyClasses
{
    public static class MyLocalizationManager
    {
        static readonly Dictionary<string, string> english = new Dictionary<string, string>
        {
            { "_DIALOG_BUTTON_YES", "Yes" },
            { "_DIALOG_BUTTON_NO", "No" },
            { "_DIALOG_BUTTON_OK", "OK" },
            { "_DIALOG_BUTTON_RETRY", "Retry" },
            { "_DIALOG_BUTTON_CANCEL", "Cancel" },
            { "_DIALOG_NO_INTERNET_TITLE", "No connection" },
            { "_DIALOG_NO_INTERNET_CONTENT", "Connect to watch the video." },
            { "_DIALOG_IN_GAME_ADS_TITLE", "Free reward" },
            { "_DIALOG_IN_GAME_ADS_CONTENT", "Watch a video for one more life?" },
            { "_DIALOG_REWARDS_MC_CONTENT", "Watch a video for one more continue?" },
            { "_DIALOG_REWARDS_MSA_CONTENT", "Watch a video for one more special attack?" },
            { "_DIALOG_REWARDS_SUCCESS", "Reward received" },
            { "_DIALOG_IN_GAME_ADS_REWARDED", "You now have {0} lives." },
            { "_DIALOG_REWARDS_MC_DONE", "You now have {0} continues." },
            { "_DIALOG_REWARDS_MSA_DONE", "You now have {0} special attacks." },
            { "_DIALOG_REWARDS_ERROR", "Not now" },
            { "_DIALOG_REWARDS_REACHEDLIMIT", "You have reached the limit." },
            { "_MORE_LIVES_ACTION_PHASE_REQUIRED", "Only in the action phase." },
            { "_DIALOG_REWARDS_DISABLE_SA", "Not in this round." }
        };

        /// <summary>
        /// Looks the key up with the indexer, so a missing key throws rather than returning null or
        /// the key.
        /// </summary>
        public static string LoadKey(string key)
        {
            return english[key];
        }
    }
}
