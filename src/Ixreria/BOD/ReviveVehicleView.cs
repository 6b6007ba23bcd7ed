/*
 * Plays the revive clip and keeps its track entry for event listeners; on launch it sets the
 * player flying with smoke, a camera shake and a bomb sound.
 */
using UnityEngine;
using Spine;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
    public class ReviveVehicleView : VehicleView
    {
        [Title("VFX Config")]
        [ShakeID]
        public string launchShake;

        TrackEntry __clip;
        public TrackEntry reviveClip => __clip;

        public override void Initialize()
        {
        }

        public void PlayDefault()
        {
            // Non-looping, so its launch event is raised once per play.
            __clip = vehicleAnim.SetAnimation("default", false);
        }

        public void PlayFlying()
        {
            playerAnim.Set(PlayerAnimationName.flying, true);
            playerAnim.SetSmoke(true);
            MonoBehaviourSingleton<CameraController>.Instance.Shake(launchShake);
            MonoBehaviourSingleton<AudioPlayer>.Instance.PlaySFX(SfxGame.bomb);
        }
    }
}
