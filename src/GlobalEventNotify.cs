/*
 * Routes integer event ids to handler lists: GlobalEventNotify keeps one DelegateSlot per id, and
 * AddListener, RemoveListener and Notify each act on the slot at that index.
 */
using System.Runtime.InteropServices;
using UnityEngine;

[StructLayout(LayoutKind.Sequential, Size = 1)]
public struct DelegateSlot
{
	private GlobalEventHandler handlers;

	public void Clear()
	{
		if (this.handlers != null)
		{
			this.handlers = null;
		}
	}

	public void Invoke(int eventId, object param)
	{
		if (this.handlers != null)
		{
			this.handlers(eventId, param);
		}
	}

	public void RemoveHandler(GlobalEventHandler handler)
	{
		this.handlers -= handler;
	}

	public void AddHandler(GlobalEventHandler handler)
	{
		this.handlers += handler;
	}
}


public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
	/// <summary>
	/// Ids index this array directly, so only 0 to 44 are valid; slots[eventId].AddHandler changes
	/// the struct inside the array itself, not a copy.
	/// </summary>
	private DelegateSlot[] slots = new DelegateSlot[45];

	public void OnDestroy()
	{
		for (int i = 0; i < this.slots.Length; i++)
		{
			this.slots[i].Clear();
		}
	}

	public void Notify(int eventId, object param)
	{
		this.slots[eventId].Invoke(eventId, param);
	}

	public GlobalEventNotify AddListener(int eventId, GlobalEventHandler handler)
	{
		this.slots[eventId].AddHandler(handler);
		return this;
	}

	public GlobalEventNotify()
	{
	}

	public GlobalEventNotify RemoveListener(int eventId, GlobalEventHandler handler)
	{
		this.slots[eventId].RemoveHandler(handler);
		return this;
	}
}
