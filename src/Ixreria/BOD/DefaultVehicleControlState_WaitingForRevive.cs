/*
 * After a death, waits for the vehicle to touch ground and stops its movement simulation. Then,
 * 1.5 seconds later, it either spends a Revive booster and switches to the Revive vehicle or moves
 * to the Dead state. The coroutine runs on the control component, so OnExit stops it as well as
 * disposing the grounding subscription.
 */
using System.Collections;
using UnityEngine;
using UniRx;

namespace Ixreria.BOD
{
    public class DefaultVehicleControlState_WaitingForRevive : BaseDefaultVehicleControlState
    {
        private DefaultVehicleControl control;
        private DefaultVehicleView view;
        private CompositeDisposable disposables;
        private Coroutine coroutine;
        
        public DefaultVehicleControlState_WaitingForRevive(DefaultVehicleFSM fsm) : base(fsm)
        {
            control = fsm.control;
            view = fsm.view;
        }

        public override void OnEnter()
        {
            disposables = new CompositeDisposable();
            control.isGrounded
                .Where(value => value == true)
                .Subscribe(_ => OnLanded())
                .AddTo(disposables);
        }

        public override void OnExit()
        {
            if(coroutine != null)
                control.StopCoroutine(coroutine);
            // Guards against disposing the container twice.
            if(!disposables.IsDisposed)
                disposables.Dispose();
        }

        private void OnLanded()
        {
            control.movement.SetActiveSimulation(false);
            coroutine = control.StartCoroutine(WaitForRevive());
        }

        private IEnumerator WaitForRevive()
        {
            yield return new WaitForSeconds(1.5f);
            if (control.canRevive)
            {
                Blackboard.Inventory.UseBooster(BoosterType.Revive);
                control.player.vehicleController.TrySwitchVehicle(new VehicleConfig(VehicleType.Revive));
                // Cleared so that a later death, seeing this flag false, goes to the Dead state
                // instead of reviving again.
                control.canRevive = false;
            }
            else
            {
                fsm.ChangeState(new DefaultVehicleControlState_Dead(fsm));
            }
        }
    }
}
