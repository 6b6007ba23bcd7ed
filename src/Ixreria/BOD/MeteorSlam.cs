/*
 * Arms a meteor slam when the vehicle falls faster than the activation speed while airborne. It
 * disarms when control toggles, when a wall is entered, or when Activate resolves collisions with
 * everything within the radius. Landing alone does not disarm it here.
 */
using UnityEngine;
using UniRx;
using Sirenix.OdinInspector;
using DG.Tweening;

namespace Ixreria.BOD {
    public class MeteorSlam : MonoBehaviour {
        [ReadOnly] public BoolReactiveProperty isReady = new BoolReactiveProperty();

        [Title("Components")]
        public DefaultVehicleControl control;

        [Title("Variables")]
        public float activationSpeed;
        public float radius;
        public LayerMask layerToCheck;

        private void OnEnable() {
            // Any change in control state disarms. Because the property replays its value on
            // subscribe, enabling the component also disarms.
            control.isControlActive
                .TakeUntilDisable(this)
                .Subscribe(OnControlStatusChanged);
        }

        private void FixedUpdate() {
            UpdateStatus();
        }
        
        private void OnControlStatusChanged(bool isControlActive) {
            Reset();
        }

        private void UpdateStatus() {
            if(IsExceedActivationSpeed && !isReady.Value && !control.isGrounded.Value) {
                isReady.Value = true;
            }
        }

        private bool IsExceedActivationSpeed { 
            // Falling speed must exceed the threshold: with activationSpeed 15, a vertical
            // velocity of -16 arms the slam and -15 does not.
            get { return control.Velocity.y < -activationSpeed; }
        }

        public void Reset() {
            isReady.Value = false;
        }

        public void Activate() {
            CastEffectArea();
            isReady.Value = false;
        }

        private void CastEffectArea() {
            // A zero-distance circle cast acts as an overlap test of the given radius around this
            // object, and each entity found is resolved against this object.
            RaycastHit2D[] entities = Physics2D.CircleCastAll(transform.position, radius, Vector2.zero, 0, layerToCheck.value);
            for(int i = 0; i < entities.Length; i++) {
                CollisionResolver.Resolve(this.gameObject, entities[i].collider.gameObject);
            }
        }
    }
}
