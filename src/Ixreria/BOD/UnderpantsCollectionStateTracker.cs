/*
 * Saves a pair's state whenever one of its modifier levels changes. Each pair is saved under its
 * own key.
 */
namespace Ixreria.BOD
{
    using UnityEngine;
    using UniRx;

    public class UnderpantsCollectionStateTracker : MonoBehaviour
    {
        #region Private Fields
        UnderpantsCollectionState state;
        #endregion
        #region Public Fields
        #endregion
        #region MonoBehaviour Methods
        #endregion
        #region Public Methods
        public void Initialize(UnderpantsCollectionState state)
        {
            this.state = state;
            SubscribeObservables();
        }
        #endregion
        #region Private Methods
        void SubscribeObservables()
        {
            for (int i = 0; i < state.underpants.Length; i++)
            {
                UnderpantsState stateU = state.underpants[i];
                // The index is copied so each closure keeps its own value. A closure capturing the
                // for-loop variable would see its final value.
                int idx = i;

                for (int j = 0; j < stateU.modifierLevels.Length; j++)
                {
                    // Each subscription fires once immediately, so Initialize saves each pair once
                    // per modifier level.
                    stateU.modifierLevels[j].TakeUntilDestroy(this).Subscribe(_ => OnModifierLevelChanged(idx));
                }
            }
        }

        void OnModifierLevelChanged(int index)
        {
            state.underpants[index].Save();
        }
        #endregion
    }
}
