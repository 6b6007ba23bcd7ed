/*
 * Connects each persisted part of AppState to a tracker component that saves that part when it
 * changes. Construct stores the AppState and must be called before Initialize, which hands each
 * tracker its part. The tracker fields are public and are expected to be assigned before
 * Initialize runs.
 */
namespace Ixreria.BOD
{
    using Sirenix.OdinInspector;
    using System;
    using System.Collections.Generic;

    public class AppStateSaver : MonoBehaviourSingleton<AppStateSaver>
    {
        #region Private Fields

        static Dictionary<Type, string> keys = new Dictionary<Type, string>();
        [ShowInInspector]
        [ReadOnly]
        AppState appState;

        #endregion

        #region Public Fields

        public InventoryStateTracker inventoryStateTracker;
        public UnderpantsCollectionStateTracker underpantsCollectionTracker;
        public LootboxStateTracker lootboxStateTracker;
        public LootboxGiverStateTracker lootboxGiverStateTracker;
        public SettingsStateTracker settingsStateTracker;
        public PlayerProgressStateTracker playerProgressStateTracker;
        #endregion

        #region Public Methods

        /// <summary>
        /// This only stores the reference; no tracker is touched until Initialize.
        /// </summary>
        public void Construct(AppState appState)
        {
            this.appState = appState;
        }

        public void Initialize()
        {
            inventoryStateTracker.Initialize(appState.inventory);
            underpantsCollectionTracker.Initialize(appState.underpantsCollection);
            lootboxStateTracker.Initialize(appState.lootbox);
            lootboxGiverStateTracker.Initialize(appState.airdrop);
            settingsStateTracker.Initialize(appState.settings);
            // Gameplay progress, unlockables, tutorial and player state go to a single tracker
            // together, while each other tracker takes one state.
            playerProgressStateTracker.Initialize(appState.gameplayProgress, appState.unlockables, appState.tutorial, appState.player);
        }
        #endregion
    }
}
