// Stand-in for NGUI's EventDelegate: a callback kept in a list that a widget runs on its event.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public void Execute()
	{
		if (mCallback != null) mCallback();
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		// By index, so a callback that changes the list does not break the loop.
		for (int i = 0; i < list.Count; i++)
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
		}
	}

	// Replaces whatever the list holds with the one callback.
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	// Adds the callback unless the list holds it already.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list)
		{
			if (d.mCallback == callback) return d;
		}
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}
}
