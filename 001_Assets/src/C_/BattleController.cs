using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state of the battle against an enemy base: when it starts and ends, what the attacker has destroyed and stolen,
/// the blueprint boosts in force, and what the end gives (loot, blueprints found, campaign stars, battle log, the end
/// sent to the server).
/// </summary>
public class BattleController
{
    public enum BattleState
    {
        Planning,
        Started,
        Ended
    }

    public BattleState currentBattleState = BattleState.Planning;
    public float buildingsDestroyedPercentage;
    public int coinsGivenToPlayerPlusOverflow;
    public int suppliesGivenToPlayerPlusOverflow;

    // The campaign mission being played (GVar.Instance.singlePlayerBattle).
    public int singlePlayerCampaignIndex = -1;
    public int singlePlayerMissionIndex = -1;

    private float battleStartFixedTime;
    private bool isStartBattlePlanningDone;
    private List<BlueprintBonusType> blueprintBonusTypesInThisBattle = new List<BlueprintBonusType>();
    private BattleRandom blueprintRandom;
    private List<BlueprintType> blueprintsFoundInBattle = new List<BlueprintType>();

    // Loot of the enemy base, counted when the battle is prepared.
    private int storageCoins;
    private int storageSupplies;
    private int totalPossibleCoins;
    private int totalPossibleSupplies;
    private int buildingsToDestroyCount;
    private int buildingsDestroyedCount;

    #region battle flow
    /// <summary>
    /// The battle scene is opened: the map shows the enemy's base, which is asked from the server (a random enemy,
    /// the player to revenge or the campaign mission's level).
    /// </summary>
    public void PrepareBattle()
    {
        ClearAll();
        GVar.Instance.playerMap.ChangeMapModeTo(PlayerMap.MapMode.EnemyHq);
        currentBattleState = BattleState.Planning;

        if (!GVar.Instance.loadFromNet)
        {
            return;
        }

        GVar.Instance.enemyLoadedFromServer = false;
        GVar.Instance.noEnemiesFound = false;
        if (GVar.Instance.singlePlayerBattle)
        {
            SinglePlayerMission mission = GetCurrentMission();
            NetClient.LoadSinglePlayerLevel(GVar.Instance.user.name, mission != null ? mission.levelName : string.Empty, true);
        }
        else if (GVar.Instance.revengeBattle)
        {
            BattleLogEntry ble = GVar.Instance.user.FindNonWarBattleLogEntryWithUserId(GVar.Instance.revengeEnemyId, GVar.Instance.revengeEnemyAttackTicks);
            NetClient.LoadSaveFile(GVar.Instance.user.name, ble != null ? ble.attackerName : string.Empty, true);
        }
        else
        {
            // An empty save file user asks the server for a random enemy.
            NetClient.LoadSaveFile(GVar.Instance.user.name, string.IsNullOrEmpty(GVar.Instance.forceLoadEnemyName) ? string.Empty : GVar.Instance.forceLoadEnemyName, true);
        }
    }

    /// <summary>
    /// Is the enemy's base there to be shown and attacked.
    /// </summary>
    public bool IsEnemyReady()
    {
        return !GVar.Instance.loadFromNet || GVar.Instance.enemyLoadedFromServer;
    }

    public void StartBattle()
    {
        if (currentBattleState == BattleState.Started || currentBattleState == BattleState.Ended)
        {
            return;
        }
        currentBattleState = BattleState.Started;
        battleStartFixedTime = Time.fixedTime;
        isStartBattlePlanningDone = true;
        CountLoot();
    }

    public bool IsStartBattlePlanningDone()
    {
        return isStartBattlePlanningDone;
    }

    public void ResetIsStartBattlePlanningDone()
    {
        isStartBattlePlanningDone = false;
    }

    /// <summary>
    /// Seconds of battle left (the battle time depends on the attacker's battle rank).
    /// </summary>
    public float GetRemainingBattleTime()
    {
        float battleTime = GVar.Instance.GetBattleTimeOnRank(GVar.Instance.user.battleRank);
        if (currentBattleState != BattleState.Started)
        {
            return currentBattleState == BattleState.Ended ? 0f : battleTime;
        }
        return Mathf.Max(0f, battleTime - (Time.fixedTime - battleStartFixedTime));
    }

