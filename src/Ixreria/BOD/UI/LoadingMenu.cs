/*
 * Shows the loading menu and starts an asynchronous load of a scene given by name.
 */
using Ixreria.MenuSystem;
using UniRx;
using UnityEngine.SceneManagement;

namespace Ixreria.BOD.UI
{
    public class LoadingMenu : Menu<LoadingMenu>
    {
        private string sceneName;

        /// <summary>
        /// The base parameterless Open runs first, then the name is stored on Instance before the
        /// load starts. The returned load operation is not kept, so nothing here reports progress
        /// or closes the menu.
        /// </summary>
        public static void Open(string sceneName)
        {
            Open();
            Instance.sceneName = sceneName;
            Instance.Initialize();
        }

        private void Initialize()
        {
            SceneManager.LoadSceneAsync(sceneName);
        }

        /// <summary>
        /// Back input is ignored while loading.
        /// </summary>
        public override void OnBackPressed() { /*do nothing*/}
    }
}
