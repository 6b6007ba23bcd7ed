/*
 * Player root component that holds references to its parts and wires them up in two steps.
 * Construct stores the spawner and time controller and passes the input broker to the vehicle
 * controller. Initialize then stores the underpants and starts the vehicle controller, which
 * activates the default vehicle, and the booster. Construct must come first, because activating a
 * vehicle subscribes to input through that broker.
 */
using Sirenix.OdinInspector;
using Spine;
using Spine.Unity;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class Player : MonoBehaviour
    {
        [TitleAttribute("Components")]
        public Movement             movement;
        public SkeletonAnimation    playerAnim;
        public PlayerJump           jump;
        public Collider2D           playerCollider;
        public VehicleController    vehicleController;
        public PlayerCollision      collision;
        public Booster              booster;
        public PlayerAnimation playerAnimation;
        
        [TitleAttribute("Parameters")]
        public Underpants underpants;
        
        [TitleAttribute("Injectables")]
        [ReadOnly]
        public Spawner              spawner;
        [ReadOnly]
        public TimeController       timeController;
        


        [TitleAttribute("Properties")]
        public bool isGrounded { get { return vehicleController.defaultVehicleControl.isGrounded.Value; } }

        public void Construct(InputBroker inputBroker, Spawner spawner, TimeController timeController)
        {
            this.spawner = spawner;
            this.timeController = timeController;
            vehicleController.Construct(inputBroker);
        }

        public void Initialize(Underpants underpants)
        {
            // construct
            this.underpants = underpants;

            // initiate

            vehicleController.Initialize();
            booster.Initialize();
        }
    }
}