    /// <summary>
    /// Each frame in a battle or a replay: the battle ends when its time is out, when every building is destroyed,
    /// or when the attacker has no units left.
    /// </summary>
    public void Update()
    {
        if (currentBattleState != BattleState.Started || GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq)
        {
            return;
        }
        if (GetRemainingBattleTime() <= 0f || buildingsDestroyedPercentage >= 1f ||
            (ControllerHelper.peopleController != null && !ControllerHelper.peopleController.IsAnyPlayerUnitLeft()))
        {
            EndBattle();
        }
    }

    /// <summary>
    /// Ends the battle (also the attacker's retreat): the loot is the player's, the result is kept and sent to the server.
    /// </summary>
    public void EndBattle()
    {
        if (currentBattleState == BattleState.Ended)
        {
            return;
        }
        currentBattleState = BattleState.Ended;
        if (GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.EnemyHq)
        {
            return;
        }

        int destroyedPercentage = GetBuildingsDestroyedPercentageInt();
        User user = GVar.Instance.user;
        user.GiveResource(new GameResource(coinsGivenToPlayerPlusOverflow, GameResource.ResourceType.Coins));
        user.GiveResource(new GameResource(suppliesGivenToPlayerPlusOverflow, GameResource.ResourceType.Supplies));
        foreach (BlueprintType blueprintType in blueprintsFoundInBattle)
        {
            user.AddBlueprint(blueprintType, 1);
        }

        if (GVar.Instance.singlePlayerBattle)
        {
            SetMissionResult(GetCurrentMission(), GetBuildingsDestroyedAsBullets(), coinsGivenToPlayerPlusOverflow, suppliesGivenToPlayerPlusOverflow);
            if (GetCurrentCampaign() != null && GetBuildingsDestroyedAsBullets() > 0)
            {
                GetCurrentCampaign().UnlockNextMission(singlePlayerMissionIndex);
            }
        }

        int replayId = -1;
        if (ControllerHelper.replay != null)
        {
            replayId = ControllerHelper.replay.EndRecording(coinsGivenToPlayerPlusOverflow, suppliesGivenToPlayerPlusOverflow, destroyedPercentage);
        }

        if (!GVar.Instance.singlePlayerBattle)
        {
            user.battleLog.Add(CreateAttackLogEntry(replayId, destroyedPercentage));
        }
        GVar.Instance.playerBase.EmptyDeployedUnitSlots();
        if (GVar.Instance.revengeBattle)
        {
            GVar.Instance.revengeBattle = false;
        }

        if (GVar.Instance.loadFromNet)
        {
            // the enemy's Teslas keep only the charge that they did not fire
            foreach (BuildingBase building in GVar.Instance.enemyBase.baseBuildings)
            {
                if (building is Tesla)
                {
                    NetClient.SendTeslaChargeLeftMessage(building.id, ((Tesla)building).loadedAmount);
                }
            }
            NetClient.SendBattleEndCommand();
        }
    }

    /// <summary>
    /// Stars of a campaign mission: the best result is kept.
    /// </summary>
    public static void SetMissionResult(SinglePlayerMission mission, int stars, int coins, int supplies)
    {
        if (mission == null)
        {
            return;
        }
        mission.tries++;
        if (stars > 0)
        {
            mission.passed = true;
        }
        if (stars > mission.stars)
        {
            mission.stars = stars;
        }
        mission.stolenCoins = Mathf.Max(mission.stolenCoins, coins);
        mission.stolenSupplies = Mathf.Max(mission.stolenSupplies, supplies);
    }

    public SinglePlayerCampaign GetCurrentCampaign()
    {
        List<SinglePlayerCampaign> campaigns = GVar.Instance.user.singlePlayerCampaigns;
        if (campaigns == null || singlePlayerCampaignIndex < 0 || singlePlayerCampaignIndex >= campaigns.Count)
        {
            return null;
        }
        return campaigns[singlePlayerCampaignIndex];
    }

    public SinglePlayerMission GetCurrentMission()
    {
        SinglePlayerCampaign campaign = GetCurrentCampaign();
        return (campaign != null) ? campaign.GetMission(singlePlayerMissionIndex) : null;
    }

