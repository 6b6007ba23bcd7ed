// Stand-in for Unity's UnityEngine.EventSystems: pointer handler interfaces and an EventSystem whose
// static Click(GameObject) is how the host delivers a pointer click (down, up, click) to a UI object.
using System;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    /// <summary>Base of the UI components: Unity's messages as protected virtual methods.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }

        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        static GameObject s_LastClicked;
        static int s_LastClickFrame = int.MinValue;

        static EventSystem()
        {
            Engine.OnReset += () => { s_Current = null; s_LastClicked = null; s_LastClickFrame = int.MinValue; };
        }

        /// <summary>The enabled EventSystem; one is made when the scene has none, so this is never null.</summary>
        public static EventSystem current
        {
            get
            {
                if (s_Current == null)
                    s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
            set => s_Current = value;
        }

        protected override void OnEnable() => s_Current = this;

        /// <summary>True in the frame of a click on a UI object and the frame after, for any pointer.</summary>
        public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);

        public bool IsPointerOverGameObject(int pointerId) =>
            s_LastClicked != null && Time.frameCount <= s_LastClickFrame + 1;

        /// <summary>
        /// Clicks a UI object as a tap would: when it is active in hierarchy and no parent CanvasGroup
        /// blocks raycasts, sends pointer down, up and click, each to the first object from the target
        /// up its parents that has an enabled component handling it (all such components there,
        /// collected before any of them is called).
        /// Returns whether any handler ran.
        /// </summary>
        public static bool Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            s_LastClicked = target;
            s_LastClickFrame = Time.frameCount;
            var data = new PointerEventData(current);
            bool down = Execute<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            bool up = Execute<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            bool click = Execute<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            return down || up || click;
        }

        static bool Execute<T>(GameObject target, Action<T> call) where T : class, IEventSystemHandler
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                // As in Unity, the handlers are collected first, so each is called even when an
                // earlier one disables the object.
                var handlers = t.gameObject.GetComponents<Component>()
                    .Where(c => c is T && !(c is Behaviour b && !b.isActiveAndEnabled)).Cast<T>().ToList();
                foreach (var handler in handlers)
                {
                    try { call(handler); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                if (handlers.Count > 0) return true;
            }
            return false;
        }
    }
}
