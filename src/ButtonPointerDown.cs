/*
 * Forwards Unity pointer down, drag and up events on this object to public delegate fields, so
 * other code can react without implementing the handler interfaces.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonPointerDown : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	public void OnPointerDown(PointerEventData eventData)
	{
		// Each handler does nothing when its delegate is unassigned.
		if (onPointDown != null)
		{
			onPointDown(eventData);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (onPointUp != null)
		{
			onPointUp(eventData);
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (onDrag != null)
		{
			onDrag(eventData);
		}
	}

	public OnEvent onPointDown;

	public OnEvent onDrag;

	public OnEvent onPointUp;

	public delegate void OnEvent(PointerEventData eventData);
}
