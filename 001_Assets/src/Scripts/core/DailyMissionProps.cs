/*
 * Builds and tracks daily missions. DailyMissionItem holds per-HQ-level limits and rewards parsed
 * from CSV rows. DailyMissionAgent keeps one item per DailyMissionType and draws a random set of
 * tasks for the player's HQ level. DailyMissionTask is the serializable per-player record, whose
 * counter counts down to zero. Progress calls on the agent find the matching task in the user's or
 * enemy user's list held by GVar, and claiming a finished task reads its reward back from the
 * agent using the HQ level stored when the task was given.
 */
using System;
using System.Collections.Generic;

public class DailyMissionAgent
{
    readonly int numberOfDailyMissions = 3;
    Dictionary<DailyMissionType, DailyMissionItem> dailyMissionDictionary = new Dictionary<DailyMissionType, DailyMissionItem>();

    public DailyMissionAgent()
    {

    }

    public void ClearDictionary()
    {
        dailyMissionDictionary.Clear();
    }

    public void AddNewDailyMissionToDictionary(DailyMissionType dmt, DailyMissionItem dmi)
    {
        // Overwrites any item already stored for the same type.
        dailyMissionDictionary[dmt] = dmi;
    }

    /// <summary>
    /// Indexes the dictionary for every enum value, so an item must have been added for each
    /// DailyMissionType before this runs.
    /// </summary>
    DailyMissionType[] GetAllPossibleMissionTypesForHqLevel(int hqLevel)
    {
        List<DailyMissionType> dmtList = new List<DailyMissionType>();
        foreach (DailyMissionType dmt in Enum.GetValues(typeof(DailyMissionType)))
        {
            if (dailyMissionDictionary[dmt].CanThisAppearAtHqLevel(hqLevel))
            {
                dmtList.Add(dmt);
            }
        }
        return dmtList.ToArray();
    }

    public int GetLimitOfMission(DailyMissionType dmt, int hqLevel)
    {
        return dailyMissionDictionary[dmt].GetLimitForHqLevel(hqLevel);
    }

    public GameResource GetRewardOfMission(DailyMissionType dmt, int hqLevel)
    {
        return dailyMissionDictionary[dmt].GetRewardForHqLevel(hqLevel);
    }

    public List<DailyMissionTask> GenerateDailyTasks(int currentHqLevel)
    {
        List<DailyMissionTask> dmTasks = new List<DailyMissionTask>();
        DailyMissionType[] allPossibleDMTs = GetAllPossibleMissionTypesForHqLevel(currentHqLevel);
        // Shuffling and then taking the first three picks three distinct types; the loop needs at
        // least three eligible types.
        EnumHelper.Shuffle(allPossibleDMTs);
		
        for (int i = 0; i < numberOfDailyMissions; i++)
        {
            // The counter starts at the limit for the current level, and that level is stored so
            // the claimed reward matches it.
            dmTasks.Add(new DailyMissionTask(allPossibleDMTs[i], currentHqLevel, GetLimitOfMission(allPossibleDMTs[i], currentHqLevel)));
        }

        return dmTasks;
    }

    public void RemoveOneCounterFromTask(DailyMissionType dmi, bool isEnemy)
    {
        DailyMissionTask dmt = null;
        // Enemy progress counts only while the enemy's missions are in the started state; the same
        // rule applies to the user below.
        if (isEnemy)
        {
            if (GVar.Instance.enemyUser.currentDailyMissionState != DailyMissionsState.MissionsStarted)
                return;

            dmt = GVar.Instance.enemyUser.currentDailyMissionTasks.Find(item => item.GetTaskType() == dmi);
        }
        else
        {
            if (GVar.Instance.user.currentDailyMissionState != DailyMissionsState.MissionsStarted)
                return;

            dmt = GVar.Instance.user.currentDailyMissionTasks.Find(item => item.GetTaskType() == dmi);
        }
        
        if (dmt != null)
        {
            dmt.ReduceOneFromTask();
        }
    }

    /// <summary>
    /// Works only on the user's task list, with no mission state check.
    /// </summary>
    public void RemoveXCounterFromTask(DailyMissionType dmi, int reduceAmount)
    {
        DailyMissionTask dmt = GVar.Instance.user.currentDailyMissionTasks.Find(item => item.GetTaskType() == dmi);

        if (dmt != null)
        {
            dmt.ReduceXFromTask(reduceAmount);
        }
    }
}

public class DailyMissionItem
{
    GameResource.ResourceType rewardType;
    int[] limits = new int[10];
    int[] rewards = new int[10];

