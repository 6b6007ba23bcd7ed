/*
 * Singleton that wraps the IronSource agent for rewarded video, interstitial and banner ads, and
 * turns its events into per-call callbacks. Instance creates a persistent GameObject on first use,
 * and its Awake calls init, which picks ad units from SSSettings, initialises the SDK and
 * subscribes the event handlers. A rewarded show pauses audio and time; the SDK events then mark
 * the video done and record whether a reward came. Update fires the caller's callback after a
 * short real-time delay and restores the game, while interstitial callbacks run directly from the
 * close or show-failed events.
 */
using System;
using UnityEngine;

public class SSAgent : MonoBehaviour
{
	/// <summary>
	/// Set in Awake by the first SSAgent to wake; any later copy destroys its own GameObject.
	/// </summary>
	protected static SSAgent	m_instance;

	/// <summary>
	/// Seconds of real time that must pass after the last done-type video event before the video
	/// callback runs.
	/// </summary>
	private const float INTERVAL_TIME = 0.3f;

	/// <summary>
	/// Set by the ended, closed and show-failed events; cleared by showVideoAds and
	/// prepareReturnVideoCallback.
	/// </summary>
	protected bool			m_videoDone;
	protected bool			m_videoRewarding;
	private Action<bool>	m_videoAdsCallback;
    private Action			m_interstitialCallback;
	/// <summary>
	/// realtimeSinceStartup at the most recent done-type event; each such event restarts the wait.
	/// </summary>
	private float			m_startTime;
	/// <summary>
	/// Time scale saved before a rewarded show and put back when the show ends or fails to start.
	/// </summary>
	protected float			m_timeScaleNow;

	public static SSAgent Instance
	{
		get
		{
			createInstanceIfNeeded();
			return m_instance;
		}
	}
	public static void createInstanceIfNeeded()
	{
		// AddComponent runs Awake on the new component at once, so m_instance is already set when
		// Instance returns it.
		if (m_instance == null)
		{
			new GameObject("IronSourceEvents").AddComponent<SSAgent>();
		}
	}

	void Awake()
	{
		if (m_instance == null)
		{
			m_instance = this;
			m_instance.init();
		}
		else if (m_instance != this)
		{
			Destroy(gameObject);
		}
	}

    public void validateIntegration()
    {
        IronSource.Agent.validateIntegration();
    }

    public void setConsent(bool _allowConsent)
    {
        IronSource.Agent.setConsent(_allowConsent);
    }


    public void showBanner(IronSourceBannerSize _bannerSize, IronSourceBannerPosition _bannerPosition, string _placement = null)
	{
		if (SSSettings.isPremiumUser) {
			return;
		}
		// Premium users never get a banner. A named placement that is capped is skipped with no
		// load and no message.
		if (_placement == null) {
			IronSource.Agent.loadBanner(_bannerSize, _bannerPosition);
		} else if (!IronSource.Agent.isBannerPlacementCapped (_placement)) {
			IronSource.Agent.loadBanner (_bannerSize, _bannerPosition, _placement);
		}
	}

	public void deleteBanner() {
		IronSource.Agent.destroyBanner ();
    }

    public bool isVideoAdsAvailable(string _placement = null)
	{
		// Without a placement only overall availability counts; a capped placement is reported
		// unavailable even when a video is loaded.
		if (string.IsNullOrEmpty(_placement))
		{
			return IronSource.Agent.isRewardedVideoAvailable();
		}
		else if (IronSource.Agent.isRewardedVideoPlacementCapped(_placement))
		{
			return false;
		}
		
		return IronSource.Agent.isRewardedVideoAvailable();
	}
	
	/// <summary>
	/// Rewarded video is still shown for premium users. The game is paused and its time scale saved
	/// before showing; it is restored in prepareReturnVideoCallback, or at once if the show throws.
	/// </summary>
	public bool showVideoAds(string _placement = null, Action<bool> _callback = null)
	{
		if (IronSource.Agent.isRewardedVideoAvailable())
		{
			m_videoAdsCallback = _callback;
            // Clears the previous outcome so that a reward flag left from an earlier show is not
            // passed to this callback. A time scale of 0 stops time-scaled game logic while the ad
            // plays.
            m_videoDone = m_videoRewarding = false;
            AudioListener.pause = true;
            m_timeScaleNow = Time.timeScale;
            Time.timeScale = 0;

            try
			{
				if (!string.IsNullOrEmpty(_placement))
				{
					IronSource.Agent.showRewardedVideo(_placement);
				}
				else
				{
					IronSource.Agent.showRewardedVideo();
				}
			}
			catch (System.Exception e)
			{
				Debug.LogException(e);
				AudioListener.pause = false;
				Time.timeScale = m_timeScaleNow;
				return false;
			}
			
			return true;
		}

        if (SSSettings.isLogging)
        {
           	Debug.Log ("Video Ads Not Available");
        }

        return false;
	}

