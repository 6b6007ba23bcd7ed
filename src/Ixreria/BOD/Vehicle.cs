/*
 * Bundles one vehicle's control, collision and view parts and runs their lifecycle together.
 * Construct stores the config and hands each part its piece of the player. Initialize then starts
 * each part and, if a state machine is attached, passes the previous vehicle type to its IVehicle.
 * Deconstruct tears the parts down and clears the state machine, and disabling the object runs
 * Deconstruct as well.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace Ixreria.BOD
{
    public class Vehicle : MonoBehaviour
    {
        [TitleAttribute("Components")]
        public VehicleControl      control;
        public VehicleCollision    collision;
        public VehicleView    view;
        public MonoBehaviourFSM vehicleFSM;

        [TitleAttribute("Variables")]
        [ReadOnly]
        public VehicleConfig       config;



        public void Construct(VehicleConfig config, Player player)
        {
            this.config = config;
            control.Construct(player);
            view.Construct(player.playerAnimation);
            collision.Construct(player.playerCollider);
        }

        private void OnEnable()
        {
        }
        private void OnDisable()
        {
            Deconstruct();
        }

        public void Initialize(VehicleType previousVehicle)
        {
            control.Initialize();
            view.Initialize();
            collision.Initialize();

            if(vehicleFSM != null) 
            {
                vehicleFSM.GetComponent<IVehicle>().Initialize(previousVehicle);
            }
        }

        public void Deconstruct()
        {
            control.Deconstruct();
            view.Deconstruct();
            collision.Deconstruct();
            // An exception from clearing the state machine is logged as a warning, so Deconstruct
            // does not throw from this step.
            try
            {
                vehicleFSM.ClearState();
            }
            catch(System.Exception e)
            {
                Debug.LogWarning("FIX THIS : " + e.Message);
            }
        }




    }
}
