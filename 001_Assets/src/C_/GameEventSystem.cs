/*
 * Holds timed events in a list and passes each one, when due, to the listener delegate for its
 * type. AddEvent and RemoveEvent edit the list. CheckListAndProcessHappenedEvents takes every
 * event at or before the given time out of the list and hands them to DoInstantEvent, earliest
 * first. DoInstantEvent can also be called directly for events that need no waiting. Listeners are
 * multicast delegates kept per type and all dropped by ClearListenersOnInGameGUIDestroy.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the timed events of a base (training, development, boost end) and tells the listeners
/// when they happen. Instant events (building built or upgraded, destroyable removed) are told at once.
/// The listeners are GUI objects: they are not saved.
/// </summary>
[Serializable]
public class GameEventSystem
{
	public delegate void GameEventHandler(int id);

	public List<GameEvent> events = new List<GameEvent>();

	private GameEventHandler buildingBuilt;
	private GameEventHandler buildingLevelIncrease;
	private GameEventHandler boostEnded;
	private GameEventHandler destroyableRemoved;
	private GameEventHandler unitTrainingCompleted;
	private GameEventHandler cardDevelopCompleted;

	public void AddEvent(GameEvent gameEvent)
	{
		events.Add(gameEvent);
	}

	/// <summary>
	/// Removes every event of this type at exactly this time, whatever its id; DateTime equality
	/// compares ticks.
	/// </summary>
	public void RemoveEvent(GameEventType type, DateTime time)
	{
		events.RemoveAll(e => e.type == type && e.time == time);
	}

	public void CheckListAndProcessHappenedEvents(DateTime currentTime)
	{
		// Example: with events at 9:00, 10:00 and 11:00 and currentTime 10:30, the 9:00 and 10:00
		// events run and the 11:00 event stays.
		List<GameEvent> happened = events.FindAll(e => e.time <= currentTime);
		if (happened.Count == 0)
		{
			return;
		}
		// The events leave the list before any handler runs, so an event that a handler adds is
		// kept for the next call.
		events.RemoveAll(e => e.time <= currentTime);
		// List.Sort is unstable, so events with the same time may run in either order.
		happened.Sort((a, b) => a.time.CompareTo(b.time));
		for (int i = 0; i < happened.Count; i++)
		{
			DoInstantEvent(happened[i].type, happened[i].id);
		}
	}

	public void DoInstantEvent(GameEventType type, int id)
	{
		// An unknown type leaves handler null, so no listener is called.
		GameEventHandler handler = null;
		switch (type)
		{
			case GameEventType.BuildingBuild:
				handler = buildingBuilt;
				break;
			case GameEventType.BuildingUpgrade:
				handler = buildingLevelIncrease;
				break;
			case GameEventType.BoostEnded:
				handler = boostEnded;
				break;
			case GameEventType.DestroyableRemoved:
				handler = destroyableRemoved;
				break;
			case GameEventType.Training:
				handler = unitTrainingCompleted;
				break;
			case GameEventType.Development:
				handler = cardDevelopCompleted;
				break;
		}
		if (handler != null)
		{
			handler(id);
		}
	}

	public void AddListenerForBuildingBuilt(GameEventHandler handler)
	{
		// Adding the same handler twice makes it run twice; -= removes one instance.
		buildingBuilt += handler;
	}

	public void AddListenerForBuildingLevelIncrease(GameEventHandler handler)
	{
		buildingLevelIncrease += handler;
	}

	public void AddListenerForBoostEnded(GameEventHandler handler)
	{
		boostEnded += handler;
	}

	public void AddListenerForDestroyableRemoved(GameEventHandler handler)
	{
		destroyableRemoved += handler;
	}

	public void AddListenerForUnitTrainingCompleted(GameEventHandler handler)
	{
		unitTrainingCompleted += handler;
	}

	public void AddListenerForCardDevelopCompletedHandler(GameEventHandler handler)
	{
		cardDevelopCompleted += handler;
	}

	/// <summary>
	/// Boost, training and development listeners have no remove method and are dropped only by
	/// ClearListenersOnInGameGUIDestroy.
	/// </summary>
	public void RemoveListenerFromBuildingBuilt(GameEventHandler handler)
	{
		buildingBuilt -= handler;
	}

	public void RemoveListenerFromBuildingLevelIncrease(GameEventHandler handler)
	{
		buildingLevelIncrease -= handler;
	}

	public void RemoveListenerFromDestroyableRemoved(GameEventHandler handler)
	{
		destroyableRemoved -= handler;
	}

	public void ClearListenersOnInGameGUIDestroy()
	{
		buildingBuilt = null;
		buildingLevelIncrease = null;
		boostEnded = null;
		destroyableRemoved = null;
		unitTrainingCompleted = null;
		cardDevelopCompleted = null;
	}
}
