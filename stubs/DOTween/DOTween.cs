// Stand-in for DOTween (DG.Tweening): tweens advanced by the engine's frame loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    /// <summary>Creates tweens and runs them: each frame every playing tween advances by the scaled
    /// (or, with SetUpdate(true), unscaled) frame time; complete or killed tweens are removed, and so is a
    /// tween whose target was destroyed or that throws (logged, as DOTween's safe mode does).</summary>
    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => Add(new ValueTweener<float>(null, () => getter(), x => setter(x), endValue, duration, Lerp));

        public static Sequence Sequence() => Add(new Sequence());

        internal static float Lerp(float a, float b, float t) => a + (b - a) * t;

        internal static T Add<T>(T tween) where T : Tween
        {
            Engine.FrameTick -= Tick;
            Engine.FrameTick += Tick;
            Engine.OnReset -= Clear;
            Engine.OnReset += Clear;
            active.Add(tween);
            return tween;
        }

        static void Clear() => active.Clear();

        static void Tick()
        {
            foreach (var tween in active.ToArray())
            {
                if (tween.killed || tween.inSequence) continue;
                if (tween.TargetDestroyed()) { tween.KillTween(); continue; }
                try { tween.Advance(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime); }
                catch (System.Exception ex) { Debug.LogException(ex); tween.KillTween(); }
                if (tween.completed) tween.KillTween();
            }
            active.RemoveAll(t => t.killed || t.inSequence);
        }
    }

    /// <summary>The chained settings.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        /// <summary>loops -1 repeats forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>true: runs on unscaled time (ignores Time.timeScale).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T From<T>(this T t) where T : Tweener { t.SetFrom(); return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(t, s.duration); return s; }

        public static Sequence Join(this Sequence s, Tween t) { s.Add(t, s.lastAt); return s; }
    }

    /// <summary>Control of a running tween.</summary>
    public static class TweenExtensions
    {
        /// <summary>Stops the tween where it is, without calling OnComplete.</summary>
        public static void Kill(this Tween t) => t.KillTween();

        public static bool IsActive(this Tween t) => t != null && !t.killed;

        /// <summary>Tweens play as soon as they are created, so this only hands the tween on.</summary>
        public static T Play<T>(this T t) where T : Tween => t;
    }
}
