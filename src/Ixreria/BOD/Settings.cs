/*
 * Runtime wrapper over SettingsState. sfx and bgm are the state's own reactive properties, so
 * toggling them here changes the saved state and triggers the save in SettingsStateTracker. The
 * constructor applies the stored language to I2 Localization.
 */
namespace Ixreria.BOD
{
    using UnityEngine;
    using UniRx;

    [System.Serializable]
    public class Settings
    {
        #region Public Fields
        public SettingsState state;
        #endregion
        #region Properties
        public BoolReactiveProperty sfx => state.sfx;
        public BoolReactiveProperty bgm => state.bgm;
        #endregion

        #region Constructors

        public Settings(SettingsState state)
        {
            this.state = state;
            SetLanguage(state.language);
        }
        #endregion

        #region Private Methods
        private void SetLanguage(Language language)
        {
            // The enum name is used as the I2 language name. If no language matches, the current
            // language is left as it was.
            if (I2.Loc.LocalizationManager.HasLanguage(language.ToString(), true, true, true))
            {
                I2.Loc.LocalizationManager.CurrentLanguage = language.ToString();
            }
        }
        #endregion
        #region Public Methods
        public void ToggleBGM()
        {
            bgm.Value = !bgm.Value;
        }
        public void ToggleSFX()
        {
            sfx.Value = !sfx.Value;
        }
        #endregion
    }
}
