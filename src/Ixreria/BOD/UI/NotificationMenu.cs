/*
 * Shows a notification whose OK button is handled the same way as back input, through the base
 * menu's OnBackPressed; it subscribes again on each enable.
 */
using Ixreria.MenuSystem;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class NotificationMenu : Menu<NotificationMenu>
    {
        public NotificationView view;

        void OnEnable()
        {
            Initialize();
        }

        private void Initialize()
        {
            view.okButton.OnClickAsObservable().TakeUntilDisable(this).Subscribe(_ => OnBackPressed());
        }
    }
}
