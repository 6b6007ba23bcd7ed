/*
 * Launches a 2D rigidbody at a random angle, speed and spin, scaled by the horizontal impact
 * velocity.
 */
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
    public class TossRigidbody : MonoBehaviour
    {
        [Title("Components")]
        public Rigidbody2D rb;
        
        [BoxGroup("Toss")]
        public float minForce;
        [BoxGroup("Toss")]
        public float maxForce;
        [BoxGroup("Toss")]
        public float minAngle;
        [BoxGroup("Toss")]
        public float maxAngle;

        [BoxGroup("Rotation")]
        public float minRotationSpd;
        [BoxGroup("Rotation")]
        public float maxRotationSpd;

        public void Activate(Vector2 impactVelocity)
        {
            rb.simulated = true;
            
            float angle = Random.Range(minAngle, maxAngle);
            Vector2 vec = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));
            
            float forceMagnitude = Random.Range(minForce, maxForce);
            // With angle 90, impactVelocity.x 2, force 3 and mass 1, the velocity is (0, 6). A
            // negative impact x flips both components, and a heavier body moves slower.
            Vector2 force = vec * impactVelocity.x * forceMagnitude / rb.mass;
            rb.velocity = force;

            // The integer Range excludes its upper bound, so this picks -1 or 1 with equal chance.
            int direction = (Random.Range(0, 2) == 0) ? -1 : 1;
            float rotationSpd = Random.Range(minRotationSpd, maxRotationSpd) * direction;
            rb.angularVelocity = rotationSpd;
        }
    }
}
