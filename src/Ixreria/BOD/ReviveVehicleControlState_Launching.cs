/*
 * Plays the revive vehicle's default clip and waits for its Spine event named launch. At that
 * point the control applies the revive velocity and the view switches the player to flying.
 */
using Spine;
using UnityEngine;

namespace Ixreria.BOD
{
    public class ReviveVehicleControlState_Launching : BaseReviveVehicleControlState
    {
        private const string spineEvent = "launch";
        protected ReviveVehicleControl control;
        protected ReviveVehicleView view;

        public ReviveVehicleControlState_Launching(ReviveVehicleFSM fsm) : base(fsm)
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
            // Must follow PlayAnim, which sets reviveClip to the new track entry.
            SubscribeObserver();
        }

        private void PlayAnim()
        {
            view.PlayDefault();
        }

        private void SubscribeObserver()
        {
            view.reviveClip.Event += OnClipEvent;
        }

        private void UnsubscribeLaunchObserver()
        {
            view.reviveClip.Event -= OnClipEvent;
        }

        private void OnClipEvent(TrackEntry trackEntry, Spine.Event e)
        {
            // Unlike the launcher's Launching state, no state change follows the launch here.
            if(e.Data.Name == spineEvent)
            {
                control.Revive();
                view.PlayFlying();
            }
        }
    }
}
