using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// A critter: the config and modifiers apply to the player that hits it.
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

        protected Player player;
        protected MilestoneConfig milestone;

        void OnEnable()
        {
            onGameObjectActiveChangedE?.Invoke(true);
        }

        void OnDisable()
        {
            onGameObjectActiveChangedE?.Invoke(false);
        }

        public void Construct(Player player)
        {
            this.player = player;
        }

        public void Initialize(MilestoneConfig milestone)
        {
            this.milestone = milestone;
        }

        /// <summary>
        /// The lootbox carrier reports its catch.
        /// </summary>
        public void Damage(EnemyDamageResult result)
        {
            if (config.isLootboxCarrier)
            {
                GameEvents.OnHitLootbox();
            }
        }
    }
}
