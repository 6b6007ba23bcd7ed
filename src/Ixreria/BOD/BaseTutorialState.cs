using System;

namespace Ixreria.BOD
{
    /// <summary>
    /// Base for tutorial states; every state holds its tutorial so it can request its own successor.
    /// </summary>
    [Serializable]
    public abstract class BaseTutorialState : IState
    {
        protected TutorialFSM fsm;

        public BaseTutorialState(TutorialFSM fsm)
        {
            this.fsm = fsm;
        }

        public abstract void OnEnter();
        public abstract void OnUpdate();
        public abstract void OnExit();
    }
}
