using System;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    /// <summary>
    /// A building along the road; it hands on the player's hits to whoever listens.
    /// </summary>
    public class Building : MonoBehaviour, IEntity
    {
        private Subject<Movement> onDamageByPlayer;

        public void Construct(Player player)
        {
        }

        public void Initialize(MilestoneConfig milestone)
        {
        }

        public void BroadcastOnDamageByPlayer(Movement playerMovement)
        {
            if (onDamageByPlayer != null) onDamageByPlayer.OnNext(playerMovement);
        }

        public IObservable<Movement> OnDamageByPlayer() => onDamageByPlayer ?? (onDamageByPlayer = new Subject<Movement>());
    }
}
