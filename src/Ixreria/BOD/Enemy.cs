using UniRx;
using UniRx.Triggers;
using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// A critter: the config and modifiers apply to the player that hits it. Once initialized it runs
    /// at the player; a hit by the player or a wall sends it back to the pool.
    /// </summary>
    public class Enemy : MonoBehaviour, IEntity
    {
        public delegate void GameObjectActiveChangedHandler(bool isActive);
        /// <summary>
        /// Raised when any enemy is enabled or disabled; the spawner counts active enemies with it.
        /// </summary>
        public static event GameObjectActiveChangedHandler onGameObjectActiveChangedE;

        public EnemyConfig config;
        public PlayerModifiers modifiers;
        public Movement movement;
        public Collider2D enemyCollider;
        public float runSpeed;

        void OnEnable()
        {
            // Its own trigger reports the walls it runs into.
            enemyCollider.OnTriggerEnter2DAsObservable()
                .TakeUntilDisable(this)
                .Subscribe(target => CollisionResolver.Resolve(enemyCollider, target));
            onGameObjectActiveChangedE?.Invoke(true);
        }

        void OnDisable()
        {
            onGameObjectActiveChangedE?.Invoke(false);
        }

        public void Construct(Player player)
        {
        }

        /// <summary>
        /// A critter that slows the player slows by its milestone's normalSlow.
        /// </summary>
        public void Initialize(MilestoneConfig milestone)
        {
            if (modifiers.GetValue(PlayerModifierType.SlowDown) != null)
                modifiers.Add(PlayerModifierType.SlowDown, milestone.normalSlow);
            movement.Velocity = new Vector2(-runSpeed, movement.Velocity.y);
        }

        /// <summary>
        /// The lootbox carrier reports its catch by the player.
        /// </summary>
        public void Damage(EnemyDamageResult result)
        {
            if (config.isLootboxCarrier && result.source == DamageSource.Player)
            {
                GameEvents.OnHitLootbox();
            }
            ObjectPoolController.Destroy(gameObject);
        }
    }
}
