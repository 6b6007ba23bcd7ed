/*
 * Top bar controller: Initialize binds the view to the inventory and makes the settings button
 * open SettingsMenu. That link ends on disable and returns only when Initialize runs again.
 */
using UniRx;
using UnityEngine;

namespace Ixreria.BOD.UI {
    public class TopUIMenu : MonoBehaviour {
        public TopUIView view;

        public void Initialize(Inventory inventory) {
            view.Initialize(inventory);
            SubscribeObservables();
        }

        void SubscribeObservables() {
            view.settingsButton.OnClickAsObservable()
                .TakeUntilDisable(this)
                .Subscribe(_ => SettingsMenu.Open());
        }
    }
}
