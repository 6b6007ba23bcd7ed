using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class LootboxGiverStateTracker : MonoBehaviour
    {
        public LootboxGiverState state;

        public void Initialize(LootboxGiverState state)
        {
            this.state = state;
            SubscribeObservables();
        }

        /// <summary>
        /// Saves on every change of the airdrop time or the carrier catch time, including the
        /// initial value that a reactive property emits on subscribe.
        /// </summary>
        private void SubscribeObservables()
        {
            state.lastAirdropOpenTime
                .TakeUntilDestroy(this)
                .Subscribe(_ => { state.Save(); });
            state.lastLootboxCarrierCatchTime
                .TakeUntilDestroy(this)
                .Subscribe(_ => { state.Save(); });
        }
    }
}