    private BattleLogEntry CreateAttackLogEntry(int replayId, int destroyedPercentage)
    {
        User user = GVar.Instance.user;
        User enemyUser = GVar.Instance.enemyUser;
        BattleLogEntry entry = new BattleLogEntry();
        entry.replayId = replayId;
        entry.attackerName = user.name;
        entry.attackerId = user.userID;
        entry.attackerXpLevel = user.level;
        entry.attackerRankAfterAttack = user.battleRank;
        entry.defenderName = enemyUser.name;
        entry.defenderId = enemyUser.userID;
        entry.defenderXpLevel = enemyUser.level;
        entry.defenderRankAfterAttack = enemyUser.battleRank;
        entry.coinsStolen = coinsGivenToPlayerPlusOverflow;
        entry.suppliesStolen = suppliesGivenToPlayerPlusOverflow;
        entry.victoryPercentage = (byte)destroyedPercentage;
        entry.attackTime = GVar.Instance.timestamp;
        entry.wasWarBattle = GVar.Instance.warBattle;
        entry.isCheckedInBattleLog = true;
        entry.isCheckedInMessageLog = true;
        if (replayId >= 0)
        {
            SetUsedUnitsAndCards(entry, GVar.Instance.playerBase, GVar.Instance.playerBase.GetReplayObject(replayId));
        }
        return entry;
    }

    /// <summary>
    /// What the attacker used, as the battle's replay tells it: the units of the slots deployed (by type, with their
    /// amounts in the attacker's base) and the battle cards.
    /// </summary>
    public static void SetUsedUnitsAndCards(BattleLogEntry entry, Base attackerBase, ReplayObject replay)
    {
        List<UnitBase.UnitType> units = new List<UnitBase.UnitType>();
        List<byte> amounts = new List<byte>();
        List<BattleCardBase.CardType> cards = new List<BattleCardBase.CardType>();
        foreach (ReplayObject.ReplayCommand command in replay.replayCommands)
        {
            if (command.commandType == ReplayObject.ReplayCommandType.SetUnitSlotDeployed)
            {
                int slot = command.commandParameters.GetUnitSlotDeployed();
                int index = units.IndexOf(attackerBase.GetUnitTypeInSlot(slot));
                if (index < 0)
                {
                    units.Add(attackerBase.GetUnitTypeInSlot(slot));
                    amounts.Add(0);
                    index = units.Count - 1;
                }
                amounts[index] += (byte)attackerBase.UnitAmountInSlot(slot);
            }
            else if (command.commandType == ReplayObject.ReplayCommandType.BattleCard)
            {
                cards.Add(command.commandParameters.GetBattleCardType());
            }
        }
        entry.usedUnits = units.ToArray();
        entry.usedUnitsAmounts = amounts.ToArray();
        entry.usedCards = cards.ToArray();
    }

    /// <summary>
    /// Back to the planning state with nothing destroyed or stolen.
    /// </summary>
    public void ClearAll()
    {
        currentBattleState = BattleState.Planning;
        buildingsDestroyedPercentage = 0f;
        coinsGivenToPlayerPlusOverflow = 0;
        suppliesGivenToPlayerPlusOverflow = 0;
        isStartBattlePlanningDone = false;
        blueprintsFoundInBattle.Clear();
        storageCoins = 0;
        storageSupplies = 0;
        totalPossibleCoins = 0;
        totalPossibleSupplies = 0;
        buildingsToDestroyCount = 0;
        buildingsDestroyedCount = 0;
    }
    #endregion

    #region loot and destruction
    /// <summary>
    /// Buildings that count for the destroyed percentage: not decorations and not the hidden mines.
    /// </summary>
    public static bool IsBuildingToDestroy(BuildingBase buildingBase)
    {
        if (buildingBase.isDecoration)
        {
            return false;
        }
        switch (buildingBase.buildingType)
        {
            case Base.BuildingType.APMine:
            case Base.BuildingType.ATMine:
            case Base.BuildingType.AAMine:
            case Base.BuildingType.EMPMine:
                return false;
        }
        return true;
    }

