// Stand-in for NGUI's EventDelegate: a callback kept in a list and run on an event (small working replacement written from its callers).
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback m_callback;

	public EventDelegate(Callback call)
	{
		m_callback = call;
	}

	public void Execute()
	{
		m_callback();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback call)
	{
		EventDelegate del = new EventDelegate(call);
		list.Add(del);
		return del;
	}

	// Runs a copy, so callbacks may change the list.
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
			del.Execute();
	}
}
