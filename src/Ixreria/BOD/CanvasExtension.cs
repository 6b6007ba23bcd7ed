/*
 * Extension methods that give a UI element its own nested Canvas with override sorting and a
 * GraphicRaycaster, so it sorts by the given order, and that later destroy both.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixreria.BOD
{
    public static class CanvasExtension
    {
        public static void AddOverrideSorting(
            this RectTransform rectTransform, 
            int sortingOrder = 1)
        {
            GameObject gameObject = rectTransform.gameObject;

            Canvas canvas = gameObject.AddComponent<Canvas>();
            // A nested canvas needs its own raycaster for its graphics to keep receiving clicks.
            gameObject.AddComponent<GraphicRaycaster>();

            canvas.overrideSorting = true;
            canvas.sortingOrder = sortingOrder;
        }

        public static void RemoveOverrideSorting(this RectTransform rectTransform)
        {
            GameObject gameObject = rectTransform.gameObject;

            Object.Destroy(gameObject.GetComponent<GraphicRaycaster>());
            Object.Destroy(gameObject.GetComponent<Canvas>());
        }
    }
}