    /// <summary>
    /// What the enemy base can lose: a share of its stored coins and supplies (by its HQ level, up to a cap), kept in
    /// the HQ and the storages, and what its oil wells and supply factories have produced.
    /// </summary>
    private void CountLoot()
    {
        Base enemyBase = GVar.Instance.GetCurrentBase();
        User enemyUser = GVar.Instance.enemyUser;
        HQ hq = enemyBase.GetHQ();
        int hqLevel = (hq != null) ? hq.level : 1;

        float stealPercentage = GVar.Instance.GetStorageStealPercentageOnHqLevel(hqLevel);
        int stealCap = GVar.Instance.GetStorageStealCapOnHqLevel(hqLevel);
        storageCoins = Mathf.Min((int)(enemyUser.coins * stealPercentage), stealCap);
        storageSupplies = Mathf.Min((int)(enemyUser.supplies * stealPercentage), stealCap);
        totalPossibleCoins = storageCoins;
        totalPossibleSupplies = storageSupplies;

        buildingsToDestroyCount = 0;
        buildingsDestroyedCount = 0;
        for (int i = 0; i < enemyBase.baseBuildings.Count; i++)
        {
            BuildingBase buildingBase = enemyBase.baseBuildings[i];
            if (IsBuildingToDestroy(buildingBase))
            {
                buildingsToDestroyCount++;
                if (buildingBase.GetBuildingState() == BuildingBase.BuildingState.Destroyed)
                {
                    buildingsDestroyedCount++;
                }
            }
            if (buildingBase.buildingType == Base.BuildingType.OilWell)
            {
                totalPossibleCoins += GetProducedLoot(buildingBase);
            }
            else if (buildingBase.buildingType == Base.BuildingType.SupplyFactory)
            {
                totalPossibleSupplies += GetProducedLoot(buildingBase);
            }
        }
        UpdateDestroyedPercentage();
    }

    private int GetProducedLoot(BuildingBase buildingBase)
    {
        return GVar.Instance.singlePlayerBattle ? 0 : buildingBase.GetHarvestAmount(GVar.Instance.timestamp);
    }

