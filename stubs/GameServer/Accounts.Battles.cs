// Stand-in of the game's server: the battles between the players' saves. A random enemy is another player with a save;
// at a battle's end the defender loses what was stolen, its mines that went off need rearming, its Teslas keep the
// charge left, the attacker's daily missions count what it destroyed and stole, the attacker gets the blueprints found,
// an attack in a war scores its war bullets, and both get an entry in their battle log with the battle's replay, made
// with the game's own ReplayObject from the two saves as they were when the battle started.
using System;
using System.Collections.Generic;

public static partial class Accounts
{
	public static Account FindRandomEnemy(Account attacker)
	{
		List<Account> enemies = new List<Account>();
		lock (accounts)
		{
			foreach (Account account in accounts.Values)
				if (account != attacker && account.save != null)
					enemies.Add(account);
		}
		return enemies.Count > 0 ? enemies[random.Next(enemies.Count)] : null;
	}

	// A campaign mission's base: a new game's base made for the mission's level name.
	public static byte[] GetLevelSave(string levelName)
	{
		lock (gameLock)
		{
			try
			{
				loadedAccount = null;
				GVar.Clean();
				GVar.Instance.Init();
				GVar.Instance.LoadCsvAndForceInit(null);
				GVar.Instance.InitNewGame();
				GVar.Instance.user.name = levelName;
				return GVar.Instance.saveSystem.GetCryptedArray(false);
			}
			catch (Exception e)
			{
				Console.WriteLine("Could not make the level " + levelName + ": " + e.Message);
				return null;
			}
		}
	}

	public static void EndBattle(Battle battle)
	{
		int[] result = battle.GetResult();
		ReplayObject attackerReplay = null;
		List<DailyMissionType> missions = new List<DailyMissionType>();
		List<BlueprintType> blueprints = null;
		lock (gameLock)
		{
			try
			{
				loadedAccount = null;
				GVar.Clean();
				GVar.Instance.Init();
				GVar.Instance.LoadCsvAndForceInit(null);
				GVar.Instance.saveSystem.Load(battle.attackerSave, false);
				GVar.Instance.saveSystem.Load(battle.defender.save, true);
				GVar.Instance.timestamp = battle.startTime;

				ReplayObject defenderReplay = MakeReplay(battle);
				attackerReplay = MakeReplay(battle);
				defenderReplay.SaveReplay();

				User defenderUser = GVar.Instance.enemyUser;
				defenderUser.coins = Math.Max(0, defenderUser.coins - result[0]);
				defenderUser.supplies = Math.Max(0, defenderUser.supplies - result[1]);
				foreach (int mineId in battle.explodedMines)
					GVar.Instance.enemyBase.GetBuildingWithId(mineId).needRearming = true;
				foreach (KeyValuePair<int, int> charge in battle.teslaChargesLeft)
					((Tesla)GVar.Instance.enemyBase.GetBuildingWithId(charge.Key)).loadedAmount = charge.Value;
				// the attacker's missions that the destroyed buildings count for, as BuildingBase counts them in the battle
				foreach (int id in battle.destroyedBuildings)
				{
					BuildingBase building = GVar.Instance.enemyBase.GetBuildingWithId(id);
					if (building.DoesSupport(BuildingBase.BuildingActions.Harvest))
						missions.Add(DailyMissionType.DestroyCollectors);
					else if (building.DoesSupport(BuildingBase.BuildingActions.Store))
						missions.Add(DailyMissionType.DestroyStorageBuildings);
					else if (building.buildingType == Base.BuildingType.HQ)
						missions.Add(DailyMissionType.DestroyHQs);
					else if (GVar.Instance.GetBuildingMaxDamage(building.buildingType) > 0.1f)
						missions.Add(DailyMissionType.DestroyDefenciveBuildings);
				}
				BattleLogEntry entry = MakeLogEntry(battle, result, defenderReplay.replayId);
				BattleController.SetUsedUnitsAndCards(entry, GVar.Instance.playerBase, defenderReplay);
				entry.defenderXpLevel = defenderUser.level;
				entry.attackerXpLevel = GVar.Instance.user.level;
				defenderUser.battleLog.Add(entry);
				battle.defender.save = GVar.Instance.saveSystem.GetCryptedArray(true);

				// the blueprints found: the battle's seed rolled as the attacker's BattleController did, building by building
				GVar.Instance.playerMap.ChangeMapModeTo(PlayerMap.MapMode.EnemyHq);
				GVar.Instance.battleController.InitBlueprintRandom(battle.blueprintSeed);
				foreach (int buildingId in battle.destroyedBuildings)
				{
					BuildingBase destroyed = GVar.Instance.enemyBase.GetBuildingWithId(buildingId);
					float coins, supplies;
					if (destroyed.buildingType == Base.BuildingType.HQ)
						GVar.Instance.battleController.HQDestroyed(out coins, out supplies);
					else
						GVar.Instance.battleController.BuildingDestroyed(destroyed.buildingType, buildingId);
				}
				blueprints = GVar.Instance.battleController.GetBlueprintsFoundInBattle();
			}
			catch (Exception e)
			{
				Console.WriteLine("Could not end the battle of " + battle.attacker.name + " against " + battle.defender.name + ": " + e.Message);
				return;
			}
		}
		Store(battle.defender);
		Console.WriteLine("Battle: " + battle.attacker.name + " against " + battle.defender.name + ", " + result[2] + "%");
		// against a member of an enemy alliance of the war, the war bullets won score for the attacker's alliance
		Social.AddWarScore(battle.attacker.id, battle.defender.id, Read(g => g.TurnDestroyPercentageToBullets(result[2] / 100f)));

		// The attacker's copy, as the attacker's game keeps it (Replay.EndRecording, BattleController.EndBattle).
		Change(battle.attacker, g =>
		{
			attackerReplay.replayId = g.playerBase.replayId;
			g.playerBase.replayId++;
			g.playerBase.AddNewReplayObject(attackerReplay);
			BattleLogEntry entry = MakeLogEntry(battle, result, attackerReplay.replayId);
			BattleController.SetUsedUnitsAndCards(entry, g.playerBase, attackerReplay);
			entry.attackerXpLevel = g.user.level;
			g.user.battleLog.Add(entry);
			foreach (DailyMissionType mission in missions)
				g.dailyMissionAgent.RemoveOneCounterFromTask(mission, false);
			g.dailyMissionAgent.RemoveXCounterFromTask(DailyMissionType.StealCoins, result[0]);
			g.dailyMissionAgent.RemoveXCounterFromTask(DailyMissionType.StealSteel, result[1]);
			UseDeployedSlots(g, battle);
			foreach (BlueprintType blueprintType in blueprints)
				g.user.AddBlueprint(blueprintType, 1);
		});
	}

