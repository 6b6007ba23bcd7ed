/*
 * Builds the app-wide services once and keeps them across scene loads. Awake runs the construct
 * phase, which links Blackboard and AppStateSaver to the shared AppState, and Start runs the
 * initialize phase, so every component is linked before any of them initializes. Core components
 * initialize before support ones, since AudioPlayer is given the settings held by the Blackboard.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Ixreria.BOD
{
    public class AppInstaller : MonoBehaviourSingleton<AppInstaller>
    {
        [Title("Core Components")]
        public HardwareConfiguration hwConfiguration;
        public Configurations configurations;
        public AppState appState;
        public Blackboard blackboard;
        public AppStateSaver appStateSaver;

        [Title("Support Components")]
        public AudioPlayer audioPlayer;
        public AdsManager adsManager;
        public GameUnlockablesTracker unlockablesTracker;
        public AppTracker appTracker;

        protected override void Awake()
        {
            base.Awake();
            // Keeps this object, and with it this singleton instance, alive when a new scene
            // loads.
            DontDestroyOnLoad(this.gameObject);
            Construct();
        }

        private void Start()
        {
            Initialize();
        }

        private void Construct()
        {
            ConstructCore();
            ConstructSupport();
        }

        private void Initialize()
        {
            InitializeCore();
            InitializeSupport();
        }

        private void ConstructCore()
        {
            blackboard.Construct(appState);
            appStateSaver.Construct(appState);
        }

        private void InitializeCore()
        {
            hwConfiguration.Initialize();
            configurations.Initialize();
            // AppState initializes before the Blackboard and saver that were handed it in
            // ConstructCore.
            appState.Initialize();
            blackboard.Initialize();
            appStateSaver.Initialize();
            appTracker.Initialize();
        }

        private void ConstructSupport()
        {
        }

        private void InitializeSupport()
        {
            audioPlayer.Initialize(blackboard.settings);
            unlockablesTracker.Initialize();
        }
    }
}
