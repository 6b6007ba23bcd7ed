/*
 * Holds the runtime game state built from the injected saved state and the loaded configurations,
 * and exposes its parts through static shortcuts on the singleton instance. Construct must hand
 * over the saved state before Initialize, which wraps each saved part in a runtime object. The
 * static properties read Instance on every access, so they only yield values after Initialize has
 * run.
 */
using System.Collections.Generic;
using System.Linq;
using Ixreria.BOD;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
    public class Blackboard : MonoBehaviourSingleton<Blackboard>
    {
#region Injectables
        [TitleAttribute("Injectables")]
        [ShowInInspector, ReadOnly]
        private AppState        appState;
#endregion

#region Gameplay
        [TitleAttribute("Items")]
        public Inventory                   inventory;
        public List<Underpants>            underpants;
        public Lootbox                     lootbox;
        public LootboxGiver                lootboxGiver;
        public Settings                    settings;

        public PlayerProgress              playerProgress;


        public static Inventory      Inventory      => Instance.inventory;
        public static PlayerProgress Player         => Instance.playerProgress;
        public static GameplayProgress GameplayProgress => Instance.playerProgress.gameplay;
        public static GameUnlockables Unlockables => Instance.playerProgress.unlockables;
        public static TutorialProgress Tutorial => Instance.playerProgress.tutorial;
        public static LootboxGiver   LootboxGiver   => Instance.lootboxGiver;


#endregion

#region Extra
        [TitleAttribute("Extra")]
        public float wardrobeTutorialCoin;

#endregion

        /// <summary>
        /// Stores the state that every Init step reads; calling Initialize first would dereference
        /// a null appState.
        /// </summary>
        public void Construct(AppState appState)
        {
            this.appState = appState;
        }

        /// <summary>
        /// Order matters in one place: the lootbox must exist before the lootbox giver, which
        /// receives it.
        /// </summary>
        public void Initialize()
        {
            InitInventory();
            InitUnderpants();
            InitLootbox();
            InitLootboxGiver();
            InitSettings();
            InitPlayerProgress();
        }

        private void InitInventory()
        {
            inventory = new Inventory(appState.inventory);
        }

        #region Underpants
        private void InitUnderpants()
        {
            // Needs Configurations already initialized. Each config is paired by position with the
            // saved entry at the same index, so the saved list must hold at least as many entries
            // as there are configs, in matching order; a shorter list throws on the index.
            var configs = Configurations.GetArray<UnderpantsConfig>();
            underpants = new List<Underpants>();

            for(var i = 0; i < configs.Length; i++) {
                var u = new Underpants(configs[i], appState.underpantsCollection.underpants[i]);
                underpants.Add(u);
            }
        }
        #endregion

        #region Lootboxes
        private void InitLootbox()
        {
            // Wraps every loaded roll item config into a single lootbox config, then builds the
            // lootbox from it and its saved state.
            var lootboxConfig = new LootboxConfig(Configurations.GetArray<LootboxRollItemConfig>().ToList());
            lootbox = new Lootbox(lootboxConfig, appState.lootbox);
            
        }

        private void InitLootboxGiver()
        {
            lootboxGiver = new LootboxGiver(lootbox, appState.airdrop);
        }

        private void InitSettings()
        {
            settings = new Settings(appState.settings);
        }
        #endregion

        private void InitPlayerProgress()
        {
            playerProgress = new PlayerProgress(appState.gameplayProgress, appState.unlockables, appState.tutorial, appState.player);
        }
    }
}
