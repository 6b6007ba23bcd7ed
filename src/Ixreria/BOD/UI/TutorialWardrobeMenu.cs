/*
 * On each enable, takes the main menu's view from the MainMenu instance and gives it to the
 * tutorial view; back presses are ignored.
 */
using UnityEngine;
using Ixreria.MenuSystem;
using Sirenix.OdinInspector;

namespace Ixreria.BOD.UI
{
    public class TutorialWardrobeMenu : Menu<TutorialWardrobeMenu>
    {
        [Title("Components")]
        public TutorialWardrobeView view;

        [Title("Injectable"), ReadOnly]
        public MainMenuView mainMenuView;

        void OnEnable()
        {
            mainMenuView = Menu<MainMenu>.Instance.mainMenuView;
            view.Initialize(mainMenuView);
        }

        public override void OnBackPressed() { }
    }
}
