// Stand-in for the ironSource ads SDK: the events component whose static events the agent raises.
using System;
using UnityEngine;

public class IronSourceEvents : MonoBehaviour
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
    public static event Action onInterstitialAdReadyEvent;
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
    public static event Action onInterstitialAdShowSucceededEvent;
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
    public static event Action onInterstitialAdClickedEvent;
    public static event Action onInterstitialAdOpenedEvent;
    public static event Action onInterstitialAdClosedEvent;

    private static void Log(string name) => Debug.Log("IronSourceEvents: " + name);

    /// <summary>
    /// In this stub each event fires only when one of these internal methods is called, after a log
    /// line, whereas the real ironSource SDK raises them from its native ad callbacks.
    /// </summary>
    internal static void RewardedVideoOpened() { Log("onRewardedVideoAdOpenedEvent"); onRewardedVideoAdOpenedEvent?.Invoke(); }
    internal static void RewardedVideoClosed() { Log("onRewardedVideoAdClosedEvent"); onRewardedVideoAdClosedEvent?.Invoke(); }
    internal static void RewardedVideoStarted() { Log("onRewardedVideoAdStartedEvent"); onRewardedVideoAdStartedEvent?.Invoke(); }
    internal static void RewardedVideoEnded() { Log("onRewardedVideoAdEndedEvent"); onRewardedVideoAdEndedEvent?.Invoke(); }
    internal static void RewardedVideoRewarded(IronSourcePlacement p) { Log("onRewardedVideoAdRewardedEvent " + p); onRewardedVideoAdRewardedEvent?.Invoke(p); }
    internal static void RewardedVideoAvailabilityChanged(bool available) { Log("onRewardedVideoAvailabilityChangedEvent " + available); onRewardedVideoAvailabilityChangedEvent?.Invoke(available); }
    internal static void RewardedVideoShowFailed(IronSourceError e) { Log("onRewardedVideoAdShowFailedEvent " + e); onRewardedVideoAdShowFailedEvent?.Invoke(e); }
    internal static void InterstitialReady() { Log("onInterstitialAdReadyEvent"); onInterstitialAdReadyEvent?.Invoke(); }
    internal static void InterstitialLoadFailed(IronSourceError e) { Log("onInterstitialAdLoadFailedEvent " + e); onInterstitialAdLoadFailedEvent?.Invoke(e); }
    internal static void InterstitialShowSucceeded() { Log("onInterstitialAdShowSucceededEvent"); onInterstitialAdShowSucceededEvent?.Invoke(); }
    internal static void InterstitialShowFailed(IronSourceError e) { Log("onInterstitialAdShowFailedEvent " + e); onInterstitialAdShowFailedEvent?.Invoke(e); }
    internal static void InterstitialOpened() { Log("onInterstitialAdOpenedEvent"); onInterstitialAdOpenedEvent?.Invoke(); }
    internal static void InterstitialClosed() { Log("onInterstitialAdClosedEvent"); onInterstitialAdClosedEvent?.Invoke(); }

    /// <summary>Drops every handler (between tests, when the engine resets).</summary>
    internal static void Clear()
    {
        onRewardedVideoAdOpenedEvent = onRewardedVideoAdClosedEvent = onRewardedVideoAdStartedEvent = onRewardedVideoAdEndedEvent = null;
        onRewardedVideoAdRewardedEvent = null;
        onRewardedVideoAvailabilityChangedEvent = null;
        onRewardedVideoAdShowFailedEvent = onInterstitialAdLoadFailedEvent = onInterstitialAdShowFailedEvent = null;
        onInterstitialAdReadyEvent = onInterstitialAdShowSucceededEvent = onInterstitialAdClickedEvent = null;
        onInterstitialAdOpenedEvent = onInterstitialAdClosedEvent = null;
    }
}
