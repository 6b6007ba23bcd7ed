/*
 * Base for a vehicle's collision handling. Construct stores the player's collider and creates a
 * new disposable, Initialize routes trigger entries on both the player and vehicle colliders to
 * the collision resolver, and Deconstruct disposes those subscriptions. Subclasses override the
 * enemy, wall and boss hooks, and by default a wall entry succeeds.
 */
using Sirenix.OdinInspector;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

namespace Ixreria.BOD
{
    public abstract class VehicleCollision : MonoBehaviour
    {
        [TitleGroup("Components")]
        public Collider2D vehicleCollider;
        Collider2D playerCollider;
        CompositeDisposable disposable;
        
        public void Construct(Collider2D playerCollider)
        {
            this.disposable = new CompositeDisposable();
            this.playerCollider = playerCollider;
        }

        public void Deconstruct()
        {
            // A disposed container cannot take new subscriptions, so Construct, which creates a
            // new one, must run again before another Initialize.
            if ( ! disposable.IsDisposed) { disposable.Dispose(); }
        }

        public virtual void Initialize()
        {
            SubscribeTrigger(playerCollider);
            SubscribeTrigger(vehicleCollider);
        }

        void SubscribeTrigger(Collider2D collider)
        {
            // A missing collider is skipped, so a vehicle without its own collider still reports
            // hits on the player's collider.
            if (collider == null) { return; }
            collider.OnTriggerEnter2DAsObservable()
                    .Subscribe(target => CollisionResolver.Resolve(collider, target))
                    .AddTo(disposable);
        }

        public virtual void OnCollideEnemy(Enemy enemy) { }
        public virtual bool OnEnterWall(Wall wall) { return true; }
        public virtual void OnExitWall(Wall wall) { }
        public virtual void OnCollideBoss(bool success) { }
    }
}
