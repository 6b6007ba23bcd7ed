// Stand-in for UnityEngine's 2D physics (Rigidbody2D): a plain body integrated by Physics2D on each fixed step.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    [System.Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool simulated = true;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public RigidbodyConstraints2D constraints;

        Vector2 force;
        internal Vector2 step;   // how far the last fixed step moved the body

        void Awake() { Physics2D.Register(this); }

        public void AddForce(Vector2 force) { this.force += force; }

        internal bool IsDynamic => bodyType == RigidbodyType2D.Dynamic;
        internal bool Frozen(RigidbodyConstraints2D c) => (constraints & c) != 0;

        // One fixed step: gravity and forces change a dynamic body's velocity, then velocity moves the transform.
        internal void Integrate(float dt)
        {
            step = Vector2.zero;
            if (bodyType == RigidbodyType2D.Static) { velocity = Vector2.zero; angularVelocity = 0f; force = Vector2.zero; return; }
            if (IsDynamic)
                velocity += (Physics2D.gravity * gravityScale + force / (mass > 0f ? mass : 1f)) * dt;
            force = Vector2.zero;
            if (Frozen(RigidbodyConstraints2D.FreezePositionX)) velocity.x = 0f;
            if (Frozen(RigidbodyConstraints2D.FreezePositionY)) velocity.y = 0f;
            if (Frozen(RigidbodyConstraints2D.FreezeRotation)) angularVelocity = 0f;
            step = velocity * dt;
            if (velocity != Vector2.zero) transform.position += (Vector3)step;
            if (angularVelocity != 0f) transform.rotation *= Quaternion.Euler(new Vector3(0f, 0f, angularVelocity * dt));
        }
    }
}
