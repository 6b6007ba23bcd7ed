/*
 * Drives a ProCamera2D camera for a run. Initialize registers the player point with full influence
 * and the dead-focus point with none, and caches the forward-focus and shake extensions. After 0.3
 * seconds it enables horizontal follow and subscribes to GameEvents.onResultE. On that event the
 * forward focus and every trigger influence in the scene are switched off. The horizontal
 * influence is then tweened from the player point to the dead-focus point over 0.3 seconds.
 * OnDestroy removes the handler.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class CameraController : MonoBehaviourSingleton<CameraController>
    {
        ProCamera2D camera;
        ProCamera2DForwardFocus forwardFocus;
        ProCamera2DShake shake;
        Transform playerPoint;
        Transform deadFocusPoint;

        void OnDestroy()
        {
            GameEvents.onResultE -= ShiftCameraToDeadTargetPoint;
        }

        public void Initialize(ProCamera2D camera, Transform playerPoint, Transform deadFocusPoint)
        {
            this.camera = camera;
            this.playerPoint = playerPoint;
            this.deadFocusPoint = deadFocusPoint;
            
            SetCameraTarget();
            forwardFocus = camera.GetComponent<ProCamera2DForwardFocus>();
            shake = camera.GetComponent<ProCamera2DShake>();
            
            StartFollowingTargets();
        }

        void SetCameraTarget()
        {
            // The dead-focus target starts with zero influence, so it is registered but has no
            // pull until the result event tweens it up.
            camera.AddCameraTarget(playerPoint, 1, 1);
            camera.AddCameraTarget(deadFocusPoint, 0, 0);
        }

        void ShiftCameraToDeadTargetPoint()
        {
            forwardFocus.enabled = false;

            var triggers = FindObjectsOfType<ProCamera2DTriggerInfluence>();
            foreach (var trigger in triggers)
            {
                trigger.Toggle(false);
            }
            
            camera.ExclusiveTargetPosition = null;
            var playerTarget = camera.GetCameraTarget(playerPoint);
            var deadTarget = camera.GetCameraTarget(deadFocusPoint);
            // Both tweens run in parallel over the same 0.3 seconds, so the camera's horizontal
            // pull crossfades from one point to the other.
            DOTween.To(() => playerTarget.TargetInfluenceH, x => playerTarget.TargetInfluenceH = x, 0, .3f);
            DOTween.To(() => deadTarget.TargetInfluenceH, x => deadTarget.TargetInfluenceH = x, 1, .3f);
        }

        void StartFollowingTargets()
        {
            Observable.Timer(System.TimeSpan.FromSeconds(0.3))
                .Do(_ =>
                {
                    camera.FollowHorizontal = true;
                    GameEvents.onResultE += ShiftCameraToDeadTargetPoint;
                }).Subscribe();
        }

        public void Shake(string shakeID = null)
        {
            // A null or empty ID does nothing.
            if (!string.IsNullOrEmpty(shakeID))
            {
                shake.ShakeUsingPreset(shakeID);
            }
        }
    }
}
