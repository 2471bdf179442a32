// Stand-in of the TalkingData game analytics SDK's TalkingDataGA: analytics record nothing here.
using System.Collections.Generic;

public static class TalkingDataGA
{
	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
	}

	public static void OnEnd()
	{
	}
}