	// A campaign mission's end, as the attacker's game keeps it (BattleController.EndBattle): the mission's best stars and
	// the next mission unlocked.
	public static void EndMission(Battle battle)
	{
		int[] result = battle.GetResult();
		Change(battle.attacker, g =>
		{
			g.user.GenerateCampaigns();
			foreach (SinglePlayerCampaign campaign in g.user.singlePlayerCampaigns)
			{
				int index = campaign.missions.FindIndex(m => m.levelName == battle.levelName);
				if (index < 0)
					continue;
				int stars = g.TurnDestroyPercentageToBullets(result[2] / 100f);
				BattleController.SetMissionResult(campaign.missions[index], stars, result[0], result[1]);
				if (stars > 0)
					campaign.UnlockNextMission(index);
			}
			UseDeployedSlots(g, battle);
		});
		Console.WriteLine("Mission " + battle.levelName + " of " + battle.attacker.name + ": " + result[2] + "%");
	}

	// The troops sent to the battle are used up, as at the battle's end in the attacker's game (BattleController.EndBattle),
	// and the battle cards used leave their slots (developed by the battle's start), as in the battle
	// (BattleSubMenu.BattleCardButtonClicked).
	static void UseDeployedSlots(GVar g, Battle battle)
	{
		foreach (int slot in battle.deployedSlots)
			g.playerBase.SetUnitSlotDeployed(slot);
		g.playerBase.EmptyDeployedUnitSlots();
		foreach (int cardType in battle.usedCards)
			g.playerBase.cardSlots.Find(s => s.cardType == (BattleCardBase.CardType)cardType && s.completionTime <= battle.startTime).Empty();
	}

	// A load of the player who attacked one is one's revenge (AttackDefenceLogSubMenu.RevengeButtonClicked): that attack
	// is revenged, its revenge button gone from the log.
	public static void MarkRevenged(Account account, Account attacker)
	{
		Change(account, g =>
		{
			BattleLogEntry entry = g.user.battleLog.FindLast(e => !e.wasWarBattle && e.attackerId == attacker.id && e.defenderId == account.id && !e.hasBeenRevenged);
			if (entry != null)
				entry.hasBeenRevenged = true;
		});
	}

	// The battle's start (the attacker as the player, the defender as the enemy) with the attacker's commands.
	static ReplayObject MakeReplay(Battle battle)
	{
		ReplayObject replay = new ReplayObject(true);
		foreach (ReplayCommandMessage message in battle.commands)
		{
			ReplayObject.ReplayCommandParameters parameters = new ReplayObject.ReplayCommandParameters(message.intParameters ?? new int[0], message.floatParameters ?? new float[0]);
			replay.replayCommands.Add(new ReplayObject.ReplayCommand(message.commandId, message.fixedFrameNumber, (ReplayObject.ReplayCommandType)message.commandType, parameters));
			replay.commandId = message.commandId + 1;
		}
		return replay;
	}

	static BattleLogEntry MakeLogEntry(Battle battle, int[] result, int replayId)
	{
		BattleLogEntry entry = new BattleLogEntry();
		entry.replayId = replayId;
		entry.attackerName = battle.attacker.name;
		entry.attackerId = battle.attacker.id;
		entry.defenderName = battle.defender.name;
		entry.defenderId = battle.defender.id;
		entry.coinsStolen = result[0];
		entry.suppliesStolen = result[1];
		entry.victoryPercentage = (byte)Math.Max(0, Math.Min(100, result[2]));
		entry.attackTime = battle.startTime;
		return entry;
	}
}
