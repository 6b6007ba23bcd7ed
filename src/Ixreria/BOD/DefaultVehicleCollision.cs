/*
 * Turns the vehicle's physical contacts into gameplay changes and notifications. Enemy contacts
 * apply each modifier the enemy carries to the vehicle's speed. Wall contacts either let the
 * vehicle pass with control suspended or stop it, and leaving a wall restores control with a
 * reduced speed. Boss contacts stop the vehicle or start the boss defeat. Each outcome is also
 * pushed on a subject that is created only when its stream is first requested, so events raised
 * before that request are dropped.
 */
using UnityEngine;
using UniRx;
using System;

namespace Ixreria.BOD {
    public class DefaultVehicleCollision : VehicleCollision {
        public DefaultVehicleControl control;
        public MeteorSlam meteorSlam;

        private Subject<bool> onEnterWall;
        private Subject<Unit> onExitWall;
        private Subject<bool> onCollideBoss;
        private Subject<Unit> onBlast;

        /// <summary>
        /// Names are read once per instance; OnCollideEnemy parses each one back to a value, so
        /// every declared modifier type is tried in turn.
        /// </summary>
        private string[] allModifierTypes = Enum.GetNames(typeof(PlayerModifierType));

        public override void OnCollideEnemy(Enemy enemy) {
            PlayerModifiers modifiers = enemy.modifiers;

            for(int i = 0; i < allModifierTypes.Length; i++) {
                PlayerModifierType type = (PlayerModifierType) Enum.Parse(typeof(PlayerModifierType), allModifierTypes[i]);
                float? value = modifiers.GetValue(type);
                // A null value means the enemy carries no modifier of this type.
                if(value == null) {
                    continue;
                }
                ApplyModifier(type, value.Value);
            }
        }

        private void ApplyModifier(PlayerModifierType type, float value) {
            switch(type) {
                case PlayerModifierType.SlowDown:
                    float newSpeed = Formula.CalculateSlowSpeedByEnemy(control, value);
                    control.ApplyEntityEffect(newSpeed);
                    break;

                case PlayerModifierType.VelocityX:
                    Formula.AccelerateX(control, value);
                    break;
                
                case PlayerModifierType.VelocityY:
                    Formula.SetSpeedY(control, value);
                    // Only a vertical modifier counts as a blast.
                    if(onBlast != null) {
                        onBlast.OnNext(Unit.Default);
                    }
                    break;
            }
        }

        public override bool OnEnterWall(Wall wall) {
            // Entering any wall disarms the meteor slam before the passability check.
            meteorSlam.Reset();
            return HandleControlEnterWall(wall);
        }

        private bool HandleControlEnterWall(Wall wall) {
            bool isPassable = Formula.IsPassable(control, wall);
            
            if(isPassable) {
                // Passing through suspends control, which also turns off gravity, so the vehicle
                // holds its line through the wall; a blocking wall zeroes the velocity instead.
                control.SetActiveControl(false);
            } else {
                control.StopMoving();
            }

            if(onEnterWall != null) {
                onEnterWall.OnNext(isPassable);
            }

            return isPassable;
        }

        public override void OnExitWall(Wall wall) {
            control.SetActiveControl(true);
            // Control returns and the horizontal speed becomes the value the formula derives from
            // the control and the wall just passed.
            Formula.SetSpeedX(control, Formula.CalculateSlowSpeedByWall(control, wall));
            
            if(onExitWall != null) {
                onExitWall.OnNext(Unit.Default);
            }
        }

        public override void OnCollideBoss(bool success) {
            if(!success) {
                control.StopMoving();
            } else {
                control.DefeatBoss();
            }

            if(onCollideBoss != null) {
                onCollideBoss.OnNext(success);
            }
        }

        public IObservable<bool> OnEnterWallAsObservable() => onEnterWall ?? (onEnterWall = new Subject<bool>());
        public IObservable<Unit> OnExitWallAsObservable() => onExitWall ?? (onExitWall = new Subject<Unit>());
        public IObservable<bool> OnCollideBossAsObservable() => onCollideBoss ?? (onCollideBoss = new Subject<bool>());
        public IObservable<Unit> OnBlastAsObservable() => onBlast ?? (onBlast = new Subject<Unit>());
    }
}