    private int CountStorages(Base.BuildingType storageType)
    {
        int count = 0;
        List<BuildingBase> buildings = GVar.Instance.GetCurrentBase().baseBuildings;
        for (int i = 0; i < buildings.Count; i++)
        {
            if (buildings[i].buildingType == storageType)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// The HQ holds one share of the stored loot, each vault and supply depot another.
    /// </summary>
    private int GetStorageShare(int storageLoot, Base.BuildingType storageType)
    {
        return storageLoot / (1 + CountStorages(storageType));
    }

    public void HQDestroyed(out float coinsStolen, out float suppliesStolen)
    {
        coinsStolen = GetStorageShare(storageCoins, Base.BuildingType.Vault);
        suppliesStolen = GetStorageShare(storageSupplies, Base.BuildingType.SupplyDepot);
        coinsGivenToPlayerPlusOverflow += (int)coinsStolen;
        suppliesGivenToPlayerPlusOverflow += (int)suppliesStolen;
        OneBuildingDestroyed(Base.BuildingType.HQ);
    }

    /// <summary>
    /// Returns what the destroyed building gives to the attacker (coins or supplies, by the building).
    /// </summary>
    public float BuildingDestroyed(Base.BuildingType buildingType, int buildingId)
    {
        float stolen = 0f;
        BuildingBase buildingBase = GVar.Instance.GetCurrentBase().GetBuildingWithId(buildingId);
        switch (buildingType)
        {
            case Base.BuildingType.Vault:
                stolen = GetStorageShare(storageCoins, Base.BuildingType.Vault);
                coinsGivenToPlayerPlusOverflow += (int)stolen;
                break;
            case Base.BuildingType.SupplyDepot:
                stolen = GetStorageShare(storageSupplies, Base.BuildingType.SupplyDepot);
                suppliesGivenToPlayerPlusOverflow += (int)stolen;
                break;
            case Base.BuildingType.OilWell:
                stolen = (buildingBase != null) ? GetProducedLoot(buildingBase) : 0;
                coinsGivenToPlayerPlusOverflow += (int)stolen;
                break;
            case Base.BuildingType.SupplyFactory:
                stolen = (buildingBase != null) ? GetProducedLoot(buildingBase) : 0;
                suppliesGivenToPlayerPlusOverflow += (int)stolen;
                break;
        }
        if (buildingBase == null || IsBuildingToDestroy(buildingBase))
        {
            OneBuildingDestroyed(buildingType);
        }
        return stolen;
    }

    private void OneBuildingDestroyed(Base.BuildingType buildingType)
    {
        buildingsDestroyedCount++;
        UpdateDestroyedPercentage();
        RollBlueprint(buildingType);
    }

    private void UpdateDestroyedPercentage()
    {
        buildingsDestroyedPercentage = (buildingsToDestroyCount > 0) ? Mathf.Clamp01((float)buildingsDestroyedCount / buildingsToDestroyCount) : 0f;
        Base enemyBase = GVar.Instance.GetCurrentBase();
        if (buildingsDestroyedPercentage > enemyBase.largestBuildingsDestroyedPercentage)
        {
            enemyBase.largestBuildingsDestroyedPercentage = buildingsDestroyedPercentage;
        }
    }

    public int GetBuildingsDestroyedPercentageInt()
    {
        return (int)(buildingsDestroyedPercentage * 100f);
    }

    public int GetTotalPossibleCoinsAmount()
    {
        return totalPossibleCoins;
    }

    public int GetTotalPossibleSuppliesAmount()
    {
        return totalPossibleSupplies;
    }

    /// <summary>
    /// The bullets (stars) of the battle so far: one, two or three by the destroyed percentage.
    /// </summary>
    public int GetBuildingsDestroyedAsBullets()
    {
        return GVar.Instance.TurnDestroyPercentageToBullets(buildingsDestroyedPercentage);
    }
    #endregion

    #region blueprints
    /// <summary>
    /// The blueprint boosts in force in a battle at a time: the attacker's attack boosts and the defender's production boosts.
    /// </summary>
    public List<BlueprintBonusType> GetBlueprintBoostsActiveInThisBattle(DateTime battleTime)
    {
        List<BlueprintBonusType> boosts = new List<BlueprintBonusType>();
        foreach (BlueprintBonusType bonusType in Enum.GetValues(typeof(BlueprintBonusType)))
        {
            bool isAttackerBoost = bonusType == BlueprintBonusType.AttackBoost || bonusType == BlueprintBonusType.DoubleBattleRank;
            User owner = isAttackerBoost ? GVar.Instance.user : GVar.Instance.enemyUser;
            if (owner != null && owner.IsBlueprintBoostActive(bonusType, battleTime))
            {
                boosts.Add(bonusType);
            }
        }
        blueprintBonusTypesInThisBattle = boosts;
        return boosts;
    }

    /// <summary>
    /// The boosts of a replayed battle are those it was recorded with.
    /// </summary>
    public void SetBlueprintBoostsActiveInThisBattle(List<BlueprintBonusType> boosts)
    {
        blueprintBonusTypesInThisBattle = (boosts != null) ? new List<BlueprintBonusType>(boosts) : new List<BlueprintBonusType>();
    }

    public bool IsBluePrintBoostOn(BlueprintBonusType bonusType)
    {
        return blueprintBonusTypesInThisBattle.Contains(bonusType);
    }

    public void InitBlueprintRandom(int seed)
    {
        blueprintRandom = new BattleRandom(seed);
    }

    /// <summary>
    /// A destroyed building may hold a blueprint (the HQ more likely), up to the battle's maximum; some are gold.
    /// </summary>
    private void RollBlueprint(Base.BuildingType buildingType)
    {
        if (blueprintRandom == null || GVar.Instance.singlePlayerBattle || blueprintsFoundInBattle.Count >= GVar.Instance.maxBlueprintsInBattle)
        {
            return;
        }
        int probability = (buildingType == Base.BuildingType.HQ) ? GVar.Instance.hqBlueprintProbability : GVar.Instance.normalBuildingBlueprintProbability;
        if (blueprintRandom.Range(0, 100) < probability)
        {
            BlueprintType blueprintType = (blueprintRandom.Range(0, 100) < GVar.Instance.goldBlueprintProbability) ? BlueprintType.Gold : (BlueprintType)blueprintRandom.Range(0, (int)BlueprintType.Gold);
            blueprintsFoundInBattle.Add(blueprintType);
        }
    }

    public List<BlueprintType> GetBlueprintsFoundInBattle()
    {
        return blueprintsFoundInBattle;
    }
    #endregion
}
