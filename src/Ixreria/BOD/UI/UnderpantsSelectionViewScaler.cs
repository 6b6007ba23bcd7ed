using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
    /// <summary>
    /// Scales the two slots around the scroll position so the centred item grows towards full size.
    /// </summary>
    public class UnderpantsSelectionViewScaler : MonoBehaviour
    {
        public UnderpantsSelectionView view;

        public float minimalScale = 0.725f;

        void OnEnable()
        {
            for (int i = 0; i < view.items.Length; i++) {
                view.items[i].scaler.transform.localScale = new Vector3(minimalScale, minimalScale, 1);
            }
        }

        void LateUpdate()
        {
            // Width of one slot: content width divided by slot count; total is how many slots have
            // been scrolled.
            float value = view.contentParent.sizeDelta.x / view.items.Length;
            float total = - view.contentParent.anchoredPosition.x / value;

            SetScale(total);
        }

        void SetScale(float fraction)
        {
            // The +1 skips the leading blank slot. With fraction 1.4, remain is 0.4, items[2]
            // scales to 0.725 + 0.6*0.275 = 0.89 and items[3] to 0.835.
            int current = Mathf.FloorToInt(fraction);
            float remain = fraction - current;
            current++;

            float min = minimalScale;
            float max = 1f - min;
            float current_val = min + (remain * max);
            float next_val = min + ((1f - remain) * max);

            view.items[current].scaler.localScale = new Vector3(next_val, next_val, 1f);
            view.items[current + 1].scaler.localScale = new Vector3(current_val, current_val, 1f);
        }
    }
}
