/*
 * Starts the revive state chain at None on activation, ignoring the previous vehicle type.
 */
namespace Ixreria.BOD
{
    public class ReviveVehicleFSM : MonoBehaviourFSM, IVehicle
    {
        public ReviveVehicleControl control;
        public ReviveVehicleView view;
        
        public void Initialize(VehicleType previousVehicle)
        {
            ChangeState(new ReviveVehicleControlState_None(this));
        }
    }
}
