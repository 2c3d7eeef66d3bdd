/*
 * Checks the cheat component through the play scene as a scene load would build it, driving it
 * only by writing emulator RAM, stepping time and clicking dialogs. Each test gets a fresh play
 * object, and Dispose resets all shared static state. The constructor leaves the state byte at 22,
 * where every cheat is offered. The rules covered are: which dialogs the cheats open, what each
 * button does, the order of their refusals, the round-end interstitial, and the one-time launch
 * difficulty.
 */
using System;
using Phoenix;
using PhoenixSDK;
using UnityEngine;
using Xunit;
using static MyClasses.MyLocalizationManager;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CheatTests : IDisposable
{
    readonly GameObject play = new GameObject("Play scene");
    readonly PlayGameScene scene;
    readonly PhoenixManager emulator;
    readonly AdsManager ads;
    readonly StreetsOfRageCheat cheat;
    readonly Action[] cheats;

    /// <summary>
    /// References are set while the object is inactive. Activation then runs Awake and OnEnable in
    /// add order, and the step runs Start, which hands the managers to the registered cheat.
    /// </summary>
    public CheatTests()
    {
        play.SetActive(false);
        scene = play.AddComponent<GameManager>().PlayGameScene = play.AddComponent<PlayGameScene>();
        scene.phoenixManager = emulator = play.AddComponent<PhoenixManager>();
        scene.adsManager = ads = play.AddComponent<AdsManager>();
        cheat = play.AddComponent<StreetsOfRageCheat>();
        play.SetActive(true);
        Time.Step(1f);
        emulator.SetByteAtAddress(0xFFFF00, 22);
        cheats = new Action[] { scene.cheat.ApplyFirstCheat, scene.cheat.ApplySecondCheat, cheat.ApplyThirdCheat };
    }

    public void Dispose()
    {
        Object.Destroy(play);
        // Loops because several dialogs may be left; each Destroy removes one from the world, so
        // the search moves on to the next.
        while (Object.FindObjectOfType<BaseGameDialog>() is BaseGameDialog dialog)
            Object.Destroy(dialog.gameObject);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // The account flags have private setters, so reflection resets them.
        SetAccount(nameof(AccountManager.IsNoAdsVersion), false);
        SetAccount(nameof(AccountManager.IsUnderAge), false);
        GameSave.Instance.CheatEnabled = false;
    }

    static void SetAccount(string property, bool value)
    {
        typeof(AccountManager).GetProperty(property).SetValue(AccountManager.Instance, value);
    }

    /// <summary>
    /// Returns the content of the dialog clicked, not of any dialog the click opens.
    /// </summary>
    static string Click(int button)
    {
        var dialog = Object.FindObjectOfType<BaseGameDialog>();
        dialog.OnButtonClicked(button);
        return dialog.content;
    }

    [Fact]
    public void EnabledCheatRegistersAndTheSceneInitialisesIt()
    {
        Assert.Same(cheat, scene.cheat);
        cheat.ApplyFirstCheat();
        // Button 1 of the offer is No, whose callback is null, so the click only closes it.
        Assert.Equal(LoadKey("_DIALOG_REWARDS_MC_CONTENT"), Click(1));
    }

    [Theory]
    [InlineData(0, 0xFFFF1Au, "_DIALOG_REWARDS_MC_DONE")]
    [InlineData(1, 0xFFFF21u, "_DIALOG_REWARDS_MSA_DONE")]
    [InlineData(2, 0xFFFF20u, "_DIALOG_IN_GAME_ADS_REWARDED")]
    public void RewardedVideoAddsOneAfterYesAndNothingAfterNo(int index, uint address, string doneKey)
    {
        // For the first row, No leaves no dialog. Yes starts the rewarded video, which pays out on
        // the next step: the counter goes from 2 to 3, and the result reads "You now have 3
        // continues."
        emulator.SetByteAtAddress(address, 2);
        cheats[index]();
        Click(1);
        Time.Step(1f);
        Assert.Null(Object.FindObjectOfType<BaseGameDialog>());
        cheats[index]();
        Click(0);
        Time.Step(1f);
        Assert.Equal(3, emulator.GetByteAtAddress(address));
        Assert.True(GameSave.Instance.CheatEnabled);
        Assert.Equal(string.Format(LoadKey(doneKey), 3), Click(0));
    }

    [Fact]
    public void CheatsRefuseAtTheLimitOutOfPlayAndSpecialAttackInRound7()
    {
        foreach (var address in new[] { 0xFFFF1Au, 0xFFFF21u, 0xFFFF20u })
            emulator.SetByteAtAddress(address, 5);
        foreach (var apply in cheats)
        {
            apply();
            Assert.Equal(LoadKey("_DIALOG_REWARDS_REACHEDLIMIT"), Click(0));
        }
        // The special-attack counter is still 5, so getting the round-7 text shows the round is
        // checked before the limit.
        emulator.SetByteAtAddress(0xFFFF02, 7);
        cheat.ApplySecondCheat();
        Assert.Equal(LoadKey("_DIALOG_REWARDS_DISABLE_SA"), Click(0));
        // Round 7 and the counters at 5 are still set, so state 18 is refused before either is
        // checked.
        emulator.SetByteAtAddress(0xFFFF00, 18);
        foreach (var apply in cheats)
        {
            apply();
            Assert.Equal(LoadKey("_MORE_LIVES_ACTION_PHASE_REQUIRED"), Click(0));
        }
    }

    [Fact]
    public void OfflineYesAsksForInternetAndRetryGoesOnOnceOnline()
    {
        emulator.SetByteAtAddress(0xFFFF20, 1);
        Application.internetReachability = NetworkReachability.NotReachable;
        cheat.ApplyThirdCheat();
        // Yes while offline opens the no-internet dialog; Retry while still offline opens it
        // again, and the next Click finds that one.
        Click(0);
        Assert.Equal(LoadKey("_DIALOG_NO_INTERNET_CONTENT"), Click(0));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Retry once online starts the video; the step pays out, raising the lives from 1 to 2.
        Assert.Equal(LoadKey("_DIALOG_NO_INTERNET_CONTENT"), Click(0));
        Time.Step(1f);
        Assert.Equal(2, emulator.GetByteAtAddress(0xFFFF20));
    }

    [Fact]
    public void EachRoundEndShowsOneInterstitialWhileTheGameWaits()
    {
        ads.IsInterstitialLoaded = true;
        emulator.SetByteAtAddress(0xFFFF00, 26);
        cheat.StartEventShowInterstitialAdsOnEndLevel();
        Time.Step(3f);
        // Showing clears IsInterstitialLoaded, and the game stays paused until the ad ends on the
        // next frame.
        Assert.True(emulator.isPaused && scene.isInterruptedByRewardVideo && !ads.IsInterstitialLoaded);
        Time.Step(1f);
        Assert.False(emulator.isPaused || scene.isInterruptedByRewardVideo);
        Assert.True(cheat.IsAlreadyShowInterstitialAdsOnEndLevel());
        // Another step while still at the round end shows no second ad.
        Time.Step(1f);
        Assert.False(emulator.isPaused);
        // Leaving state 26 clears the shown flag. Returning pauses again, even though the first
        // showing cleared IsInterstitialLoaded.
        emulator.SetByteAtAddress(0xFFFF00, 22);
        Time.Step(1f);
        Assert.False(cheat.IsAlreadyShowInterstitialAdsOnEndLevel());
        emulator.SetByteAtAddress(0xFFFF00, 26);
        Time.Step(1f);
        Assert.True(emulator.isPaused);
        Time.Step(1f);
        Assert.False(emulator.isPaused);
        cheat.StopEventShowInterstitialAdsOnEndLevel();
    }

    [Theory]
    [InlineData(null)]
    [InlineData(nameof(AccountManager.IsNoAdsVersion))]
    [InlineData(nameof(AccountManager.IsUnderAge))]
    public void NoInterstitialOfflineForNoAdsOrUnderAgeButTheRoundEndIsMarked(string accountProperty)
    {
        // Null stands for going offline; the other rows set one account flag instead.
        if (accountProperty == null)
            Application.internetReachability = NetworkReachability.NotReachable;
        else
            SetAccount(accountProperty, true);
        emulator.SetByteAtAddress(0xFFFF00, 26);
        cheat.StartEventShowInterstitialAdsOnEndLevel();
        Time.Step(3f);
        Assert.False(emulator.isPaused);
        // No ad and no pause, yet the round end still counts as handled.
        Assert.True(cheat.IsAlreadyShowInterstitialAdsOnEndLevel());
        cheat.StopEventShowInterstitialAdsOnEndLevel();
    }

    [Fact]
    public void LaunchWaitsForState18SetsEasyOnceAndEnds()
    {
        emulator.SetByteAtAddress(0xFFFFC6, 2);
        cheat.StartEventSetEasyLevelOnLaunchGame();
        // At state 22, three seconds change nothing. State 18 then sets difficulty 0, and a 2
        // written afterwards survives, so the change happens once.
        Time.Step(3f);
        Assert.Equal(2, emulator.GetByteAtAddress(0xFFFFC6));
        emulator.SetByteAtAddress(0xFFFF00, 18);
        Time.Step(1f);
        Assert.Equal(0, emulator.GetByteAtAddress(0xFFFFC6));
        emulator.SetByteAtAddress(0xFFFFC6, 2);
        Time.Step(2f);
        Assert.Equal(2, emulator.GetByteAtAddress(0xFFFFC6));
    }
}
