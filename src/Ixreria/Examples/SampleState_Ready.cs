/*
 * Sample state that keeps a health value given at construction and logs it on entry; exit does
 * nothing.
 */
using UnityEngine;

namespace Ixreria.Examples
{
    public class SampleState_Ready : SampleAbstractState
    {
        float health;
        public SampleState_Ready(SampleFSM fsm, float health) : base(fsm)
        {
            this.health = health;
        }

        public override void OnEnter()
        {
            Debug.Log($"My Health = {health}");
        }

        public override void OnExit()
        {
            
        }
    }
}
