// The game's first scene: the app core (AppInstaller with its components, the consent and analytics managers), which loads the tables and
// the save and outlives scene loads; the splash and title menus (SplashInstaller, MenuManager, EventSystem).
using Ixreria.BOD;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    static void RegisterSplash()
    {
        SceneManager.Register(First, Splash);
    }

    static void Splash()
    {
        AppCore();
        new GameObject("SplashInstaller").AddComponent<SplashInstaller>();
        Menus();
    }

    /// <summary>The app core: the tables, the save and the services, which outlive scene loads.</summary>
    static void AppCore()
    {
        var app = new GameObject("AppInstaller");
        app.AddComponent<HardwareConfiguration>();
        app.AddComponent<Configurations>();
        app.AddComponent<AppState>();
        app.AddComponent<Blackboard>();
        app.AddComponent<AppStateSaver>();
        app.AddComponent<InventoryStateTracker>();
        app.AddComponent<UnderpantsCollectionStateTracker>();
        app.AddComponent<LootboxStateTracker>();
        app.AddComponent<LootboxGiverStateTracker>();
        app.AddComponent<SettingsStateTracker>();
        app.AddComponent<PlayerProgressStateTracker>();
        app.AddComponent<AudioPlayer>();
        app.AddComponent<AdsManager>();
        app.AddComponent<GameUnlockablesTracker>();
        app.AddComponent<AppTracker>();
        app.AddComponent<AppInstaller>();
        new GameObject("CrossPromoteManager").AddComponent<CrossPromoteManager>().transform.SetParent(app.transform);
        var analytics = new GameObject("Analytics");
        analytics.transform.SetParent(app.transform);
        analytics.AddComponent<GameAnalyticsManager>();
        analytics.AddComponent<UnityAnalyticsManager>();
    }
}
