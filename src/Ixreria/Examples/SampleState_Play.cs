/*
 * Sample state that only logs a message on entry and does nothing on exit.
 */
using UnityEngine;

namespace Ixreria.Examples
{
    public class SampleState_Play : SampleAbstractState
    {
        public SampleState_Play(SampleFSM fsm) : base(fsm)
        { }

        public override void OnEnter()
        {
            Debug.Log("Change to Play!");
        }

        public override void OnExit()
        {
            
        }
    }
}
