using System;
using System.Collections.Generic;

/// <summary>
/// One achievement: three levels, each with a counter limit and a medal and experience reward (rows of the achievements CSV)
/// </summary>
public class AchievementItem
{
	private readonly int[] limits;
	private readonly int[] medalRewards;
	private readonly int[] xpRewards;
	private readonly int index;

	// the player's counter and levels claimed: kept in the save with the player (User)
	private int counter
	{
		get { return Get(GVar.Instance.user.achievementCounters); }
		set { Set(GVar.Instance.user.achievementCounters, value); }
	}

	private byte levelsClaimed
	{
		get { return (byte)Get(GVar.Instance.user.achievementLevelsClaimed); }
		set { Set(GVar.Instance.user.achievementLevelsClaimed, value); }
	}

	public AchievementItem(AchievementType type, CSVArrayElement levelOne, CSVArrayElement levelTwo, CSVArrayElement levelThree)
	{
		index = (int)type;
		CSVArrayElement[] levels = new CSVArrayElement[] { levelOne, levelTwo, levelThree };
		limits = new int[levels.Length];
		medalRewards = new int[levels.Length];
		xpRewards = new int[levels.Length];

		for (int i = 0; i < levels.Length; i++)
		{
			limits[i] = StringHelper.GetInt(levels[i].GetWithId("Limit"));
			medalRewards[i] = StringHelper.GetInt(levels[i].GetWithId("Medal reward"));
			xpRewards[i] = StringHelper.GetInt(levels[i].GetWithId("XP reward"));
		}
	}

	/// <summary>
	/// The level (1-3) that is worked on now: the first one not claimed yet, or the last one when all are claimed.
	/// </summary>
	public byte GetCurrentLevel()
	{
		return (byte)Math.Min(levelsClaimed + 1, limits.Length);
	}

	public byte GetLevelsClaimed()
	{
		return levelsClaimed;
	}

	public int GetCurrentCounter()
	{
		return counter;
	}

	public int GetCurrentUnclaimedLevelLimit()
	{
		return limits[GetCurrentLevel() - 1];
	}

	public int GetCurrentUncollectedMedalReward()
	{
		return medalRewards[GetCurrentLevel() - 1];
	}

	public int GetCurrentUncollectedXpReward()
	{
		return xpRewards[GetCurrentLevel() - 1];
	}

	public byte GetLevelCount()
	{
		return (byte)limits.Length;
	}

	public bool IsMaxLevelReached()
	{
		return levelsClaimed >= limits.Length;
	}

	public bool IsPossibleToClaim()
	{
		return !IsMaxLevelReached() && counter >= GetCurrentUnclaimedLevelLimit();
	}

	public void AddToCounter(int amount)
	{
		counter += amount;
	}

	public bool SetCounterIfHigher(int amount)
	{
		if (amount > counter)
		{
			counter = amount;
			return true;
		}
		return false;
	}

	private int Get(List<int> values)
	{
		return index < values.Count ? values[index] : 0;
	}

	private void Set(List<int> values, int value)
	{
		while (values.Count <= index)
		{
			values.Add(0);
		}
		values[index] = value;
	}

	/// <summary>
	/// Marks the current level claimed; false when it cannot be claimed yet.
	/// </summary>
	public bool Claim()
	{
		if (!IsPossibleToClaim())
		{
			return false;
		}

		levelsClaimed++;
		return true;
	}
}
