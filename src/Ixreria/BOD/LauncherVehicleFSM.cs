/*
 * Starts the launcher state chain at None on each activation; the previous vehicle type is not
 * used.
 */
namespace Ixreria.BOD
{
    public class LauncherVehicleFSM : MonoBehaviourFSM, IVehicle
    {
        public LauncherVehicleControl control;
        public LauncherVehicleView view;
        
        public void Initialize(VehicleType previousVehicle)
        {
            ChangeState(new LauncherVehicleControlState_None(this));
        }
    }
}
