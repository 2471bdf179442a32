// Stand-in of the xaNotification Android local-notification plug-in: keeps the notifications scheduled, as the device would until they fire,
// and logs each one scheduled.
using System.Collections.Generic;

public static class xaNotification
{
	public struct Scheduled
	{
		public string title;
		public string body;
		public int delaySeconds;
	}

	static List<Scheduled> pending = new List<Scheduled>();

	// What is scheduled now, in the order it was scheduled.
	public static IList<Scheduled> scheduled { get { return pending.AsReadOnly(); } }

	public static void showNotification(string title, string body, int delaySeconds)
	{
		Scheduled n;
		n.title = title;
		n.body = body;
		n.delaySeconds = delaySeconds;
		pending.Add(n);
		UnityEngine.Debug.Log("Notification scheduled in " + delaySeconds + " s: " + title + " - " + body);
	}

	public static void clearNotification()
	{
		pending.Clear();
	}
}
