/*
 * Exposes Unity EventSystem pointer and selection callbacks on a GameObject as assignable
 * delegates. GetListener attaches the component on first use, and each overridden handler passes
 * the event and its GameObject to the matching delegate if one is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : EventTrigger
{
    public delegate void ClickHandler(GameObject go, PointerEventData eventData);
    public ClickHandler onClick;
    public ClickHandler onDown;
    public ClickHandler onEnter;
    public ClickHandler onExit;
    public ClickHandler onUp;
    public ClickHandler onSelect;
    public ClickHandler onUpdateSelect;

    /// <summary>
    /// Returns the existing component when present, so repeated calls on one GameObject share the
    /// same delegates; assigning with = replaces a handler set elsewhere.
    /// </summary>
    static public EventTriggerListener GetListener(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null) listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null) onClick(gameObject, eventData);
    }

    public override void OnSelect(BaseEventData eventData)
    {
        // Selection events carry BaseEventData rather than PointerEventData, so null is passed in
        // its place.
        if (onSelect != null) onSelect(gameObject, null);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject, eventData);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter(gameObject, eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit(gameObject, eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject, eventData);
    }

    public override void OnUpdateSelected(BaseEventData eventData)
    {
        if (onUpdateSelect != null) onUpdateSelect(gameObject, null);
    }
}
