/*
 * Starts the spring boots state chain at None on activation; the previous vehicle type is ignored.
 */
namespace Ixreria.BOD
{
    public class SpringBootsVehicleFSM : MonoBehaviourFSM, IVehicle
    {
        public SpringBootsVehicleControl control;
        public SpringBootsVehicleView view;

        public void Initialize(VehicleType previousVehicle)
        {
            ChangeState(new SpringBootsVehicleControlState_None(this));
        }
    }
}
