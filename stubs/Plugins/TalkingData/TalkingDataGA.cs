// Stand-in of the TalkingData game analytics SDK's TalkingDataGA: keeps the events it is given (it sends them nowhere).
using System.Collections.Generic;

public static class TalkingDataGA
{
	public struct Event
	{
		public string actionId;
		public Dictionary<string, object> parameters;
	}

	static List<Event> given = new List<Event>();

	// The events given, in the order they came.
	public static IList<Event> events { get { lock (given) return given.ToArray(); } }

	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
		Event e;
		e.actionId = actionId;
		e.parameters = parameters;
		lock (given)
			given.Add(e);
	}

	public static void OnEnd()
	{
	}
}
