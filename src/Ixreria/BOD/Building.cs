using System;
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// A building along the road; it hands on the player's hits to whoever listens. Its state
    /// machine keeps it standing until the hero crashes into it, then collapses it, tossing its
    /// debris and taking the milestone's building slow off the hero.
    /// </summary>
    public class Building : MonoBehaviour, IEntity
    {
        [Title("Components")]
        public BuildingFSM fsm;
        public Collider2D buildingCollider;
        public TossRigidbody[] debris;

        [ReadOnly] public Player player;
        [ReadOnly] public float slow;

        private Subject<Movement> onDamageByPlayer;

        public void Construct(Player player)
        {
            this.player = player;
        }

        public void Initialize(MilestoneConfig milestone)
        {
            slow = milestone.buildingSlow;
            fsm.Initialize();
        }

        public void BroadcastOnDamageByPlayer(Movement playerMovement)
        {
            if (onDamageByPlayer != null) onDamageByPlayer.OnNext(playerMovement);
        }

        public IObservable<Movement> OnDamageByPlayer() => onDamageByPlayer ?? (onDamageByPlayer = new Subject<Movement>());
    }
}
