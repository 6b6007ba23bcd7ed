/*
 * Holds one active IState. ChangeState exits the current state, records it as previousState and
 * enters the new one. Update forwards each frame to the active state's OnUpdate. ClearState does
 * the same with null, leaving no active state.
 */
using UnityEngine;

namespace Ixreria
{
    public class MonoBehaviourFSM : MonoBehaviour
    {
        IState activeState;
        public IState previousState;

        public void ChangeState(IState newState)
        {
            ExitActiveState();

            EnterState(newState);
        }

        public void ClearState()
        {
            ExitActiveState();

            EnterState(null);
        }

        void ExitActiveState()
        {
            if (activeState != null)
            {
                activeState.OnExit();
            }
        }

        void EnterState(IState newState)
        {
            // previousState is set before OnEnter runs, so the new state can read it there.
            previousState = activeState;
            activeState = newState;
            if (activeState != null)
            {
                activeState.OnEnter();
            }
        }

        public virtual void Initialize() { }

        void Update()
        {
            if (activeState != null)
            {
                activeState.OnUpdate();
            }
        }
    }
}
