/*
 * Opens the gameplay HUD and, during construction, feeds it the player, tracker and spawn
 * controller from the entity installer. It then initializes the HUD with the first underpants
 * entry from the Blackboard. Construct must run first, because Initialize uses the HUD that
 * Construct opens and stores.
 */
using System;
using Ixreria.BOD.UI;
using Ixreria.MenuSystem;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    public class GameplayUIInstaller : MonoBehaviour
    {
        [Title("Objects to Construct")]
        public GameplayHUDMenu hudMenu;

        private GameplayEntityInstaller entityInstaller;

        [Title("Temp Object")]
        public Underpants underpants => Blackboard.Instance.underpants[0];

        public void Construct(GameplayEntityInstaller entityInstaller)
        {
            this.entityInstaller = entityInstaller;
            hudMenu = Menu<GameplayHUDMenu>.Open();
            hudMenu.Construct(this.entityInstaller.player, this.entityInstaller.gameplayTracker,
                this.entityInstaller.spawnController);
        }

        public void Initialize()
        {
            hudMenu.Initialize(underpants);
        }
    }
}
