/*
 * Thank-you screen: opening it stores a close callback. Each enable slides the view in and links
 * the continue button to OnBackPressed, which runs the callback and then closes the menu.
 */
using System;
using Ixreria.MenuSystem;
using UniRx;

namespace Ixreria.BOD.UI {
    public class ThankYouMenu : Menu<ThankYouMenu> {
        public ThankYouView view;

        Action closeCallback;

        public static void Open(Action callback) {
            Open();
            Instance.closeCallback = callback;
        }

        void OnEnable() {
            Initialize();
        }

        void Initialize() {
            view.Initialize();
            view.continueButton.OnClickAsObservable()
                .TakeUntilDestroy(this)
                .Subscribe(_ => OnBackPressed());
        }

        public override void OnBackPressed() {
            closeCallback?.Invoke();
            Close();
        }
    }
}
