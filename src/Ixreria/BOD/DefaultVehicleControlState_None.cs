/*
 * A state that does nothing on entry or exit, leaving the default vehicle idle.
 */
namespace Ixreria.BOD
{
    public class DefaultVehicleControlState_None : BaseDefaultVehicleControlState
    {
        public DefaultVehicleControlState_None(DefaultVehicleFSM fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
        }

        public override void OnExit()
        {
        }
    }
}
