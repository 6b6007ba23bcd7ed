/*
 * Charging phase of the launcher. With a Perfect Launch booster it shows the perfect pose and uses
 * the booster; otherwise it ticks the segment countdown every fixed step and replays the charging
 * animation on each segment change. Either way, the next input moves to Launching.
 */
using UnityEngine;
using UniRx;

namespace Ixreria.BOD
{
    public class LauncherVehicleControlState_Charging : BaseLauncherVehicleControlState
    {
        protected CompositeDisposable disposable;
        protected LauncherVehicleControl control;
        protected LauncherVehicleView view;

        public LauncherVehicleControlState_Charging(LauncherVehicleFSM fsm) : base(fsm)
        {
            // Made once per state object and only cleared on exit, so the same container can take
            // new subscriptions.
            disposable = new CompositeDisposable();
            control = fsm.control;
            view = fsm.view;
        }

        public override void OnEnter()
        {
            Initialize();
        }

        public override void OnExit()
        {
            disposable.Clear();
        }

        public void Initialize()
        {
            if (control.boosterAvailable)
            {
                view.SetPerfectLaunch();
                Blackboard.Inventory.UseBooster(BoosterType.PerfectLaunch);
            }

            else
                SubscribeChargingObserver();
            
            control
                .OnInputDownAsObservable()
                .Subscribe(_ => Launching())
                .AddTo(disposable);
        }

        public void SubscribeChargingObserver()
        {
            Observable.EveryFixedUpdate()
                .Subscribe(_ => control.CountdownTimer())
                .AddTo(disposable);

            // The reactive index emits its current value on subscribe, so the first segment's
            // animation starts at once.
            control.index
                .Subscribe(_ => view.PlayChargingAnim())
                .AddTo(disposable);
        }

        private void Launching()
        {
            fsm.ChangeState(new LauncherVehicleControlState_Launching(fsm));
        }
    }
}
