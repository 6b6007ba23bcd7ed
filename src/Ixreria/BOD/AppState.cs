/*
 * Holds the app's persisted state objects in one singleton and fills them in Initialize, each from
 * its own Construct factory. The underpants collection is built from the UnderpantsConfig array in
 * Configurations. InventoryState, LootboxState and SettingsState read saved data through
 * Persistence. Initialize must run before AppStateSaver.Initialize reads these fields.
 */
namespace Ixreria.BOD
{
    using Sirenix.OdinInspector;

    public class AppState : MonoBehaviourSingleton<AppState>
    {
        #region Public Fields

        [TitleAttribute("States")]
        public InventoryState inventory;
        public UnderpantsCollectionState underpantsCollection;
        public LootboxState lootbox;
        public LootboxGiverState airdrop;
        public SettingsState settings;
        public GameplayProgressState gameplayProgress;
        public GameUnlockablesState unlockables;
        public TutorialProgressState tutorial;
        public PlayerProgressState player;
        #endregion

        #region Public Methods

        /// <summary>
        /// Each call replaces every field, so objects created earlier, and any tracker
        /// subscriptions on them, are no longer the ones the app reads.
        /// </summary>
        public void Initialize()
        {
            inventory = InventoryState.Construct();
            underpantsCollection = UnderpantsCollectionState.Construct(Configurations.GetArray<UnderpantsConfig>());
            lootbox = LootboxState.Construct();
            airdrop = LootboxGiverState.Construct();
            settings = SettingsState.Construct();
            gameplayProgress = GameplayProgressState.Construct();
            unlockables = GameUnlockablesState.Construct();
            tutorial = TutorialProgressState.Construct();
            player = PlayerProgressState.Construct();
        }
        #endregion
    }
}
