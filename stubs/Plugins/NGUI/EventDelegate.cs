// Stand-in of NGUI's EventDelegate: a callback kept in a list that a widget or tween runs when its event happens; it is
// serialized with its widget, so a copy of the widget (Instantiate) keeps it.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		if (mCallback != null) mCallback();
	}

	/// <summary>
	/// Adds duplicates too; NGUI's Add returns the entry already there.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	// Runs each callback of the list; a callback may change the list meanwhile.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			del.Execute();
	}
}
