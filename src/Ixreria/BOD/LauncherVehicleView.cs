/*
 * Presents the launcher: charging, perfect-launch, launching and flying animations with matching
 * sounds, camera shakes and effects. The Charging and Launching states call it, and it reads the
 * control's current segment to pick names. The launch clip's track entry is kept so Launching can
 * listen to its events. The perfect-launch flag set by SetPerfectLaunch switches both the launch
 * clip and the flying effects.
 */
using UnityEngine;
using Spine;
using Sirenix.OdinInspector;

namespace Ixreria.BOD
{
    public class LauncherVehicleView : VehicleView
    {
        public LauncherVehicleControl control;
        public float slowMotion;
        public float slowMotionDuration;

        [Title("Shake Config")]
        [ShakeID]
        public string launchShake;
        [ShakeID]
        public string perfectLaunchShake;

        [Title("VFX Config")]
        public ParticleSystem woodLaunchVfx;

        TrackEntry __launchingClip;
        public TrackEntry LaunchingClip => __launchingClip;
        /// <summary>
        /// Only valid after PlayLaunchingAnim has stored a track entry.
        /// </summary>
        public float LaunchingClipDuration => __launchingClip.AnimationEnd;

        /// <summary>
        /// Set by SetPerfectLaunch; each activation's Initialize clears it.
        /// </summary>
        bool isPerfectLaunching;
        private TimeController timeController;

        public override void Initialize()
        {
            timeController = control.player.timeController;
            isPerfectLaunching = false;
        }

        public void SetPerfectLaunch()
        {
            isPerfectLaunching = true;

            vehicleAnim.SetAnimation("ready_perfectLaunch", true);

            MonoBehaviourSingleton<AudioPlayer>.Instance.StopCurrentSFX();
            MonoBehaviourSingleton<AudioPlayer>.Instance.PlaySFX(SfxGame.ready_perfectLaunch);
        }

        public void PlayChargingAnim()
        {
            // The segment type's name is used as both the looping animation name and the sound
            // name.
            var type = control.CurrentConfig.type.ToString();

            vehicleAnim.SetAnimation(type, true);

            MonoBehaviourSingleton<AudioPlayer>.Instance.StopCurrentSFX();
            MonoBehaviourSingleton<AudioPlayer>.Instance.PlaySFX(type);
        }

        public void SetSlowMo()
        {
            timeController.SetTimeScaleForPeriodOfTime(slowMotion, slowMotionDuration);
        }

        public void PlayLaunchingAnim()
        {
            SetPlayerLaunchingAnim();
            SetVehicleLaunchingAnim();
        }

        private void SetPlayerLaunchingAnim()
        {
            playerAnim.Set(PlayerAnimationName.launching_start);
            // The loop is queued behind the start animation so the player keeps looping until
            // flying replaces it.
            playerAnim.Add(PlayerAnimationName.launching_loop, true);
        }

        public void PlayFlying()
        {
            playerAnim.Set(PlayerAnimationName.flying, true);

            if(isPerfectLaunching) {
                MonoBehaviourSingleton<CameraController>.Instance.Shake(perfectLaunchShake);
                woodLaunchVfx.Play();
            }
            else {
                var index = (int)control.CurrentConfig.type;
                // The shake ID is the base ID with the segment number appended, giving one shake
                // per segment.
                MonoBehaviourSingleton<CameraController>.Instance.Shake(launchShake + index);
            }
            
        }

        private void SetVehicleLaunchingAnim()
        {
            var index = (int)control.CurrentConfig.type;

            MonoBehaviourSingleton<AudioPlayer>.Instance.StopCurrentSFX();

            // Example: a segment type value of 2 gives launch_02; a perfect launch replaces the
            // name with its own clip and sound.
            var animationName = $"launch_0{index}";
            if(isPerfectLaunching) {
                animationName = "launch_perfectLaunch";
                MonoBehaviourSingleton<AudioPlayer>.Instance.PlaySFX(SfxGame.launch_powerLaunch);
            } else {
                MonoBehaviourSingleton<AudioPlayer>.Instance.PlaySFX(animationName);
            }

            // Stored with looping off so its launch event fires once per play; Launching
            // subscribes to this entry.
            __launchingClip = vehicleAnim.SetAnimation(animationName, false);
        }
    }
}
