/*
 * Default spring-boots state: it closes the spring, spends a normal charge on each spring jump and
 * moves to Retracting on input. Each fixed step it checks whether the ride is over. A finished
 * ride shows the finish pose, then either boosts when every charge was perfect or completes the
 * spring directly. Subscriptions go in a disposable that is cleared on exit.
 */
using System;
using UniRx;

namespace Ixreria.BOD
{
    public class SpringBootsVehicleControlState_Jumping : BaseSpringBootsVehicleControlState
    {
        protected SpringBootsVehicleControl control;
        protected SpringBootsVehicleView view;
        protected SpringMovement springMovement;
        protected CompositeDisposable disposable;

        public SpringBootsVehicleControlState_Jumping(SpringBootsVehicleFSM fsm) : base(fsm)
        {
            control = fsm.control;
            view = fsm.view;
            springMovement = control.springMovement;
            // Cleared rather than disposed on exit, so the object could subscribe again, though
            // each ChangeState here builds a new state anyway.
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
            InitializeVariable();
            SubscribeObserver();
        }

        private void InitializeVariable()
        {
            control.OnSpringOpen(false);
        }

        private void SubscribeObserver()
        {
            Observable.EveryFixedUpdate()
                .Subscribe(_ => CheckJumpLimit())
                .AddTo(disposable);

            springMovement.OnJump()
                .Subscribe(_ => OnJump())
                .AddTo(disposable);

            control
                .OnInputDownAsObservable()
                .Subscribe(_ => OnInputDown())
                .AddTo(disposable);
        }

        private void OnJump()
        {
            view.PlayRetractAnimation(false);
            control.NormalJump();
        }

        private void OnInputDown()
        {
            fsm.ChangeState(new SpringBootsVehicleControlState_Retracting(fsm));
        }

        private void CheckJumpLimit()
        {
            // Finished needs no charges left and a downward velocity, so the last jump completes
            // its rise first.
            if(control.Finished)
            {
                view.PlayFinishPose();

                if(control.IsAllPerfectTiming)
                    fsm.ChangeState(new SpringBootsVehicleControlState_Boosting(fsm));

                else
                    control.CompleteSpring();
            }
        }
    }
}
