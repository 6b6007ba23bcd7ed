/*
 * Loads one UnderpantsState per config, each saved under its own key built from the type name and
 * the config's ID, and unlocks the first entry. Entries follow config order, which
 * UnderpantsCollectionStateTracker relies on when it saves by index.
 */
namespace Ixreria.BOD
{
    using Sirenix.OdinInspector;
    using System.Collections.Generic;

    [System.Serializable]
    public class UnderpantsCollectionState
    {
        #region Public Fields
        public UnderpantsState[] underpants;
        [ShowInInspector]
        public Dictionary<string, UnderpantsModifierState[]> modifiers = new Dictionary<string, UnderpantsModifierState[]>();
        #endregion

        #region Constructors
        public UnderpantsCollectionState(UnderpantsConfig[] configs)
        {
            underpants = new UnderpantsState[configs.Length];
            for (int i = 0; i < configs.Length; i++)
            {
                underpants[i] = Persistence.Load<UnderpantsState>(configs[i].ID);

                // the first pair is always available
                if (i == 0)
                {
                    // This runs after loading on every construction, so the first pair is unlocked
                    // whatever value was saved.
                    underpants[i].isUnlocked.Value = true;
                }
            }
        }
        #endregion

        #region Public Methods
        public static UnderpantsCollectionState Construct(UnderpantsConfig[] configs)
        {
            return new UnderpantsCollectionState(configs);
        }
        #endregion
    }
}
