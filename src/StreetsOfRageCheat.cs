/*
 * Reads and writes emulator memory through a PhoenixManager to grant in-game boosts in exchange
 * for rewarded ads, and shows an interstitial ad at round ends. Initialise must supply the
 * PhoenixManager and AdsManager first; until then the cheats return silently and the coroutines
 * idle. Two polling coroutines read GAME_STATE_ADDRESS once a second: one shows at most one
 * interstitial per round end, the other forces easy difficulty at launch and then stops. Each
 * Apply method checks the play state and a cap, asks for confirmation, then ShowRewardVideo binds
 * an Add callback that writes the stored count plus one.
 */
using System.Collections;
using Phoenix;
using PhoenixSDK;
using UnityEngine;

public class StreetsOfRageCheat : Cheat
{
	private const uint GAME_STATE_ADDRESS = 16776960u;

	private const int STATE_GAME_LAUNCH = 18;

	private const int STATE_GAME_PLAY = 22;

	private const int STATE_ROUND_END = 26;

	private const uint GAME_ROUND_ADDRESS = 16776962u;

	private const int LAST_ROUND_VALUE = 7;

	private const uint GAME_DIFFICULTY_ADDRESS = 16777158u;

	private const int DIFFICULTY_EASY = 0;

	private const uint MORE_SPECIAL_ATTACK_ADDRESS = 16776993u;

	private const int MORE_SPECIAL_ATTACK_CAP = 5;

	private const int MORE_SPECIAL_ATTACK_INCREMENT = 1;

	private const uint MORE_CONTINUE_ADDRESS = 16776986u;

	private const int MORE_CONTINUE_CAP = 5;

	private const int MORE_CONTINUE_INCREMENT = 1;

	private const uint MORE_LIFE_ADDRESS = 16776992u;

	private const int MORE_LIFE_CAP = 5;

	private const int MORE_LIFE_INCREMENT = 1;

	/// <summary>
	/// Raised for a single poll tick when a round end is first seen, and consumed in the same tick.
	/// </summary>
	private bool _shouldShowAds;

	/// <summary>
	/// Latch that allows only one interstitial per stay in the round-end state; it is cleared as
	/// soon as the state reads anything else.
	/// </summary>
	private bool _IsAlreadyShowAdsForThisLevel;

	private PhoenixManager _PhoenixManager;

	private AdsManager _AdsManager;

	private Coroutine CoroutineShowInterstitialAdsOnEndLevel;

	private Coroutine CoroutineEasyLevelOnLaunchGame;

	private GameManager gameManager;

	/// <summary>
	/// The three counts are read in the Apply methods and reused by the Add callbacks, so the value
	/// written is the one read before the ad plus one, even if memory changed while the ad played.
	/// </summary>
	private int currentNumberOfLives;

	private int currentNumberOfSpecialAttacks;

	private int currentNumberOfContinues;

	private void OnEnable()
	{
		// Requires a GameManager in the scene, and registers this cheat with its PlayGameScene.
		gameManager = Object.FindObjectOfType<GameManager>();
		gameManager.PlayGameScene.cheat = this;
	}

	public override void Initialise(AdsManager ads, PhoenixManager phoenixmanager)
	{
		_PhoenixManager = phoenixmanager;
		_AdsManager = ads;
		_KEY_CHEAT_INFO = "_DIALOG_REWARDS_NOTES_CONTENT";
	}

	public void StartEventShowInterstitialAdsOnEndLevel()
	{
		// Only the latest handle is kept, and the Stop method halts the coroutine stored here.
		CoroutineShowInterstitialAdsOnEndLevel = StartCoroutine(ShowInterstitialAdsOnEndLevel());
	}

	public void StopEventShowInterstitialAdsOnEndLevel()
	{
		StopCoroutine(CoroutineShowInterstitialAdsOnEndLevel);
	}

