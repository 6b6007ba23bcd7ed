/*
 * Thin wrapper over a Rigidbody2D that exposes its velocity and lets callers toggle simulation and
 * gravity. Awake records the starting gravity scale so it can be restored later.
 */
using UnityEngine;

namespace Ixreria.BOD
{
    public class Movement : MonoBehaviour
    {
        public Rigidbody2D rb;

        float initGravity;

        public Vector2 Velocity {
            get { return rb.velocity; }
            set { rb.velocity = value; }
        }

        void Awake()
        {
            initGravity = rb.gravityScale;
        }

        public void SetActiveSimulation(bool isActive)
        {
            rb.simulated = isActive;
        }

        public void SetActiveGravity(bool isActive)
        {
            if (isActive)
            {
                rb.gravityScale = initGravity;
            }
            else
            {
                // Turning gravity off also zeroes vertical speed, so the body holds its height
                // instead of drifting at its last y velocity.
                rb.gravityScale = 0f;
                var v = rb.velocity;
                v.y = 0f;
                rb.velocity = v;
            }
        }
    }
}
