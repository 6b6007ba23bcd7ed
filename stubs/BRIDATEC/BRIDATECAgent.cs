// Stand-in for the BRIDATEC consent and cross-promotion SDK (Evmevan.BRIDATEC): keeps consent, caches and user id for real, logs what it does; no window is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Evmevan.BRIDATEC
{
    public class BRIDATECAgent : MonoBehaviour
    {
        private const string ConsentKey = "BRIDATEC_CONSENT";

        protected static BRIDATECAgent m_instance;

        // Callbacks answered by the "native side": run after this frame's updates.
        private static List<Action> pending = new List<Action>();

        static BRIDATECAgent()
        {
            Engine.FrameTick += () =>
            {
                if (pending.Count == 0) return;
                var due = pending;
                pending = new List<Action>();
                foreach (var callback in due) callback();
            };
            Engine.OnReset += () => pending.Clear();
        }

        private bool initialized, connected, moreGameCached, allInterstitialsCached;
        private readonly Dictionary<string, bool> interstitialCached = new Dictionary<string, bool>();
        private string customUserId = "";
        private string deepLinkData = "";

        public static BRIDATECAgent Instance
        {
            get
            {
                createInstanceIfNeeded();
                return m_instance;
            }
        }

        public static void createInstanceIfNeeded()
        {
            if (m_instance == null)
                new GameObject("BRIDATECAgent").AddComponent<BRIDATECAgent>();
        }

        void Awake()
        {
            if (m_instance == null)
            {
                m_instance = this;
                DontDestroyOnLoad(gameObject);
                deepLinkData = Application.absoluteURL;
                Application.deepLinkActivated += OnDeepLinkActivated;
            }
            else if (m_instance != this)
                Destroy(gameObject);
        }

        private static void Log(string message) => Debug.Log("BRIDATEC: " + message);

        public void initClient()
        {
            initialized = true;
            Log("initClient");
        }

        /// <summary>Connects when the client was initialized; then auto-caches what the settings ask for.</summary>
        public void connect(Action<bool> callback)
        {
            connected = initialized;
            Log("connect: " + connected);
            if (connected && BRIDATECSetting.isAutoCachedMoreGame) cacheMoreGame();
            if (connected && BRIDATECSetting.isAutoCachedInterstitial) cacheAllInterstitials();
            bool result = connected;
            if (callback != null) pending.Add(() => callback(result));
        }

        public bool isMoreGameReady() => moreGameCached;

        public void cacheMoreGame()
        {
            moreGameCached = connected;
            Log("cacheMoreGame: " + (connected ? "cached" : "not connected"));
        }

        public void setMoreGameAnimationType(BRIDATECDefine.AnimationType type)
        {
            BRIDATECSetting.MoreGameAnimationType = type;
            Log("setMoreGameAnimationType " + type);
        }

        /// <summary>Shows the cached more-games page, which the player closes at once; false when nothing is cached.</summary>
        public bool showMoreGame(Action onClosed)
        {
            Log("showMoreGame: " + (moreGameCached ? "shown (" + BRIDATECSetting.MoreGameAnimationType + ")" : "not ready"));
            if (!moreGameCached) return false;
            moreGameCached = false;
            if (BRIDATECSetting.isAutoCachedMoreGame) cacheMoreGame();
            if (onClosed != null) pending.Add(onClosed);
            return true;
        }

        public bool isInterstitialReady(string name)
            => interstitialCached.TryGetValue(name ?? "", out bool cached) ? cached : allInterstitialsCached;

        public void cacheInterstitial(string name)
        {
            if (connected) interstitialCached[name ?? ""] = true;
            Log("cacheInterstitial " + name + ": " + (connected ? "cached" : "not connected"));
        }

        public void cacheAllInterstitials()
        {
            if (connected)
            {
                interstitialCached.Clear();
                allInterstitialsCached = true;
            }
            Log("cacheAllInterstitials: " + (connected ? "cached" : "not connected"));
        }

        public void setInterstitialAnimationType(BRIDATECDefine.AnimationType type)
        {
            BRIDATECSetting.InterstitialAnimationType = type;
            Log("setInterstitialAnimationType " + type);
        }

        /// <summary>Shows a cached interstitial, which the player closes at once; false when it is not cached.</summary>
        public bool showInterstitial(string name, Action onClosed)
        {
            bool ready = isInterstitialReady(name);
            Log("showInterstitial " + name + ": " + (ready ? "shown (" + BRIDATECSetting.InterstitialAnimationType + ")" : "not ready"));
            if (!ready) return false;
            interstitialCached[name ?? ""] = false;
            if (BRIDATECSetting.isAutoCachedInterstitial) cacheInterstitial(name);
            if (onClosed != null) pending.Add(onClosed);
            return true;
        }

        public void setCustomUserId(string userId)
        {
            customUserId = userId ?? "";
            Log("setCustomUserId " + customUserId);
        }

        /// <summary>The deep link that opened the app, kept until removed; empty until the platform hands one over.</summary>
        public string getDeepLinkData() => deepLinkData;

        void OnDeepLinkActivated(string url)
        {
            deepLinkData = url;
            Log("deep link received " + url);
        }

        void OnDestroy() => Application.deepLinkActivated -= OnDeepLinkActivated;

        public void removeDeepLinkData()
        {
            deepLinkData = "";
            Log("removeDeepLinkData");
        }

        public void setAutoCacheInterstitial(bool enabled)
        {
            BRIDATECSetting.isAutoCachedInterstitial = enabled;
            Log("setAutoCacheInterstitial " + enabled);
            if (enabled && connected) cacheAllInterstitials();
        }

        public void setAutoCacheMoreGame(bool enabled)
        {
            BRIDATECSetting.isAutoCachedMoreGame = enabled;
            Log("setAutoCacheMoreGame " + enabled);
            if (enabled && connected) cacheMoreGame();
        }

        public bool isConsentGiven() => PlayerPrefs.GetInt(ConsentKey, 0) == 1;

        public void setConsent(bool given)
        {
            PlayerPrefs.SetInt(ConsentKey, given ? 1 : 0);
            PlayerPrefs.Save();
            Log("setConsent " + given);
        }

        /// <summary>
        /// Shows the consent window for the privacy page. The answer comes from the setting BOD_CONSENT
        /// (environment variable, else PlayerPrefs key): "deny" refuses, anything else approves. It is stored and
        /// handed to the callback after this frame.
        /// </summary>
        public void showConsent(string url, Action<bool> callback)
        {
            string setting = Environment.GetEnvironmentVariable("BOD_CONSENT");
            if (string.IsNullOrEmpty(setting)) setting = PlayerPrefs.GetString("BOD_CONSENT", "");
            bool approved = !string.Equals(setting, "deny", StringComparison.OrdinalIgnoreCase);
            Log("showConsent " + url + ": " + (approved ? "approved" : "denied"));
            setConsent(approved);
            if (callback != null) pending.Add(() => callback(approved));
        }
    }
}
