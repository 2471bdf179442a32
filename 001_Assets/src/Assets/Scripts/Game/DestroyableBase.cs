using System;
using BasicTypes;

/// <summary>
/// An obstacle of a base (rock, ruins, tree, stump, gift box). An engineer removes it for coins in some time;
/// when it is gone the player gets experience (and medals from a gift box).
/// pos is the position from the centre of the map, as the world creator places it.
/// </summary>
[Serializable]
public class DestroyableBase
{
	public enum DestroyableType
	{
		Rock01,
		Rock02,
		Ruins01,
		Tree01,
		Tree02,
		Tree03,
		Tree04,
		TreeStump01,
		GiftBox01
	}

	public enum DestroyableAction
	{
		Destruct,
		FinishDestructNow,
		InstantDestruction,
		CancelDestruct
	}

	public int id;
	public DestroyableType destroyableType;
	public Vector2i pos;
	public DateTime destructStartedTime = DateTime.MinValue;
	public DateTime destructCompletedTime = DateTime.MinValue;
	public int medalsGotFromDestroyable;

	public DestroyableBase()
	{
	}

	public DestroyableBase(int id, DestroyableType destroyableType, Vector2i pos)
	{
		this.id = id;
		this.destroyableType = destroyableType;
		this.pos = pos;
	}

	public DestroyableBase(DestroyableBase previous)
	{
		this.id = previous.id;
		this.destroyableType = previous.destroyableType;
		this.pos = previous.pos;
		this.destructStartedTime = previous.destructStartedTime;
		this.destructCompletedTime = previous.destructCompletedTime;
		this.medalsGotFromDestroyable = previous.medalsGotFromDestroyable;
	}

	public virtual string GetClassName()
	{
		return typeof(DestroyableBase).Name;
	}

	public bool IsDestructionUnderWork()
	{
		return destructCompletedTime != DateTime.MinValue;
	}

	public int GetDestructPrice()
	{
		return GVar.Instance.GetDestructionPrice(destroyableType);
	}

	public GameResource GetDestructCost()
	{
		return new GameResource(GetDestructPrice(), GVar.Instance.GetDestructionCostResourceType(destroyableType));
	}

	public TimeSpan GetDestructTimeRemaining()
	{
		return GetDestructTimeRemaining(GVar.Instance.timestamp);
	}

	public TimeSpan GetDestructTimeRemaining(DateTime actionTime)
	{
		TimeSpan timeRemaining = destructCompletedTime - actionTime;
		if (timeRemaining.Ticks < 0L)
		{
			timeRemaining = default(TimeSpan);
		}
		return timeRemaining;
	}

	public ActionResult Destruct()
	{
		if (IsDestructionUnderWork())
		{
			return ActionResult.RequirementsNotMet;
		}
		if (GVar.Instance.GetCurrentBase().GetFreeEngineers() < 1)
		{
			return ActionResult.NotEnoughEngineers;
		}
		GameResource cost = GetDestructCost();
		if (!GVar.Instance.user.CanAfford(cost))
		{
			return EnumHelper.GetActionResultFromResourceType(cost.type);
		}
		GVar.Instance.user.UseResource(cost);
		destructStartedTime = GVar.Instance.timestamp;
		destructCompletedTime = destructStartedTime.AddSeconds(GVar.Instance.GetDestructionTimeInSeconds(destroyableType));
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendDestroyableCommand(id, DestroyableAction.Destruct);
		}
		return ActionResult.Success;
	}

	/// <summary>
	/// Stops the work on the obstacle: it stays, and half of what the work cost comes back (as much as the storage takes).
	/// </summary>
	public void CancelDestruct()
	{
		if (!IsDestructionUnderWork())
		{
			return;
		}
		destructStartedTime = DateTime.MinValue;
		destructCompletedTime = DateTime.MinValue;
		GameResource cost = GetDestructCost();
		cost.amount = Math.Min(cost.amount / 2, GVar.Instance.user.HowMuchCanStillCollect(cost.type));
		GVar.Instance.user.GiveResource(cost);
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendDestroyableCommand(id, DestroyableAction.CancelDestruct);
		}
	}

	public int GetFinishDestructNowMedalsNeed()
	{
		return GVar.Instance.ConvertTimeToMedals(GetDestructTimeRemaining());
	}

	public ActionResult FinishDestructNow()
	{
		int medalsNeed = GetFinishDestructNowMedalsNeed();
		if (!IsDestructionUnderWork())
		{
			return ActionResult.RequirementsNotMet;
		}
		if (medalsNeed > GVar.Instance.user.medals)
		{
			return ActionResult.NotEnoughMedals;
		}
		GVar.Instance.user.UseResource(new GameResource(medalsNeed, GameResource.ResourceType.Medals));
		destructCompletedTime = GVar.Instance.timestamp.AddSeconds(-0.1f);
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendDestroyableCommand(id, DestroyableAction.FinishDestructNow);
		}
		GVar.Instance.GetCurrentBase().CheckDestroyables();
		return ActionResult.Success;
	}

	/// <summary>
	/// Medals for removing the obstacle at once in the editor: its price and its time, both in medals.
	/// </summary>
	public int GetCostOfInstantDestruction()
	{
		int medals = GVar.Instance.ConvertTimeToMedals(TimeSpan.FromSeconds(GVar.Instance.GetDestructionTimeInSeconds(destroyableType)));
		GameResource cost = GetDestructCost();
		if (cost.type == GameResource.ResourceType.Medals)
		{
			medals += cost.amount;
		}
		else
		{
			medals += Functions.CalculateResourcesToMedals(cost.amount);
		}
		return medals;
	}

	public ActionResult InstantDesctruction()
	{
		int medalsNeed = GetCostOfInstantDestruction();
		if (medalsNeed > GVar.Instance.user.medals)
		{
			return ActionResult.NotEnoughMedals;
		}
		GVar.Instance.user.UseResource(new GameResource(medalsNeed, GameResource.ResourceType.Medals));
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendDestroyableCommand(id, DestroyableAction.InstantDestruction);
		}
		destructStartedTime = GVar.Instance.timestamp;
		destructCompletedTime = GVar.Instance.timestamp.AddSeconds(-0.1f);
		GVar.Instance.GetCurrentBase().CheckDestroyables();
		return ActionResult.Success;
	}

	/// <summary>
	/// True when the work on the obstacle is over at the given time: the player gets its experience
	/// (a gift box gives medals too). The base then takes it away.
	/// </summary>
	public bool CheckIfDestructionIsCompleted(DateTime actionTime)
	{
		if (destructCompletedTime == DateTime.MinValue || actionTime <= destructCompletedTime)
		{
			return false;
		}
		if (destroyableType == DestroyableType.GiftBox01)
		{
			medalsGotFromDestroyable = GVar.Instance.giftBoxRewardMedals;
			GVar.Instance.user.GiveResource(new GameResource(medalsGotFromDestroyable, GameResource.ResourceType.Medals));
		}
		GVar.Instance.user.GiveXp(GVar.Instance.GetDestroyableExperienceAmount(destroyableType));
		return true;
	}

	public DestroyableBaseMapCheck GetMapCheck()
	{
		return new DestroyableBaseMapCheck(id, pos.x, pos.y);
	}
}
