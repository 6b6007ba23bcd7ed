/*
 * Keeps at most one active vehicle for the player and swaps it on request. Switching first removes
 * the current vehicle by deconstructing it, recycling it, dropping its subscriptions and
 * remembering its type. It then builds the new vehicle, which is constructed, initialized with the
 * previous type, and subscribed to input. Default and launcher vehicles are reused children of the
 * prefab, while other types are loaded from Resources through the pool. When the active vehicle
 * reports its control complete, the controller returns to the default vehicle.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UniRx;
using System;

namespace Ixreria.BOD
{
    public class VehicleController : MonoBehaviour
    {
        [TitleAttribute("Prefab Components")]
        public Player player;
        public Vehicle defaultVehicle;
        public Vehicle launchVehicle;

        InputBroker inputBroker;

        [ReadOnly]
        public Vehicle activeVehicle;
        [ReadOnly]
        public DefaultVehicleControl defaultVehicleControl;
        [ReadOnly]
        public LauncherVehicleControl launchVehicleControl;
        CompositeDisposable vehicleDisposables = new CompositeDisposable();
        VehicleType __previousVehicle;
        public void Construct(InputBroker inputBroker)
        {
            // Construct must run before any switch, because SubscribeEvents listens on this
            // broker.
            this.inputBroker = inputBroker;

            defaultVehicleControl = defaultVehicle.control as DefaultVehicleControl;
            launchVehicleControl = launchVehicle.control as LauncherVehicleControl;
        }

        public void Initialize()
        {
            SwitchVehicleToDefault();
        }

        public void SwitchVehicleToDefault()
        {
            // Bypasses the priority check, so the default vehicle always takes over.
            SwitchVehicle(new VehicleConfig(VehicleType.DefaultVehicle, priority: 0));
        }
            
        private void SwitchVehicle(VehicleConfig config)
        {
            RemoveActiveVehicle();
            ConstructVehicle(config);
        }

        public bool TrySwitchVehicle(VehicleConfig config)
        {
            // Requires strictly higher priority: with the active vehicle at 0, a config of
            // priority 0 is refused and one of priority 1 switches.
            var switchable = activeVehicle == null || config.priority > activeVehicle.config.priority;

            if(switchable)
            {
                SwitchVehicle(config);
            }
            
            return switchable;
        }

        private void RemoveActiveVehicle()
        {
            if(activeVehicle == null)
            {
                return;
            }

            activeVehicle.Deconstruct();
            RecycleVehicle();
            UnsubscribeEvents();
            // The type is read before the reference is cleared and is then passed to the next
            // vehicle's Initialize.
            __previousVehicle = activeVehicle.config.type;
            activeVehicle = null;
        }

        /// <summary>
        /// The default vehicle is only deactivated; Launcher and Revive are detached from this
        /// object while keeping their world position; any other type is destroyed.
        /// </summary>
        private void RecycleVehicle()
        {
            if(activeVehicle == defaultVehicle)
            {
                defaultVehicle.gameObject.SetActive(false);
                return;
            }

            if(activeVehicle.config.type == VehicleType.Launcher || activeVehicle.config.type == VehicleType.Revive)
            {
                activeVehicle.transform.SetParent(null, true);
                return;
            }

            Destroy(activeVehicle.gameObject);
        }

        private void ConstructVehicle(VehicleConfig config)
        {
            Vehicle vehicle = null;

            if(config.type == VehicleType.DefaultVehicle)
            {
                defaultVehicle.gameObject.SetActive(true);
                vehicle = defaultVehicle;
            }
            else if(config.type == VehicleType.Launcher)
            {
                launchVehicle.gameObject.SetActive(true);
                vehicle = launchVehicle;
            }
            else
            {
                // Other types load from Resources; for example, a Revive vehicle comes from
                // Vehicles/Revive.
                vehicle = InstantiateVehicle(config.type);
            }

            // activeVehicle is set only after Construct and Initialize, and SubscribeEvents needs
            // it set.
            vehicle.Construct(config, player);
            vehicle.Initialize(__previousVehicle);
            activeVehicle = vehicle;
            SubscribeEvents();
        }

        private Vehicle InstantiateVehicle(VehicleType vehicleType)
        {
            Vehicle vehicle = ObjectPoolController.Instantiate(Resources.Load<GameObject>($"Vehicles/{vehicleType}")).GetComponent<Vehicle>();
            // Placed at this object's origin with unit scale and no world rotation.
            vehicle.transform.SetParent(transform);
            
            vehicle.transform.localScale = Vector3.one;
            vehicle.transform.localPosition = Vector3.zero;
            vehicle.transform.rotation = Quaternion.identity;
            
            return vehicle;
        }

        private void SubscribeEvents()
        {
            // The handlers read activeVehicle when an event fires, not at subscription time.
            activeVehicle.control
             .OnControlComplete()
             .Subscribe(_ => SwitchVehicleToDefault())
             .AddTo(vehicleDisposables);

            inputBroker.OnInputDown()
                .Where(input => input == InputCommand.Action)
                .Subscribe(_ => activeVehicle.control.BroadcastInputDown())
                .AddTo(vehicleDisposables);

            inputBroker.OnInputHold()
                .Where(input => input == InputCommand.Action)
                .Subscribe(_ => activeVehicle.control.BroadcastInputHold())
                .AddTo(vehicleDisposables);

            inputBroker.OnInputRelease()
                .Where(input => input == InputCommand.Action)
                .Subscribe(_ => activeVehicle.control.BroadcastInputRelease())
                .AddTo(vehicleDisposables);
        }

        private void UnsubscribeEvents()
        {
            if(vehicleDisposables != null)
            {
                // Clear disposes every subscription but keeps the container usable for the next
                // vehicle.
                vehicleDisposables.Clear();
            }
        }
    }
}
