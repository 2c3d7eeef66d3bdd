// Stand-in for the ad network: an ad ends on a later frame, never inside the call.
using System;
using System.Collections;
using UnityEngine;

namespace PhoenixSDK
{
    public class AdsManager : MonoBehaviour
    {
        public Action onActionInterstitialDismissedEvent;
        public Action<string> onActionRewardedVideoReceivedRewardEvent;
        public bool skipShowingAdOnResume;
        public bool IsInterstitialLoaded;

        public void ShowInterstitial()
        {
            IsInterstitialLoaded = false;
            StartCoroutine(Play("Interstitial", () => onActionInterstitialDismissedEvent?.Invoke()));
        }

        public void LoadInterstitial(bool flag, bool forceLoadingToBeInForeground)
        {
            IsInterstitialLoaded = true;
            if (forceLoadingToBeInForeground)
                ShowInterstitial();
        }

        public void ShowRewardedVideoButtonClicked()
        {
            StartCoroutine(Play("Rewarded video", () => onActionRewardedVideoReceivedRewardEvent?.Invoke(string.Empty)));
        }

        IEnumerator Play(string ad, Action onEnd)
        {
            Debug.Log(ad + " plays");
            yield return null;
            onEnd();
        }
    }
}
