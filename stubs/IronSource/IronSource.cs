// Stand-in for the ironSource ads SDK: logs what it is asked; rewarded videos and interstitials "play" by raising their events one per frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
    public const string INTERSTITIAL = "interstitial";
    public const string BANNER = "banner";
}

public enum IronSourceBannerPosition { TOP = 1, BOTTOM = 2 }

public class IronSourceBannerSize
{
    private readonly string description;
    public IronSourceBannerSize(string description) { this.description = description; }
    public override string ToString() => description;
}

public class IronSourceError
{
    private readonly int code;
    private readonly string description;
    public IronSourceError(int code, string description) { this.code = code; this.description = description; }
    public override string ToString() => code + " : " + description;
}

public class IronSourcePlacement
{
    private readonly string placementName;
    public IronSourcePlacement(string placementName) { this.placementName = placementName; }
    public override string ToString() => placementName;
}

public class IronSource
{
    private static IronSource agent;
    public static IronSource Agent => agent ??= new IronSource();

    // Queued SDK callbacks, run one per frame.
    private static readonly Queue<Action> pending = new Queue<Action>();

    static IronSource()
    {
        Engine.FrameTick += () => { if (pending.Count > 0) pending.Dequeue()(); };
        Engine.OnReset += () => { pending.Clear(); agent = null; IronSourceEvents.Clear(); };
    }

    private readonly HashSet<string> adUnits = new HashSet<string>();
    private bool interstitialLoaded;

    private static void Log(string message) => Debug.Log("IronSource: " + message);

    /// <summary>Ads are available unless the setting BOD_ADS (environment variable, else PlayerPrefs key) says "unavailable".</summary>
    private static bool AdsAvailable
    {
        get
        {
            string setting = Environment.GetEnvironmentVariable("BOD_ADS");
            if (string.IsNullOrEmpty(setting)) setting = PlayerPrefs.GetString("BOD_ADS", "");
            return !string.Equals(setting, "unavailable", StringComparison.OrdinalIgnoreCase);
        }
    }

    public void init(string appKey, string[] units)
    {
        Log("init " + appKey + " [" + string.Join(", ", units) + "]");
        adUnits.UnionWith(units);
        if (adUnits.Contains(IronSourceAdUnits.REWARDED_VIDEO))
        {
            bool available = isRewardedVideoAvailable();
            pending.Enqueue(() => IronSourceEvents.RewardedVideoAvailabilityChanged(available));
        }
    }

    public void setAdaptersDebug(bool enabled) => Log("setAdaptersDebug " + enabled);
    public void validateIntegration() => Log("validateIntegration: units [" + string.Join(", ", adUnits) + "]");
    public void setConsent(bool consent) => Log("setConsent " + consent);
    public void onApplicationPause(bool paused) => Log("onApplicationPause " + paused);

    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position) => loadBanner(size, position, null);
    /// <summary>
    /// Only logs: no banner is loaded or shown and no banner events are raised, unlike the
    /// ironSource SDK.
    /// </summary>
    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position, string placement)
        => Log("loadBanner " + size + " " + position + (placement == null ? "" : " " + placement));
    /// <summary>
    /// Always answers false, whereas the ironSource SDK answers from the capping set for the
    /// placement; isRewardedVideoPlacementCapped below does the same.
    /// </summary>
    public bool isBannerPlacementCapped(string placement) { Log("isBannerPlacementCapped " + placement + ": False"); return false; }
    public void destroyBanner() => Log("destroyBanner");

    /// <summary>
    /// Availability here depends only on the units given to init and the BOD_ADS setting, whereas
    /// in the ironSource SDK it depends on whether an ad network has a video loaded.
    /// </summary>
    public bool isRewardedVideoAvailable() => adUnits.Contains(IronSourceAdUnits.REWARDED_VIDEO) && AdsAvailable;
    public bool isRewardedVideoPlacementCapped(string placement) { Log("isRewardedVideoPlacementCapped " + placement + ": False"); return false; }

    public void showRewardedVideo() => showRewardedVideo("DefaultRewardedVideo");
    public void showRewardedVideo(string placement)
    {
        Log("showRewardedVideo " + placement);
        if (!isRewardedVideoAvailable())
        {
            pending.Enqueue(() => IronSourceEvents.RewardedVideoShowFailed(new IronSourceError(509, "Show Fail - No ads to show")));
            return;
        }
        pending.Enqueue(IronSourceEvents.RewardedVideoOpened);
        pending.Enqueue(IronSourceEvents.RewardedVideoStarted);
        pending.Enqueue(IronSourceEvents.RewardedVideoEnded);
        pending.Enqueue(() => IronSourceEvents.RewardedVideoRewarded(new IronSourcePlacement(placement)));
        pending.Enqueue(IronSourceEvents.RewardedVideoClosed);
    }

    public bool isInterstitialReady() => interstitialLoaded;

    public void loadInterstitial()
    {
        Log("loadInterstitial");
        if (adUnits.Contains(IronSourceAdUnits.INTERSTITIAL) && AdsAvailable)
        {
            interstitialLoaded = true;
            pending.Enqueue(IronSourceEvents.InterstitialReady);
        }
        else
            pending.Enqueue(() => IronSourceEvents.InterstitialLoadFailed(new IronSourceError(509, "Load Fail - No ads to show")));
    }

    public void showInterstitial() => showInterstitial("DefaultInterstitial");
    public void showInterstitial(string placement)
    {
        Log("showInterstitial " + placement);
        if (!interstitialLoaded)
        {
            pending.Enqueue(() => IronSourceEvents.InterstitialShowFailed(new IronSourceError(509, "Show Fail - No ads to show")));
            return;
        }
        interstitialLoaded = false;
        pending.Enqueue(IronSourceEvents.InterstitialOpened);
        pending.Enqueue(IronSourceEvents.InterstitialShowSucceeded);
        pending.Enqueue(IronSourceEvents.InterstitialClosed);
    }
}
