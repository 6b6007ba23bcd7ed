/*
 * Makes one body follow another body's velocity while it is active. On each physics step it copies
 * the source's velocity and lowers x by a random offset that is chosen once at Start. It keeps its
 * own y velocity and writes the result to its own movement. Construct must supply the source
 * before Activate(true).
 */
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class ConvoyMovement : MonoBehaviour
    {
        public Movement movement;

        [BoxGroup("Variables")] public float minRandomSpeedOffset;
        [BoxGroup("Variables")] public float maxRandomSpeedOffset;
        [BoxGroup("Variables")] public float minimumXVelocity;
        
        private Movement source;
        private float randomSpeedOffset;
        private bool isActive;

        Vector2 __velocity;

        public void Construct(Movement source)
        {
            this.source = source;
        }

        void Start()
        {
            randomSpeedOffset = Random.Range(minRandomSpeedOffset, maxRandomSpeedOffset);
        }

        public void Activate(bool isActive)
        {
            this.isActive = isActive;
        }

        void FixedUpdate()
        {
            if ( ! isActive) { return; }
            UpdateVelocity();
        }

        void UpdateVelocity()
        {
            __velocity = source.Velocity;
            var v = __velocity.x - randomSpeedOffset;
            // Clamp with v as its own upper bound works only as a floor. With source x 5, offset 2
            // and minimum 4, the result is 4; with source x 8, it is 6.
            __velocity.x = Mathf.Clamp(v, minimumXVelocity, v);
            // Keeps this body's own vertical velocity, so its gravity and jumps are not
            // overwritten by the source.
            __velocity.y = movement.Velocity.y;
            
            movement.Velocity = __velocity;
        }
    }
}
