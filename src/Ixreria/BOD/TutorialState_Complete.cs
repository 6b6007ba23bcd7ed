using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// Last state of every tutorial: records it as completed, reports it (the unlock tracker and
    /// analytics listen) and removes the tutorial.
    /// </summary>
    public class TutorialState_Complete : BaseTutorialState
    {
        public TutorialState_Complete(TutorialFSM fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            Blackboard.Tutorial.Complete(fsm.ID);
            AppEvents.BroadcastTutorialComplete(fsm.ID);
            Object.Destroy(fsm.gameObject);
        }

        public override void OnExit()
        {

        }

        public override void OnUpdate()
        {

        }
    }
}
