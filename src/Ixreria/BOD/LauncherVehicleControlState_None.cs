/*
 * Entry state of the launcher FSM that passes straight to Charging, so every activation starts by
 * charging.
 */
using UnityEngine;

namespace Ixreria.BOD
{
    public class LauncherVehicleControlState_None : BaseLauncherVehicleControlState
    {
        public LauncherVehicleControlState_None(LauncherVehicleFSM fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            fsm.ChangeState(new LauncherVehicleControlState_Charging(fsm));
        }

        public override void OnExit()
        {
        }
    }
}
