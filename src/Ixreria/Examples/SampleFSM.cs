/*
 * Sample machine that starts in a Ready state with health 10 and enters a new Play state each time
 * A is pressed.
 */
using UnityEngine;

namespace Ixreria.Examples
{
    public class SampleFSM : MonoBehaviourFSM
    {
        void Start()
        {
            Initialize();
        }

        public override void Initialize()
        {
            ChangeState(new SampleState_Ready(this, 10));
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                ChangeState(new SampleState_Play(this));
            }
        }
    }
}
