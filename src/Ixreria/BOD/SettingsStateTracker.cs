/*
 * Saves the settings whenever bgm or sfx changes, until this component is destroyed.
 */
namespace Ixreria.BOD
{
    using UnityEngine;
    using UniRx;

    public class SettingsStateTracker : MonoBehaviour
    {
        #region Private Fields
        #endregion
        #region Public Fields
        public SettingsState state;
        #endregion
        #region MonoBehaviour Methods
        #endregion
        #region Public Methods
        public void Initialize(SettingsState state)
        {
            this.state = state;
            SubscribeObservables();
        }
        #endregion
        #region Private Methods
        private void SubscribeObservables()
        {
            // Each subscription fires immediately with the current value, so Initialize saves
            // twice.
            state.bgm.TakeUntilDestroy(this).Subscribe(_ => state.Save());
            state.sfx.TakeUntilDestroy(this).Subscribe(_ => state.Save());
        }
        #endregion
    }
}
