// Stand-in for UnityEngine's 2D colliders: each collider is an axis-aligned box in world space.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        void Awake() { Physics2D.Register(this); }

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        public Bounds bounds
        {
            get { Box(out var min, out var max); return new Bounds((Vector3)((min + max) * 0.5f), (Vector3)(max - min)); }
        }

        // Half of the local size before scaling.
        internal abstract Vector2 LocalHalfSize { get; }

        internal void Box(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale;
            Vector2 scale = new Vector2(System.Math.Abs(s.x), System.Math.Abs(s.y));
            Vector2 center = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            Vector2 half = new Vector2(LocalHalfSize.x * scale.x, LocalHalfSize.y * scale.y);
            min = center - half;
            max = center + half;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalHalfSize => size * 0.5f;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// Unity scales a circle's radius by the larger of the x and y scales, but here each axis
        /// scales on its own, which gives a box.
        /// </summary>
        internal override Vector2 LocalHalfSize => new Vector2(radius, radius);
    }
}
