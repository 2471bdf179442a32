using System;
using System.Collections.Generic;

/// <summary>
/// The player: resources, experience and level, battle rank, shield, alliance, battle log, blueprints and their boosts,
/// daily missions, tutorial, campaigns and the small flags the menus keep. GVar keeps the player and the enemy;
/// SaveSystem saves them as XML.
/// </summary>
[Serializable]
public class User
{
	public long userID;
	public string name = string.Empty;
	public string countryCode = string.Empty;

	#region resources
	public int coins;
	public int supplies;
	public int medals;
	public int allianceMoney;
	#endregion

	public int xp;
	public int level = 1;
	public int lastLevelUpLevel = 1;
	public int lastHqLevelUpLevel = 1;
	public int battleRank;
	public int lastSeenBattleRankViewRank;
	public DateTime shieldEndTime = DateTime.MinValue;
	public DateTime gameStartedTime = DateTime.MinValue;
	public DateTime lastTreeGenerationTime = DateTime.MinValue;
	public int currentGeneratedTreeId = 10000;

	public Tutorial tutorial = new Tutorial();

	#region base layouts and terrains
	public string currentLayout = "default_level";
	public List<int> baseLayoutRandomSeeds = new List<int>();
	public List<int> viewedLayouts = new List<int>();
	public int newEditorLayoutsCount;
	public List<Base.TerrainType> unlockedTerrains = new List<Base.TerrainType>();
	public List<Base.TerrainType> viewedTerrains = new List<Base.TerrainType>();
	public List<NewBuildingsAvailableEntry> newBuildingsAvailable = new List<NewBuildingsAvailableEntry>();
	public List<int> oneTimeBubbleList = new List<int>();
	#endregion

	#region alliance
	public long allianceId;
	public string allianceName = string.Empty;
	public byte allianceStatus;
	public short allianceBannerNumber;
	public short allianceFrameNumber;
	public int allianceMemberCount;
	public int allianceWarId = -1;
	public int previousAllianceWarId = -1;
	public int previousScheduledWarId;
	public int currentWarLeague = -1;
	public DateTime currentWarEndTime = DateTime.MinValue;
	public DateTime nextWarStartTime = DateTime.MinValue;
	public bool hasActiveAllianceJoinRequest;
	public long allianceJoinRequestAlliance;
	public DateTime allianceJoinRequestTime = DateTime.MinValue;
	public bool allianceJoinBonusGot;
	public bool getAllianceJoinBonus;
	public List<long> readBoardMessageTicks = new List<long>();
	#endregion

	public List<BattleLogEntry> battleLog = new List<BattleLogEntry>();

	#region blueprints
	public List<BlueprintItem> blueprints = new List<BlueprintItem>();
	public List<BlueprintBoost> blueprintBoosts = new List<BlueprintBoost>();
	public DateTime nextPossibleBRBoostTime = DateTime.MinValue;
	#endregion

	#region achievements
	// each achievement's counter and levels claimed, by AchievementType (the AchievementAgent's items keep them here)
	public List<int> achievementCounters = new List<int>();
	public List<int> achievementLevelsClaimed = new List<int>();
	#endregion

	#region daily missions
	public List<DailyMissionTask> currentDailyMissionTasks = new List<DailyMissionTask>();
	// a new player's cooldown is over: the first check generates missions (the server sends its own)
	public DailyMissionsState currentDailyMissionState = DailyMissionsState.CooldownOn;
	public DateTime dailyMissionsCurrentStateEndTime = DateTime.MinValue;
	public BlueprintType allDailyMissionsCompletedBlueprintReward = BlueprintType.Blue;
	#endregion

	#region offers, gifts and rewards
	public int currentSpecialOfferId;
	public DateTime currentSpecialOfferStartTime = DateTime.MinValue;
	public int currentSpecialOfferLengthHours;
	public bool alreadyUsedSpecialOffer;
	public byte[] firstGiftBag;
	public byte[] secondGiftBag;
	public List<BagItem> bagItems = new List<BagItem>();
	public int videosWatchedToday;
	public int skipAfterBattleAds;
	public bool facebookLikeBonusClaimed;
	public int howManyTimesFacebookLikeHasBeenShown;
	public DateTime vipEndTime = DateTime.MinValue;
	public DateTime lastVipRewardTime = DateTime.MinValue;
	public List<string> redeemedCodes = new List<string>();
	#endregion

