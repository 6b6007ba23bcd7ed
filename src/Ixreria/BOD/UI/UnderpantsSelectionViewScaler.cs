/*
 * Each frame, scales the two carousel slots nearest the scroll position between minimalScale and
 * full size; OnEnable first sets every slot to minimalScale. Slots not touched by SetScale keep
 * their last scale.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD.UI
{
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
            // Width of one slot: content width divided by slot count; scrolledSlots is how many
            // slots have been scrolled.
            float slotWidth = view.contentParent.sizeDelta.x / view.items.Length;
            float scrolledSlots = - view.contentParent.anchoredPosition.x / slotWidth;

            SetScale(scrolledSlots);
        }

        void SetScale(float fraction)
        {
            int current = Mathf.FloorToInt(fraction);
            float remain = fraction - current;
            // Example with minimalScale 0.725 and 1.4 slots scrolled: floor 1, remain 0.4, current
            // becomes 2, so slot 2 gets 0.89 and slot 3 gets 0.835.
            current++;

            float min = minimalScale;
            float range = 1f - min;
            float nextScale = min + (remain * range);
            float currentScale = min + ((1f - remain) * range);

            view.items[current].scaler.localScale = new Vector3(currentScale, currentScale, 1f);
            view.items[current + 1].scaler.localScale = new Vector3(nextScale, nextScale, 1f);
        }
    }
}
