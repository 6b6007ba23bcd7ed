/*
 * Drives the default vehicle while it is in motion. Entering enables movement simulation, then
 * input, speed state, grounding and boss-defeat streams are wired to jumps, the meteor slam and
 * state changes. Dying hands over to WaitingForRevive, and beating a boss hands over to
 * DefeatBoss. Stream subscriptions share one CompositeDisposable made on each entry and disposed
 * on exit, while the static game event is added and removed by hand.
 */
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class DefaultVehicleControlState_Moving : BaseDefaultVehicleControlState
    {
        private DefaultVehicleControl control;
        private DefaultVehicleView view;
        private MeteorSlam meteorSlam;

        /// <summary>
        /// Recreated in OnEnter because OnExit disposes it, and a disposed CompositeDisposable
        /// cannot hold new subscriptions.
        /// </summary>
        private CompositeDisposable disposable;

        public DefaultVehicleControlState_Moving(DefaultVehicleFSM fsm) : base(fsm)
        {
            control = fsm.control;
            view = fsm.view;
            meteorSlam = fsm.meteorSlam;
        }

        public override void OnEnter()
        {
            disposable = new CompositeDisposable();

            Initialize();
            SubscribeObservers();
            SubscribeEvent();
        }

        public override void OnExit()
        {
            // The game event is a plain event, not part of the disposable, so it must be removed
            // here or the handler would outlive the state.
            GameEvents.onPlayerBeyondTheWallE -= OnBeyondTheWall;

            disposable.Dispose();
        }

        private void Initialize()
        {
            control.movement.SetActiveSimulation(true);
        }

        private void SubscribeObservers()
        {
            SubscribeMovementObserver();
        }

        private void SubscribeMovementObserver()
        {
            control
                .OnInputDownAsObservable()
                .Subscribe(_ => OnInputDown())
                .AddTo(disposable);

            control.speedState
                .Where(value => value == DefaultVehicleSpeedState.Dead)
                .Subscribe(_ => OnDead())
                .AddTo(disposable);

            control.isGrounded
                .Where(isGrounded => isGrounded)
                .Subscribe(_ => OnLanded())
                .AddTo(disposable);

            control
                .OnDefeatBoss()
                .Subscribe(_ => OnDefeatBoss())
                .AddTo(disposable);
        }

        private void SubscribeEvent()
        {
            GameEvents.onPlayerBeyondTheWallE += OnBeyondTheWall;
        }
        
        private void OnInputDown()
        {
            control.Jump();
        }
        
        private void OnLanded()
        {
            // A slam only fires on landing when it is ready; otherwise landing does nothing here.
            if (meteorSlam.isReady.Value)
            {
                meteorSlam.Activate();
            }
        }

        private void OnDead()
        {
            fsm.ChangeState(new DefaultVehicleControlState_WaitingForRevive(fsm));
        }

        private void OnBeyondTheWall()
        {
            control.isControlActive.Value = false;
        }
        
        private void OnDefeatBoss()
        {
            fsm.ChangeState(new DefaultVehicleControlState_DefeatBoss(fsm));
        }
    }
}
