/*
 * Runs the spring boots mechanic: a fixed number of jump charges, each spent at most once per
 * cooldown, with perfectly timed jumps adding forward speed and being counted. When the charges
 * are gone and the player is falling, the ride is finished. If every charge went to a perfect
 * jump, the Boosting state adds a final boost. OnSpringOpen swaps the jump power and the foot used
 * for ground checks between the retracted and open spring.
 */
using System.Collections;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
    [RequireComponent(typeof(SpringMovement))]
    public class SpringBootsVehicleControl : VehicleControl
    {
        [Title("Components")]
        public SpringMovement springMovement;
        public Transform foot;
        public Transform longFoot;

        [Title("Config")]
        public float springJumpPower;
        public float perfectJumpBoost;
        public float normalPower;
        public Vector2 allPerfectBoost;
        public float maximumJumpLimit;
        public float timeAfterRetracted = 0.3f;
        public float delayEnableJumpChargesUsage = 0.3f;

        [Title("Bookkeeping"), ReadOnly]
        public float jumpCharges;
        [ReadOnly]
        public float perfectInputCounter;
        [ReadOnly]
        public bool canUseJumpCharges = true;

        /// <summary>
        /// Example: with maximumJumpLimit 3, three perfect jumps bring the counter to 3 and the
        /// ride ends in a boost.
        /// </summary>
        public bool IsAllPerfectTiming => perfectInputCounter >= maximumJumpLimit;
        public bool Finished => jumpCharges <= 0 && Velocity.y < 0;

        public override void Construct(Player player)
        {
            base.Construct(player);
            springMovement.Construct(movement);
        }

        public override void Initialize()
        {
            InitMechanic();
            InitVariable();
        }

        private void InitMechanic()
        {
            OnSpringOpen(false);
            springMovement.Initialize();
            // The ride opens with a jump from the closed spring at normal power.
            springMovement.Jump();
        }

        private void InitVariable()
        {
            perfectInputCounter = 0;
            jumpCharges = maximumJumpLimit;
        }

        public void NormalJump()
        {
            UseJumpCharges();
        }

        public void PerfectJump()
        {
            // Example: a horizontal speed of 8 with perfectJumpBoost 2 becomes 10; vertical speed
            // is kept.
            Velocity = new Vector2(Velocity.x + perfectJumpBoost, Velocity.y);
            // Counted only with the charge below, so one contact within the cooldown counts once.
            if(canUseJumpCharges) perfectInputCounter++;

            UseJumpCharges();
        }

        private void UseJumpCharges()
        {
            // Jumps arriving within delayEnableJumpChargesUsage of the last counted one cost no
            // charge.
            if(canUseJumpCharges)
            {
                jumpCharges--;

                DisableUsejumpCharges();
            }
        }

        private void DisableUsejumpCharges()
        {
            canUseJumpCharges = false;
            StartCoroutine(EnableUseJumpCharges());
        }

        private IEnumerator EnableUseJumpCharges()
        {
            yield return new WaitForSeconds(delayEnableJumpChargesUsage);
            canUseJumpCharges = true;
        }

        public void OnSpringOpen(bool isOpen)
        {
            if(isOpen)
            {
                springMovement.jumpPower = springJumpPower;
                springMovement.foot = longFoot;
                // Re-checks grounding at once with the long foot, since opening the spring changes
                // which point touches the ground.
                springMovement.CheckIsGrounded();
            }

            else
            {
                springMovement.jumpPower = normalPower;
                springMovement.foot = foot;
            }
        }

        public void Boost()
        {
            Velocity = new Vector2(Velocity.x + allPerfectBoost.x, Velocity.y + allPerfectBoost.y);
        }

        public void CompleteSpring()
        {
            springMovement.Deinitialize();
            Complete();
        }
    }
}
