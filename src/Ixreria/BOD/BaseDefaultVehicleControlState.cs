/*
 * Implements the states of the default vehicle's state machine. Each state keeps the machine it
 * was built with and moves on by passing a new state instance to ChangeState. Arriving from the
 * launcher either goes straight to Moving or, when the vehicle holds an extra-jump booster, spends
 * it and after a delay enters AddingExtraJump. That state freezes the player's time, plays a
 * booster animation on unscaled time, grants a jump charge and resumes Moving one real second
 * later. Dead raises the player-dead event at once; DefeatBoss raises it after a slow-down and
 * stop sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ixreria.UI;
using Spine;
using Spine.Unity;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD {
    [Serializable]
    public abstract class BaseDefaultVehicleControlState : IState {
        /// <summary>
        /// Machine that owns this state; states switch by calling its ChangeState with a newly
        /// built successor.
        /// </summary>
        protected DefaultVehicleFSM fsm;
        
        public BaseDefaultVehicleControlState(DefaultVehicleFSM fsm) { 
            this.fsm = fsm;
        }

        public abstract void OnEnter();
        /// <summary>
        /// Optional per-frame hook; states driven only by events or timers leave it empty.
        /// </summary>
        public virtual void OnUpdate() {}
        public abstract void OnExit();
    }

    public class DefaultVehicleControlState_AddingExtraJump : BaseDefaultVehicleControlState {
        private DefaultVehicleView view;
        private PlayerJump jump;
        private SkeletonAnimation __anim;
        private TimeController timeController;
        /// <summary>
        /// Seconds of booster animation left. The countdown stops once it reaches zero or below, so
        /// Finish runs only once.
        /// </summary>
        private double clipDuration;

        public DefaultVehicleControlState_AddingExtraJump(DefaultVehicleFSM fsm) : base(fsm) {
            view = fsm.view;
            jump = fsm.control.player.jump;
            timeController = fsm.control.player.timeController;
        }
        
        public override void OnEnter() {
            GameEvents.OnDisablePause();
            PauseGame(true);
            SpawnBooster();
            // Read after SpawnBooster because __anim only exists once the booster prefab is
            // instantiated; the end time of the clip on track 0 becomes the countdown.
            clipDuration = __anim.AnimationState.GetCurrent(0).AnimationEnd;
        }

        public override void OnUpdate() {
            if(clipDuration > 0) {
                // Uses unscaled time so time scaling does not affect the countdown. For example, a
                // clip ending at 1.5 s calls Finish after about 1.5 real seconds.
                clipDuration -= Time.unscaledDeltaTime;
        
                if(clipDuration <= 0) {
                    Finish();
                }
            }
        }
        
        public override void OnExit() {
            PauseGame(false);
        }

        private void PauseGame(bool pause) {
            timeController.TimeScale = pause ? 0 : 1;
        }

        private void SpawnBooster() {
            GameObject obj = GameObject.Instantiate(Resources.Load("Booster/ExtraJump"), jump.transform) as GameObject;
            __anim = obj.GetComponent<SkeletonAnimation>();
            // The booster animation has to keep playing while the player's time scale is 0, so it
            // ignores time scale.
            __anim.ignoreTimeScale = true;
            view.PlayExtraJumpSound();
        }
        
        private void Finish() {
            view.PlayExtraJumpParticle();
            AddExtraJump();
            DestroySpine();
            // The pause lasts one more real second after the booster ends; the scheduler ignores
            // time scale, so a paused time scale does not freeze the wait.
            Observable.Timer(TimeSpan.FromSeconds(1), UniRx.Scheduler.MainThreadIgnoreTimeScale)
                .Do(_ => ContinueGame())
                .Subscribe();
        }

        private void ContinueGame() {
            PauseGame(false);
            // Allows pausing again, which OnEnter disabled.
            GameEvents.OnEnablePause();
            fsm.ChangeState(new DefaultVehicleControlState_Moving(fsm));   
        }
        
        private void AddExtraJump() {
            jump.SetExtraCharge();
        }
        
        private void DestroySpine() {
            GameObject.Destroy(__anim.gameObject);
        }
    }

    public class DefaultVehicleControlState_Dead : BaseDefaultVehicleControlState {
        public DefaultVehicleControlState_Dead(DefaultVehicleFSM fsm) : base(fsm) {}
        
        public override void OnEnter() {
            GameEvents.OnPlayerDead();
        }
        public override void OnExit() {}
    }

    public class DefaultVehicleControlState_DefeatBoss : BaseDefaultVehicleControlState {
        private DefaultVehicleControl control;
        private DefaultVehicleView view;

        public DefaultVehicleControlState_DefeatBoss(DefaultVehicleFSM fsm) : base(fsm) {
            control = fsm.control;
            view = fsm.view;
        }

        public override void OnEnter() {
            Formula.SetSpeedX(control, 5f);
            // The end sequence runs as a coroutine on the control's MonoBehaviour, because a state
            // is not a MonoBehaviour and cannot start coroutines itself.
            control.StartCoroutine(EndStageAnimation());
        }
        public override void OnExit() {}

        private IEnumerator EndStageAnimation() {
            // Timeline: one second at speed 5, then a full stop, then one more second before the
            // player-dead event.
            yield return new WaitForSeconds(1f);
            control.StopMoving();
            yield return new WaitForSeconds(1f);
            GameEvents.OnPlayerDead();
        }
    }

    public class DefaultVehicleControlState_Launching : BaseDefaultVehicleControlState {
        protected DefaultVehicleControl control;
        protected DefaultVehicleView view;
        protected CompositeDisposable disposable;
        
        public DefaultVehicleControlState_Launching(DefaultVehicleFSM fsm) : base(fsm) {
            control = fsm.control;
            view = fsm.view;
        }

        public override void OnEnter() {
            // A new container is created on each entry. OnExit clears it, which cancels a pending
            // switch to AddingExtraJump if this state is left first.
            disposable = new CompositeDisposable();
            CheckExtraJump();
        }
        public override void OnExit() {
            disposable.Clear();
        }

        private void CheckExtraJump() {
            if(control.hasExtraJump) {
                AddExtraJump();
                // The booster is used up as soon as the delayed switch is scheduled, not when the
                // jump charge is granted.
                Blackboard.Inventory.UseBooster(BoosterType.ExtraJump);
            } else {
                fsm.ChangeState(new DefaultVehicleControlState_Moving(fsm));
            }
        }

        public void AddExtraJump() {
            Observable.Timer(TimeSpan.FromSeconds(view.addingExtraJumpTimeDelay))
                .Subscribe(_ => fsm.ChangeState(new DefaultVehicleControlState_AddingExtraJump(fsm)))
                .AddTo(disposable);
        }
    }
}
