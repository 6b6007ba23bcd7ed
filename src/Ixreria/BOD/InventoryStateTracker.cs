/*
 * Saves the inventory state whenever coins, gems or any booster count changes, until this
 * component is destroyed.
 */
namespace Ixreria.BOD
{
    using UnityEngine;
    using UniRx;

    public class InventoryStateTracker : MonoBehaviour
    {
        #region Private Fields
        InventoryState state;
        #endregion

        #region MonoBehaviour Methods
        #endregion

        #region UnityEvent Methods
        #endregion

        #region Web Event Methods
        #endregion

        #region Resolve Methods
        #endregion

        #region Fetch Methods
        #endregion

        #region Public Methods
        public void Initialize(InventoryState state)
        {
            this.state = state;
            SubscribeObservables();
        }
        #endregion

        #region Protected Methods
        #endregion

        #region Private Methods
        void SubscribeObservables()
        {
            // Each subscription fires once immediately with the current value, so Initialize
            // itself causes saves. With three boosters that is five saves.
            state.coins.TakeUntilDestroy(this).Subscribe(_ => Save());
            state.gems.TakeUntilDestroy(this).Subscribe(_ => Save());
            // The boosters array is read once at this point, so an array assigned to the state
            // later is not watched.
            for (int i = 0; i < state.boosters.Length; i++)
            {
                state.boosters[i].TakeUntilDestroy(this).Subscribe(_ => Save());
            }
        }
        void Save()
        {
            state.Save();
        }
        #endregion
    }
}
