/*
 * Base type the play scene holds its cheat as; PlayGameScene.Start passes it the ads and emulator
 * managers through Initialise.
 */
using Phoenix;
using PhoenixSDK;
using UnityEngine;

public abstract class Cheat : MonoBehaviour
{
    protected string _KEY_CHEAT_INFO;

    public abstract void Initialise(AdsManager ads, PhoenixManager phoenixmanager);

    public abstract void ApplyFirstCheat();

    public abstract void ApplySecondCheat();

    public abstract bool IsAlreadyShowInterstitialAdsOnEndLevel();
}
