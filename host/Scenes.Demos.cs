// The SDK demo scenes: a canvas with the demo script, the controls its fields name and a button per action, wired as in the editor.
using System.Collections.Generic;
using Evmevan.BRIDATEC;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Registers the two demo builders under the names that --scene selects.
    /// </summary>
    static void RegisterDemos()
    {
        SceneManager.Register("IronSourceDemo", IronSourceDemo);
        SceneManager.Register("BRIDATECDemo", BRIDATECDemo);
    }

    static void IronSourceDemo()
    {
        // The root is a canvas carrying the demo script; each field gets a named child, so clicks
        // and sends can reach the controls by name.
        var root = new GameObject("IronSourceDemo", typeof(Canvas));
        var demo = root.AddComponent<IronSourceDemoScript>();
        demo.m_message = Child<Text>(root, "Message");
        demo.m_music = Child<AudioSource>(root, "Music");
        demo.m_interstitialsDropDown = DemoDropdown(root, "InterstitialsDropDown");
        // Each button's click calls the demo method directly, so "click ShowInterstitials" runs
        // showInterstitials.
        Button(root, "ShowInterstitials", demo.showInterstitials);
        demo.m_videosDropDown = DemoDropdown(root, "VideosDropDown");
        Button(root, "IsVideoAdsAvailable", demo.isVideoAdsAvailable);
        Button(root, "ShowVideoAds", demo.showVideoAds);
        Button(root, "ValidateIntegration", demo.validateIntegration);
        // Banner controls sit under BannerSection, giving paths such as
        // IronSourceDemo/BannerSection/ShowBanner.
        demo.mBannerSection = Child<RectTransform>(root, "BannerSection").gameObject;
        // Index 0 of each banner dropdown is the "not set" option; the positions follow IronSourceBannerPosition.
        demo.m_BannerSizeDropDown = DemoDropdown(demo.mBannerSection, "BannerSizeDropDown", "[Size]", "BANNER", "LARGE", "RECTANGLE", "SMART");
        demo.m_BannerPositionDropDown = DemoDropdown(demo.mBannerSection, "BannerPositionDropDown", "[Position]", "TOP", "BOTTOM");
        Button(demo.mBannerSection, "ShowBanner", demo.showBanner);
        Button(demo.mBannerSection, "DeleteBanner", demo.deleteBanner);
        Button(root, "Quit", demo.OnQuit);
    }

    static void BRIDATECDemo()
    {
        // Same pattern as the IronSource scene: the script on a canvas root, the controls as named
        // children.
        var root = new GameObject("BRIDATECDemo", typeof(Canvas));
        var demo = root.AddComponent<BRIDATECDemoScript>();
        demo.msgBoxScroll = Child<ScrollRect>(root, "MessageScroll");
        // MessageBox is parented to the scroll's object, not to the root.
        demo.msgBox = Child<Text>(demo.msgBoxScroll.gameObject, "MessageBox");
        Button(root, "ClearMessageBox", demo.OnClearMessageBoxClicked);
        Toggle(root, "GeneralToggle", demo.OnGeneralToggleOnOff);
        Toggle(root, "MoreGameToggle", demo.OnMoreGameToggleOnOff);
        Toggle(root, "InterstitialToggle", demo.OnInterstitialToggleOnOff);

        // The chained assignment stores the panel on the script and keeps it as the parent for the
        // panel's controls.
        var general = demo.m_generalPanel = Child<RectTransform>(root, "GeneralPanel").gameObject;
        Button(general, "Init", demo.OnInitClicked);
        Button(general, "Connect", demo.OnConnectClicked);
        demo.m_userIdField = Child<InputField>(general, "UserIdField");
        Button(general, "SetUserId", demo.OnSetUserIdFieldClicked);
        Button(general, "GetDeepLinkData", demo.OnGetDeepLinkDataClicked);
        Button(general, "DeleteDeepLinkData", demo.OnDeleteDeepLinkDataClicked);
        Button(general, "SendDeepLinkData", demo.OnSendDeepLinkDataClicked);
        Button(general, "CheckConsent", demo.OnCheckConsentClicked);
        Button(general, "SetConsentFalse", demo.OnSetConsentFalseClicked);
        Button(general, "ShowConsent", demo.OnShowConsentClicked);
        Button(general, "Quit", demo.OnQuitClicked);

        // The animation dropdowns list BRIDATECDefine.AnimationType in value order.
        var animations = System.Enum.GetNames(typeof(BRIDATECDefine.AnimationType));
        var moreGame = demo.m_moreGamePanel = Child<RectTransform>(root, "MoreGamePanel").gameObject;
        // Both animation dropdowns get the same names, so an index means the same animation in
        // each.
        demo.m_moreGamesDropDown = DemoDropdown(moreGame, "MoreGameAnimationDropDown", animations);
        Button(moreGame, "IsMoreGameCached", demo.OnIsMoreGameCachedClicked);
        Button(moreGame, "CacheMoreGame", demo.OnCacheMoreGameClicked);
        Button(moreGame, "ShowMoreGame", demo.OnShowMoreGameClicked);
        Button(moreGame, "AutoMoreGame", demo.OnAutoMoreGameClicked);
        demo.m_autoMoreGameText = Child<Text>(moreGame, "AutoMoreGameText");

        var interstitial = demo.m_interstitialPanel = Child<RectTransform>(root, "InterstitialPanel").gameObject;
        demo.m_interstitialDropDown = DemoDropdown(interstitial, "InterstitialAnimationDropDown", animations);
        // The interstitial list offers two fixed entries, with Main_Menu at index 0.
        demo.m_interstitialList = DemoDropdown(interstitial, "InterstitialList", "Main_Menu", "Game_Over");
        Button(interstitial, "IsInterstitialCached", demo.OnIsInterstitialCachedClicked);
        Button(interstitial, "CacheInterstitial", demo.OnCacheInterstitialClicked);
        Button(interstitial, "CacheAllInterstitials", demo.OnCacheAllInterstitialsClicked);
        Button(interstitial, "ShowInterstitial", demo.OnShowInterstitialClicked);
        Button(interstitial, "AutoInterstitial", demo.OnAutoInterstitialClicked);
        demo.m_autoInterstitialText = Child<Text>(interstitial, "AutoInterstitialText");
    }

    /// <summary>
    /// Makes a fresh named object under the parent without keeping its world position; GetComponent
    /// first keeps a component the object already has, such as its Transform, from being added
    /// twice.
    /// </summary>
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// A button gets exactly one listener, so a click runs the one demo method passed in.
    /// </summary>
    static void Button(GameObject parent, string name, UnityAction onClick) { Child<Button>(parent, name).onClick.AddListener(onClick); }

    /// <summary>A toggle that starts on, handing its value to the listener as a dynamic bool would.</summary>
    static void Toggle(GameObject parent, string name, UnityAction<bool> onValueChanged)
    {
        var toggle = Child<Toggle>(parent, name);
        // isOn is set before the listener is added, so turning it on while building does not call
        // the demo handler.
        toggle.isOn = true;
        toggle.onValueChanged.AddListener(onValueChanged);
    }

    /// <summary>A dropdown with a caption label and the options set in the editor (none: the script adds them).</summary>
    static Dropdown DemoDropdown(GameObject parent, string name, params string[] options)
    {
        var dropdown = Child<Dropdown>(parent, name);
        // The caption is a Text child named Label under the dropdown.
        dropdown.captionText = Child<Text>(dropdown.gameObject, "Label");
        // Options are appended in the order given, so the first is index 0; with none given the
        // list stays empty for the script to fill.
        dropdown.AddOptions(new List<string>(options));
        return dropdown;
    }
}
