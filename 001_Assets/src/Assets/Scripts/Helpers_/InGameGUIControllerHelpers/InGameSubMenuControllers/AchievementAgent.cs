/*
 * Holds one AchievementItem per AchievementType and passes every counter change through it, then
 * tells subscribers. AddXToAchievement and SetXToAchievementIfHigherThanCurrent both note whether
 * the item was claimable before the change and hand that to NotifyChange. NotifyChange fires the
 * change listeners, and the completed listeners too when the change made the item claimable.
 * ClaimAchievement reads the current level's rewards before calling Claim, credits the user, and
 * sends the claim to the server when GVar.Instance.loadFromNet is set. Items must be registered
 * with AddNewAchievementToDictionary first, because calls for an unregistered type do nothing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the player's achievements, counts their progress and gives their rewards when claimed
/// </summary>
public class AchievementAgent
{
	private Dictionary<AchievementType, AchievementItem> achievementDictionary = new Dictionary<AchievementType, AchievementItem>();
	/// <summary>
	/// Kept apart from achievementDictionary, so enemy values never reach the player's items or
	/// either listener list.
	/// </summary>
	private Dictionary<AchievementType, int> enemyCounters = new Dictionary<AchievementType, int>();

	/// <summary>
	/// Multicast delegates that stay null while nobody is subscribed, which is why each invocation
	/// below checks for null first.
	/// </summary>
	private AchievementIncreaseHandler changeListeners;
	private Action completedListeners;

	public AchievementAgent()
	{

	}

	public void AddNewAchievementToDictionary(AchievementType at, AchievementItem ai)
	{
		// Indexer assignment, so registering the same type twice replaces the earlier item where
		// Add would throw.
		achievementDictionary[at] = ai;
	}

	public AchievementItem GetAchievementItem(AchievementType at)
	{
		AchievementItem ai;
		// TryGetValue leaves ai null for an unregistered type, so callers get null instead of an
		// exception.
		achievementDictionary.TryGetValue(at, out ai);
		return ai;
	}

	public void AddChangeLister(AchievementIncreaseHandler handler)
	{
		// Removing before adding keeps a handler subscribed at most once, however often it is
		// added; removing an absent handler does nothing.
		changeListeners -= handler;
		changeListeners += handler;
	}

	public void RemoveChangeLister(AchievementIncreaseHandler handler)
	{
		changeListeners -= handler;
	}

	public void AddCompletedLister(Action handler)
	{
		completedListeners -= handler;
		completedListeners += handler;
	}

	public void RemoveCompletedLister(Action handler)
	{
		completedListeners -= handler;
	}

	public void AddOneToAchievement(AchievementType at)
	{
		AddXToAchievement(at, 1);
	}

	public void AddXToAchievement(AchievementType at, int amount)
	{
		AchievementItem ai = GetAchievementItem(at);
		// Zero and negative amounts are dropped, so this path can only raise a counter.
		if (ai == null || amount <= 0)
		{
			return;
		}

		// Captured before the change, so NotifyChange can tell whether this change is what made
		// the current level claimable.
		bool wasClaimable = ai.IsPossibleToClaim();
		ai.AddToCounter(amount);
		NotifyChange(at, ai, wasClaimable);
	}

	public void SetXToAchievementIfHigherThanCurrent(AchievementType at, int amount)
	{
		AchievementItem ai = GetAchievementItem(at);
		if (ai == null)
		{
			return;
		}

		bool wasClaimable = ai.IsPossibleToClaim();
		// Listeners hear nothing when the amount is not above the stored counter, e.g. a counter
		// of 12 and an amount of 10.
		if (ai.SetCounterIfHigher(amount))
		{
			NotifyChange(at, ai, wasClaimable);
		}
	}

	/// <summary>
	/// The same for the enemy whose base is shown: kept apart from the player's own achievements.
	/// </summary>
	public void SetXToAchievementIfHigherThanCurrentForEnemy(AchievementType at, int amount)
	{
		int current;
		// The first value for a type is always stored and later ones only when larger, e.g. 5 then
		// 3 keeps 5.
		if (!enemyCounters.TryGetValue(at, out current) || amount > current)
		{
			enemyCounters[at] = amount;
		}
	}

	/// <summary>
	/// Claims the current level of the achievement: gives its medals and experience to the player.
	/// </summary>
	public bool ClaimAchievement(AchievementType at)
	{
		AchievementItem ai = GetAchievementItem(at);
		if (ai == null || !ai.IsPossibleToClaim())
		{
			return false;
		}

		// Read before Claim because Claim raises levelsClaimed, after which these getters would
		// return the next level's numbers; with level 1 claimable, both rewards come from level 1.
		int medals = ai.GetCurrentUncollectedMedalReward();
		int xp = ai.GetCurrentUncollectedXpReward();
		ai.Claim();

		GVar.Instance.user.GiveResource(new GameResource(medals, GameResource.ResourceType.Medals));
		GVar.Instance.user.GiveXp(xp);

		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("ClaimAchievement", (int)at);
		}

		// Only the change listeners fire on a claim; the completed listeners fire only from
		// NotifyChange.
		if (changeListeners != null)
		{
			changeListeners(at);
		}
		return true;
	}

	public int CountUnclaimedAchievements()
	{
		int count = 0;
		foreach (AchievementItem ai in achievementDictionary.Values)
		{
			if (ai.IsPossibleToClaim())
			{
				count++;
			}
		}
		return count;
	}

	public byte CountOverallProgress()
	{
		byte count = 0;
		foreach (AchievementItem ai in achievementDictionary.Values)
		{
			// Sums claimed levels over every registered item; CountAllLevels gives the matching
			// total of levels.
			count += ai.GetLevelsClaimed();
		}
		return count;
	}

	public byte CountAllLevels()
	{
		byte count = 0;
		foreach (AchievementItem ai in achievementDictionary.Values)
		{
			count += ai.GetLevelCount();
		}
		return count;
	}

	private void NotifyChange(AchievementType at, AchievementItem ai, bool wasClaimable)
	{
		if (changeListeners != null)
		{
			changeListeners(at);
		}

		// Fires only on the step into claimable: an item that was already claimable and grows
		// further does not fire again.
		if (!wasClaimable && ai.IsPossibleToClaim() && completedListeners != null)
		{
			completedListeners();
		}
	}
}
