/*
 * Holds the scene's cheat and manager references; Start initialises the cheat only if one is
 * registered, and InterruptGame and ReturnToGame set the emulator's pause flag.
 */
using Phoenix;
using PhoenixSDK;
using UnityEngine;

public class PlayGameScene : MonoBehaviour
{
    public Cheat cheat;
    public bool isInterruptedByRewardVideo;
    public AdsManager adsManager;
    public PhoenixManager phoenixManager;

    void Start()
    {
        if (cheat != null)
        {
            cheat.Initialise(adsManager, phoenixManager);
        }
    }

    public void InterruptGame()
    {
        phoenixManager.isPaused = true;
    }

    /// <summary>
    /// The string parameter matches the Action&lt;string&gt; type of dialog callbacks.
    /// </summary>
    public void ReturnToGame(string data)
    {
        phoenixManager.isPaused = false;
    }
}
