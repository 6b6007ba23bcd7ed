/*
 * Tracks jump charges: a capacity equal to the underpants' base charge plus any extra charge, a
 * current count kept between 0 and that capacity, and recharge points earned by hitting enemies.
 * Construct runs once, fills the base charge, and subscribes to enemy collisions so each hit adds
 * the enemy's recharge points while charges are below capacity. Reaching the threshold converts
 * the points into one charge.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using UniRx;

namespace Ixreria.BOD
{
    public class PlayerJump : MonoBehaviour
    {
        [TitleAttribute("Components")]
        public Player               player;
        public PlayerCollision      playerCollision;   

        public int                  baseCharge { get{ return underpants.jumpCharge; } }
        public float                pointsToGainCharge { get{ return underpants.jumpChargePoints; } } 
    
        [ReadOnly]
        public IntReactiveProperty extraCharge = new IntReactiveProperty();
        [ReadOnly]
        public IntReactiveProperty charge = new IntReactiveProperty();
        [ReadOnly]
        public FloatReactiveProperty rechargePoints = new FloatReactiveProperty();
        [TitleAttribute("Config")]
        public ExtraJumpConfig   boosterConfig;

        public int MaxCharge { get { return baseCharge + extraCharge.Value; } }
        public bool isMaxCharge { get{ return charge.Value >= MaxCharge; } }
        public float ChargePerc { get{ return rechargePoints.Value / pointsToGainCharge; } }
        [TitleAttribute("Bookkeeping")]
        Underpants underpants;
        bool isConstructed = false;

        public void Construct(Underpants underpants)
        {
            // only execute it once for prefab
            if(!isConstructed)
            {
                this.underpants = underpants;
                // baseCharge reads underpants, so underpants must be assigned before this call.
                AddCharge(baseCharge);

                // The filter is checked on each hit, so no points accumulate while charges are
                // full; TakeUntilDestroy ends the subscription together with this component.
                playerCollision.OnCollideEnemy()
                .Where(_ => !isMaxCharge)
                .TakeUntilDestroy(this)
                .Subscribe(enemy => Recharge(enemy.config.rechargePoint));

                isConstructed = true;
            }
        }

        private void Recharge(int amount)
        {
            rechargePoints.Value += amount;
            // Leftover points are discarded: with a threshold of 10, 8 points plus a hit worth 5
            // make 13, which resets to 0 and adds one charge, so 3 points are lost.
            if(rechargePoints.Value >= pointsToGainCharge)
            {
                rechargePoints.Value = 0;
                AddCharge(1);
            }
        }

        public void AddCharge(int amount = 1)
        {
            charge.Value = Mathf.Clamp(charge.Value + amount, 0, MaxCharge);
        }

        public void UseCharge(int amount = 1)
        {
            charge.Value = Mathf.Clamp(charge.Value - amount, 0, MaxCharge);
        }

        /// <summary>
        /// Extra capacity is set, not added, and it is raised before AddCharge so the new charges
        /// fit: base 2 and a full charge of 2 with an extra of 1 give a max of 3 and a charge of 3.
        /// </summary>
        public void SetExtraCharge()
        {
            extraCharge.Value = boosterConfig.charge;
            AddCharge(extraCharge.Value);
        }
    }

    [Serializable]
    public class PlayerJumpConfig
    {
        public int baseCharge;
        public int pointsToRechargeJump;
    }
}
