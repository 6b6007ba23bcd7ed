/*
 * Drives the player's Spine animation plus two code-driven effects on this transform: spinning
 * about z in proportion to horizontal velocity, and small random hops while moving fast. Set
 * switches the animation, first resetting rotation and position unless told not to, and turns on
 * spinning for the rolling and flying_thorn animations. Bouncing is turned on separately by
 * EnableBouncing. Update applies whichever effects are on each frame.
 */
using System;
using Sirenix.OdinInspector;
using Spine.Unity;
using UnityEngine;

namespace Ixreria.BOD
{
    public class PlayerAnimation : MonoBehaviour
    {
        public SkeletonAnimation skeletonAnim;
        public Movement movement;
        public float bounceThreshold;
        public float minimumBounceHeight;
        public float maximumBounceHeight;

        public ParticleSystem smokeTrail;
        public ParticleSystem thornParticle;

        [ShowInInspector, ReadOnly]
        float rotationMult;
        [ShowInInspector, ReadOnly]
        bool isRotating = false;
        [ShowInInspector, ReadOnly]
        bool isBouncing = false;
        float offset = 0;

        /// <summary>
        /// A resetting call also switches bouncing off, so EnableBouncing must be called again
        /// afterwards; with doReset false, any running spin keeps going.
        /// </summary>
        public void Set(PlayerAnimationName animName, bool isLooping = false, bool doReset = true)
        {
            if(doReset)
            {
                Reset();
            }

            SetSmoke(false);
            
            // Checks the animation still playing on track 0 before the switch, so the thorn
            // particle plays when leaving or restarting flying_thorn.
            if(skeletonAnim.AnimationState.GetCurrent(0).Animation.Name == PlayerAnimationName.flying_thorn.ToString())
            {
                thornParticle.Play();
            }

            SpineUtility.SetAnimation(skeletonAnim, animName.ToString(), isLooping);
            SetRotationEffect(animName);
        }

        public void Add(PlayerAnimationName animName, bool isLooping)
        {
            SpineUtility.AddAnimation(skeletonAnim, animName.ToString(), isLooping, 0);
        }

        public void EnableBouncing()
        {
            isBouncing = true;
        }
        public void SetSmoke(bool play)
        {
            if(play)
            {
                smokeTrail.Play();
                return;
            }
            
            // StopEmitting lets particles already emitted finish rather than clearing them.
            smokeTrail.Stop(true, ParticleSystemStopBehavior.StopEmitting);
        }
        void Update()
        {
            if(isRotating)
            {
                Rotate();
            }

            if(isBouncing)
            {
                Bounce();
            }
        }

        void SetRotationEffect(PlayerAnimationName animName)
        {
            switch(animName)
            {
                case PlayerAnimationName.rolling :
                    EnableRotation(1);
                break;
                case PlayerAnimationName.flying_thorn :
                    EnableRotation(0.5f);
                break;
            }
        }

        void EnableRotation(float multiplier)
        {
            isRotating = true;
            rotationMult = multiplier;
        }

        void Reset()
        {
            ResetRotation();
            ResetPosition();
        }

        void ResetPosition()
        {
            offset = 0;
            transform.localPosition = Vector3.zero;
            isBouncing = false;
        }
        void ResetRotation()
        {
            transform.rotation = Quaternion.identity;
            isRotating = false;
        }

        // Rotation Effect
        void Rotate()
        {
            // Treats horizontal velocity as an angular speed in radians per second: at velocity 2,
            // multiplier 1 and a 0.02 s frame, z drops by about 2.29 degrees, so moving right
            // spins clockwise.
            var newRot = -(movement.Velocity.x * rotationMult * Mathf.Rad2Deg) * Time.deltaTime;
            Vector3 eular = transform.rotation.eulerAngles;
            eular.z += newRot;
            transform.rotation = Quaternion.Euler(eular);
        }
        
        // Bounce Effect
        void Bounce()
        {
            Vector3 pos = transform.localPosition;

            // Above the threshold, a new hop starts whenever the transform is on the ground; below
            // it, a hop in progress finishes but no new one starts.
            if(movement.Velocity.x >= bounceThreshold)
            {
                if(pos.y <= 0)
                {
                    // The range is used as a starting upward speed in units per second, not as a
                    // height.
                    offset = UnityEngine.Random.Range(minimumBounceHeight, maximumBounceHeight);
                }

                SetBouncePosition();
                return;
            }
            else if(pos.y > 0)
            {
                SetBouncePosition();
            }
        }

        void SetBouncePosition()
        {
            Vector3 pos = transform.localPosition;
            // A simple ballistic step clamped at ground level: an offset of 5, gravity of -9.81
            // and a 0.02 s frame raise y by 0.1 and leave the offset at about 4.80.
            pos.y = Mathf.Max(0f, pos.y + (offset * Time.deltaTime));
            offset += Physics2D.gravity.y * Time.deltaTime;

            transform.localPosition = pos;
        }
    }
}
