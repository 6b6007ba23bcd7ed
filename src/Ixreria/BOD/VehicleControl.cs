/*
 * Base for vehicle control logic bound to a player. Construct takes the player's movement and a
 * new disposable, and subclasses implement Initialize using the input streams and Complete. The
 * input and completion subjects are created only when first observed, so any broadcast made before
 * a subscription exists is dropped.
 */
using System;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public abstract class VehicleControl : MonoBehaviour
    {
        [HideInInspector]
        public Player player;
        
        [HideInInspector]
        public Movement movement;
        
        /// <summary>
        /// Holds subclass subscriptions. Deconstruct disposes it, and Construct replaces it.
        /// </summary>
        protected CompositeDisposable disposable;

        Subject<Unit> onComplete;

        Subject<Unit> onInputDown;
        Subject<Unit> onInputHold;
        Subject<Unit> onInputRelease;

        /// <summary>
        /// Passes through to the player's Movement, so it works only after Construct has run.
        /// </summary>
        public Vector2 Velocity {
            get { return movement.Velocity; }
            set { movement.Velocity = value; }
        }

        public virtual void Construct(Player player)
        {
            this.player = player;
            movement = player.movement;
            disposable = new CompositeDisposable();
        }

        public virtual void Deconstruct()
        {
            if ( ! disposable.IsDisposed) { disposable.Dispose(); }
        }
        
        public IObservable<Unit> OnControlComplete()
        {
            return onComplete ?? (onComplete = new Subject<Unit>());
        }

        /// <summary>
        /// Signals that this control has finished. It does nothing if OnControlComplete was never
        /// called.
        /// </summary>
        protected void Complete()
        {
            onComplete?.OnNext(Unit.Default);
        }

        public void BroadcastInputDown()
        {
            onInputDown?.OnNext(Unit.Default);
        }

        public void BroadcastInputHold()
        {
            onInputHold?.OnNext(Unit.Default);
        }

        public void BroadcastInputRelease()
        {
            onInputRelease?.OnNext(Unit.Default);
        }

        public IObservable<Unit> OnInputDownAsObservable()
        {
            return onInputDown ?? (onInputDown = new Subject<Unit>());
        }

        public IObservable<Unit> OnInputHoldAsObservable()
        {
            return onInputHold ?? (onInputHold = new Subject<Unit>());
        }

        public IObservable<Unit> OnInputReleaseAsObservable()
        {
            return onInputRelease ?? (onInputRelease = new Subject<Unit>());
        }

        public abstract void Initialize();
    }
}