	public bool isInterstitialsAvailable(string _placement = null)
	{
		if (SSSettings.isPremiumUser) {
			return false;
		}
		// When no interstitial is ready it also starts a load, so a later call may return true.
		if (IronSource.Agent.isInterstitialReady ()) {
			return true;
		} else {
			IronSource.Agent.loadInterstitial ();
			return false;
		}
	}

	/// <summary>
	/// Returns true once the show is requested; the stored callback runs when the close or show
	/// failed event arrives.
	/// </summary>
	public bool showInterstitials(string _placement = null, Action _callback = null)
	{
		if (SSSettings.isPremiumUser) {
			return false;
		}
		// A call made while nothing is ready starts a load and returns false. The callback is
		// stored only when a show is requested, and it replaces any earlier one still pending.
		if (IronSource.Agent.isInterstitialReady())
		{
			m_interstitialCallback = _callback;
			
			if (string.IsNullOrEmpty(_placement))
			{
				IronSource.Agent.showInterstitial();
			}
			else
			{
				IronSource.Agent.showInterstitial(_placement);
			}

			return true;
		} else {
			IronSource.Agent.loadInterstitial ();
			return false;
		}
	}

	private void init()
	{
		// Keeps the agent and its event component across scene loads, so the subscriptions and
		// stored callbacks survive scene changes.
		DontDestroyOnLoad(gameObject);

		m_videoDone			= false;
		m_videoRewarding	= false;
		gameObject.AddComponent<IronSourceEvents> ();
		if (SSSettings.isLogging) {
			Debug.Log ("SSAgent::init");
			IronSource.Agent.setAdaptersDebug (true);//show log window
		}
		string[]	adsType;
		// Premium users get only rewarded video, and banners are added only when enabled. These
		// settings are read once here, so changing SSSettings later does not change the units
		// passed to init.
		if (SSSettings.isPremiumUser) {
			adsType = new string[] { IronSourceAdUnits.REWARDED_VIDEO };
		} else if (SSSettings.isBanner) {
			adsType = new string[] { IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.BANNER};
		} else {
			adsType = new string[] { IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL};
		}
		IronSource.Agent.init (SSSettings.SuperSonicKey, adsType);

		IronSourceEvents.onRewardedVideoAdOpenedEvent			+= SE_onRewardedVideoAdOpenedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent			+= SE_onRewardedVideoAdClosedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent			+= SE_onRewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent+= SE_onRewardedVideoAvailabilityChangedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent			+= SE_onRewardedVideoAdStartedEvent;
		IronSourceEvents.onRewardedVideoAdEndedEvent			+= SE_onRewardedVideoAdEndedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent		+= SE_onRewardedVideoShowFailEvent;

		// For non-premium users at init time, the interstitial handlers are subscribed and a first
		// interstitial is preloaded.
		if (!SSSettings.isPremiumUser) {
			IronSourceEvents.onInterstitialAdReadyEvent 			+= SE_onInterstitialReadyEvent;
			IronSourceEvents.onInterstitialAdLoadFailedEvent		+= SE_onInterstitialLoadFailedEvent;
			IronSourceEvents.onInterstitialAdShowSucceededEvent		+= SE_onInterstitialShowSucceededEvent;
			IronSourceEvents.onInterstitialAdShowFailedEvent		+= SE_onInterstitialShowFailedEvent;
			IronSourceEvents.onInterstitialAdClickedEvent			+= SE_onInterstitialAdClickedEvent;
			IronSourceEvents.onInterstitialAdOpenedEvent			+= SE_onInterstitialAdOpenedEvent;
			IronSourceEvents.onInterstitialAdClosedEvent			+= SE_onInterstitialCloseEvent;

			IronSource.Agent.loadInterstitial ();
		}
	}

	/// <summary>
	/// Runs the stored callback, if any, with the reward flag, then resets the state and unpauses
	/// audio and time scale.
	/// </summary>
	private void prepareReturnVideoCallback()
	{
		if (m_videoAdsCallback != null)
		{
			m_videoAdsCallback(m_videoRewarding);
			m_videoAdsCallback  = null;
		}
		m_videoRewarding	= false;
		m_videoDone			= false;

		AudioListener.pause = false;
		Time.timeScale = m_timeScaleNow;
    }