	public List<SinglePlayerCampaign> singlePlayerCampaigns = new List<SinglePlayerCampaign>();
	public List<AdditionalInGameTip> shownAdditionalInGameTips = new List<AdditionalInGameTip>();

	public User()
	{
	}

	#region resources
	public int GetResourceAmount(GameResource.ResourceType type)
	{
		switch (type)
		{
			case GameResource.ResourceType.Coins:
				return coins;
			case GameResource.ResourceType.Supplies:
				return supplies;
			case GameResource.ResourceType.Medals:
				return medals;
			case GameResource.ResourceType.AllianceMoney:
				return allianceMoney;
		}
		return 0;
	}

	private void SetResourceAmount(GameResource.ResourceType type, int amount)
	{
		switch (type)
		{
			case GameResource.ResourceType.Coins:
				coins = amount;
				break;
			case GameResource.ResourceType.Supplies:
				supplies = amount;
				break;
			case GameResource.ResourceType.Medals:
				medals = amount;
				break;
			case GameResource.ResourceType.AllianceMoney:
				allianceMoney = amount;
				break;
		}
	}

	public bool CanAfford(GameResource cost)
	{
		if (cost == null || cost.type == GameResource.ResourceType.None)
		{
			return true;
		}
		return GetResourceAmount(cost.type) >= cost.amount;
	}

	/// <summary>
	/// Spends the resource; the amount never goes below zero.
	/// </summary>
	public void UseResource(GameResource cost)
	{
		if (cost == null || cost.type == GameResource.ResourceType.None)
		{
			return;
		}
		SetResourceAmount(cost.type, Math.Max(0, GetResourceAmount(cost.type) - cost.amount));
	}

	public void GiveResource(GameResource resource)
	{
		if (resource == null || resource.type == GameResource.ResourceType.None)
		{
			return;
		}
		SetResourceAmount(resource.type, GetResourceAmount(resource.type) + resource.amount);
	}

	/// <summary>
	/// Room left in the base's storage for the resource (medals have no storage limit).
	/// </summary>
	public int HowMuchCanStillCollect(GameResource.ResourceType type)
	{
		Base playerBase = GVar.Instance.playerBase;
		if (this == GVar.Instance.enemyUser && GVar.Instance.enemyBase != null)
		{
			playerBase = GVar.Instance.enemyBase;
		}
		int max;
		switch (type)
		{
			case GameResource.ResourceType.Coins:
				max = playerBase.maxCoinsStorage;
				break;
			case GameResource.ResourceType.Supplies:
				max = playerBase.maxSupplyStorage;
				break;
			case GameResource.ResourceType.AllianceMoney:
				max = playerBase.maxAllianceMoneyStorage;
				break;
			case GameResource.ResourceType.Medals:
				return int.MaxValue - medals;
			default:
				return 0;
		}
		return Math.Max(0, max - GetResourceAmount(type));
	}

	/// <summary>
	/// What the player lacks to pay the cost (zero when the player can pay it).
	/// </summary>
	public GameResource HowMuchMoreIsNeededFor(GameResource cost)
	{
		return new GameResource(Math.Max(0, cost.amount - GetResourceAmount(cost.type)), cost.type);
	}

	/// <summary>
	/// Medals that buy the resource.
	/// </summary>
	public int CalculateNeededMedalsForResourceBuy(GameResource resource)
	{
		switch (resource.type)
		{
			case GameResource.ResourceType.Medals:
				return resource.amount;
			case GameResource.ResourceType.AllianceMoney:
				return Functions.CalculateAllianceMoneyToMedals(resource.amount);
		}
		return Functions.CalculateResourcesToMedals(resource.amount);
	}

	/// <summary>
	/// Experience: the level goes up while the experience reaches the next level's amount.
	/// </summary>
	public void GiveXp(int amount)
	{
		xp += amount;
		while (level < GVar.Instance.GetExperienceLevel(xp))
		{
			level++;
		}
	}
	#endregion

