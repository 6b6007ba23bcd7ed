// Stand-in for UnityEngine.ParticleSystem: no particles; Play marks it playing and it stops after its duration.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    public class ParticleSystem : Component
    {
        [SerializeField] float duration = 5f;
        [SerializeField] bool useUnscaledTime;

        bool playing;
        float time;

        static readonly List<ParticleSystem> running = new List<ParticleSystem>();

        static ParticleSystem()
        {
            Engine.FrameTick += Advance;
            Engine.OnReset += running.Clear;
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public bool useUnscaledTime { get => system.useUnscaledTime; set => system.useUnscaledTime = value; }
        }

        public MainModule main => new MainModule(this);

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            foreach (var ps in Systems(withChildren))
            {
                ps.playing = true;
                ps.time = 0f;
                if (!running.Contains(ps)) running.Add(ps);
            }
        }

        public void Stop() => Stop(true);

        /// <summary>
        /// The stopBehavior argument is ignored in this stub, so StopEmittingAndClear acts as
        /// StopEmitting, whereas Unity also clears the particles already emitted.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (var ps in Systems(withChildren)) ps.playing = false;
        }

        public bool IsAlive()
        {
            foreach (var ps in Systems(true)) if (ps.playing) return true;
            return false;
        }

        IEnumerable<ParticleSystem> Systems(bool withChildren) =>
            withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        static void Advance()
        {
            foreach (var ps in running.ToArray())
            {
                if (ps == null || !ps.playing) { running.Remove(ps); continue; }
                ps.time += ps.useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
                // In this stub every system stops once its duration passes, whereas Unity keeps a
                // looping system playing past its duration.
                if (ps.time >= ps.duration) { ps.playing = false; running.Remove(ps); }
            }
        }
    }
}
