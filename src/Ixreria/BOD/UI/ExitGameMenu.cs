/*
 * An exit confirmation menu. On each enable, continue is wired to close the menu and exit to quit
 * the application. Both subscriptions end on disable, so reopening the menu does not stack them.
 */
using Ixreria.MenuSystem;
using UnityEngine;
using UniRx;

namespace Ixreria.BOD.UI
{
    public class ExitGameMenu : Menu<ExitGameMenu>
    {
        public ExitGameView view;

        void OnEnable()
        {
            Initialize();
        }

        void Initialize()
        {
            view.continueButton.OnClickAsObservable()
                .TakeUntilDisable(this)
                .Subscribe(_ => OnBackPressed());

            view.exitButton.OnClickAsObservable()
                .TakeUntilDisable(this)
                .Subscribe(_ => ExitGame());
        }

        void ExitGame()
        {
            Application.Quit();
        }

        public override void OnBackPressed()
        {
            Close();
        }
    }
}
