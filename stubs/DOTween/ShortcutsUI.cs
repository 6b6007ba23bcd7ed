// Stand-in for DOTween (DG.Tweening): shortcut tweens on UI components (Image, CanvasGroup, Graphic such as TextMeshProUGUI).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
            => ShortcutExtensions.Float(target, () => target.fillAmount, v => target.fillAmount = v, System.Math.Clamp(endValue, 0f, 1f), duration);

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => ShortcutExtensions.Float(target, () => target.alpha, v => target.alpha = v, endValue, duration);

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => ShortcutExtensions.Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
    }
}
