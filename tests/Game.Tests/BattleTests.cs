using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using Vector2i = BasicTypes.Vector2i;

// A battle's set-up as the game makes it: the player's trained troops in a slot, the enemy's base, the battle scene.
static class BattleSetup {
	// Troops of a type, trained, in the attacker's first unit slot.
	public static void GiveTroops(Base attacker, UnitBase.UnitType unitType, int count) {
		attacker.AddEmptyUnitSlotsIfNeeded();
		if (attacker.unitSlots.Count == 0)
			attacker.unitSlots.Add(new Base.UnitSlot());
		Base.UnitSlot slot = attacker.unitSlots[0];
		slot.unitType = unitType;
		slot.isTrainingCompleted = true;
		foreach (int id in attacker.GetNextXUnitIdsAndIncreaseAfter(count)) {
			slot.ids.Add(id);
			attacker.baseUnits.Add(new UnitBase(id, unitType, 1));
		}
	}

	// A new local game from the start menu, past the tutorial, against an enemy base of its own.
	public static void NewLocalGameAgainstTheLocalEnemy() {
		Host.LoadScene(Scenes.StartMenu);
		Host.RunFrames(1);
		Program.Run("click New local game");
		Host.RunSeconds(1f);
		Program.Run("send InGameGUIController EndTutorialButtonClicked");
		LocalEnemy();
	}

	// An enemy base of its own (no server): an HQ, a vault and a supply depot; the enemy's stored resources.
	public static void LocalEnemy() {
		GVar.Instance.loadFromNet = false;
		Base enemy = new Base();
		enemy.AddBuildingImmediately(Base.BuildingType.HQ);
		enemy.SetBuildingPos(enemy.GetIdOfLatestAddedBuilding(), new Vector2i(48, 48));
		enemy.AddBuildingImmediately(Base.BuildingType.Vault);
		enemy.SetBuildingPos(enemy.GetIdOfLatestAddedBuilding(), new Vector2i(40, 48));
		enemy.AddBuildingImmediately(Base.BuildingType.SupplyDepot);
		enemy.SetBuildingPos(enemy.GetIdOfLatestAddedBuilding(), new Vector2i(56, 48));
		GVar.Instance.enemyBase = enemy;
		GVar.Instance.enemyUser.coins = 20000;
		GVar.Instance.enemyUser.supplies = 20000;
	}

	// The battle scene the way the game goes to battle (SceneHelper's goingToBattle), until the battle can start (its
	// recording has begun once the base is in the scene).
	public static void OpenBattleScene() {
		GVar.Instance.goingToBattle = true;
		Application.LoadLevel(SceneHelper.GetNameOfNextSceneToLoad());
		Host.RunFrames(3);
		Assert.NotNull(ControllerHelper.replay.GetRecordingReplayObject());
	}

	public static Vector2i MapPositionOf(Base.BuildingType buildingType) {
		BuildingBase building = GVar.Instance.GetCurrentBase().baseBuildings.First(b => b.buildingType == buildingType);
		return Positioner.GetMapPositionFromWorldCoordinate(ControllerHelper.touchClicker.GetBuildingWithId(building.id).transform.position);
	}
}

