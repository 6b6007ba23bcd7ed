/*
 * Switches the player into the launcher vehicle and then moves straight on to the play state. The
 * controller is fetched in the constructor, so GameLoop must already hold an injected player.
 */
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class GameLoopState_Launch : BaseGameLoopState
    {
        protected VehicleController controller;

        public GameLoopState_Launch(GameLoop gameLoop) : base(gameLoop)
        {
            this.controller = gameLoop.player.vehicleController;
        }

        public override void OnEnter()
        {
            controller.TrySwitchVehicle(new VehicleConfig(VehicleType.Launcher, 1));
            gameLoop.ChangeState(new GameLoopState_Play(gameLoop));
        }
        
        public override void OnExit()
        {
           
        }
    }
}
