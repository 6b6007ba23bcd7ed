// Stand-in for Unity UI Extensions' ScrollSnap (UnityEngine.UI.Extensions): pages over the children of
// its ScrollRect's content, snapping the content at once and raising onPageChange.
namespace UnityEngine.UI.Extensions
{
    public class ScrollSnap : MonoBehaviour
    {
        public delegate void PageSnapChange(int page);

        /// <summary>Raised with the new page index whenever the page changes.</summary>
        public event PageSnapChange onPageChange;

        /// <summary>Items shown side by side; pages = content children - ItemsVisibleAtOnce + 1.</summary>
        public int ItemsVisibleAtOnce = 1;

        int page;
        int laidOutCount = -1;

        RectTransform Content
        {
            get
            {
                ScrollRect scroll = GetComponent<ScrollRect>();
                return scroll != null ? scroll.content : null;
            }
        }

        int Pages
        {
            get
            {
                RectTransform content = Content;
                int count = content != null ? content.childCount : 0;
                return Mathf.Max(1, count - Mathf.Max(1, ItemsVisibleAtOnce) + 1);
            }
        }


        public void NextScreen() => ChangePage(page + 1);

        public void PreviousScreen() => ChangePage(page - 1);

        /// <summary>Moves to the page (clamped to the pages there are).</summary>
        public void ChangePage(int page)
        {
            page = Mathf.Clamp(page, 0, Pages - 1);
            bool changed = page != this.page;
            this.page = page;
            LayOut();
            if (changed) onPageChange?.Invoke(page);
        }

        void Update()
        {
            RectTransform content = Content;
            if (content != null && content.childCount != laidOutCount)
                ChangePage(page);
        }

        /// <summary>
        /// Each item is one visible slot wide (this rect's width / ItemsVisibleAtOnce, or 1 when the
        /// rect has no width); the content spans all items and is shifted left by page slots.
        /// </summary>
        void LayOut()
        {
            RectTransform content = Content;
            if (content == null) return;
            laidOutCount = content.childCount;
            RectTransform own = transform as RectTransform;
            float slot = own != null ? own.sizeDelta.x / Mathf.Max(1, ItemsVisibleAtOnce) : 0f;
            if (slot <= 0f) slot = 1f;
            content.sizeDelta = new Vector2(slot * laidOutCount, content.sizeDelta.y);
            content.anchoredPosition = new Vector2(-page * slot, content.anchoredPosition.y);
        }
    }
}
