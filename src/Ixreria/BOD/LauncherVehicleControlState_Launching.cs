/*
 * Plays the launch animation and waits for its Spine event named launch. On that event the control
 * applies the launch velocity, the view switches to flying and the FSM clears its state.
 */
using Spine;
using UnityEngine;

namespace Ixreria.BOD
{
    public class LauncherVehicleControlState_Launching : BaseLauncherVehicleControlState
    {
        private const string spineEvent = "launch";
        protected LauncherVehicleControl control;
        protected LauncherVehicleView view;

        public LauncherVehicleControlState_Launching(LauncherVehicleFSM fsm) : base(fsm)
        {
            control = fsm.control;
            view = fsm.view;
        }

        public override void OnEnter()
        {
            Initialize();
        }

        public override void OnExit()
        {
            UnsubscribeLaunchObserver();
        }

        private void Initialize()
        {
            PlayAnim();
            // Subscribed after PlayAnim because the animation call is what sets LaunchingClip;
            // hooking first would attach to the previous track entry.
            SubscribeLaunchObserver();
        }

        private void SubscribeLaunchObserver()
        {
            view.LaunchingClip.Event += OnClipEvent;
        }

        private void UnsubscribeLaunchObserver()
        {
            // Unhooked on exit so the clip's event no longer reaches this state.
            view.LaunchingClip.Event -= OnClipEvent;
        }

        private void OnClipEvent(TrackEntry trackEntry, Spine.Event e)
        {
            if(e.Data.Name == spineEvent)
                Launch();
        }

        private void PlayAnim()
        {
            view.PlayLaunchingAnim();
        }

        private void Launch()
        {
            control.Launch();
            view.PlayFlying();
            fsm.ClearState();
        }
    }
}
