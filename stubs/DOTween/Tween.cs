// Stand-in for DOTween (DG.Tweening): tweens advanced by the engine's frame loop.
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum Ease { Linear, InQuad, OutQuad, InQuart, InCirc, InOutQuint, InBack, OutBack, OutElastic, InOutElastic }

    /// <summary>A tween or sequence: duration, loops, ease, update mode, callbacks.</summary>
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, killed, completed, inSequence;
        internal TweenCallback onComplete;
        internal UnityEngine.Object target;
        float elapsed;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Moves to a time counted over all loops, applies the value and completes at the end.</summary>
        internal void Goto(float time)
        {
            elapsed = time;
            bool done = time >= FullDuration;
            int loop = done ? loops - 1 : duration > 0 ? (int)(time / duration) : 0;
            float local = done ? duration : System.Math.Min(time - loop * duration, duration);
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - local : local);
            if (done && !completed) { completed = true; onComplete?.Invoke(); }
        }

        internal void Advance(float deltaTime) => Goto(elapsed + deltaTime);

        /// <summary>Applies the value at a time within one loop.</summary>
        internal abstract void Apply(float time);

        internal virtual bool TargetDestroyed() => (object)target != null && target == null;

        internal virtual void KillTween() => killed = true;
    }

    /// <summary>A tween of one value.</summary>
    public abstract class Tweener : Tween
    {
        internal abstract void SetFrom();
    }

    /// <summary>Tweens a value read and written through a getter and setter; the start is read when it first runs.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly System.Func<T> get;
        readonly System.Action<T> set;
        readonly System.Func<T, T, float, T> lerp;
        T start, end;
        bool started;

        internal ValueTweener(UnityEngine.Object target, System.Func<T> get, System.Action<T> set, T end, float duration, System.Func<T, T, float, T> lerp)
        {
            this.target = target; this.get = get; this.set = set; this.end = end; this.duration = duration; this.lerp = lerp;
        }

        internal override void Apply(float time)
        {
            if (!started) { started = true; start = get(); }
            float t = duration > 0 ? System.Math.Clamp(time / duration, 0f, 1f) : 1f;
            set(lerp(start, end, EaseCurve.Evaluate(ease, t)));
        }

        /// <summary>From(): the given value becomes the start (set at once), the current value the end.</summary>
        internal override void SetFrom()
        {
            started = true;
            start = end;
            end = get();
            set(start);
        }
    }

    /// <summary>Tweens placed on a timeline by Append and Join.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float at)> items = new List<(Tween, float)>();
        internal float lastAt;

        internal Sequence() => ease = Ease.Linear;

        internal void Add(Tween tween, float at)
        {
            tween.inSequence = true;
            items.Add((tween, at));
            lastAt = at;
            duration = System.Math.Max(duration, at + tween.FullDuration);
        }

        internal override void Apply(float time)
        {
            // A child that has finished is skipped, so it does not play again when the sequence
            // loops with Restart or runs back with Yoyo, whereas DOTween rewinds and replays
            // nested tweens on each loop of a sequence.
            foreach (var (tween, at) in items)
                if (time >= at && !tween.killed && !tween.completed) tween.Goto(time - at);
        }

        internal override bool TargetDestroyed()
        {
            foreach (var (tween, _) in items) if (tween.TargetDestroyed()) return true;
            return false;
        }

        internal override void KillTween()
        {
            base.KillTween();
            foreach (var (tween, _) in items) tween.KillTween();
        }
    }

    /// <summary>The standard easing curves, t in [0, 1].</summary>
    internal static class EaseCurve
    {
        const float Back = 1.70158f, TwoPi = 2f * System.MathF.PI;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return t * (2f - t);
                case Ease.InQuart: return t * t * t * t;
                case Ease.InCirc: return 1f - System.MathF.Sqrt(1f - t * t);
                case Ease.InOutQuint:
                    { float u = t - 1f; return t < 0.5f ? 16f * t * t * t * t * t : 1f + 16f * u * u * u * u * u; }
                case Ease.InBack: return t * t * ((Back + 1f) * t - Back);
                case Ease.OutBack:
                    { float u = t - 1f; return u * u * ((Back + 1f) * u + Back) + 1f; }
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return System.MathF.Pow(2f, -10f * t) * System.MathF.Sin((t - 0.075f) * TwoPi / 0.3f) + 1f;
                case Ease.InOutElastic:
                    {
                        if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                        const float p = 0.45f, s = p / 4f;
                        float u = 2f * t - 1f, wave = System.MathF.Sin((u - s) * TwoPi / p);
                        return u < 0f ? -0.5f * System.MathF.Pow(2f, 10f * u) * wave : 0.5f * System.MathF.Pow(2f, -10f * u) * wave + 1f;
                    }
                default: return t * (2f - t);
            }
        }
    }
}
