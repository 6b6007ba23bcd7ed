/*
 * Makes a body bounce on its own. After Initialize, each physics step casts a ray down from the
 * foot, and any hit within raycastDistance on raycastLayer triggers Jump. Jump sets the vertical
 * velocity to jumpPower and notifies OnJump subscribers. Disabling the component, or calling
 * Deinitialize, clears the subscription, so Initialize must be called again to resume the checks.
 */
using System;
using Sirenix.OdinInspector;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class SpringMovement : MonoBehaviour
    {
        [TitleGroup("Components")]
        public Movement movement;
        public Transform foot;

        [TitleGroup("Parameters")]
        public float jumpPower;
        public LayerMask raycastLayer;
        public float raycastDistance;

        RaycastHit2D __hit;
        Vector2 __velocity;
        CompositeDisposable disposables = new CompositeDisposable();
        /// <summary>
        /// Created lazily by OnJump; until someone calls OnJump, Jump notifies nothing.
        /// </summary>
        Subject<Unit> onJump;

        public void Construct(Movement movement)
        {
            this.movement = movement;
        }

        void OnEnable()
        {
        }

        void OnDisable()
        {
            Deinitialize();
        }

        public void Initialize()
        {
            Observable.EveryFixedUpdate()
                      .Subscribe(_ => OnFixedUpdate())
                      .AddTo(disposables);
        }

        public void Deinitialize()
        {
            disposables.Clear();
        }

        public void Jump()
        {
            __velocity = movement.Velocity;
            // Replaces the y velocity instead of adding to it, so every bounce starts at the same
            // upward speed however fast the body fell.
            __velocity.y = jumpPower;
            movement.Velocity = __velocity;
            onJump?.OnNext(Unit.Default);
        }

        void OnFixedUpdate()
        {
            CheckIsGrounded();
        }

        public void CheckIsGrounded()
        {
            __hit = Physics2D.Raycast(foot.position, Vector2.down, raycastDistance, raycastLayer);
            if (__hit.transform) { Jump(); }
        }

        public IObservable<Unit> OnJump()
        {
            return onJump ?? (onJump = new Subject<Unit>());
        }
    }
}
