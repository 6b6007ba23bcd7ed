/*
 * Final state of an all-perfect ride: on entry, it adds the configured boost to velocity, shakes
 * the camera and completes the spring ride in one step.
 */
using UniRx;

namespace Ixreria.BOD
{
    public class SpringBootsVehicleControlState_Boosting : BaseSpringBootsVehicleControlState
    {
        protected SpringBootsVehicleControl control;
        protected SpringBootsVehicleView view;

        public SpringBootsVehicleControlState_Boosting(SpringBootsVehicleFSM fsm) : base(fsm)
        {
            control = fsm.control;
            view = fsm.view;
        }

        public override void OnEnter()
        {
            control.Boost();
            view.Boost();
            control.CompleteSpring();
        }

        public override void OnExit()
        {
        }
    }
}
