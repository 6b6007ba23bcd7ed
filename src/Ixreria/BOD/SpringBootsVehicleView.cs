/*
 * Animates the spring boots and plays their feedback: retract or plain jump clips on the vehicle,
 * the player's default and finish poses, and a shake, effect and sound on jump hits and boosts.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
    public class SpringBootsVehicleView : VehicleView
    {
        [Title("Shake Config")]
        [ShakeID]
        public string jumpShake;
        [ShakeID]
        public string boostShake;

        [Title("VFX Config")]
        [VfxID]
        public string jumpVFX;

        public override void Initialize()
        {
            PlayRetractAnimation(false);
            playerAnim.Set(PlayerAnimationName.springBoots_default, true);
        }

        public void PlayRetractAnimation(bool retract)
        {
            // Passing true picks the _action variant of the jump clip.
            var action = retract ? "_action" : "";
            vehicleAnim.state.SetAnimation(0, "jumping_onRide" + action, false);
            // Queued with no delay after the one-shot clip so the vehicle settles back into the
            // looping idle.
            vehicleAnim.state.AddAnimation(0, "default_onRide", true, 0);

            if(retract)
                MonoBehaviourSingleton<AudioPlayer>.Instance.PlaySFX(SfxGame.springBoots);
        }
        public void PlayJumpHitAnimation()
        {
            MonoBehaviourSingleton<CameraController>.Instance.Shake(jumpShake);
            // The effect spawns at the vehicle's x but at y 0, not at the vehicle's own height.
            MonoBehaviourSingleton<VFXManager>.Instance.SpawnVFX(jumpVFX, new Vector2(transform.position.x, 0));
            MonoBehaviourSingleton<AudioPlayer>.Instance.PlaySFX(SfxGame.springBoots_hit);
        }

        public void PlayFinishPose()
        {
            playerAnim.Set(PlayerAnimationName.breakWall, true);
        }

        public void Boost()
        {
            MonoBehaviourSingleton<CameraController>.Instance.Shake(boostShake);
        }
    }
}