	void SE_onRewardedVideoAvailabilityChangedEvent(bool available)
	{
		if (SSSettings.isLogging) {
			Debug.Log ("SE_onRewardedVideoAvailabilityChangedEvent=>" + available);
		}
	}
	void SE_onRewardedVideoAdStartedEvent()
	{
		if (SSSettings.isLogging) {
			Debug.Log("SE_onRewardedVideoAdStartedEvent");
		}
	}
	void SE_onRewardedVideoAdEndedEvent()
	{
		if (SSSettings.isLogging) {
			Debug.Log ("SE_onRewardedVideoAdEndedEvent");
		}
		// The ended, closed and show-failed events all take this path. Whichever comes last
		// restarts the timer, so the callback runs once, 0.3 s after the final one.
		m_videoDone 	= true;
		m_startTime 	= Time.realtimeSinceStartup;
	}
	void SE_onRewardedVideoShowFailEvent(IronSourceError obj)
	{
		if (SSSettings.isLogging) {
			Debug.Log ("SE_onRewardedVideoShowFailEvent=>" + obj);
		}
		m_videoDone 	= true;
		m_startTime 	= Time.realtimeSinceStartup;
	}
	void SE_onRewardedVideoAdOpenedEvent()
	{
		if (SSSettings.isLogging) {
			Debug.Log ("SE_onRewardedVideoAdOpenedEvent");
		}
	}
	void SE_onRewardedVideoAdRewardedEvent(IronSourcePlacement obj)
	{
		if (SSSettings.isLogging) {
			Debug.Log ("SE_onRewardedVideoAdRewardedEvent=>" + obj);
		}
		// A reward only sets the flag, which is read when the callback fires, so a reward event
		// that arrives during the wait after a close still counts.
		m_videoRewarding	= true;
	}
	void SE_onRewardedVideoAdClosedEvent()
	{
		Debug.Log ("SE_onRewardedVideoAdClosedEvent");
		m_videoDone 	= true;
		m_startTime 	= Time.realtimeSinceStartup;
	}

	void SE_onInterstitialLoadFailedEvent(IronSourceError error)
	{
		if (SSSettings.isLogging) {
			Debug.Log ("SE_onInterstitialLoadFailedEvent=> " + error);
		}
	}
	void SE_onInterstitialAdOpenedEvent()
	{
		if (SSSettings.isLogging) {
			Debug.Log ("SE_onInterstitialAdOpenedEvent");
		}
	}
	void SE_onInterstitialCloseEvent()
	{
		if (SSSettings.isLogging) {
			Debug.Log ("SE_onInterstitialCloseEvent");
		}
		// Reloading right after a close leaves an interstitial loading for the next
		// showInterstitials call.
		IronSource.Agent.loadInterstitial();

		if (m_interstitialCallback != null)
		{
			m_interstitialCallback();
			m_interstitialCallback = null;
		}
	}
	void SE_onInterstitialShowSucceededEvent()
	{
		if (SSSettings.isLogging) {
			Debug.Log ("SE_onInterstitialShowSucceededEvent");
		}
	}
	void SE_onInterstitialAdClickedEvent()
	{
		if (SSSettings.isLogging) {
			Debug.Log ("SE_onInterstitialAdClickedEvent");
		}
	}
	void SE_onInterstitialShowFailedEvent(IronSourceError error)
	{
		if (SSSettings.isLogging) {
			Debug.Log ("SE_onInterstitialShowFailedEvent=> " + error);
		}
		// A failed show runs and clears the stored callback just as a close does, but it starts no
		// reload.
		if (m_interstitialCallback != null)
		{
			m_interstitialCallback();
			m_interstitialCallback = null;
		}
	}
	void SE_onInterstitialReadyEvent()
	{
		if (SSSettings.isLogging) {
			Debug.Log ("SE_onInterstitialReadyEvent");
		}
	}

    void OnApplicationPause(bool _pause){
		IronSource.Agent.onApplicationPause(_pause);
    }

    void Update()
    {
        // Uses real time because Time.timeScale is 0 during the show; for example, a close at 10.0
        // s fires the callback on the first frame after 10.3 s.
        if (m_videoDone && (Time.realtimeSinceStartup - m_startTime) > INTERVAL_TIME) 
		{
			prepareReturnVideoCallback();
        }
	}
}
