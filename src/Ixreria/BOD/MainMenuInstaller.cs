/*
 * Sets up the main menu scene. Awake hands the MainMenuManager the app-wide Blackboard, and Start
 * initializes it and starts the menu music, so the manager is linked before it initializes.
 */
using Ixreria.BOD.Hardware;
using Ixreria.BOD.UI;
using Ixreria.MenuSystem;
using Ixreria.MenuSystem.Common;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    public class MainMenuInstaller : MonoBehaviour
    {
        [Title("Objects to Construct")]
        public MainMenuManager mainMenuManager;

        private void Awake()
        {
            Construct();
        }

        private void Start()
        {
            Initialize();
        }

        private void Construct()
        {
            mainMenuManager.Construct(Blackboard.Instance);
        }

        private void Initialize()
        {
            mainMenuManager.Initialize();
            AudioPlayer.Instance.PlayBGM(Bgm.bgm_menu);
        }
    }
}
