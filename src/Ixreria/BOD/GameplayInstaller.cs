/*
 * Runs the gameplay scene's setup. In Awake it constructs the entity installer and then the UI
 * installer, which reads the entities' references; in Start it initializes both in the same order
 * and starts the game music.
 */
using Ixreria.BOD.Hardware;
using Ixreria.BOD.UI;
using Ixreria.MenuSystem;
using Ixreria.MenuSystem.Common;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    public class GameplayInstaller : MonoBehaviour
    {
        public GameplayEntityInstaller entityInstaller;
        public GameplayUIInstaller uiInstaller;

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
            entityInstaller.Construct();
            uiInstaller.Construct(entityInstaller);
        }

        private void Initialize()
        {
            entityInstaller.Initialize();
            uiInstaller.Initialize();
            AudioPlayer.Instance.PlayBGM(Bgm.bgm_game);
        }
    }
}
