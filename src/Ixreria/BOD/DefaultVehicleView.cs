/*
 * Presents the default vehicle's feedback: animations, drag smoke, wind and trail effects, camera
 * shakes and sounds. Initialize subscribes to the control's reactive properties and subjects and
 * to the collision's event streams, and collects every subscription in one container that
 * OnDisable disposes. Reactive properties replay their current value when subscribed, so the
 * landing, speed-state and meteor-slam handlers also run once during Initialize for the current
 * values. The camera, effect and audio services are fetched from their singletons on each use, and
 * the extra-jump state calls the two public methods directly.
 */
using UnityEngine;
using DG.Tweening;
using UniRx;
using Sirenix.OdinInspector;

namespace Ixreria.BOD {
    public class DefaultVehicleView : VehicleView {
        [Title("Components")]
        public DefaultVehicleControl control;
        public DefaultVehicleCollision collision;
        
        [Title("Shake Config")]
        [ShakeID] public string jumpCameraShake;
        [ShakeID] public string normalSlamShake;
        [ShakeID] public string meteorSlamShake;
        [ShakeID] public string hitSoldierShake;
        [ShakeID] public string breakWallShake;
        [ShakeID] public string stuckWallShake;

        [Title("VFX Config")]
        public ParticleSystem extraJump;
        public ParticleSystem dragSmoke;
        public TrailRenderer meteorTrail;
        public Vector2 groundVfxOffset;
        [VfxID] public string jumpVfx;
        [VfxID] public string normalSlamVfx;
        [VfxID] public string meteorSlamVfx;

        [Title("Adding Extra Jump Config")]
        public float addingExtraJumpTimeDelay;

        private CompositeDisposable disposable;

        private CameraController cameraController {
            get { return MonoBehaviourSingleton<CameraController>.Instance; }
        }
        
        private VFXManager vfxManager {
            get { return MonoBehaviourSingleton<VFXManager>.Instance; }
        }
        
        private AudioPlayer audioPlayer {
            get { return MonoBehaviourSingleton<AudioPlayer>.Instance; }
        }

        public override void Initialize() {
            disposable = new CompositeDisposable();
            SubscribeStreams();
        }

        private void OnDisable () {
            // Disposing ends all subscriptions, and an armed trail stops emitting while the object
            // is disabled.
            if(!disposable.IsDisposed) disposable.Dispose();
            if(meteorTrail != null) meteorTrail.emitting = false;
        }

        private void SubscribeStreams() {
            control.OnJump()
                .Subscribe(_ => OnJump())
                .AddTo(disposable);

            // Only changes to grounded count as landings; becoming airborne triggers nothing here.
            control.isGrounded
                .Where(isGrounded => isGrounded)
                .Subscribe(_ => OnLanded())
                .AddTo(disposable);

            control.speedState
                .Subscribe(OnSpeedStateChanged)
                .AddTo(disposable);

            control.OnSlowedByEntity()
                .Subscribe(_ => OnSlowedByEntity())
                .AddTo(disposable);

            control.meteorSlam.isReady
                .Subscribe(OnMeteorSlamStateChanged)
                .AddTo(disposable);

            // Requesting the collision streams here creates their subjects, so collision events
            // are published from this point on.
            collision.OnEnterWallAsObservable()
                .Subscribe(OnEnterWall)
                .AddTo(disposable);

            collision.OnExitWallAsObservable()
                .Subscribe(_ => OnExitWall())
                .AddTo(disposable);

            collision.OnCollideBossAsObservable()
                .Subscribe(OnCollideBoss)
                .AddTo(disposable);

            collision.OnBlastAsObservable()
                .Subscribe(_ => OnBlast())
                .AddTo(disposable);
        }

        private void OnJump() {
            playerAnim.Set(PlayerAnimationName.rolling, true);
            // Clears existing smoke particles immediately as well as stopping emission.
            dragSmoke.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            cameraController.Shake(jumpCameraShake);
            vfxManager.SpawnVFX(jumpVfx, (Vector2)transform.position + groundVfxOffset);
            audioPlayer.PlaySFX(SfxGame.jump);
        }