// The battle (J20 attack, J23 campaign): deploy, fight, loot, the end; and the rules of damage, area damage and loot.
[Collection("Engine")]
public class BattleTests : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "battle-tests-" + Guid.NewGuid().ToString("N"));
	Process server;

	public BattleTests() {
		Host.Reset();
		Host.SetDataPath(Path.Combine(folder, "client"));
		GVar.Clean();
		Scenes.RegisterAll();
	}

	public void Dispose() {
		NetClient.Reset();
		Host.Reset();
		GVar.Clean();
		if (server != null && !server.HasExited) {
			server.Kill();
			server.WaitForExit();
		}
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	// The stand-in at NetClient's port, with its own data folder (and settings); waits until it listens.
	internal static Process StartServer(string dataFolder, params string[] settings) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet");
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameServer.dll"));
		start.ArgumentList.Add("--data");
		start.ArgumentList.Add(dataFolder);
		foreach (string setting in settings)
			start.ArgumentList.Add(setting);
		start.RedirectStandardOutput = true;
		Process process = Process.Start(start);
		process.OutputDataReceived += (s, e) => { };
		process.BeginOutputReadLine();
		for (int i = 0; i < 100; i++) {
			try {
				using (new TcpClient("127.0.0.1", 10001))
					return process;
			}
			catch (SocketException) {
				System.Threading.Thread.Sleep(100);
			}
		}
		throw new TimeoutException("The game server did not start");
	}

	// The defender plays once and builds a turret beside her HQ; the attacker with six riflemen and an EMP card attacks
	// her base from the server, sends his troops to her HQ, fights the turret for a while, stops it with the card and
	// retreats. Returns the attack's log entry.
	internal static BattleLogEntry AttackOnServer(string attacker, string defender) {
		PlayOnServer(defender);
		BuildBesideTheHq(Base.BuildingType.Turret);
		NetClient.Reset();
		GVar.Clean();
		PlayOnServer(attacker);
		BattleSetup.GiveTroops(GVar.Instance.playerBase, UnitBase.UnitType.Rifleman, 6);
		DevelopCard(BattleCardBase.CardType.EMP);

		// the HUD's attack button (hidden by the tutorial), then the find-match menu's button
		Program.Run("send InGameGUIController EndTutorialButtonClicked");
		Program.Run("send battleButton OnClick");
		Program.Run("send \"Button - FindMatch\" OnClick");
		WaitForTheEnemyBase();
		Assert.Equal(SceneHelper.GetNameOfNextSceneToLoad(), Application.loadedLevelName);
		Assert.Equal(defender, GVar.Instance.enemyName);
		Assert.Equal(PlayerMap.MapMode.EnemyHq, GVar.Instance.playerMap.GetCurrentMapMode());

		Program.Run("send BattleSubMenu UnitSlotButtonClicked \"UnitSlot 1\"");
		BuildingBase turret = GVar.Instance.GetCurrentBase().baseBuildings.Single(b => b.buildingType == Base.BuildingType.Turret);
		float turretHealth = turret.battleStats.GetHealth() + turret.battleStats.GetArmor();
		ControllerHelper.touchClicker.MoveUnits(BattleSetup.MapPositionOf(Base.BuildingType.HQ));
		Host.RunSeconds(5f);

		Assert.Equal(BattleController.BattleState.Started, GVar.Instance.battleController.currentBattleState);
		Assert.True(GVar.Instance.playerBase.IsUnitSlotDeployed(1));
		// the troops take on the turret beside the HQ, which fires back
		Assert.True(turret.battleStats.GetHealth() + turret.battleStats.GetArmor() < turretHealth);
		Assert.Contains(ControllerHelper.peopleController.GetPlayerUnitObjects(), u => u.GetHealth() < GVar.Instance.GetUnitHealth(UnitBase.UnitType.Rifleman, 1));

		// the EMP card where the troops are: the turret stops firing
		Program.Run("send BattleSubMenu BattleCardButtonClicked \"BattleCard 1\"");
		Assert.True(GVar.Instance.playerBase.cardSlots[0].IsEmpty());
		float troopsHealth = ControllerHelper.peopleController.GetPlayerUnitObjects().Sum(u => u.GetHealth());
		Host.RunSeconds(3f);
		Assert.Equal(troopsHealth, ControllerHelper.peopleController.GetPlayerUnitObjects().Sum(u => u.GetHealth()));
		// a tap on the turret keeps the troops on it and marks it: the marker has its art
		BaseSceneTests.TapOn(turret);
		AttackIndicator indicator = ControllerHelper.touchClicker.GetBuildingWithId(turret.id).GetComponentInChildren<AttackIndicator>();
		Assert.Contains(indicator.GetComponentsInChildren<MeshRenderer>(true), r => r.transform.parent == indicator.transform);

		Program.Run("send BattleSubMenu EndBattleButtonClicked");
		Assert.Equal(BattleController.BattleState.Ended, GVar.Instance.battleController.currentBattleState);
		// the server's receipt of the end comes once the end is kept
		WaitForReceipts();
		return GVar.Instance.user.battleLog.Last();
	}

	// A battle card developed in a technology center beside the HQ (raised to the level that allows it), each finished with
	// medals, as the server keeps them (its messages come before the battle's).
	static void DevelopCard(BattleCardBase.CardType card) {
		GVar.Instance.user.coins = GVar.Instance.user.supplies = 100000;
		GVar.Instance.user.medals = 10000;
		BuildingBase hq = GVar.Instance.playerBase.GetHQ();
		while (GVar.Instance.GetBuildingMaxAmountInHqLevel(Base.BuildingType.TechnologyCenter, hq.level) == 0) {
			Assert.Equal(ActionResult.Ok, hq.Upgrade());
			Assert.Equal(ActionResult.Ok, hq.FinishUpgradeNow());
		}
		BuildBesideTheHq(Base.BuildingType.TechnologyCenter);
		Assert.Equal(ActionResult.Ok, GVar.Instance.playerBase.GetLatestAddedBuilding().FinishBuildingNow());
		ControllerHelper.inGameGUIController.ChangeStateTo(InGameGUIController.InGameGUIState.Develop);
		Host.RunFrames(2);
		GameObject.Find("TechCenterSubMenu").GetComponent<TechCenterSubMenu>().DoDevelopmentButtonAction(card);
		Assert.True(GVar.Instance.playerBase.FinishDevelopments());
		ControllerHelper.inGameGUIController.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}

	// What the shop does for a new building: placed on the free blocks nearest the HQ, then OK (sent to the server).
	internal static void BuildBesideTheHq(Base.BuildingType type) {
		int size = GVar.Instance.GetBuildingSize(type);
		Vector2i hq = Positioner.GetMapPositionFromWorldCoordinate(ControllerHelper.touchClicker.GetBuildingWithId(GVar.Instance.playerBase.GetHQ().id).transform.position);
		Vector2i free = GVar.Instance.playerMap.GetCurrentMap().FindNearestSuitablePositionOfLocation(hq, size);
		ControllerHelper.inGameGUIController.SetNewBuildingType(type);
		ControllerHelper.touchClicker.SetupNewBuildingToPosition(ControllerHelper.resourceGUI.GetPrefabByType(type), size, type, Positioner.GetWorldCoordinateFromMapPosition(free));
		Host.RunFrames(1);
		ControllerHelper.inGameGUIController.OkButtonClicked();
		Host.RunFrames(1);
		Assert.Equal(type, GVar.Instance.playerBase.GetLatestAddedBuilding().buildingType);
		WaitFor(() => !NetClient.containerNames.Contains("NewBuildingBuilt") && !NetClient.backupContainerNames.Contains("NewBuildingBuilt"), 10f);
	}

	// From the start menu to one's base on the server: the base scene loads the server's save.
	internal static void PlayOnServer(string name) {
		Host.LoadScene(Scenes.StartMenu);
		Host.RunFrames(1);
		Program.Run("type NameInput " + name);
		Program.Run("click Play on server");
		Host.RunFrames(10);
		Assert.True(GVar.Instance.netLoaded);
		Assert.Equal(name, GVar.Instance.user.name);
	}

	// Every message the client sent (besides the sync) has the server's receipt: the server has applied it.
	internal static void WaitForReceipts() {
		WaitFor(() => !NetClient.containerNames.Concat(NetClient.backupContainerNames).Any(n => n != "sync"), 30f);
	}

	// The enemy's base from the server, in the battle scene (its buildings there, the battle's recording started).
	internal static void WaitForTheEnemyBase() {
		WaitFor(() => GVar.Instance.enemyLoadedFromServer && ControllerHelper.buildingController.AreBaseObjectsCreated(), 30f);
		Host.RunFrames(2);
	}

	internal static void WaitFor(Func<bool> condition, float seconds) {
		for (int i = 0; i < seconds * 10 && !condition(); i++)
			Program.RunRealSeconds(0.1f);
	}

	[Fact]
	public void AttackAnEnemyFromTheServerDeploysFightsAndSendsTheEnd() {
		server = StartServer(Path.Combine(folder, "server"));

		BattleLogEntry attack = AttackOnServer("abe", "dora");

		Assert.Equal("dora", attack.defenderName);
		Assert.NotNull(GVar.Instance.playerBase.GetReplayObject(attack.replayId));
		// back at the base, the attack log shows the battle
		Program.Run("send BattleSubMenu ReturnHomeButtonClicked");
		Host.RunSeconds(2f);
		Assert.Equal(PlayerMap.MapMode.OurHq, GVar.Instance.playerMap.GetCurrentMapMode());
		ReplayTests.ShowLog(true);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.name == "PlayerName" && l.text == "dora");
		// the card used is gone from the server's save too
		NetClient.Reset();
		GVar.Clean();
		PlayOnServer("abe");
		Assert.DoesNotContain(GVar.Instance.playerBase.cardSlots, s => s.cardType == BattleCardBase.CardType.EMP);
	}

	[Fact]
	public void ACampaignMissionFromTheFindMatchMenuIsPlayedAndItsStarsAndUnlockAreKeptOnTheServer() {
		server = StartServer(Path.Combine(folder, "server"));
		PlayOnServer("cara");
		Assert.False(GVar.Instance.user.singlePlayerCampaigns[0].missions[1].unlocked);
		BattleSetup.GiveTroops(GVar.Instance.playerBase, UnitBase.UnitType.MainBattleTank, 8);

		// the HUD's attack button, then the first campaign's button of the find-match menu
		Program.Run("send InGameGUIController EndTutorialButtonClicked");
		Program.Run("send battleButton OnClick");
		Program.Run("send \"Button - Campaign 1\" OnClick");
		WaitForTheEnemyBase();
		Assert.True(GVar.Instance.singlePlayerBattle);
		Assert.Equal(PlayerMap.MapMode.EnemyHq, GVar.Instance.playerMap.GetCurrentMapMode());

		Program.Run("send BattleSubMenu UnitSlotButtonClicked \"UnitSlot 1\"");
		ControllerHelper.touchClicker.MoveUnits(BattleSetup.MapPositionOf(Base.BuildingType.HQ));
		for (int i = 0; i < 120 && GVar.Instance.battleController.buildingsDestroyedPercentage < GVar.Instance.oneBulletPercentage; i++)
			Host.RunSeconds(1f);
		Program.Run("send BattleSubMenu ReturnHomeButtonClicked");
		WaitFor(() => !NetClient.containerNames.Contains("BattleEndAction") && !NetClient.backupContainerNames.Contains("BattleEndAction"), 30f);
		SinglePlayerCampaign campaign = GVar.Instance.user.singlePlayerCampaigns[0];
		Assert.True(campaign.missions[0].stars > 0);
		Assert.True(campaign.missions[1].unlocked);

		// the server keeps them
		int stars = campaign.missions[0].stars;
		NetClient.Reset();
		GVar.Clean();
		PlayOnServer("cara");
		campaign = GVar.Instance.user.singlePlayerCampaigns[0];
		Assert.Equal(stars, campaign.missions[0].stars);
		Assert.True(campaign.missions[1].unlocked);
		Assert.Empty(GVar.Instance.user.battleLog);
	}

	static int[] Blueprints() {
		return Enum.GetValues<BlueprintType>().Select(t => GVar.Instance.user.GetAmountOfBlueprints(t)).ToArray();
	}

	// J18 from J20: with the enemy's base the server sends the battle's blueprint seed; a destroyed HQ holds a blueprint
	// half of the times. What the attacker finds is the attacker's, and the server keeps the same.
	[Fact]
	public void BlueprintsFoundInAnAttackAreThePlayersAndKeptOnTheServer() {
		server = StartServer(Path.Combine(folder, "server"));
		PlayOnServer("dora");
		int found = 0;
		int[] blueprints = null;
		for (int attack = 0; attack < 10 && found == 0; attack++) {
			NetClient.Reset();
			GVar.Clean();
			PlayOnServer("abe");
			Assert.Equal(blueprints ?? Blueprints(), Blueprints());
			BattleSetup.GiveTroops(GVar.Instance.playerBase, UnitBase.UnitType.Rifleman, 1);
			Program.Run("send InGameGUIController EndTutorialButtonClicked");
			Program.Run("send battleButton OnClick");
			Program.Run("send \"Button - FindMatch\" OnClick");
			WaitForTheEnemyBase();
			blueprints = Blueprints();

			// a nuke on the enemy's HQ, then the retreat
			BuildingBase hq = GVar.Instance.enemyBase.GetHQ();
			ControllerHelper.peopleController.UseBattleCard(BattleCardBase.CardType.Nuke,
				Functions.GetBuildingCenterPoint(ControllerHelper.touchClicker.GetBuildingWithId(hq.id).transform.position, hq.buildingType));
			Assert.Equal(BuildingBase.BuildingState.Destroyed, hq.GetBuildingState());
			Program.Run("send BattleSubMenu EndBattleButtonClicked");
			found = GVar.Instance.battleController.GetBlueprintsFoundInBattle().Count;
			Assert.Equal(blueprints.Sum() + found, Blueprints().Sum());
			blueprints = Blueprints();
			WaitForReceipts();
		}
		Assert.True(found > 0);

		NetClient.Reset();
		GVar.Clean();
		PlayOnServer("abe");
		Assert.Equal(blueprints, Blueprints());
	}

	[Fact]
	public void ACampaignClickRefusedForWantOfTroopsLeavesFindMatchToPlayAMatch() {
		BattleSetup.NewLocalGameAgainstTheLocalEnemy();
		Program.Run("send battleButton OnClick");

		// no troops: the campaign's button is refused
		Program.Run("send \"Button - Campaign 1\" OnClick");
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.text == LocalizationHelper.GetActionResultText(ActionResult.YouCannotAttackWithoutUnits) + "!");
		// troops, a while later: Find match is a match, not the mission
		Host.RunSeconds(1f);
		BattleSetup.GiveTroops(GVar.Instance.playerBase, UnitBase.UnitType.Rifleman, 2);
		Program.Run("send \"Button - FindMatch\" OnClick");
		Host.RunSeconds(2f);
		Assert.Equal(PlayerMap.MapMode.EnemyHq, GVar.Instance.playerMap.GetCurrentMapMode());
		Assert.False(GVar.Instance.singlePlayerBattle);
	}

	[Fact]
	public void CampaignMissionKeepsItsBestStarsAndUnlocksTheNext() {
		BattleSetup.LocalEnemy();
		GVar.Instance.singlePlayerBattle = true;
		SinglePlayerCampaign campaign = new SinglePlayerCampaign("first");
		campaign.AddMission("level01", 1000, 1000);
		campaign.AddMission("level02", 1000, 1000);
		campaign.missions[0].unlocked = true;
		GVar.Instance.user.singlePlayerCampaigns.Add(campaign);
		BattleController battle = GVar.Instance.battleController;
		battle.singlePlayerCampaignIndex = GVar.Instance.user.singlePlayerCampaigns.Count - 1;
		battle.singlePlayerMissionIndex = 0;
		GVar.Instance.playerMap.ChangeMapModeTo(PlayerMap.MapMode.EnemyHq);

		battle.StartBattle();
		float coins, supplies;
		battle.HQDestroyed(out coins, out supplies);
		foreach (BuildingBase building in GVar.Instance.enemyBase.baseBuildings.Where(b => b.buildingType != Base.BuildingType.HQ))
			battle.BuildingDestroyed(building.buildingType, building.id);
		battle.EndBattle();

		Assert.Equal(3, campaign.missions[0].stars);
		Assert.True(campaign.missions[0].passed);
		Assert.True(campaign.missions[1].unlocked);

		// A weaker second try keeps the three stars.
		battle.ClearAll();
		battle.StartBattle();
		battle.EndBattle();
		Assert.Equal(3, campaign.missions[0].stars);
		Assert.Equal(2, campaign.missions[0].tries);
		Assert.Empty(GVar.Instance.user.battleLog);
	}

	[Fact]
	public void LootIsTheStorageShareOfTheHqAndEachStorageAndWhatTheProducersHold() {
		BattleSetup.LocalEnemy();
		GVar.Instance.playerMap.ChangeMapModeTo(PlayerMap.MapMode.EnemyHq);
		BattleController battle = GVar.Instance.battleController;
		int hqLevel = GVar.Instance.enemyBase.GetHQ().level;
		int storageCoins = Math.Min((int)(20000 * GVar.Instance.GetStorageStealPercentageOnHqLevel(hqLevel)), GVar.Instance.GetStorageStealCapOnHqLevel(hqLevel));

		battle.StartBattle();
		Assert.Equal(storageCoins, battle.GetTotalPossibleCoinsAmount());

		float coins, supplies;
		battle.HQDestroyed(out coins, out supplies);
		Assert.Equal(storageCoins / 2, (int)coins);
		Assert.Equal(storageCoins / 2, battle.coinsGivenToPlayerPlusOverflow);
		Assert.Equal(1f / 3f, battle.buildingsDestroyedPercentage, 3);

		BuildingBase vault = GVar.Instance.enemyBase.baseBuildings.First(b => b.buildingType == Base.BuildingType.Vault);
		Assert.Equal(storageCoins / 2, (int)battle.BuildingDestroyed(Base.BuildingType.Vault, vault.id));
		Assert.Equal(2 * (storageCoins / 2), battle.coinsGivenToPlayerPlusOverflow);
		Assert.Equal(2f / 3f, battle.buildingsDestroyedPercentage, 3);
	}

	[Fact]
	public void BattleEndsWhenEverythingIsDestroyedOrTheTimeIsOutAndTheLootIsThePlayers() {
		BattleSetup.LocalEnemy();
		GVar.Instance.playerMap.ChangeMapModeTo(PlayerMap.MapMode.EnemyHq);
		BattleController battle = GVar.Instance.battleController;
		int coinsBefore = GVar.Instance.user.coins;

		battle.StartBattle();
		float coins, supplies;
		battle.HQDestroyed(out coins, out supplies);
		battle.Update();
		Assert.Equal(BattleController.BattleState.Started, battle.currentBattleState);
		foreach (BuildingBase building in GVar.Instance.enemyBase.baseBuildings.Where(b => b.buildingType != Base.BuildingType.HQ))
			battle.BuildingDestroyed(building.buildingType, building.id);
		battle.Update();
		Assert.Equal(BattleController.BattleState.Ended, battle.currentBattleState);
		Assert.True(GVar.Instance.user.coins > coinsBefore);
		Assert.Equal(100, GVar.Instance.user.battleLog.Last().victoryPercentage);

		// Another battle with nothing done ends when its time is out.
		battle.ClearAll();
		battle.StartBattle();
		Host.RunSeconds(battle.GetRemainingBattleTime() + 1f);
		battle.Update();
		Assert.Equal(BattleController.BattleState.Ended, battle.currentBattleState);
		Assert.Equal(0, GVar.Instance.user.battleLog.Last().victoryPercentage);
	}

	[Fact]
	public void BuildingsLoseArmourBeforeHealth() {
		BattleSetup.LocalEnemy();
		GVar.Instance.playerMap.ChangeMapModeTo(PlayerMap.MapMode.EnemyHq);
		BuildingBase hq = GVar.Instance.enemyBase.GetHQ();
		hq.armourLevel = 3;
		hq.battleStats.InitializeForBattle(hq);
		float health = hq.battleStats.GetHealth();
		float armour = hq.battleStats.GetArmor();
		Assert.True(armour > 0f);
		UnitBase rifleman = new UnitBase(1, UnitBase.UnitType.Rifleman, 1);

		hq.battleStats.TakeHit(rifleman, 0f, BattleCardBase.CardType.NONE, -1f);

		Assert.Equal(health, hq.battleStats.GetHealth());
		Assert.True(hq.battleStats.GetArmor() < armour);
		while (hq.battleStats.GetArmor() > 0f)
			hq.battleStats.TakeHit(rifleman, 0f, BattleCardBase.CardType.NONE, -1f);
		hq.battleStats.TakeHit(rifleman, 0f, BattleCardBase.CardType.NONE, -1f);
		Assert.True(hq.battleStats.GetHealth() < health);
	}

	// A defence of the local enemy base below its HQ; troops of a type in the first slot deployed a few blocks from it
	// through the HUD's attack button, the find-match menu and the battle menu; the troops after some seconds.
	static System.Collections.Generic.List<PeopleController.UnitObject> FightBesideADefence(Base.BuildingType defence, UnitBase.UnitType unitType) {
		BattleSetup.NewLocalGameAgainstTheLocalEnemy();
		GVar.Instance.enemyBase.AddBuildingImmediately(defence);
		GVar.Instance.enemyBase.SetBuildingPos(GVar.Instance.enemyBase.GetIdOfLatestAddedBuilding(), new Vector2i(46, 38));
		BattleSetup.GiveTroops(GVar.Instance.playerBase, unitType, 4);
		Program.Run("send battleButton OnClick");
		Program.Run("send \"Button - FindMatch\" OnClick");
		Host.RunSeconds(2f);
		Program.Run("send BattleSubMenu UnitSlotButtonClicked \"UnitSlot 1\"");
		// the troops spread around the tap: a mine's is on it, within its range whatever the spread
		bool isMine = defence == Base.BuildingType.APMine || defence == Base.BuildingType.EMPMine;
		ControllerHelper.touchClicker.MoveUnits(isMine ? new Vector2i(46, 38) : new Vector2i(47, 34));
		Host.RunSeconds(6f);
		Assert.Empty(Host.Exceptions);
		return ControllerHelper.peopleController.GetPlayerUnitObjects();
	}

	[Theory]
	[InlineData(Base.BuildingType.SniperTower, UnitBase.UnitType.Rifleman, true)]
	[InlineData(Base.BuildingType.Bunker, UnitBase.UnitType.Rifleman, true)]
	[InlineData(Base.BuildingType.Tesla, UnitBase.UnitType.Rifleman, true)]
	[InlineData(Base.BuildingType.Mortar, UnitBase.UnitType.Rifleman, true)]
	[InlineData(Base.BuildingType.Mortar, UnitBase.UnitType.Gunship, false)]
	[InlineData(Base.BuildingType.AABattery, UnitBase.UnitType.Gunship, true)]
	[InlineData(Base.BuildingType.APMine, UnitBase.UnitType.Rifleman, true)]
	[InlineData(Base.BuildingType.APMine, UnitBase.UnitType.Gunship, false)]
	[InlineData(Base.BuildingType.EMPMine, UnitBase.UnitType.Rifleman, true)]
	public void DefencesFireAtTheTroopsInTheirRangeThatTheyHurtAndMinesGoOffUnderThem(Base.BuildingType defence, UnitBase.UnitType unitType, bool hurts) {
		System.Collections.Generic.List<PeopleController.UnitObject> troops = FightBesideADefence(defence, unitType);

		float fullHealth = GVar.Instance.GetUnitHealth(unitType, 1);
		bool isHit = troops.Any(u => u.GetHealth() < fullHealth || u.unitState == PeopleController.UnitObject.UnitState.EMP);
		// a mine goes off when such troops come near; those that walked on in its blinking are not hit
		if (defence == Base.BuildingType.APMine || defence == Base.BuildingType.EMPMine)
			Assert.Equal(hurts, GVar.Instance.enemyBase.baseBuildings.Single(b => b.buildingType == defence).needRearming);
		else
			Assert.Equal(hurts, isHit);
	}

	[Fact]
	public void GrenadiersGrenadesHurtTheBuildingTheyAttack() {
		// an AA battery does not fire at infantry
		FightBesideADefence(Base.BuildingType.AABattery, UnitBase.UnitType.Grenadier);

		BuildingBase battery = GVar.Instance.enemyBase.baseBuildings.Single(b => b.buildingType == Base.BuildingType.AABattery);
		Assert.True(battery.battleStats.GetHealth() + battery.battleStats.GetArmor() < battery.battleStats.GetOriginalHealth() + battery.battleStats.GetOriginalArmor());
	}

	[Fact]
	public void UnitsTakeDamageByTheShootersDamageTypeAndTheirClassAndAreaHitsLessAtTheEdge() {
		BattleSetup.LocalEnemy();
		BattleSetup.GiveTroops(GVar.Instance.playerBase, UnitBase.UnitType.Rifleman, 2);
		BattleSetup.OpenBattleScene();
		PeopleController people = ControllerHelper.peopleController;
		people.DeployUnitSlot(1, new Vector2i(10, 10));
		Host.RunFrames(2);
		PeopleController.UnitObject near = people.GetPlayerUnitObjects()[0];
		PeopleController.UnitObject far = people.GetPlayerUnitObjects()[1];
		near.GetUnitGameObject().transform.position = new Vector3(-38f, 0f, -38f);
		far.GetUnitGameObject().transform.position = new Vector3(-30f, 0f, -38f);
		float fullHealth = near.GetHealth();

		// A shot of a grenadier: its damage by the rifleman's class.
		UnitBase grenadier = new UnitBase(99, UnitBase.UnitType.Grenadier, 1);
		people.TakeHitFromPeople(null, grenadier, near.GetUnitGameObject(), 0f);
		float expected = GVar.Instance.GetDamageFromShooterDamageTypeAndTargetObjectType(
			GVar.Instance.GetUnitDamage(UnitBase.UnitType.Grenadier, 1), GVar.Instance.GetUnitDamageType(UnitBase.UnitType.Grenadier), Base.ObjectClassType.Infantry);
		Assert.Equal(fullHealth - expected, near.GetHealth(), 3);

		// A mortar's shell on the near unit: the far one is outside its radius.
		BuildingBase mortar = new BuildingBase(500, Base.BuildingType.Mortar, GVar.Instance.timestamp);
		mortar.level = 1;
		float healthBefore = near.GetHealth();
		people.TakeAreaHitFromBuilding(null, null, mortar, near.GetUnitGameObject().transform.position, 2f, Base.AreaDamageHitPositionLevel.GroundLevel);
		Assert.True(near.GetHealth() < healthBefore);
		Assert.Equal(fullHealth, far.GetHealth());
	}
}
