/*
 * Plays a particle system and, once Initialize is called, checks it every frame until it outlives
 * liveTime or stops being alive. It then stops the system and publishes itself on the OnRecycle
 * stream so a subscriber can take it back. The per-frame subscription lives in a
 * CompositeDisposable that is created on enable and disposed by Recycle or on disable, so
 * Initialize has to run after OnEnable, and again for each reuse.
 */
using System;
using UniRx;
using UnityEngine;

namespace Ixreria.BOD
{
    public class AutoRecycleParticle : MonoBehaviour
    {
        public ParticleSystem particleSystem;
        
        /// <summary>
        /// Zero or less means no time limit: only the particle system dying ends the effect.
        /// </summary>
        public float liveTime = -1f;
        Subject<AutoRecycleParticle> onRecycle  = new Subject<AutoRecycleParticle>();
        
        float          currentTime;
        CompositeDisposable disposable;

        void OnEnable()
        {
            // A new container on each enable, since Recycle or OnDisable disposes the previous one.
            disposable = new CompositeDisposable();
        }

        void OnDisable()
        {
            // A disabled or destroyed effect stops updating; reuse starts it again with Initialize.
            disposable.Dispose();
        }

        public void Initialize()
        {
            particleSystem.Play();
            currentTime = 0;
            
            Observable.EveryUpdate()
            .Subscribe(_ => OnUpdate())
            .AddTo(disposable);
        }

        void OnUpdate()
        {
            if(CheckIfExpired())
            {
                Recycle();
            }
        }

        bool CheckIfExpired()
        {
            bool expired = false;
            
            if(liveTime > 0)
            {
                // Counts in unscaled time when the particle system itself ignores time scale, so
                // pausing the game does not stretch the limit.
                currentTime += (particleSystem.main.useUnscaledTime)
                        ? Time.unscaledDeltaTime 
                        : Time.deltaTime;
         
                expired = currentTime >= liveTime || !particleSystem.IsAlive();
            }
            else
            {
                expired = !particleSystem.IsAlive();
            }
            
            return expired;
        }

        public void Recycle()
        {
            if(!disposable.IsDisposed) disposable.Dispose();
            
            particleSystem.Stop();
            onRecycle?.OnNext(this);
        }
        
        public IObservable<AutoRecycleParticle> OnRecycle()
        {
            return onRecycle ?? (onRecycle = new Subject<AutoRecycleParticle>());
        }

    }
}
