/*
 * Drives the default vehicle's physics. Each fixed step it caches the velocity, checks for ground
 * under the terrain collider, sorts the horizontal speed into a speed state and applies
 * deceleration. Stats such as max speed, jump power and slow resistances come from the underpants
 * that Construct takes from the player, so Construct must run before Initialize or any physics
 * step. Jumps spend charges from the player's jump component and may start a cooldown, and entity
 * hits reset speed unless the meteor slam is armed. Ground, control and speed state are reactive
 * properties, and jump, failed jump, entity slow and boss defeat are lazily created subjects.
 */
using System;
using System.Runtime.CompilerServices;
using DG.Tweening;
using Spine.Unity;
using UniRx;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Ixreria.BOD {
    public class DefaultVehicleControl : VehicleControl {
        [BoxGroup("Underpants")]
        [ShowInInspector, ReadOnly]
        private Underpants underpants;

        [Title("Parameters")]
        public float stoppingSpeedX = 2;
        public float deadSpeedX = 0.1f;
        public float highSpeedX = 30f;
        public float maxSpeedSlowFactor;
        public float wallSlowMinimumSpeed;
        public LayerMask groundedCheckLayer;
        public float jumpCooldown;

        [Title("Components")]
        public Collider2D terrainCollider;
        public MeteorSlam meteorSlam;

        [Title("Variables")]
        public bool hasExtraJump;
        public bool canRevive;
        /// <summary>
        /// Copied from the spawner's milestone on Initialize.
        /// </summary>
        [ReadOnly] public float flatSlowFactor;
        [ReadOnly] public float slopeSlowFactor;
        [ReadOnly] public BoolReactiveProperty isGrounded = new BoolReactiveProperty();
        [ReadOnly] public BoolReactiveProperty isControlActive;
        [ReadOnly] public DefaultVehicleSpeedStateReactiveProperty speedState = new DefaultVehicleSpeedStateReactiveProperty(DefaultVehicleSpeedState.Normal);

        [Title("Injectables")]
        [ShowInInspector, ReadOnly]
        private PlayerJump jump;

        private float normalAngle;
        private Vector2 _v;
        private DefaultVehicleSpeedState _state;
        private bool isJumpOnCooldown;

        private Subject<Unit> onSlowedByEntity;
        private Subject<Unit> onJump;
        private Subject<Unit> onJumpFail;
        private Subject<Unit> onDefeatBoss;

        public float maxSpeed { 
            get { return underpants.maxSpeed; }
        }
        
        public float jumpPower { 
            get { return underpants.jumpPower; }
        }

        // How much slow got immune when hitting Entities.
        public float entitySlowResistance {
            get { return underpants.slowResistance; }
        }
    
        // How much slow got immune when hitting walls.
        public float wallSlowResistance {
            get { return underpants.wallResistance; }
        }

        private bool IsExceedMaxSpeed { get { return _v.x > maxSpeed; } }
        /// <summary>
        /// A jump needs at least one charge, active control (off while passing a wall) and no
        /// running cooldown.
        /// </summary>
        private bool canJump { get { return jump.charge.Value > 0 && isControlActive.Value && !isJumpOnCooldown; } }
        /// <summary>
        /// Flat ground has a normal at 90 degrees. Only normals tilted toward negative x, from 91
        /// up to but not including 180, count as slope, and only while grounded, so the angle kept
        /// from the last hit does not matter in the air.
        /// </summary>
        public bool isOnSlope { get { return isGrounded.Value && (normalAngle >= 91 && normalAngle < 180); } }
        /// <summary>
        /// Entity slowdowns are ignored while the meteor slam is armed.
        /// </summary>
        public bool CanBeSlowed { get { return !meteorSlam.isReady.Value; } }

        public override void Construct(Player player) {
            base.Construct(player);
            jump = player.jump;
            underpants = player.underpants;

            jump.Construct(underpants);
        }

        public override void Initialize() {
            InitVariables();
            // Runs the state update once so speed and ground state are valid before the first
            // fixed step.
            UpdateVehicleState();
            SetActiveControl(true);
        }

        private void FixedUpdate() {
            // Speed state is refreshed before deceleration, so it reflects the velocity at the
            // start of the step.
            UpdateVehicleState();
            UpdateDeacceleration();
        }

        private void InitVariables() {
            flatSlowFactor = player.spawner.milestone.flatSlow;
            slopeSlowFactor = player.spawner.milestone.slopeSlow;
            isJumpOnCooldown = false;
        }
    
        private void UpdateVehicleState() {
            CacheSpeed();
            UpdateGroundState();
            UpdateSpeedState();
        }

        private void CacheSpeed () {
            _v = Velocity;
        }

        private void UpdateGroundState() {
            // The box is the collider's height plus 0.1. A zero-distance cast only finds
            // ground-layer colliders overlapping that box; for example, a collider 1 unit tall
            // tests a 1.1 by 1.1 square.
            float boxSide = terrainCollider.bounds.extents.y * 2 + 0.1f;
            RaycastHit2D hit = Physics2D.BoxCast(terrainCollider.transform.position, new Vector2(boxSide, boxSide), 0, Vector2.zero, 0, groundedCheckLayer.value);

            if (hit.transform) {
                // Angle of the surface normal in degrees: a normal of (0,1) gives 90, and one
                // leaning toward negative x gives more.
                normalAngle = (float) Math.Atan2(hit.normal.y, hit.normal.x) * Mathf.Rad2Deg;
                if (!isGrounded.Value) {
                    isGrounded.Value = true;
                }
            } else if (isGrounded.Value) {
                isGrounded.Value = false;
            }
        }

        private void UpdateSpeedState() {
            // Bands are checked from slowest up, and the first match wins. With the defaults, 0.05
            // is Dead, 1 is Stopping, and 20 is Normal when maxSpeed is at least 20. Any speed
            // above maxSpeed is ExceedMax, even when it is also above highSpeedX.
            if (_v.x < deadSpeedX) _state = DefaultVehicleSpeedState.Dead;
            else if (_v.x < stoppingSpeedX) _state = DefaultVehicleSpeedState.Stopping;
            else if (_v.x > maxSpeed) _state = DefaultVehicleSpeedState.ExceedMax;
            else if (_v.x > highSpeedX) _state = DefaultVehicleSpeedState.HighSpeed;
            else _state = DefaultVehicleSpeedState.Normal;
            if (speedState.Value != _state) speedState.Value = _state;
        }

        public void SetActiveControl(bool isActive) {
            isControlActive.Value = isActive;
            // Gravity follows control, so while passing a wall the vehicle neither falls nor
            // decelerates.
            movement.SetActiveGravity(isActive);
        }

        public void StopMoving() {
            Velocity = Vector2.zero;
        }

        public void Jump() {
            if (!canJump) {
                if(onJumpFail != null) {
                    onJumpFail.OnNext(Unit.Default);
                }
                return;
            }
            
            Vector2 v = Velocity;
            // Only the vertical speed is replaced; the horizontal speed is kept.
            v.y = jumpPower;
            Velocity = v;
            jump.UseCharge(1);

            if(jumpCooldown > 0) {
                isJumpOnCooldown = true;
                // The cooldown is cancelled if this component is disabled before it ends, which
                // leaves the flag set until InitVariables clears it on the next Initialize.
                Observable.Timer(TimeSpan.FromSeconds(jumpCooldown))
                    .TakeUntilDisable(this)
                    .Do(_ => isJumpOnCooldown = false)
                    .Subscribe();
            }

            if(onJump != null) {
                onJump.OnNext(Unit.Default);
            }
        }
    
        public void UpdateDeacceleration() {
            if(!isControlActive.Value) {
                return;
            }

            // Extra terminal deceleration applies only above max speed; ground deceleration
            // applies on every step with active control.
            if(IsExceedMaxSpeed) {
                Formula.UpdateTerminalDeaccel(this, Time.fixedDeltaTime);
            }
            Formula.UpdateGroundDeaccel(this, Time.fixedDeltaTime);
        }

        public void ApplyEntityEffect(float newSpeed) {
            if(!CanBeSlowed) {
                return;
            }
            
            Formula.SetSpeedX(this, newSpeed);
            // After the new horizontal speed is set, the vehicle is knocked upward with a vertical
            // speed of 10.
            Velocity = new Vector2(Velocity.x, 10);
            // Refreshes the cached velocity and speed state at once, so observers see the new
            // speed state without waiting for the next fixed step.
            UpdateVehicleState();

            if(onSlowedByEntity != null) {
                onSlowedByEntity.OnNext(Unit.Default);
            }
        }

        /// <summary>
        /// Only notifies; the response to a boss defeat is left to subscribers.
        /// </summary>
        public void DefeatBoss() {
            if(onDefeatBoss != null) {
                onDefeatBoss.OnNext(Unit.Default);
            }
        }

        /// <summary>
        /// Each stream's subject is created on first request, and events raised before that are not
        /// delivered.
        /// </summary>
        public IObservable<Unit> OnSlowedByEntity() => onSlowedByEntity ?? (onSlowedByEntity = new Subject<Unit>());
        public IObservable<Unit> OnDefeatBoss() => onDefeatBoss ?? (onDefeatBoss = new Subject<Unit>());
        public IObservable<Unit> OnJump() => onJump ?? (onJump = new Subject<Unit>());
        public IObservable<Unit> OnJumpFail() => onJumpFail ?? (onJumpFail = new Subject<Unit>());
    }

    [Serializable]
    public class DefaultVehicleSpeedStateReactiveProperty : ReactiveProperty<DefaultVehicleSpeedState> {
        public DefaultVehicleSpeedStateReactiveProperty() {}
        public DefaultVehicleSpeedStateReactiveProperty(DefaultVehicleSpeedState initialValue) : base(initialValue) {}
    }
}
