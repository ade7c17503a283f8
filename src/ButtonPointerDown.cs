using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Forwards pointer down, drag and up events from the event system to whichever delegates are
/// assigned; an event with no listener is dropped.
/// </summary>
public class ButtonPointerDown : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	/// <summary>
	/// Lets code raise the up event by hand, reaching the same listeners as a real pointer release.
	/// </summary>
	public void OnPointUpTest(PointerEventData eventData)
	{
		if (onPointUp != null)
		{
			onPointUp(eventData);
		}
	}

	public void OnPointerDown(PointerEventData a)
	{
		if (onPointDown != null)
		{
			onPointDown(a);
		}
	}

	public void OnPointerDownTest(PointerEventData eventData)
	{
		if (onPointDown != null)
		{
			onPointDown(eventData);
		}
	}

	public void OnPointerUp(PointerEventData a)
	{
		if (onPointUp != null)
		{
			onPointUp(a);
		}
	}

	public void OnDrag(PointerEventData a)
	{
		if (onDrag != null)
		{
			onDrag(a);
		}
	}

	public void OnDragTest(PointerEventData eventData)
	{
		if (onDrag != null)
		{
			onDrag(eventData);
		}
	}

	/// <summary>
	/// Public fields, so assigning with = replaces any earlier listener while += adds one.
	/// </summary>
	public OnEvent onPointDown;

	public OnEvent onDrag;

	public OnEvent onPointUp;

	public delegate void OnEvent(PointerEventData a);
}