	#region blueprints
	private BlueprintItem GetBlueprintItem(BlueprintType type)
	{
		BlueprintItem item = blueprints.Find(b => b.blueprintType == type);
		if (item == null)
		{
			item = new BlueprintItem(type, 0);
			blueprints.Add(item);
		}
		return item;
	}

	public int GetAmountOfBlueprints(BlueprintType type)
	{
		return GetBlueprintItem(type).amount;
	}

	public void AddBlueprint(BlueprintType type, int amount)
	{
		GetBlueprintItem(type).amount += amount;
	}

	public void UseBlueprint(BlueprintType type, int amount)
	{
		BlueprintItem item = GetBlueprintItem(type);
		item.amount = Math.Max(0, item.amount - amount);
	}

	public bool CanAffordBlueprint(BlueprintType type, int amount)
	{
		return GetAmountOfBlueprints(type) >= amount;
	}

	/// <summary>
	/// Trades the needed amount of blueprints of one colour for one gold blueprint.
	/// </summary>
	public ActionResult ConvertBlueprintsToGold(BlueprintType type)
	{
		int needed = GVar.Instance.blueprintsNeededForConvertingToGold;
		if (type == BlueprintType.Gold || !CanAffordBlueprint(type, needed))
		{
			return ActionResult.NotEnoughBlueprints;
		}
		UseBlueprint(type, needed);
		AddBlueprint(BlueprintType.Gold, 1);
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("ConvertBlueprintsToGold", (int)type);
		}
		return ActionResult.Success;
	}

	/// <summary>
	/// The player's boost of the bonus (level 1 until upgraded); its price colour and length come from the blueprint data.
	/// </summary>
	public BlueprintBoost GetBlueprintBoostData(BlueprintBonusType bonusType)
	{
		BlueprintBoost boost = blueprintBoosts.Find(b => b.bonusType == bonusType);
		if (boost == null && GVar.Instance.blueprintBonusProperties.ContainsKey(bonusType))
		{
			BlueprintProperties properties = GVar.Instance.blueprintBonusProperties[bonusType];
			boost = new BlueprintBoost(bonusType, properties.GetCostType(), DateTime.MinValue, properties.GetLengthHours(), properties.GetIncreaseValue(1));
			blueprintBoosts.Add(boost);
		}
		return boost;
	}

	public DateTime GetBlueprintBoostEndTime(BlueprintBonusType bonusType)
	{
		BlueprintBoost boost = GetBlueprintBoostData(bonusType);
		if (boost == null || boost.startTime == DateTime.MinValue)
		{
			return DateTime.MinValue;
		}
		return boost.startTime.AddHours(boost.lengthHours);
	}

	public bool IsBlueprintBoostActive(BlueprintBonusType bonusType, DateTime time)
	{
		BlueprintBoost boost = GetBlueprintBoostData(bonusType);
		return boost != null && boost.startTime != DateTime.MinValue && boost.startTime <= time && time < GetBlueprintBoostEndTime(bonusType);
	}

	public bool IsAnyBlueprintBoostOfBlueprintColorActive(BlueprintType type)
	{
		for (int i = 0; i < blueprintBoosts.Count; i++)
		{
			if (blueprintBoosts[i].costType == type && IsBlueprintBoostActive(blueprintBoosts[i].bonusType, GVar.Instance.timestamp))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Starts the boost for its price in blueprints; the battle rank boost can start again only after its cooldown.
	/// </summary>
	public ActionResult ActivateBlueprintBoost(BlueprintBonusType bonusType)
	{
		BlueprintBoost boost = GetBlueprintBoostData(bonusType);
		int price = GVar.Instance.blueprintBonusProperties[bonusType].GetPrice();
		if (!CanAffordBlueprint(boost.costType, price))
		{
			return ActionResult.NotEnoughBlueprints;
		}
		if (bonusType == BlueprintBonusType.DoubleBattleRank && GVar.Instance.timestamp < nextPossibleBRBoostTime)
		{
			return ActionResult.RequirementsNotMet;
		}
		UseBlueprint(boost.costType, price);
		boost.startTime = GVar.Instance.timestamp;
		if (bonusType == BlueprintBonusType.DoubleBattleRank)
		{
			nextPossibleBRBoostTime = GVar.Instance.timestamp.AddHours(GVar.Instance.cooldownBRBoostInHours);
		}
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("ActivateBlueprintBoost", (int)bonusType);
		}
		return ActionResult.Success;
	}

	/// <summary>
	/// Raises the boost one level for its upgrade cost; the boost then gives the next level's bonus.
	/// </summary>
	public ActionResult UpgradeBlueprintBoost(BlueprintBonusType bonusType)
	{
		BlueprintBoost boost = GetBlueprintBoostData(bonusType);
		BlueprintProperties properties = GVar.Instance.blueprintBonusProperties[bonusType];
		if (boost.currentLevel >= properties.GetMaxLevel())
		{
			return ActionResult.RequirementsNotMet;
		}
		byte nextLevel = (byte)(boost.currentLevel + 1);
		GameResource cost = properties.GetUpgradeCost(nextLevel);
		if (!CanAfford(cost))
		{
			return EnumHelper.GetActionResultFromResourceType(cost.type);
		}
		UseResource(cost);
		boost.currentLevel = nextLevel;
		boost.bonusFactor = properties.GetIncreaseValue(nextLevel);
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("UpgradeBlueprintBoost", (int)bonusType);
		}
		return ActionResult.OK;
	}
	#endregion

	#region battle log
	public BattleLogEntry FindBattleLogEntryWithReplayId(int replayId)
	{
		return battleLog.Find(e => e.replayId == replayId);
	}

	public BattleLogEntry FindNonWarBattleLogEntryWithUserId(long attackerId, long attackTicks)
	{
		return battleLog.Find(e => !e.wasWarBattle && e.attackerId == attackerId && e.attackTime.Ticks == attackTicks);
	}

	public int CountUnreadBattleLogMessages()
	{
		return battleLog.FindAll(e => !e.isCheckedInMessageLog).Count;
	}

	public bool DoesBattleLogContainUnreadMessageLogMessages()
	{
		return CountUnreadBattleLogMessages() > 0;
	}

	/// <summary>
	/// Keeps the battle log short: the oldest entries go when there are more than the log shows.
	/// </summary>
	public void ForceCleanBattleLogDefenceMessagesIfNeeded()
	{
		const int maxEntries = 50;
		if (battleLog.Count <= maxEntries)
		{
			return;
		}
		battleLog.Sort((a, b) => b.attackTime.CompareTo(a.attackTime));
		battleLog.RemoveRange(maxEntries, battleLog.Count - maxEntries);
	}
	#endregion

	#region daily missions
	public void SetNewDailyMissionsStarted()
	{
		currentDailyMissionState = DailyMissionsState.MissionsStarted;
		dailyMissionsCurrentStateEndTime = GVar.Instance.timestamp.AddHours(GVar.Instance.dailyMissionsLengthHours);
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("StartDailyMissions", GVar.Instance.timestamp);
		}
	}

	private bool AreAllDailyMissionsClaimed()
	{
		return currentDailyMissionTasks.Count > 0 && currentDailyMissionTasks.TrueForAll(t => t.IsTaskClaimed());
	}

	private void StartDailyMissionsCooldown(DateTime time)
	{
		currentDailyMissionState = DailyMissionsState.CooldownOn;
		dailyMissionsCurrentStateEndTime = time.AddHours(GVar.Instance.dailyMissionsCooldownHours);
	}

	/// <summary>
	/// Running missions whose time is over become claimable (or cool down when nothing is left to claim);
	/// after the cooldown new missions are generated.
	/// </summary>
	public void CheckIfDailyMissionsTimeHasEndedAndSetNewMode(DateTime time)
	{
		if (time < dailyMissionsCurrentStateEndTime)
		{
			return;
		}
		if (currentDailyMissionState == DailyMissionsState.MissionsStarted)
		{
			if (currentDailyMissionTasks.Exists(t => t.IsTaskCompleted() && !t.IsTaskClaimed()))
			{
				currentDailyMissionState = DailyMissionsState.MissionsTimeEndedButClaimable;
			}
			else
			{
				StartDailyMissionsCooldown(time);
			}
		}
		else if (currentDailyMissionState == DailyMissionsState.CooldownOn)
		{
			currentDailyMissionState = DailyMissionsState.MissionsGenerated;
			currentDailyMissionTasks = GVar.Instance.dailyMissionAgent.GenerateDailyTasks(GVar.Instance.playerBase.GetHQ().level);
		}
	}

	/// <summary>
	/// Claimable missions with nothing left to claim end and cool down; when every mission is claimed the day's prize
	/// is offered first (TryToClaimAllDailyMissionsReward starts the cooldown).
	/// </summary>
	public void CheckIfWeShouldEndClaimableState(DateTime time)
	{
		bool nothingToClaim = !currentDailyMissionTasks.Exists(t => t.IsTaskCompleted() && !t.IsTaskClaimed());
		if (currentDailyMissionState == DailyMissionsState.MissionsTimeEndedButClaimable && nothingToClaim && !AreAllDailyMissionsClaimed())
		{
			StartDailyMissionsCooldown(time);
		}
	}

	/// <summary>
	/// When every mission is claimed the player gets the blueprint of the day; true when it was given.
	/// </summary>
	public bool TryToClaimAllDailyMissionsReward(DateTime time)
	{
		if (!AreAllDailyMissionsClaimed())
		{
			return false;
		}
		AddBlueprint(allDailyMissionsCompletedBlueprintReward, 1);
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("ClaimAllDailyMissionsReward", time);
		}
		StartDailyMissionsCooldown(time);
		return true;
	}
	#endregion

	#region alliance
	public DateTime GetCurrentWarEndTime()
	{
		return currentWarEndTime;
	}

	/// <summary>
	/// Forgets read marks of board messages that the board no longer has.
	/// </summary>
	public void RemoveOldBoardReadTimeStamps(List<long> currentTimeStamps)
	{
		readBoardMessageTicks.RemoveAll(t => !currentTimeStamps.Contains(t));
	}
	#endregion

	#region offers
	public DateTime GetOneTimeOfferEndTime()
	{
		return currentSpecialOfferStartTime.AddHours(currentSpecialOfferLengthHours);
	}

	public bool IsOneTimeOfferOn(DateTime time)
	{
		return currentSpecialOfferId > 0 && !alreadyUsedSpecialOffer && currentSpecialOfferStartTime <= time && time < GetOneTimeOfferEndTime();
	}
	#endregion

	#region one time bubbles and new buildings
	public void AddIdForOneTimeBubbleList(int id)
	{
		if (!oneTimeBubbleList.Contains(id))
		{
			oneTimeBubbleList.Add(id);
		}
	}

	public bool DoesOneTimeBubbleListContain(int id)
	{
		return oneTimeBubbleList.Contains(id);
	}

	public void AddNewBuildingsAvailable(Dictionary<Base.BuildingType, byte> newBuildingTypes)
	{
		foreach (KeyValuePair<Base.BuildingType, byte> kvp in newBuildingTypes)
		{
			NewBuildingsAvailableEntry entry = newBuildingsAvailable.Find(e => e.buildingType == kvp.Key);
			if (entry == null)
			{
				newBuildingsAvailable.Add(new NewBuildingsAvailableEntry(kvp.Key, kvp.Value));
			}
			else
			{
				entry.amountAvailable += kvp.Value;
			}
		}
	}

	public int GetTotalNewBuildingsAvailable()
	{
		int total = 0;
		for (int i = 0; i < newBuildingsAvailable.Count; i++)
		{
			total += newBuildingsAvailable[i].amountAvailable;
		}
		return total;
	}

	/// <summary>
	/// Layouts the HQ level opens that the player has not looked at yet.
	/// </summary>
	public int CountLayoutBadgeNumber()
	{
		return Math.Max(0, newEditorLayoutsCount - viewedLayouts.Count);
	}

	/// <summary>
	/// The editor's badge: new layouts and unlocked terrains not looked at yet.
	/// </summary>
	public int CountEditorBadgeNumber()
	{
		int newTerrains = unlockedTerrains.FindAll(t => !viewedTerrains.Contains(t)).Count;
		return CountLayoutBadgeNumber() + newTerrains;
	}
	#endregion

	#region campaigns and tips
	/// <summary>
	/// The single player campaigns from the campaign data; progress of campaigns the player has already played is kept.
	/// </summary>
	public void GenerateCampaigns()
	{
		List<SinglePlayerCampaign> campaigns = new List<SinglePlayerCampaign>();
		for (int i = 0; i < GVar.Instance.GetCampaignsCount(); i++)
		{
			CampaignProperties properties = GVar.Instance.GetCampaignProperties(i);
			SinglePlayerCampaign campaign = singlePlayerCampaigns.Find(c => c.bucketName == properties.GetName());
			if (campaign == null)
			{
				campaign = new SinglePlayerCampaign(properties.GetName());
				for (int m = 0; m < properties.GetMissionCount(); m++)
				{
					campaign.AddMission(properties.GetLevelName(m), properties.GetMaxCoins(m), properties.GetMaxSupplies(m));
				}
				if (campaign.missions.Count > 0)
				{
					campaign.missions[0].unlocked = true;
				}
			}
			campaigns.Add(campaign);
		}
		singlePlayerCampaigns = campaigns;
	}

	/// <summary>
	/// Shows each extra tip once, when the player is in the state it talks about.
	/// </summary>
	public void CheckAdditionalIngameTipsAndShowIfNeeded()
	{
		if (tutorial.tutorialStatus != TutorialStatus.Finished || ControllerHelper.inGameGUIController == null)
		{
			return;
		}
		if (allianceId > 0 && allianceMemberCount > 0 && allianceMemberCount < 5 && !shownAdditionalInGameTips.Contains(AdditionalInGameTip.UnderFiveMembersInAlliance))
		{
			shownAdditionalInGameTips.Add(AdditionalInGameTip.UnderFiveMembersInAlliance);
			ControllerHelper.inGameGUIController.tutorialSubMenu.ShowAdditionalIngameTip(AdditionalInGameTip.UnderFiveMembersInAlliance, true, 0.5f);
		}
	}
	#endregion

	#region facebook, vip and codes
	/// <summary>
	/// The medals for liking the game, once.
	/// </summary>
	public bool TryToClaimFacebookLikeBonus()
	{
		if (facebookLikeBonusClaimed)
		{
			return false;
		}
		facebookLikeBonusClaimed = true;
		GiveResource(new GameResource(GVar.Instance.likeUsInFacebookRewardMedals, GameResource.ResourceType.Medals));
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("FacebookLikeBonus");
		}
		return true;
	}

	/// <summary>
	/// True while the bought month card (VIP) runs.
	/// </summary>
	public bool avalableVip()
	{
		return vipEndTime > GVar.Instance.timestamp;
	}

	/// <summary>
	/// True when the VIP's medals of today have not been taken yet.
	/// </summary>
	public bool avalableVipMedal()
	{
		return avalableVip() && lastVipRewardTime.Date < GVar.Instance.timestamp.Date;
	}

	/// <summary>
	/// Days left of the month card.
	/// </summary>
	public int getDayCountMonthCardLast()
	{
		if (!avalableVip())
		{
			return 0;
		}
		return (int)Math.Ceiling((vipEndTime - GVar.Instance.timestamp).TotalDays);
	}

	/// <summary>
	/// Takes the VIP's reward of today; the server gives it.
	/// </summary>
	public void SendReward()
	{
		if (!avalableVipMedal())
		{
			return;
		}
		lastVipRewardTime = GVar.Instance.timestamp;
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("VipDailyReward");
		}
	}

	/// <summary>
	/// Keeps the gift code that the platform exchanged, so that it is taken once.
	/// </summary>
	public void pauchaseRedeem(string code)
	{
		if (!redeemedCodes.Contains(code))
		{
			redeemedCodes.Add(code);
		}
	}

	public void addBagItem(BagManager.BagItemType type, int amount)
	{
		BagItem item = bagItems.Find(b => b.type == type);
		if (item == null)
		{
			bagItems.Add(new BagItem(type, amount));
		}
		else
		{
			item.amount += amount;
		}
		if (GVar.Instance.loadFromNet)
		{
			NetClient.sendAddBagItem((int)type, amount);
		}
	}
	#endregion
}
