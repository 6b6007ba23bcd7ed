/*
 * Picks the vehicle's starting state: arriving from the launcher goes through Launching, which may
 * grant an extra jump, while any other previous vehicle starts directly in Moving.
 */
namespace Ixreria.BOD {
    public class DefaultVehicleFSM : MonoBehaviourFSM, IVehicle {
        public DefaultVehicleControl control;
        public DefaultVehicleView view;
        public MeteorSlam meteorSlam;
        
        public void Initialize(VehicleType previousVehicle) {
            if(previousVehicle == VehicleType.Launcher) {
                ChangeState(new DefaultVehicleControlState_Launching(this));
            } else {
                ChangeState(new DefaultVehicleControlState_Moving(this));
            }
        }
    }
}
