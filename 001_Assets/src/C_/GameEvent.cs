using System;

/// <summary>
/// An event that happens to the item with the given id (building or destroyable) at the given time.
/// </summary>
[Serializable]
public class GameEvent
{
	public GameEventType type;
	public DateTime time;
	public int id;

	public GameEvent()
	{
	}

	public GameEvent(GameEventType type, DateTime time, int id)
	{
		this.type = type;
		this.time = time;
		this.id = id;
	}
}