	private IEnumerator ShowInterstitialAdsOnEndLevel()
	{
		// Waits 3 seconds once, then polls every second for as long as the coroutine runs.
		yield return new WaitForSeconds(3f);
		while (true)
		{
			if (_PhoenixManager != null)
			{
				// Trace: the state goes from STATE_GAME_PLAY to STATE_ROUND_END, so an ad is
				// raised and the latch set; while it stays at STATE_ROUND_END nothing more
				// happens; once it leaves, the latch clears and the next round end triggers again.
				if (_PhoenixManager.GetValueAtAddress(GAME_STATE_ADDRESS, true) == STATE_ROUND_END)
				{
					if (!_IsAlreadyShowAdsForThisLevel)
					{
						_shouldShowAds = true;
					}
				}
				else
				{
					_IsAlreadyShowAdsForThisLevel = false;
				}
				if (_shouldShowAds)
				{
					// When offline, on the no-ads version, or for an under-age account, the flags
					// below are still reset, so this round's ad is skipped rather than retried.
					if (NetworkManager.Instance.IsConnect && !AccountManager.Instance.IsNoAdsVersion && !AccountManager.Instance.IsUnderAge)
					{
						gameManager.PlayGameScene.InterruptGame();
						// The handler removes itself so it runs only once, then resumes the
						// interrupted game.
						_AdsManager.onActionInterstitialDismissedEvent = delegate
						{
							_AdsManager.onActionInterstitialDismissedEvent = null;
							gameManager.PlayGameScene.isInterruptedByRewardVideo = false;
							gameManager.PlayGameScene.ReturnToGame(string.Empty);
						};
						if (_AdsManager.IsInterstitialLoaded)
						{
							PhoenixDebug.Log("ADS", "InGameAdsFeature INTERSTITIAL LOADED, START CALLING SHOW");
							_AdsManager.ShowInterstitial();
						}
						else
						{
							PhoenixDebug.Log("ADS", "InGameAdsFeature INTERSTITIAL NOT LOADED, START CALLING IN FOREGROUND");
							// Without a loaded ad, a load is requested instead; the dismissal
							// handler above is already installed either way.
							_AdsManager.LoadInterstitial(flag: true, forceLoadingToBeInForeground: true);
						}
						gameManager.PlayGameScene.isInterruptedByRewardVideo = true;
					}
					_shouldShowAds = false;
					_IsAlreadyShowAdsForThisLevel = true;
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public override bool IsAlreadyShowInterstitialAdsOnEndLevel()
	{
		return _IsAlreadyShowAdsForThisLevel;
	}

	public void ApplyThirdCheat()
	{
		// No PhoenixManager yet means no memory access, so the request is silently ignored.
		if (_PhoenixManager == null)
		{
			return;
		}
		if (IsInGamePlayState())
		{
			// Lives are offered only below MORE_LIFE_CAP: 4 leads to the ad prompt, while 5 or
			// more shows the limit dialog.
			currentNumberOfLives = _PhoenixManager.GetValueAtAddress(MORE_LIFE_ADDRESS, true);
			if (currentNumberOfLives < MORE_LIFE_CAP)
			{
				AskForAdWatchConfirmation("Life");
			}
			else
			{
				gameManager.CreateConfirmationDialog(string.Empty, MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_ERROR"),
					MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_REACHEDLIMIT"));
			}
		}
		else
		{
			gameManager.CreateConfirmationDialog(string.Empty, MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_ERROR"),
				MyClasses.MyLocalizationManager.LoadKey("_MORE_LIVES_ACTION_PHASE_REQUIRED"));
		}
	}

	public override void ApplyFirstCheat()
	{
		if (_PhoenixManager == null)
		{
			return;
		}
		if (IsInGamePlayState())
		{
			// Continues follow the same pattern as lives, with MORE_CONTINUE_CAP as the limit.
			currentNumberOfContinues = _PhoenixManager.GetValueAtAddress(MORE_CONTINUE_ADDRESS, true);
			if (currentNumberOfContinues < MORE_CONTINUE_CAP)
			{
				AskForAdWatchConfirmation("Continues");
				return;
			}

			gameManager.CreateConfirmationDialog(string.Empty, MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_ERROR"),
				MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_REACHEDLIMIT"));
		}
		else
		{
			gameManager.CreateConfirmationDialog(string.Empty, MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_ERROR"),
				MyClasses.MyLocalizationManager.LoadKey("_MORE_LIVES_ACTION_PHASE_REQUIRED"));
		}
	}

	public override void ApplySecondCheat()
	{
		if (_PhoenixManager == null)
		{
			return;
		}
		if (IsInGamePlayState())
		{
			// Special attacks are refused outright on round LAST_ROUND_VALUE, before the count is
			// checked.
			if (_PhoenixManager.GetValueAtAddress(GAME_ROUND_ADDRESS, true) == LAST_ROUND_VALUE)
			{
				gameManager.CreateConfirmationDialog(string.Empty, MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_ERROR"),
					MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_DISABLE_SA"));
				return;
			}
			// Special attacks are read and later written as a single byte, unlike lives and
			// continues, which use the value accessors.
			currentNumberOfSpecialAttacks = _PhoenixManager.GetByteAtAddress(MORE_SPECIAL_ATTACK_ADDRESS);
			if (currentNumberOfSpecialAttacks < MORE_SPECIAL_ATTACK_CAP)
			{
				AskForAdWatchConfirmation("Special Attack");
				return;
			}

			gameManager.CreateConfirmationDialog(string.Empty, MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_ERROR"),
				MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_REACHEDLIMIT"));
		}
		else
		{
			gameManager.CreateConfirmationDialog(string.Empty, MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_ERROR"),
				MyClasses.MyLocalizationManager.LoadKey("_MORE_LIVES_ACTION_PHASE_REQUIRED"));
		}
	}

	/// <summary>
	/// The tag selects the dialog text and is passed through the yes/no dialog to ShowRewardVideo,
	/// which uses it to pick the reward; an unrecognised tag keeps the default content.
	/// </summary>
	private void AskForAdWatchConfirmation(string data = null)
	{
		string title = MyClasses.MyLocalizationManager.LoadKey("_DIALOG_IN_GAME_ADS_TITLE");
		string content = MyClasses.MyLocalizationManager.LoadKey("_DIALOG_IN_GAME_ADS_CONTENT");
		string buttonYes = MyClasses.MyLocalizationManager.LoadKey("_DIALOG_BUTTON_YES");
		string buttonNo = MyClasses.MyLocalizationManager.LoadKey("_DIALOG_BUTTON_NO");
		if (data.Equals("Life"))
		{
			content = MyClasses.MyLocalizationManager.LoadKey("_DIALOG_IN_GAME_ADS_CONTENT");
		}
		else if (data.Equals("Continues"))
		{
			content = MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_MC_CONTENT");
		}
		else if (data.Equals("Special Attack"))
		{
			content = MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_MSA_CONTENT");
		}
		gameManager.CreateYesNoDialog(data, title, content, buttonYes, buttonNo, ShowRewardVideo);
	}

	private void ShowRewardVideo(string data = null)
	{
		// When offline, the no-internet dialog is given this method and the same tag, so a retry
		// restarts from here.
		if (!NetworkManager.Instance.IsConnect)
		{
			gameManager.CreateNoInternetDialog(data, ShowRewardVideo, null, this);
			return;
		}
		if (data.Equals("Life"))
		{
			// Only one reward handler is held at a time, and each Add method clears it when it
			// runs.
			_AdsManager.onActionRewardedVideoReceivedRewardEvent = AddLife;
		}
		else if (data.Equals("Continues"))
		{
			_AdsManager.onActionRewardedVideoReceivedRewardEvent = AddContinue;
		}
		else if (data.Equals("Special Attack"))
		{
			_AdsManager.onActionRewardedVideoReceivedRewardEvent = AddSpecialAttack;
		}
		// Set before the video starts, so the ads manager skips its own ad when the app resumes
		// after the video.
		_AdsManager.skipShowingAdOnResume = true;
		_AdsManager.ShowRewardedVideoButtonClicked();
	}

	private void AddSpecialAttack(string data = null)
	{
		_AdsManager.onActionRewardedVideoReceivedRewardEvent = null;
		// For example, a stored count of 2 writes 3; the dialog then shows the value read back
		// from memory, and CheatEnabled is set in the save.
		_PhoenixManager.SetByteAtAddress(MORE_SPECIAL_ATTACK_ADDRESS, (uint)(currentNumberOfSpecialAttacks + MORE_SPECIAL_ATTACK_INCREMENT));
		GameSave.Instance.CheatEnabled = true;
		string title = MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_SUCCESS");
		string content = string.Format(MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_MSA_DONE"), _PhoenixManager.GetByteAtAddress(MORE_SPECIAL_ATTACK_ADDRESS));
		gameManager.CreateConfirmationDialog(data, title, content);
	}

	private void AddContinue(string data = null)
	{
		_AdsManager.onActionRewardedVideoReceivedRewardEvent = null;
		// Same steps as AddSpecialAttack, using the continue address and the value accessors.
		_PhoenixManager.SetValueAtAddress(MORE_CONTINUE_ADDRESS, (uint)(currentNumberOfContinues + MORE_CONTINUE_INCREMENT));
		GameSave.Instance.CheatEnabled = true;
		string title = MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_SUCCESS");
		string content = string.Format(MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_MC_DONE"), _PhoenixManager.GetValueAtAddress(MORE_CONTINUE_ADDRESS, true));
		gameManager.CreateConfirmationDialog(data, title, content);
	}

	private void AddLife(string data = null)
	{
		_AdsManager.onActionRewardedVideoReceivedRewardEvent = null;
		// Writes the stored life count plus MORE_LIFE_INCREMENT, then reports the value read back.
		_PhoenixManager.SetValueAtAddress(MORE_LIFE_ADDRESS, (uint)(currentNumberOfLives + MORE_LIFE_INCREMENT));
		GameSave.Instance.CheatEnabled = true;
		string title = MyClasses.MyLocalizationManager.LoadKey("_DIALOG_REWARDS_SUCCESS");
		string content = string.Format(MyClasses.MyLocalizationManager.LoadKey("_DIALOG_IN_GAME_ADS_REWARDED"), _PhoenixManager.GetValueAtAddress(MORE_LIFE_ADDRESS, true));
		gameManager.CreateConfirmationDialog(data, title, content);
	}

	public void StartEventSetEasyLevelOnLaunchGame()
	{
		CoroutineEasyLevelOnLaunchGame = StartCoroutine(SetEasyLevelOnLaunchGame());
	}

	public void StopEventSetEasyLevelOnLaunchGame()
	{
		StopCoroutine(CoroutineEasyLevelOnLaunchGame);
	}

	/// <summary>
	/// Polls every second until the state reads STATE_GAME_LAUNCH, writes DIFFICULTY_EASY once,
	/// then ends; while the PhoenixManager is missing it keeps waiting.
	/// </summary>
	private IEnumerator SetEasyLevelOnLaunchGame()
	{
		yield return new WaitForSeconds(3f);
		bool shouldStop = false;
		while (!shouldStop)
		{
			if (_PhoenixManager == null)
			{
				yield return new WaitForSeconds(1f);
				continue;
			}
			if (_PhoenixManager.GetValueAtAddress(GAME_STATE_ADDRESS, true) == STATE_GAME_LAUNCH)
			{
				_PhoenixManager.SetValueAtAddress(GAME_DIFFICULTY_ADDRESS, DIFFICULTY_EASY);
				shouldStop = true;
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public bool IsInGamePlayState()
	{
		// Dereferences _PhoenixManager, so the Apply methods check it for null before calling
		// this.
		return _PhoenixManager.GetValueAtAddress(GAME_STATE_ADDRESS, true) == STATE_GAME_PLAY;
	}
}
