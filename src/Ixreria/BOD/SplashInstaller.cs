/*
 * Opens the title screen first, then shows the splash screen, and calls Load on the title screen
 * from the splash's completion callback.
 */
using Ixreria.BOD.UI;
using Ixreria.MenuSystem;
using Ixreria.MenuSystem.Common;
using UnityEngine;

namespace Ixreria.BOD
{
    public class SplashInstaller : MonoBehaviour
    {
        private TitleScreenMenu titleScreen;

        private void Start()
        {
            titleScreen = Menu<TitleScreenMenu>.Open();

            SplashScreenMenu.Open(() =>
            {
                titleScreen.Load();
            });
        }
    }
}
