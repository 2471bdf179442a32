// Replay debugging: when on, NetClient sends the replay debug items to the server.
public static class Replay
{
	public static bool useReplayDebug = false;
}
