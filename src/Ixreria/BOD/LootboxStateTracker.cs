/*
 * Saves the lootbox state each time it broadcasts a change, until this component is destroyed.
 */
namespace Ixreria.BOD
{
    using UnityEngine;
    using UniRx;

    public class LootboxStateTracker : MonoBehaviour
    {
        #region Public Fields
        public LootboxState state;
        #endregion

        #region Public Methods
        public void Initialize(LootboxState state)
        {
            this.state = state;
            SubscribeObservables();
        }
        #endregion

        #region Private Methods
        private void SubscribeObservables()
        {
            // Calling OnChanged creates the subject that BroadcastStateChanged needs. A Subject
            // does not emit on subscribe, so no save happens here.
            state.OnChanged().TakeUntilDestroy(this).Subscribe(_ =>
            {
                this.state.Save();
            });
        }
        #endregion
    }
}
