/*
 * Shows a rewarded video ad for the "Lootbox" placement through the SSAgent singleton and reports
 * the result to one caller. ShowVideoAds stores the caller's callback, covers the screen with a
 * BlockerMenu, then either starts the ad or takes the failure path at once. Either way,
 * OnVideoAdsComplete closes the blocker, opens a NotificationMenu on failure and passes the result
 * on.
 */
using System;
using Ixreria.BOD.UI;
using Ixreria.MenuSystem;
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class AdsManager : MonoBehaviourSingleton<AdsManager>
    {
        public bool videoAdsReady = true;

        public AdsCompletedState mockAdsCompletedState;

        private Action<AdsCompletedState> adsCallback;

        private Action<bool> adsCompletedCallback;

        public static bool IsVideoAdsAvailable
        {
            get { return SSAgent.Instance.isVideoAdsAvailable("Lootbox"); }
        }

        void Start()
        {
            SSAgent.createInstanceIfNeeded();
            SSAgent.Instance.setConsent(true);
        }

        public static void ShowVideoAds(Action<bool> callback)
        {
            MonoBehaviourSingleton<AdsManager>.Instance._ShowVideoAds(callback);
        }

        private void _ShowVideoAds(Action<bool> callback)
        {
            // Only one callback is held, so a second call before the first ad ends replaces it and
            // the first caller's callback is no longer reachable from here.
            adsCompletedCallback = callback;
            Menu<BlockerMenu>.Open();

            if (IsVideoAdsAvailable)
                SSAgent.Instance.showVideoAds("Lootbox", OnVideoAdsComplete);
            else
                OnVideoAdsComplete(false);
        }

        private void OnVideoAdsComplete(bool success)
        {
            Menu<BlockerMenu>.Close();

            if (!success)
            {
                Menu<NotificationMenu>.Open();
            }

            BroadcastCompletedCallback(success);
        }

        private void BroadcastCompletedCallback(bool isSuccess)
        {
            if (adsCompletedCallback != null)
            {
                adsCompletedCallback(isSuccess);
            }
        }
    }
}
