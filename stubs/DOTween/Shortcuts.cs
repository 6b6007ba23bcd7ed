// Stand-in for DOTween (DG.Tweening): shortcut tweens on Transform and RectTransform.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static Tweener Float(Object target, System.Func<float> get, System.Action<float> set, float end, float duration)
            => DOTween.Add(new ValueTweener<float>(target, get, set, end, duration, DOTween.Lerp));

        static Tweener Vector(Object target, System.Func<Vector3> get, System.Action<Vector3> set, Vector3 end, float duration)
            => DOTween.Add(new ValueTweener<Vector3>(target, get, set, end, duration, (a, b, t) => a + (b - a) * t));

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
            => Float(target, () => target.position.x, x => { Vector3 p = target.position; p.x = x; target.position = p; }, endValue, duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
            => Float(target, () => target.position.y, y => { Vector3 p = target.position; p.y = y; target.position = p; }, endValue, duration);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
            => Float(target, () => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
            => Float(target, () => target.localPosition.y, y => { Vector3 p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
            => Float(target, () => target.localScale.y, y => { Vector3 s = target.localScale; s.y = y; target.localScale = s; }, endValue, duration);

        /// <summary>Turns to the given euler angles, each axis the short way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
            => DOTween.Add(new ValueTweener<Vector3>(target, () => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration,
                (a, b, t) => a + new Vector3(Shortest(b.x - a.x), Shortest(b.y - a.y), Shortest(b.z - a.z)) * t));

        static float Shortest(float degrees)
        {
            degrees %= 360f;
            return degrees > 180f ? degrees - 360f : degrees < -180f ? degrees + 360f : degrees;
        }

        /// <summary>Shakes the local rotation vibrato times a second on every axis, the swings
        /// alternating in sign and dying out, and ends where it started.</summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength, int vibrato)
        {
            // The shake here is fixed: the swings alternate in sign on all three axes together,
            // with no randomness, whereas DOTween's shake picks random directions governed by its
            // randomness argument.
            int swings = System.Math.Max(2, (int)System.MathF.Round(vibrato * duration));
            float Swing(int k) => k <= 0 || k >= swings ? 0f : strength * (1f - (float)k / swings) * (k % 2 == 1 ? 1f : -1f);
            return DOTween.Add(new ValueTweener<Vector3>(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v), Vector3.zero, duration,
                (a, _, t) =>
                {
                    float at = t * swings;
                    int k = System.Math.Min((int)at, swings - 1);
                    float angle = DOTween.Lerp(Swing(k), Swing(k + 1), at - k);
                    return a + new Vector3(angle, angle, angle);
                })).SetEase(Ease.Linear);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
            => Float(target, () => target.anchoredPosition.x, x => { Vector2 p = target.anchoredPosition; p.x = x; target.anchoredPosition = p; }, endValue, duration);

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
            => Float(target, () => target.anchoredPosition.y, y => { Vector2 p = target.anchoredPosition; p.y = y; target.anchoredPosition = p; }, endValue, duration);
    }
}
