// Stand-in of Prime31's Flurry analytics plug-in: analytics record nothing here.
using System.Collections.Generic;

/// <summary>
/// Every method here is empty, so nothing is recorded, unlike the real plug-in, which passes these
/// calls to Flurry.
/// </summary>
public static class FlurryAnalytics
{
	public static void startSession(string apiKey, bool enableCrashReporting)
	{
	}

	public static void logEvent(string eventName, bool isTimed)
	{
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
	}

	public static void endTimedEvent(string eventName)
	{
	}

	public static void endTimedEvent(string eventName, Dictionary<string, string> parameters)
	{
	}

	public static void onEndSession()
	{
	}
}
