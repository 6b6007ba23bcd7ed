// Stand-in for Unity's Canvas, CanvasGroup and the UI helper components (GraphicRaycaster,
// ContentSizeFitter): they hold their settings; nothing is drawn or laid out.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    /// <summary>alpha is faded by tweens; interactable gates clicks below it.</summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }
}

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour { }

    public class ContentSizeFitter : UIBehaviour { }
}
