/*
 * Entry state of the revive FSM that moves straight to Launching, so every activation plays the
 * revive launch.
 */
using Spine;
using UnityEngine;

namespace Ixreria.BOD
{
    public class ReviveVehicleControlState_None : BaseReviveVehicleControlState
    {
        public ReviveVehicleControlState_None(ReviveVehicleFSM fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            fsm.ChangeState(new ReviveVehicleControlState_Launching(fsm));
        }

        public override void OnExit()
        {
        }
    }
}
