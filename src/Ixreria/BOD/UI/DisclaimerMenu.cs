/*
 * A disclaimer menu that runs an optional callback and then closes when the continue button or
 * back is pressed. Open(Action) opens the menu and then stores the callback on the instance.
 */
using Ixreria.MenuSystem;
using System;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class DisclaimerMenu : Menu<DisclaimerMenu>
    {
        public DisclaimerView view;

        Action callback;


        public static void Open(Action callback)
        {
            Open();
            // Stored after Open so that Instance is set; the callback is read only when the menu
            // is dismissed.
            Instance.callback = callback;
        }

        void OnEnable()
        {
            view.continueButton.OnClickAsObservable()
                .TakeUntilDestroy(this)
                .Subscribe(_ => OnBackPressed());

            view.Initialize();
        }

        public override void OnBackPressed()
        {
            if (callback != null)
                callback();

            Close();
        }
    }
}
