/*
 * Short window after input in which the spring is open. A spring jump in that window counts as
 * perfect, and either that jump or the timeAfterRetracted timer returns to Jumping. The retract
 * animation plays first, then the observers are set up, then the spring opens.
 */
using System;
using UnityEngine;
using UniRx;

namespace Ixreria.BOD
{
    public class SpringBootsVehicleControlState_Retracting : BaseSpringBootsVehicleControlState
    {
        protected SpringBootsVehicleControl control;
        protected SpringBootsVehicleView view;
        protected SpringMovement springMovement;
        protected CompositeDisposable disposable;

        public SpringBootsVehicleControlState_Retracting(SpringBootsVehicleFSM fsm) : base(fsm)
        {
            control = fsm.control;
            view = fsm.view;
            springMovement = control.springMovement;
            disposable = new CompositeDisposable();
        }

        public override void OnEnter()
        {
            Initialize();
        }

        public override void OnExit()
        {
            disposable.Clear();
        }

        private void Initialize()
        {
            PlayAnim();
            InitializeVariable();
            SubscribeObserver();

            // Opened only after the subscriptions exist, so the jump observer is already listening
            // when OnSpringOpen swaps to the long foot and re-checks grounding.
            control.OnSpringOpen(true);
        }

        private void PlayAnim()
        {
            view.PlayRetractAnimation(true);
        }

        private void InitializeVariable()
        {
        }

        private void SubscribeObserver()
        {
            springMovement.OnJump()
                .Subscribe(_ => OnJump())
                .AddTo(disposable);

            Observable.Timer(TimeSpan.FromSeconds(control.timeAfterRetracted))
                .Subscribe(_ => CloseSpring())
                .AddTo(disposable);
        }

        private void OnJump()
        {
            control.PerfectJump();
            // PerfectJump runs before the state change, so the charge and counter are updated
            // while this state is still current.
            CloseSpring();

            view.PlayJumpHitAnimation();
        }

        private void CloseSpring()
        {
            fsm.ChangeState(new SpringBootsVehicleControlState_Jumping(fsm));
        }
    }
}
