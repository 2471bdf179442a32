using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Vector2i = BasicTypes.Vector2i;

// The home base scene as the Player builds it (J7, J8, J9, J10, J13, J14, J19): "New local game" from the start menu, then
// taps and drags on the map (TouchClicker), the context menu's buttons and the OK button of a new building.
[Collection("Engine")]
public class BaseSceneTests : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "base-tests-" + Guid.NewGuid().ToString("N"));
	Process server;

	public BaseSceneTests() {
		Host.Reset();
		Host.SetDataPath(folder);
		GVar.Clean();
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.StartMenu);
		Host.RunFrames(1);
		Program.Run("click New local game");
		Host.RunFrames(10);
		Assert.Equal(SceneHelper.GetNameOfNextSceneToLoad(), Application.loadedLevelName);
		// The scene's GameSceneStarter made the new game and BuildingController put it into the scene.
		Assert.True(ControllerHelper.buildingController.AreBaseObjectsCreated());
		if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
			GVar.Instance.user.tutorial.EndTutorial();
		GVar.Instance.loadFromNet = false;
		Host.RunFrames(2);
	}

	public void Dispose() {
		NetClient.Reset();
		GVar.Clean();
		Host.Reset();
		if (server != null && !server.HasExited) {
			server.Kill();
			server.WaitForExit();
		}
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	static GVar G { get { return GVar.Instance; } }
	static TouchClicker Touch { get { return ControllerHelper.touchClicker; } }
	static InGameGUIController Gui { get { return ControllerHelper.inGameGUIController; } }

	static BuildingBase Building(Base.BuildingType type) {
		return G.playerBase.baseBuildings.Last(b => b.buildingType == type);
	}

	// A tap on the middle of a building's or obstacle's blocks, as the camera shows them.
	static void TapOn(Vector2i mapPosition, int size) {
		Vector3 world = Positioner.GetWorldCoordinateFromMapPosition(mapPosition) + new Vector3(size / 2f, 0f, size / 2f);
		Vector3 screen = ControllerHelper.mainCamera.WorldToScreenPoint(world);
		Program.Run(FormattableString.Invariant($"tap {screen.x} {screen.y}"));
		Host.RunFrames(2);
	}

	// Base.SetBuildingPos keeps a building's map block as y * side + x.
	static Vector2i MapPosition(BuildingBase building) {
		return new Vector2i(building.pos % HqMap.worldSideSize, building.pos / HqMap.worldSideSize);
	}

	// A touch held on the middle of a building's blocks and moved to put them at another map block.
	static void Drag(Vector2i from, Vector2i to, int size) {
		Vector3 offset = new Vector3(size / 2f, 0f, size / 2f);
		Vector3 start = ControllerHelper.mainCamera.WorldToScreenPoint(Positioner.GetWorldCoordinateFromMapPosition(from) + offset);
		Vector3 end = ControllerHelper.mainCamera.WorldToScreenPoint(Positioner.GetWorldCoordinateFromMapPosition(to) + offset);
		Program.Run(FormattableString.Invariant($"drag {start.x} {start.y} {end.x} {end.y}"));
		Host.RunFrames(2);
	}

	// A block of the play area that the map says is free, amid free blocks (the new game places its obstacles at random).
	static Vector2i FreeGround() {
		Vector2i corner = G.playerMap.GetCurrentMap().FindNearestSuitablePositionOfLocation(new Vector2i(60, 40), 3);
		return new Vector2i(corner.x + 1, corner.y + 1);
	}

	internal static void TapOn(BuildingBase building) {
		TapOn(MapPosition(building), G.GetBuildingSize(building.buildingType));
	}

	static void TapOn(DestroyableBase destroyable) {
		TapOn(new Vector2i(destroyable.pos.x + Globals.halfAreaWidth, destroyable.pos.y + Globals.halfAreaHeight), G.GetDestroyableSize(destroyable.destroyableType));
	}

	// The context menu's buttons that are shown, by their lower text.
	static string[] ContextButtonTexts() {
		return Gui.contextButtons.Where(b => b.activeSelf).Select(b => b.transform.Find("Label - Bot").GetComponent<UILabel>().text).ToArray();
	}

	static void PressContextButton(string textKey) {
		string text = TextManager.GetText(textKey);
		for (int i = 0; i < Gui.contextButtons.Length; i++) {
			if (Gui.contextButtons[i].activeSelf && Gui.contextButtons[i].transform.Find("Label - Bot").GetComponent<UILabel>().text == text) {
				Gui.SendMessage("ContextButton" + (i + 1) + "Clicked");
				Host.RunFrames(1);
				return;
			}
		}
		throw new InvalidOperationException("No context button " + textKey + " among " + string.Join(", ", ContextButtonTexts()));
	}

	// What the shop does for a new building (it stands in the middle of the screen, on the HQ of a new game), the player
	// drags it to the nearest free spot, then the OK button.
	static bool BuildNew(Base.BuildingType type) {
		Gui.SetNewBuildingType(type);
		Touch.SetupNewBuilding(ControllerHelper.resourceGUI.GetPrefabByType(type), G.GetBuildingSize(type), type);
		return PlaceNew(type);
	}

	static bool PlaceNew(Base.BuildingType type) {
		int before = G.playerBase.CountBuildingsOfType(type);
		int size = G.GetBuildingSize(type);
		Host.RunFrames(1);
		Vector2i at = Positioner.GetMapPositionFromWorldCoordinate(Positioner.GetBuildingTargetPositionFromPivot(Touch.GetPotentialBuilding().transform, type));
		Drag(at, G.playerMap.GetCurrentMap().FindNearestSuitablePositionOfLocation(at, size), size);
		Gui.OkButtonClicked();
		Host.RunFrames(1);
		return G.playerBase.CountBuildingsOfType(type) == before + 1;
	}

	static BuildingBase BuildReady(Base.BuildingType type) {
		Assert.True(BuildNew(type));
		BuildingBase building = Building(type);
		building.ForceFinishBuildingNow();
		Touch.ResetBuildingPositionIfBuildingIsSelected();
		Host.RunFrames(1);
		return building;
	}

	[Fact]
	public void TappingABuildingSelectsItAndShowsItsContextMenu() {
		BuildingBase hq = G.playerBase.GetHQ();
		Assert.NotNull(Touch.GetBuildingWithId(hq.id));

		TapOn(hq);

		Assert.Equal(TouchClicker.SelectedType.Building, Touch.GetLastHitType());
		Assert.Equal(hq.id, Touch.GetSelectedBuildingId());
		Assert.Same(hq, Touch.GetLastClickedBuilding());
		Assert.Contains(TextManager.GetText("CONTEXT_INFO"), ContextButtonTexts());
		Assert.Contains(TextManager.GetText("CONTEXT_UPGRADE"), ContextButtonTexts());
	}

	[Fact]
	public void TappingAnObstacleSelectsItAndTappingTheGroundLetsGo() {
		DestroyableBase obstacle = G.playerBase.baseDestroyables[0];
		Assert.NotNull(Touch.GetDestroyableWithId(obstacle.id));

		TapOn(obstacle);
		Assert.Equal(TouchClicker.SelectedType.Destructable, Touch.GetLastHitType());
		Assert.Same(obstacle, Touch.GetLastClickedDestroyable());
		Assert.Contains(TextManager.GetText("CONTEXT_REMOVE"), ContextButtonTexts());

		TapOn(FreeGround(), 1);
		Assert.Equal(TouchClicker.SelectedType.Grounds, Touch.GetLastHitType());
		Assert.Null(Touch.GetLastClickedDestroyable());
		Assert.Equal(-1, Touch.GetSelectedBuildingId());
	}

	[Fact]
	public void DraggingASelectedBuildingMovesItAndLettingGoKeepsItThere() {
		BuildingBase hq = G.playerBase.GetHQ();
		int size = G.GetBuildingSize(hq.buildingType);
		HqMap map = G.playerMap.GetCurrentMap();
		Vector2i from = MapPosition(hq);
		Vector2i to = map.FindNearestSuitablePositionOfLocation(from, size);

		TapOn(hq);
		Assert.Equal(TouchClicker.SelectMode.BuildingMove, Touch.GetCurrentSelectMode());
		Drag(from, to, size);

		Assert.Equal(hq.id, map.GetBuildingIdAt(to));
		Assert.Equal(HqMap.BlockType.Empty, map.GetBlockTypeAt(from));
		Vector2i shown = Positioner.GetMapPositionFromWorldCoordinate(Positioner.GetBuildingTargetPositionFromPivot(Touch.GetBuildingWithId(hq.id).transform, hq.buildingType));
		Assert.Equal(to.x, shown.x);
		Assert.Equal(to.y, shown.y);

		// A tap on the ground lets the building go where it stands.
		TapOn(FreeGround(), 1);
		Assert.Equal(-1, Touch.GetSelectedBuildingId());
		Assert.Equal(to.x, MapPosition(hq).x);
		Assert.Equal(to.y, MapPosition(hq).y);
	}

	[Fact]
	public void BuildingANewBuildingPlacesItAndSpendsItsCost() {
		Base.BuildingType type = Base.BuildingType.OilWell;
		GameResource cost = G.GetBuildingBuildCost(type);
		int before = G.user.GetResourceAmount(cost.type);

		Assert.True(BuildNew(type));

		BuildingBase oilWell = Building(type);
		Assert.Equal(before - cost.amount, G.user.GetResourceAmount(cost.type));
		Assert.Equal(oilWell.id, G.playerMap.GetCurrentMap().GetBuildingIdAt(MapPosition(oilWell)));
		Assert.NotNull(Touch.GetBuildingWithId(oilWell.id));
		Assert.NotNull(ControllerHelper.buildingController.GetBuildingObject(oilWell.id));
		// The new building is selected for moving.
		Assert.Equal(oilWell.id, Touch.GetSelectedBuildingId());
		Assert.Equal(TouchClicker.SelectMode.BuildingMove, Touch.GetCurrentSelectMode());
	}

	[Fact]
	public void ANewBuildingThatCannotBePaidOrIsCancelledIsNotBuilt() {
		Base.BuildingType type = Base.BuildingType.OilWell;
		int count = G.playerBase.CountBuildingsOfType(type);

		G.user.coins = 0;
		G.user.supplies = 0;
		Assert.False(BuildNew(type));
		Assert.Equal(TouchClicker.SelectMode.BuildingPlace, Touch.GetCurrentSelectMode());

		// OK and Cancel take one press in a button's cooldown.
		Host.RunSeconds(0.5f);
		Gui.CancelButtonClicked();
		Host.RunFrames(2);
		Assert.Equal(TouchClicker.SelectMode.Free, Touch.GetCurrentSelectMode());
		// Destroyed, as Unity's null.
		Assert.True(Touch.GetPotentialBuilding() == null);
		Assert.Equal(count, G.playerBase.CountBuildingsOfType(type));
	}

	// The HUD's shop button opens the shop on its treasure; back to the categories, the resources and the supply factory,
	// placed and built with OK.
	[Fact]
	public void TheShopLeadsThroughACategoryToABuildingThatIsPlacedAndBuilt() {
		Program.Run("send \"Button - Shop\" OnClick");
		Program.Run("send \"Button - Back\" OnClick");
		Program.Run("send \"Button - Resources\" OnClick");
		Program.Run("send SupplyFactory OnClick");

		Assert.Equal(TouchClicker.SelectMode.BuildingPlace, Touch.GetCurrentSelectMode());
		Assert.True(PlaceNew(Base.BuildingType.SupplyFactory));
		Assert.True(Building(Base.BuildingType.SupplyFactory).IsBuildingUnderWork());
	}

	// Going to battle closes the base scene, which completes only the constructions that are due.
	[Fact]
	public void ABuildingStartedJustBeforeABattleIsStillUnderConstructionOnReturn() {
		Assert.True(BuildNew(Base.BuildingType.SupplyFactory));
		BattleSetup.GiveTroops(G.playerBase, UnitBase.UnitType.Rifleman, 1);
		Program.Run("send battleButton OnClick");
		Program.Run("send \"Button - Campaign 1\" OnClick");
		Host.RunSeconds(3f);
		Assert.Equal(PlayerMap.MapMode.EnemyHq, G.playerMap.GetCurrentMapMode());

		Program.Run("send BattleSubMenu ReturnHomeButtonClicked");
		Host.RunSeconds(3f);
		Assert.Equal(PlayerMap.MapMode.OurHq, G.playerMap.GetCurrentMapMode());
		Assert.True(Building(Base.BuildingType.SupplyFactory).IsBuildingUnderWork());
	}

	[Fact]
	public void TappingAFullOilWellHarvestsUpToTheStorage() {
		BuildingBase oilWell = BuildReady(Base.BuildingType.OilWell);
		oilWell.lastTimeHarvested = G.timestamp.AddDays(-30);
		int canStillCollect = G.user.HowMuchCanStillCollect(GameResource.ResourceType.Coins);
		int coins = G.user.coins;
		Assert.True(canStillCollect > 0);
		Assert.True(oilWell.GetHarvestAmount() > canStillCollect);

		TapOn(oilWell);

		Assert.Equal(coins + canStillCollect, G.user.coins);
		Assert.Equal(0, G.user.HowMuchCanStillCollect(GameResource.ResourceType.Coins));
		// A harvest does not select the building.
		Assert.NotEqual(oilWell.id, Touch.GetSelectedBuildingId());
	}

	[Fact]
	public void RemovingAnObstacleTakesItsTimeAndThenClearsItsBlocks() {
		DestroyableBase obstacle = G.playerBase.baseDestroyables[0];
		Vector2i block = new Vector2i(obstacle.pos.x + Globals.halfAreaWidth, obstacle.pos.y + Globals.halfAreaHeight);
		G.user.coins = 100000;

		TapOn(obstacle);
		PressContextButton("CONTEXT_REMOVE");

		Assert.True(obstacle.IsDestructionUnderWork());
		Assert.Equal(HqMap.BlockType.Blockage, G.playerMap.GetCurrentMap().GetBlockTypeAt(block));

		G.SetTime(G.timestamp.Add(obstacle.GetDestructTimeRemaining()).AddSeconds(1));
		Host.RunSeconds(2f);

		Assert.DoesNotContain(obstacle, G.playerBase.baseDestroyables);
		Assert.Equal(HqMap.BlockType.Empty, G.playerMap.GetCurrentMap().GetBlockTypeAt(block));
	}

	[Fact]
	public void BoostingABuildingSpendsAllianceMoneyAndShowsTheBoost() {
		BuildingBase oilWell = BuildReady(Base.BuildingType.OilWell);
		G.user.allianceMoney = oilWell.GetBoostPrice();
		TapOn(oilWell);

		Assert.Equal(ActionResult.Ok, oilWell.StartBoostNow());
		Gui.ActivateBoost(oilWell);
		Host.RunFrames(1);

		Assert.True(oilWell.IsBoostActive());
		Assert.Equal(0, G.user.allianceMoney);
		Assert.NotNull(Touch.GetBuildingWithId(oilWell.id).transform.Find("BuildingBoostParticle(Clone)"));
	}

	// Short of alliance money, OK on the boost's confirmation turns it into the offer of the money for medals, which stays
	// open and boosts.
	[Fact]
	public void TheBoostOfferOfMedalsForMissingAllianceMoneyCanBeTaken() {
		BuildingBase barracks = BuildReady(Base.BuildingType.Barracks);
		G.user.allianceMoney = 0;
		G.user.medals = 10000;
		TapOn(barracks);
		PressContextButton("CONTEXT_BOOST");
		Host.RunSeconds(1f);
		Program.Run("send FinishWithMedalsPopup FinishWithMedalsOkClicked");
		Assert.Equal(FinishWithMedalsPopup.ActionType.Boost, Gui.finishWithMedalsPopup.actionType);

		Host.RunSeconds(1f);
		Program.Run("send FinishWithMedalsPopup FinishWithMedalsOkClicked");
		Assert.True(barracks.IsBoostActive());
		Assert.True(G.user.medals < 10000);
	}

	[Fact]
	public void RearmingAMineThatWentOffSpendsItsCost() {
		// Mines come with HQ level 2.
		G.playerBase.GetHQ().level = 2;
		BuildingBase mine = BuildReady(Base.BuildingType.APMine);
		mine.needRearming = true;
		GameResource cost = G.GetBuildingRearmCost(mine.buildingType, mine.level);
		G.user.coins = G.user.supplies = 100000;

		TapOn(mine);
		Assert.Same(mine, Touch.GetLastClickedBuilding());
		PressContextButton("CONTEXT_REARM");

		Assert.False(mine.needRearming);
		Assert.Equal(100000 - cost.amount, G.user.GetResourceAmount(cost.type));
	}

	// The context menu's cancel and sell, confirmed in the popup: half the price of a build or an upgrade comes back, a
	// tenth of a decoration's.
	[Fact]
	public void CancellingABuildOrAnUpgradeGivesHalfThePriceBackAndSellingADecorationATenth() {
		GameResource cost = G.GetBuildingBuildCost(Base.BuildingType.OilWell);
		G.user.coins = G.user.supplies = cost.amount;
		Assert.True(BuildNew(Base.BuildingType.OilWell));
		Touch.ResetBuildingPositionIfBuildingIsSelected();
		BuildingBase oilWell = Building(Base.BuildingType.OilWell);
		TapOn(oilWell);
		PressContextButton("CONTEXT_CANCEL");
		Host.RunSeconds(1f);
		Program.Run("send FinishWithMedalsPopup FinishWithMedalsOkClicked");
		Assert.Equal(0, G.playerBase.CountBuildingsOfType(Base.BuildingType.OilWell));
		Assert.Null(ControllerHelper.buildingController.GetBuildingObject(oilWell.id));
		Assert.Equal(cost.amount / 2, G.user.GetResourceAmount(cost.type));

		BuildingBase hq = G.playerBase.GetHQ();
		cost = hq.GetUpgradeCost();
		G.user.coins = G.user.supplies = cost.amount;
		Assert.Equal(ActionResult.Ok, hq.Upgrade());
		TapOn(hq);
		PressContextButton("CONTEXT_CANCEL");
		Host.RunSeconds(1f);
		Program.Run("send FinishWithMedalsPopup FinishWithMedalsOkClicked");
		Assert.False(hq.IsUpgradeUnderWork());
		Assert.Equal(1, hq.level);
		Assert.Equal(cost.amount / 2, G.user.GetResourceAmount(cost.type));

		Base.BuildingType decorationType = Base.BuildingType.DecorationFountain;
		cost = G.GetBuildingBuildCost(decorationType);
		G.user.GiveResource(cost);
		int before = G.user.GetResourceAmount(cost.type) - cost.amount;
		BuildingBase decoration = BuildReady(decorationType);
		TapOn(decoration);
		PressContextButton("CONTEXT_SELL");
		Host.RunSeconds(1f);
		Program.Run("send FinishWithMedalsPopup FinishWithMedalsOkClicked");
		Assert.Equal(0, G.playerBase.CountBuildingsOfType(decorationType));
		Assert.Equal(before + cost.amount / 10, G.user.GetResourceAmount(cost.type));
	}

	// Closed and started again: "Play on server" as the same player, the server's save in the base scene.
	static void PlayOnServerAgain(string name) {
		NetClient.Reset();
		GVar.Clean();
		BattleTests.PlayOnServer(name);
		Assert.True(ControllerHelper.buildingController.AreBaseObjectsCreated());
		Program.Run("send InGameGUIController EndTutorialButtonClicked");
		Host.RunFrames(2);
	}

	// The server removes an obstacle whose time is up with the game's own classes, and the player's later changes still
	// reach its save.
	[Fact]
	public void AnObstacleRemovedOnTheServerIsGoneFromItsSaveAndLaterChangesReachIt() {
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		PlayOnServerAgain("lou");
		G.user.coins = 100000;
		DestroyableBase obstacle = G.playerBase.baseDestroyables[0];
		TapOn(obstacle);
		PressContextButton("CONTEXT_REMOVE");
		G.SetTime(G.timestamp.Add(obstacle.GetDestructTimeRemaining()).AddSeconds(1));
		Host.RunFrames(2);
		Assert.DoesNotContain(obstacle, G.playerBase.baseDestroyables);
		// the next obstacle's removal: the server completes the first one before it
		DestroyableBase next = G.playerBase.baseDestroyables[0];
		TapOn(next);
		PressContextButton("CONTEXT_REMOVE");
		BattleTests.WaitForReceipts();

		PlayOnServerAgain("lou");
		Assert.Null(G.playerBase.GetDestroyableWithId(obstacle.id));
		Assert.True(G.playerBase.GetDestroyableWithId(next.id).IsDestructionUnderWork());
	}

	[Fact]
	public void WhatIsDoneInTheBaseReachesTheServerAndIsThereAfterStartingAgain() {
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		PlayOnServerAgain("kim");
		G.user.coins = G.user.supplies = 100000;
		G.user.medals = 10000;
		// the coins of an alliance of one's own; the server learns them with the sync
		Program.RunRealSeconds(2.5f);
		NetClient.SendRequestCreateAlliance("Kim Guard", 0, 0, 0, 0, string.Empty);
		BattleTests.WaitFor(() => G.user.allianceId != 0, 10f);

		// upgrade and finish now: HQ level 2 allows mines
		BuildingBase hq = G.playerBase.GetHQ();
		Assert.Equal(ActionResult.Ok, hq.Upgrade());
		Assert.Equal(ActionResult.Ok, hq.FinishUpgradeNow());
		// move
		Vector2i hqAt = G.playerMap.GetCurrentMap().FindNearestSuitablePositionOfLocation(MapPosition(hq), G.GetBuildingSize(hq.buildingType));
		TapOn(hq);
		Drag(MapPosition(hq), hqAt, G.GetBuildingSize(hq.buildingType));
		TapOn(new Vector2i(60, 40), 1);
		// build and finish now; build and cancel
		Assert.True(BuildNew(Base.BuildingType.OilWell));
		BuildingBase oilWell = Building(Base.BuildingType.OilWell);
		Assert.Equal(ActionResult.Ok, oilWell.FinishBuildingNow());
		Touch.ResetBuildingPositionIfBuildingIsSelected();
		Assert.True(BuildNew(Base.BuildingType.OilWell));
		Touch.ResetBuildingPositionIfBuildingIsSelected();
		TapOn(Building(Base.BuildingType.OilWell));
		PressContextButton("CONTEXT_CANCEL");
		Host.RunSeconds(1f);
		Program.Run("send FinishWithMedalsPopup FinishWithMedalsOkClicked");
		Assert.Equal(1, G.playerBase.CountBuildingsOfType(Base.BuildingType.OilWell));
		// a mine that went off, rearmed
		Assert.True(BuildNew(Base.BuildingType.APMine));
		BuildingBase mine = Building(Base.BuildingType.APMine);
		Assert.Equal(ActionResult.Ok, mine.FinishBuildingNow());
		Touch.ResetBuildingPositionIfBuildingIsSelected();
		mine.needRearming = true;
		TapOn(mine);
		PressContextButton("CONTEXT_REARM");
		Assert.False(mine.needRearming);
		// a day later, the coins spent: harvest and boost
		G.user.coins = 0;
		G.SetTime(G.timestamp.AddDays(1));
		Host.RunFrames(2);
		TapOn(oilWell);
		DateTime harvested = oilWell.lastTimeHarvested;
		Assert.True(harvested > G.timestamp.AddHours(-1));
		G.user.allianceMoney = oilWell.GetBoostPrice();
		Assert.Equal(ActionResult.Ok, oilWell.StartBoostNow());
		G.user.coins = 100000;
		// a barracks: a unit in training, a unit upgrade, a troop request
		Assert.True(BuildNew(Base.BuildingType.Barracks));
		Assert.Equal(ActionResult.Ok, Building(Base.BuildingType.Barracks).FinishBuildingNow());
		Touch.ResetBuildingPositionIfBuildingIsSelected();
		TapOn(Building(Base.BuildingType.Barracks));
		Gui.GotoTrain();
		Host.RunFrames(2);
		TrainSubMenu train = GameObject.Find("TrainSubMenu").GetComponent<TrainSubMenu>();
		train.DoTrainingButtonAction(UnitBase.UnitType.Rifleman, 1);
		Assert.Equal(ActionResult.Success, G.playerBase.UpgradeUnitDamage(UnitBase.UnitType.Rifleman));
		train.RequestButtonClicked();
		DateTime requestEnd = G.playerBase.GetRequestSlotRequestEndTime();
		Assert.True(requestEnd > G.timestamp);
		// an obstacle's removal (the engineer is free again)
		DestroyableBase obstacle = G.playerBase.baseDestroyables[0];
		TapOn(obstacle);
		PressContextButton("CONTEXT_REMOVE");
		Assert.True(obstacle.IsDestructionUnderWork());
		// blueprints from the debug menu: a boost of them, upgraded; ten red ones for a gold one
		Program.Run("send InGameGUIController DebugButtonClicked");
		Host.RunFrames(1);
		Program.Run("click GET BLUEPRINTS");
		Host.RunFrames(1);
		Assert.Equal(ActionResult.Success, G.user.ActivateBlueprintBoost(BlueprintBonusType.GoldMineBoost));
		Assert.Equal(ActionResult.OK, G.user.UpgradeBlueprintBoost(BlueprintBonusType.GoldMineBoost));
		Assert.Equal(ActionResult.Success, G.user.ConvertBlueprintsToGold(BlueprintType.Red));
		int[] blueprints = Enum.GetValues<BlueprintType>().Select(t => G.user.GetAmountOfBlueprints(t)).ToArray();
		int coins = G.user.coins, supplies = G.user.supplies, medals = G.user.medals;
		// every message applied by the server, then a sync with the resources
		BattleTests.WaitForReceipts();
		Program.RunRealSeconds(2.5f);

		PlayOnServerAgain("kim");

		hq = G.playerBase.GetHQ();
		Assert.Equal(2, hq.level);
		Assert.Equal(hqAt.x, MapPosition(hq).x);
		Assert.Equal(hqAt.y, MapPosition(hq).y);
		Assert.Equal(hq.id, G.playerMap.GetCurrentMap().GetBuildingIdAt(hqAt));
		oilWell = Building(Base.BuildingType.OilWell);
		Assert.Equal(1, G.playerBase.CountBuildingsOfType(Base.BuildingType.OilWell));
		Assert.False(oilWell.IsBuildingUnderWork());
		Assert.Equal(harvested, oilWell.lastTimeHarvested);
		Assert.True(oilWell.boostCompletedTime > harvested);
		Assert.False(Building(Base.BuildingType.APMine).needRearming);
		Assert.True(G.playerBase.GetDestroyableWithId(obstacle.id).IsDestructionUnderWork());
		Assert.Equal(UnitBase.UnitType.Rifleman, G.playerBase.GetUnitTypeInSlot(1));
		Assert.Equal(2, G.playerBase.GetDamageLevelOfUnit(UnitBase.UnitType.Rifleman, 1));
		Assert.Equal(requestEnd, G.playerBase.GetRequestSlotRequestEndTime());
		Assert.Equal(blueprints, Enum.GetValues<BlueprintType>().Select(t => G.user.GetAmountOfBlueprints(t)).ToArray());
		Assert.True(G.user.GetBlueprintBoostEndTime(BlueprintBonusType.GoldMineBoost) > harvested);
		Assert.Equal(2, G.user.GetBlueprintBoostData(BlueprintBonusType.GoldMineBoost).currentLevel);
		Assert.Equal(coins, G.user.coins);
		Assert.Equal(supplies, G.user.supplies);
		Assert.Equal(medals, G.user.medals);
	}

	// The server started again knows the player from its data folder only: a move then stays at its place (J2, J9).
	[Fact]
	public void AMoveAfterTheServerStartedAgainIsThereOnTheNextPlay() {
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		PlayOnServerAgain("lou");
		server.Kill();
		server.WaitForExit();
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		PlayOnServerAgain("lou");

		BuildingBase hq = G.playerBase.GetHQ();
		int size = G.GetBuildingSize(hq.buildingType);
		Vector2i hqAt = G.playerMap.GetCurrentMap().FindNearestSuitablePositionOfLocation(MapPosition(hq), size);
		TapOn(hq);
		Drag(MapPosition(hq), hqAt, size);
		TapOn(FreeGround(), 1);
		BattleTests.WaitForReceipts();

		PlayOnServerAgain("lou");
		hq = G.playerBase.GetHQ();
		Assert.Equal(hqAt.x, MapPosition(hq).x);
		Assert.Equal(hqAt.y, MapPosition(hq).y);
	}

	// J12 on the server: the refunds of a build cancelled and of a decoration sold are the server's too, even when the
	// player quits at once (the quit sends what is left without a sync of the amounts).
	[Fact]
	public void RefundsOfACancelledBuildAndASoldDecorationAreKeptOnTheServerAfterQuitting() {
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		PlayOnServerAgain("lea");
		Assert.True(BuildNew(Base.BuildingType.Barracks));
		Touch.ResetBuildingPositionIfBuildingIsSelected();
		BuildingBase decoration = BuildReady(Base.BuildingType.DecorationFlagFinland);
		BattleTests.WaitForReceipts();
		int supplies = G.user.supplies, medals = G.user.medals;

		TapOn(Building(Base.BuildingType.Barracks));
		PressContextButton("CONTEXT_CANCEL");
		Host.RunSeconds(1f);
		Program.Run("send FinishWithMedalsPopup FinishWithMedalsOkClicked");
		TapOn(decoration);
		PressContextButton("CONTEXT_SELL");
		Host.RunSeconds(1f);
		Program.Run("send FinishWithMedalsPopup FinishWithMedalsOkClicked");
		Assert.True(G.user.supplies > supplies);
		Assert.True(G.user.medals > medals);
		supplies = G.user.supplies;
		medals = G.user.medals;
		Host.Quit();

		// the server applies what the quit sent at its next beat
		BattleTests.WaitFor(() => {
			PlayOnServerAgain("lea");
			return G.playerBase.GetBuildingWithId(decoration.id) == null;
		}, 10f);
		Assert.Null(G.playerBase.GetBuildingWithId(decoration.id));
		Assert.Equal(0, G.playerBase.CountBuildingsOfType(Base.BuildingType.Barracks));
		Assert.Equal(supplies, G.user.supplies);
		Assert.Equal(medals, G.user.medals);
	}

	// The player's troops in the base: their units' ids, each standing beside the building that trained it.
	static int[] TroopsBeside(BuildingBase building) {
		Vector3 center = Functions.GetBuildingCenterPoint(Touch.GetBuildingWithId(building.id).transform.position, building.buildingType);
		foreach (PeopleController.UnitObject unit in ControllerHelper.peopleController.GetPlayerUnitObjects())
			Assert.True(Vector3.Distance(unit.GetUnitGameObject().transform.position, center) < G.GetBuildingSize(building.buildingType) + 4f);
		return ControllerHelper.peopleController.GetPlayerUnitObjects().Select(u => u.GetUnitBase().id).OrderBy(id => id).ToArray();
	}

	// J16 on the server: riflemen trained in a barracks (finished now with medals) come out beside it when their training
	// ends, and stand there again after the next Play on server.
	[Fact]
	public void TrainedTroopsComeOutBesideTheirBarracksAndAreThereAfterStartingAgain() {
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		PlayOnServerAgain("tim");
		Assert.True(BuildNew(Base.BuildingType.Barracks));
		BuildingBase barracks = Building(Base.BuildingType.Barracks);
		Assert.Equal(ActionResult.Ok, barracks.FinishBuildingNow());
		Touch.ResetBuildingPositionIfBuildingIsSelected();
		TapOn(barracks);
		Gui.GotoTrain();
		Host.RunFrames(2);
		TrainSubMenu train = GameObject.Find("TrainSubMenu").GetComponent<TrainSubMenu>();
		train.DoTrainingButtonAction(UnitBase.UnitType.Rifleman, 3);
		Host.RunFrames(2);
		Assert.Empty(ControllerHelper.peopleController.GetPlayerUnitObjects());

		Host.RunSeconds(1f);
		train.FinishTrainingButtonClicked();
		Host.RunFrames(2);
		int[] riflemen = G.playerBase.GetUnitIdsFromSlot(1);
		Assert.Equal(3, riflemen.Length);
		Assert.Equal(riflemen, TroopsBeside(barracks));
		BattleTests.WaitForReceipts();

		PlayOnServerAgain("tim");
		Assert.Equal(riflemen, TroopsBeside(Building(Base.BuildingType.Barracks)));
		Assert.Empty(Host.Exceptions);
	}
}
