/*
 * Settings screen controller. Each time it is enabled, it takes the shared Settings from the
 * Blackboard singleton, binds the view to them, and subscribes to the music toggle, the sound
 * toggle and the close event. All three subscriptions end when the menu is disabled, so every
 * enable starts with a fresh set. A toggle click flips its setting, and close goes through
 * OnBackPressed.
 */
using Ixreria.MenuSystem;
using Newtonsoft.Json;
using UniRx;

namespace Ixreria.BOD.UI {
    public class SettingsMenu : Menu<SettingsMenu> {
        public SettingsView view;

        Settings settings;

        void OnEnable() {
            Initialize(MonoBehaviourSingleton<Blackboard>.Instance.settings);
        }

        void Initialize(Settings settings) {
            this.settings = settings;
            InitializeView();
            SubscribeObservables();
        }

        void InitializeView() {
            view.Initialize(settings);
        }

        void SubscribeObservables() {
            view.bgm.OnClicked()
                .TakeUntilDisable(this)
                .Subscribe(_ => OnBgmClicked());
            view.sfx.OnClicked()
                .TakeUntilDisable(this)
                .Subscribe(_ => OnSfxClicked());
            view.OnClosed()
                .TakeUntilDisable(this)
                .Subscribe(_ => OnBackPressed());
        }

        void OnBgmClicked() {
            settings.ToggleBGM();
        }

        void OnSfxClicked() {
            settings.ToggleSFX();
        }
    }
}
