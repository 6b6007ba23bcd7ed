/*
 * Entry state of the spring boots FSM that moves straight to Jumping, so each ride begins with the
 * spring closed.
 */
using UnityEngine;

namespace Ixreria.BOD
{
    public class SpringBootsVehicleControlState_None : BaseSpringBootsVehicleControlState
    {
        public SpringBootsVehicleControlState_None(SpringBootsVehicleFSM fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            fsm.ChangeState(new SpringBootsVehicleControlState_Jumping(fsm));
        }

        public override void OnExit()
        {
        }
    }
}
