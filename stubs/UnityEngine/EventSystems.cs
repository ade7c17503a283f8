// Stand-in of the Unity engine (not Unity): pointer events, delivered to an object by Click/Press/Release/Drag.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public enum PointerEventDataButton { Left, Right, Middle }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
        /// <summary>
        /// A plain property here; in Unity, setting it selects the object in the event system
        /// passed to the constructor, and reading it gives that system's selection.
        /// </summary>
        public GameObject selectedObject { get; set; }
        public bool used { get; private set; }
        public void Use() { used = true; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public int pointerId { get; set; }
        public int clickCount { get; set; } = 1;
        public float clickTime { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject rawPointerPress { get; set; }
        public bool dragging { get; set; }
        /// <summary>
        /// Both cameras are always null here; Unity gives the camera of the raycaster that hit the
        /// object, which is null only for an overlay canvas.
        /// </summary>
        public Camera pressEventCamera { get { return null; } }
        public Camera enterEventCamera { get { return null; } }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

    /// <summary>Receives the pointer events of its object; subclasses override what they handle.</summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler
    {
        /// <summary>
        /// Every handler here does nothing; Unity's EventTrigger runs the matching entries of its
        /// triggers list and also takes drag, drop, scroll and other events.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem currentValue;
        public static EventSystem current
        {
            // Makes a new EventSystem object on first read when none is set; in Unity, current
            // stays null until an EventSystem is enabled.
            get { if (currentValue == null) currentValue = new GameObject("EventSystem").AddComponent<EventSystem>(); return currentValue; }
            set { currentValue = value; }
        }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject go) { currentSelectedGameObject = go; }
        /// <summary>
        /// Always false here, for any pointer; Unity reports whether the pointer is over an object
        /// hit by its raycasts.
        /// </summary>
        public bool IsPointerOverGameObject() { return false; }
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }

    /// <summary>Delivers pointer events as the event system does: to the first object up the hierarchy that handles each.</summary>
    public static class ExecuteEvents
    {
        public static GameObject ExecuteHierarchy<T>(GameObject target, BaseEventData data, Action<T, BaseEventData> handler) where T : IEventSystemHandler
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                bool handled = false;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    if (!(c is T h) || c is Behaviour b && !b.isActiveAndEnabled) continue;
                    handled = true;
                    try { handler(h, data); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                if (handled) return t.gameObject;
            }
            return null;
        }
    }

    /// <summary>What a finger does on the screen, for the host and the tests.</summary>
    public static class Pointer
    {
        static PointerEventData Data(GameObject target, Vector2 position)
        {
            return new PointerEventData(null) { position = position, pressPosition = position, pointerPress = target, rawPointerPress = target, pointerEnter = target, clickTime = Time.realtimeSinceStartup };
        }

        /// <summary>Down, up and click on the object; a Button then runs its onClick.</summary>
        public static void Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return;
            PointerEventData d = Data(target, target.transform.position);
            ExecuteEvents.ExecuteHierarchy<IPointerEnterHandler>(target, d, (h, e) => h.OnPointerEnter((PointerEventData)e));
            ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(target, d, (h, e) => h.OnPointerDown((PointerEventData)e));
            if (!target.activeInHierarchy) return;
            ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(target, d, (h, e) => h.OnPointerUp((PointerEventData)e));
            if (!target.activeInHierarchy) return;
            ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(target, d, (h, e) => h.OnPointerClick((PointerEventData)e));
        }

        public static void Press(GameObject target)
        {
            ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(target, Data(target, target.transform.position), (h, e) => h.OnPointerDown((PointerEventData)e));
        }

        public static void Release(GameObject target)
        {
            ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(target, Data(target, target.transform.position), (h, e) => h.OnPointerUp((PointerEventData)e));
        }

        /// <summary>Begin drag, one drag by delta, end drag.</summary>
        public static void Drag(GameObject target, Vector2 delta)
        {
            Vector2 start = target.transform.position;
            PointerEventData d = Data(target, start);
            d.pointerDrag = target;
            ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(target, d, (h, e) => h.OnPointerDown((PointerEventData)e));
            ExecuteEvents.ExecuteHierarchy<IBeginDragHandler>(target, d, (h, e) => h.OnBeginDrag((PointerEventData)e));
            d.dragging = true;
            d.delta = delta;
            d.position = start + delta;
            ExecuteEvents.ExecuteHierarchy<IDragHandler>(target, d, (h, e) => h.OnDrag((PointerEventData)e));
            ExecuteEvents.ExecuteHierarchy<IEndDragHandler>(target, d, (h, e) => h.OnEndDrag((PointerEventData)e));
            d.dragging = false;
            ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(target, d, (h, e) => h.OnPointerUp((PointerEventData)e));
        }
    }
}