        private void OnLanded() {
            DefaultVehicleSpeedState state = control.speedState.Value;
            SetAnimation(state);
            // Bouncing is enabled only when landing at Normal speed.
            if(state == DefaultVehicleSpeedState.Normal)
                playerAnim.EnableBouncing();

            // The slam effect depends on whether the meteor slam is armed at the moment of
            // landing; this handler does not disarm it.
            if(control.meteorSlam.isReady.Value) {
                cameraController.Shake(meteorSlamShake);
                vfxManager.SpawnVFX(meteorSlamVfx, (Vector2)transform.position + groundVfxOffset);
                audioPlayer.PlaySFX(SfxGame.slam_meteor);
            } else {
                cameraController.Shake(normalSlamShake);
                vfxManager.SpawnVFX(normalSlamVfx, (Vector2)transform.position + groundVfxOffset);
                audioPlayer.PlaySFX(SfxGame.slam_normal);
            }
        }

        private void OnMeteorSlamStateChanged(bool isReady) {
            if(isReady) {
                meteorTrail.emitting = true;
            } else {
                meteorTrail.emitting = false;
            }
        }

        private void OnSpeedStateChanged(DefaultVehicleSpeedState state) {
            // Animation changes with speed only on the ground; in the air, the jump, blast or wall
            // animation stays.
            if(control.isGrounded.Value) SetAnimation(state);
            // Wind plays at HighSpeed and ExceedMax and stops for every other state.
            if(state == DefaultVehicleSpeedState.HighSpeed || state == DefaultVehicleSpeedState.ExceedMax) {
                MonoBehaviourSingleton<VFXManager>.Instance.PlayWindVFX();
            } else {
                MonoBehaviourSingleton<VFXManager>.Instance.StopWindVFX();
            }
        }
        private void SetAnimation(DefaultVehicleSpeedState state) {
            // Normal, HighSpeed and ExceedMax roll with no smoke. Stopping loops the dying
            // animation with drag smoke. Dead plays the death animation without the loop argument
            // and clears the smoke.
            if(state == DefaultVehicleSpeedState.Normal || state == DefaultVehicleSpeedState.HighSpeed || state == DefaultVehicleSpeedState.ExceedMax) {
                playerAnim.Set(PlayerAnimationName.rolling, true);
                dragSmoke.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            } else if(state == DefaultVehicleSpeedState.Stopping) {
                playerAnim.Set(PlayerAnimationName.death_loop, true);
                dragSmoke.Play(true);
            } else if(state == DefaultVehicleSpeedState.Dead) {
                playerAnim.Set(PlayerAnimationName.death);
                dragSmoke.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            }
        }

        private void OnEnterWall(bool isSuccess) {
            // False means the wall blocked the vehicle.
            if(!isSuccess) {
                Stuck();
            } else {
                cameraController.Shake(breakWallShake);
                playerAnim.SetSmoke(false);
            }
        }
        
        private void OnExitWall() {
            // A grounded exit keeps rolling; an airborne exit plays the wall-break animation and
            // shake.
            if(control.isGrounded.Value) {
                playerAnim.Set(PlayerAnimationName.rolling, true, false);
            } else {
                playerAnim.Set(PlayerAnimationName.breakWall, true);
                cameraController.Shake(breakWallShake);
            }
            audioPlayer.PlaySFX(SfxGame.mcHeah);
        }

        /// <summary>
        /// A lost boss collision uses the same stuck feedback as a blocking wall.
        /// </summary>
        private void OnCollideBoss(bool isWinning) {
            if(isWinning) {
                playerAnim.Set(PlayerAnimationName.breakWall, true);
                cameraController.Shake(breakWallShake);
            } else {
                Stuck();
            }
        }

        /// <summary>
        /// Raised when an enemy applies a vertical-velocity modifier.
        /// </summary>
        private void OnBlast() {
            playerAnim.Set(PlayerAnimationName.flying, true);
            playerAnim.SetSmoke(true);
        }

        private void Stuck() {
            playerAnim.Set(PlayerAnimationName.death_wall);
            cameraController.Shake(stuckWallShake);
            audioPlayer.PlaySFX(SfxGame.mcOuch);
        }

        private void OnSlowedByEntity() {
            playerAnim.Set(PlayerAnimationName.flying_thorn, true);
            cameraController.Shake(hitSoldierShake);
            dragSmoke.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            audioPlayer.PlaySFX(SfxGame.mcOuch);
        }

        public void PlayExtraJumpParticle() {
            // Skipped when no particle system is assigned.
            if(extraJump != null) {
                extraJump.Play();
            }
        }

        public void PlayExtraJumpSound() {
            audioPlayer.PlaySFX(SfxGame.extraJump);
        }
    }
}