    public DailyMissionItem(CSVArrayElement limitElements, CSVArrayElement rewardElements)
    {
        // Starts at 1, so index i holds column "HQ(i+1)": index 1 reads HQ2, index 9 reads HQ10,
        // and index 0 stays 0. Unparsable cells become 0.
        for (int i = 1; i < 10; i++)
        {
            limits[i] = StringHelper.GetIntIfPossibleOtherwise(limitElements.GetWithId("HQ" + (i + 1)), 0);
            rewards[i] = StringHelper.GetIntIfPossibleOtherwise(rewardElements.GetWithId("HQ" + (i + 1)), 0);
        }

        rewardType = StringHelper.ParseResourceTypeFrom(rewardElements.GetWithId("Reward type"));
    }

    public bool CanThisAppearAtHqLevel(int hqLevel)
    {
        return GetLimitForHqLevel(hqLevel) > 0;
    }

    /// <summary>
    /// Levels 2 to 10 map to limits[hqLevel - 1], so level 3 reads the HQ3 column. Level 1 and
    /// anything outside that range return -1, which CanThisAppearAtHqLevel treats as not available.
    /// </summary>
    public int GetLimitForHqLevel(int hqLevel)
    {
        int dmt = -1;

        if (hqLevel > 1 && hqLevel <= 10)
        {
            dmt = limits[hqLevel - 1];
        }

        return dmt;
    }

    /// <summary>
    /// Outside levels 2 to 10 the amount is 0, but the reward still carries the row's reward type.
    /// </summary>
    public GameResource GetRewardForHqLevel(int hqLevel)
    {
        int amount = 0;

        if (hqLevel > 1 && hqLevel <= 10)
        {
            amount = rewards[hqLevel - 1];
        }

        GameResource gr = new GameResource(amount, rewardType);

        return gr;
    }
}

[System.Serializable]
public class DailyMissionTask
{
    public DailyMissionType taskType;
    public int hqLevelWhenTaskWasGiven;
    public int taskCounter;
    public bool isClaimed;

    public DailyMissionTask()
    {

    }

    public DailyMissionTask(DailyMissionType dmt, int currentHqLevel, int counter)
    {
        taskType = dmt;
        hqLevelWhenTaskWasGiven = currentHqLevel;
        taskCounter = counter;
        isClaimed = false;
    }

    public bool ClaimIfPossible(int myIndex)
    {
        if (IsTaskCompleted() && !isClaimed)
        {
            GameResource gr = GVar.Instance.dailyMissionAgent.GetRewardOfMission(taskType, hqLevelWhenTaskWasGiven);
			if(gr.type == GameResource.ResourceType.AllianceMoney)
			{
				// Alliance money is capped at what the user can still collect, so a reward of 500
				// with room for 200 pays out 200.
				gr.amount = Math.Min(gr.amount, GVar.Instance.user.HowMuchCanStillCollect(GameResource.ResourceType.AllianceMoney));
			}
            GVar.Instance.user.GiveResource(gr);
            Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_ClaimDailyMission, taskType.ToString() + hqLevelWhenTaskWasGiven + "|" + gr.type.ToString() + "|" + gr.amount);
			TDGAVirtualCurrency.OnReward(gr.amount, gr.type.ToString() + Statistics.SubID_ClaimDailyMission);
            
			// Marked as claimed before the server command is sent, so a repeated call returns
			// false.
			isClaimed = true;
			if (GVar.Instance.loadFromNet)
            	NetClient.SendCommand("ClaimSingleDailyMissionReward", myIndex);

            GVar.Instance.achievementAgent.AddOneToAchievement(AchievementType.DailyTasker);
			GVar.Instance.user.CheckIfWeShouldEndClaimableState(GVar.Instance.timestamp);
            return true;
        }
        return false;
    }

    public bool IsTaskClaimed()
    {
        return isClaimed;
    }

    public bool IsTaskCompleted()
    {
        // Complete at zero or below.
        return taskCounter < 1;
    }

    public int GetCurrentCounter()
    {
        // Never reports a negative count.
        return Math.Max(taskCounter, 0);
    }

    public void ReduceOneFromTask()
    {
        if (taskCounter > 0)
        {
            taskCounter--;
        }
        
        ControllerHelper.inGameGUIController.CheckAndUpdateDailyMissionsBadge();
    }

    public void ReduceXFromTask(int amountToReduce)
    {
        if (taskCounter > 0)
        {
            // A counter of 2 reduced by 5 becomes -3, and the clamp below then sets it to 0.
            taskCounter -= amountToReduce;
        }
        
        if (taskCounter < 0)
            taskCounter = 0;

        ControllerHelper.inGameGUIController.CheckAndUpdateDailyMissionsBadge();
    }

    public DailyMissionType GetTaskType()
    {
        return taskType;
    }
}
