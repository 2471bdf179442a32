/*
 * Drives the in-game building submenus of a fresh local game through the engine host and checks
 * what each submenu changes. The constructor clicks through the start menu into a new game, skips
 * the tutorial, and gives every test its own temporary data folder, which Dispose deletes. Tests
 * call the menus' button handlers directly, then assert on the player's resources, the base's
 * slots and levels, and the medals popup's pending action. Helpers build and instantly finish
 * buildings, raise the HQ with medals, and find list items by the names of their clones. Results
 * that wait on the game clock are reached by moving the game time past their completion and then
 * running host time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The building submenus (J11, J12, J15-J18) in the base of a new local game as the Player builds it, and the rules of
// the medals popup that pays for what is missing.
[Collection("Engine")]
public class SubMenuTests : IDisposable {
	/// <summary>
	/// A new GUID per instance keeps saved data apart; xUnit creates a new instance for every test,
	/// so no test sees another's files.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "submenu-tests-" + Guid.NewGuid().ToString("N"));

	public SubMenuTests() {
		// The host is reset before the data path is set, so nothing from an earlier test is left
		// when the new game is created.
		Host.Reset();
		Host.SetDataPath(folder);
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.StartMenu);
		// One frame lets the start menu come up before the scripted click looks for its button.
		Host.RunFrames(1);
		Program.Run("click New local game");
		Host.RunFrames(10);
		// the new game's tutorial locks training and unit upgrades: the player skips it
		NextClick();
		// The skip handler counts as a click, so NextClick comes first; two frames let the skip
		// take effect before the test body runs.
		Menu<TutorialSubMenu>("TutorialSubMenu").TutorialSkipClicked();
		Host.RunFrames(2);
	}

	public void Dispose() {
		Host.Reset();
		// DirectoryNotFoundException derives from IOException, so a folder that is missing or
		// locked does not fail a test whose asserts have already passed.
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	/// <summary>
	/// GameObject.Find looks the menu up by its scene name; if no object is found, GetComponent
	/// throws a NullReferenceException, so a renamed menu shows up at once.
	/// </summary>
	static T Menu<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	// Clicks are taken only a while apart (GUIHelper.IsGoodClickTimeFor)
	static void NextClick() {
		// Advances one second of host time, so a handler called right after it is not dropped as
		// too close to the last click.
		Host.RunSeconds(1f);
	}

	/// <summary>
	/// Read from GVar.Instance at each use, so it follows the game the constructor created after
	/// Host.Reset.
	/// </summary>
	static User Player { get { return GVar.Instance.user; } }

	static void Give(GameResource.ResourceType type, int amount) {
		Player.GiveResource(new GameResource(amount, type));
	}

	static InGameGUIController Gui { get { return ControllerHelper.inGameGUIController; } }
	static TouchClicker Touch { get { return ControllerHelper.touchClicker; } }

	// What the shop does for a new building, dragged to a free place, the OK button, the build finished at once; the new
	// building stays selected.
	static BuildingBase BuildReady(Base.BuildingType type) {
		// The build cost is given first, so the OK button is not refused for lack of resources;
		// Give adds to what the player already holds.
		GameResource cost = GVar.Instance.GetBuildingBuildCost(type);
		Give(cost.type, cost.amount);
		int size = GVar.Instance.GetBuildingSize(type);
		// Searches outward from map cell (60, 40) for the nearest place that fits the building's
		// size; the place found is turned into world coordinates for the touch handler.
		BasicTypes.Vector2i free = GVar.Instance.playerMap.GetCurrentMap().FindNearestSuitablePositionOfLocation(new BasicTypes.Vector2i(60, 40), size);
		Gui.SetNewBuildingType(type);
		Touch.SetupNewBuildingToPosition(ControllerHelper.resourceGUI.GetPrefabByType(type), size, type, Positioner.GetWorldCoordinateFromMapPosition(free));
		NextClick();
		Gui.OkButtonClicked();
		Host.RunFrames(1);
		// The latest added building is asserted to have the requested type, so the helper never
		// returns a building that OK did not create.
		BuildingBase building = GVar.Instance.playerBase.GetLatestAddedBuilding();
		Assert.Equal(type, building.buildingType);
		building.ForceFinishBuildingNow();
		// After the instant finish, the placement is reset; the following assert checks the
		// building is still the selected one, which the context actions such as GotoTrain and
		// ChangeStateTo act on.
		Touch.ResetBuildingPositionIfBuildingIsSelected();
		Host.RunFrames(1);
		Assert.Same(building, Touch.GetLastClickedBuilding());
		return building;
	}

	// The HQ upgraded and finished with medals until it allows the building.
	static void RaiseHqUntilItAllows(Base.BuildingType type) {
		BuildingBase hq = GVar.Instance.playerBase.GetHQ();
		// Each round pays the upgrade cost, starts the upgrade, and then pays medals to finish it
		// at once; the loop stops at the first HQ level whose maximum for the type is above zero.
		while (GVar.Instance.GetBuildingMaxAmountInHqLevel(type, hq.level) == 0) {
			GameResource cost = hq.GetUpgradeCost();
			Give(cost.type, cost.amount);
			Assert.Equal(ActionResult.OK, hq.Upgrade());
			// The finish-now medals are asked for only after Upgrade, because they are priced from
			// the upgrade that is now running.
			Give(GameResource.ResourceType.Medals, hq.GetUpgradeNowMedalsNeed());
			Assert.Equal(ActionResult.OK, hq.FinishUpgradeNow());
		}
	}

	// The train menu of a new barracks, as its context button opens it; its list of units is filled on the next frame.
	static TrainSubMenu OpenTraining() {
		// The new barracks stays selected, so GotoTrain opens the train menu for it.
		BuildReady(Base.BuildingType.Barracks);
		Gui.GotoTrain();
		Host.RunFrames(2);
		return Menu<TrainSubMenu>("TrainSubMenu");
	}

	// A list item's child, the item named "<prefix> ... <number>" as the menus name their clones.
	static GameObject ItemChild(Component menu, string prefix, int number, string child) {
		foreach (Transform t in menu.GetComponentsInChildren<Transform>()) {
			// Matching the prefix and the number each with a space keeps item 1 from matching item
			// 12: "Train ... 12" does not end with " 1". The first match in hierarchy order is
			// used.
			if (t.name.StartsWith(prefix + " ") && t.name.EndsWith(" " + number))
				return t.Find(child).gameObject;
		}
		throw new InvalidOperationException("No item " + prefix + " " + number);
	}

	[Fact]
	public void InfoShowsTheBuildingsLevelFromTheGameData() {
		InfoBuildingSubMenu info = Menu<InfoBuildingSubMenu>("InfoBuildingSubMenu");
		BuildingBase hq = GVar.Instance.playerBase.GetHQ();

		// Opens the info submenu with the HQ's own level; the title is then expected to end with a
		// space and that level.
		info.DoInfoButtonAction(hq, hq.level);

		Assert.EndsWith(" " + hq.level, info.buildingTopic.text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void UpgradeSpendsTheCostAndStartsTheTimer() {
		BuildingUpgradeSubmenu upgrade = Menu<BuildingUpgradeSubmenu>("BuildingUpgradeSubmenu");
		BuildingBase hq = GVar.Instance.playerBase.GetHQ();
		GameResource cost = hq.GetUpgradeCost();
		Give(cost.type, cost.amount);
		// The level is kept before the upgrade, because hq.level changes once the upgrade
		// completes.
		byte level = hq.level;
		int before = Player.GetResourceAmount(cost.type);

		// Opens the upgrade submenu for the next level; only the following click handler spends
		// resources and starts the timer.
		upgrade.DoUpgradeButtonAction(hq, hq.buildingType, hq.level + 1);
		NextClick();
		upgrade.UpgradeBuildingClicked();

		Assert.True(hq.IsUpgradeUnderWork());
		Assert.Equal(before - cost.amount, Player.GetResourceAmount(cost.type));
		Assert.True(hq.GetUpgradeTimeRemaining() > TimeSpan.Zero);

		// the game's clock runs past the upgrade's time
		GVar.Instance.SetTime(GVar.Instance.timestamp.Add(hq.GetUpgradeTimeRemaining()).AddSeconds(1));
		Host.RunSeconds(2f);
		Assert.Equal(level + 1, hq.level);
	}

	[Fact]
	public void UpgradeNotAffordedOffersTheMissingResourceForMedalsThenTheShop() {
		BuildingUpgradeSubmenu upgrade = Menu<BuildingUpgradeSubmenu>("BuildingUpgradeSubmenu");
		FinishWithMedalsPopup popup = Menu<FinishWithMedalsPopup>("FinishWithMedalsPopup");
		BuildingBase hq = GVar.Instance.playerBase.GetHQ();
		GameResource cost = hq.GetUpgradeCost();
		// Spending the whole held amount of the cost type leaves the player with none of it,
		// whatever the new game started with.
		Player.UseResource(new GameResource(Player.GetResourceAmount(cost.type), cost.type));
		// Medals are emptied too, so the popup cannot pay and its OK must lead to the shop.
		Player.UseResource(new GameResource(Player.GetResourceAmount(GameResource.ResourceType.Medals), GameResource.ResourceType.Medals));

		upgrade.DoUpgradeButtonAction(hq, hq.buildingType, hq.level + 1);
		NextClick();
		upgrade.UpgradeBuildingClicked();
		Assert.False(hq.IsUpgradeUnderWork());
		// The refused upgrade leaves the popup holding an Upgrade action for its OK button.
		Assert.Equal(FinishWithMedalsPopup.ActionType.Upgrade, popup.actionType);

		NextClick();
		popup.FinishWithMedalsOkClicked();
		Assert.Equal(FinishWithMedalsPopup.ActionType.GoToShop, popup.actionType);
		Assert.False(hq.IsUpgradeUnderWork());
	}

	[Fact]
	public void MedalsPayForTheMissingResourceAndTheUpgradeGoesOn() {
		BuildingUpgradeSubmenu upgrade = Menu<BuildingUpgradeSubmenu>("BuildingUpgradeSubmenu");
		FinishWithMedalsPopup popup = Menu<FinishWithMedalsPopup>("FinishWithMedalsPopup");
		BuildingBase hq = GVar.Instance.playerBase.GetHQ();
		GameResource cost = hq.GetUpgradeCost();
		Player.UseResource(new GameResource(Player.GetResourceAmount(cost.type), cost.type));
		// With none of the cost type held, the missing part is the whole cost, so the medals price
		// is converted from cost.amount.
		int medalsNeeded = Functions.CalculateResourcesToMedals(cost.amount);
		Give(GameResource.ResourceType.Medals, medalsNeeded);
		// Read after Give, so the count includes any medals the new game started with.
		int medals = Player.GetResourceAmount(GameResource.ResourceType.Medals);

		upgrade.DoUpgradeButtonAction(hq, hq.buildingType, hq.level + 1);
		NextClick();
		upgrade.UpgradeBuildingClicked();
		NextClick();
		popup.FinishWithMedalsOkClicked();

		Assert.True(hq.IsUpgradeUnderWork());
		Assert.Equal(medals - medalsNeeded, Player.GetResourceAmount(GameResource.ResourceType.Medals));
		// Once the medals pay and the upgrade starts, the popup's action is reset to NONE.
		Assert.Equal(FinishWithMedalsPopup.ActionType.NONE, popup.actionType);
	}

	[Fact]
	public void ReinforceRaisesTheArmourALevel() {
		BuildingReinforcementSubMenu reinforce = Menu<BuildingReinforcementSubMenu>("BuildingReinforcementSubMenu");
		BuildingBase hq = GVar.Instance.playerBase.GetHQ();
		int armour = hq.armourLevel;
		GameResource cost = hq.GetNextArmourUpdateCost();
		Give(cost.type, cost.amount);

		reinforce.DoReinforceButtonAction(hq);
		NextClick();
		reinforce.ReinforceBuildingButtonClicked();

		Assert.Equal(armour + 1, hq.armourLevel);

		// a level that the HQ's level does not allow yet is refused, whatever the resources
		hq.armourLevel = 19;
		// Coins and supplies are both set far above any price, so the refusal checked next cannot
		// come from resources.
		Player.coins = Player.supplies = 100000000;
		NextClick();
		reinforce.ReinforceBuildingButtonClicked();
		Assert.Equal(19, hq.armourLevel);
	}

	[Fact]
	public void TrainingQueuesTheUnitInTheFirstSlotSpendsItsPriceAndGivesTheUnitWhenItsTimeIsOver() {
		TrainSubMenu train = OpenTraining();
		UnitBase.UnitType rifleman = UnitBase.UnitType.Rifleman;
		byte level = GVar.Instance.playerBase.GetUnitSizeLevelOfUnit(rifleman, 1);
		// The price is looked up at the level the base reports for the rifleman, so it matches
		// what the train menu charges.
		GameResource price = new GameResource(GVar.Instance.GetUnitTrainingPriceAtLevel(rifleman, level), GVar.Instance.GetUnitTrainingCostType(rifleman));
		Give(price.type, price.amount);
		int before = Player.GetResourceAmount(price.type);

		// The rifleman's list item is found by its unit type number, and its NormalButton is
		// passed as the clicked object.
		train.TrainButtonClicked(ItemChild(train, "Train", (int)rifleman, "NormalButton"));

		Assert.Equal(rifleman, GVar.Instance.playerBase.GetUnitTypeInSlot(1));
		Assert.Equal(before - price.amount, Player.GetResourceAmount(price.type));
		// A completion time still in the future together with no base units shows the unit is
		// queued, not yet trained.
		Assert.True(GVar.Instance.playerBase.GetCompletionTimeOfSlot(1) > GVar.Instance.timestamp);
		Assert.Empty(GVar.Instance.playerBase.baseUnits);

		// the game's clock runs past the training time
		GVar.Instance.SetTime(GVar.Instance.playerBase.GetCompletionTimeOfSlot(1).AddSeconds(1));
		Host.RunSeconds(2f);
		Assert.True(GVar.Instance.playerBase.GetIsTrainingCompletedOfSlot(1));
		// When training completes, the base gets as many riflemen as the slot held.
		Assert.Equal(GVar.Instance.playerBase.UnitAmountInSlot(1), GVar.Instance.playerBase.baseUnits.Count(u => u.unitType == rifleman));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TrainingRefusesWhenEverySlotIsTaken() {
		TrainSubMenu train = OpenTraining();
		UnitBase.UnitType rifleman = UnitBase.UnitType.Rifleman;
		Give(GVar.Instance.GetUnitTrainingCostType(rifleman), 1000000);
		int before = Player.GetResourceAmount(GVar.Instance.GetUnitTrainingCostType(rifleman));

		int slots = GVar.Instance.playerBase.GetMaxUnitSlots();
		// Runs one more time than there are slots: with 3 slots there are 4 calls, and the fourth
		// is refused. The price check below, before minus 3 × price, shows that the refused call
		// charged nothing.
		for (int i = 0; i <= slots; i++)
			train.DoTrainingButtonAction(rifleman, 1);

		Assert.Equal(0, GVar.Instance.playerBase.GetAmountOfEmptySlots());
		for (int slot = 1; slot <= slots; slot++)
			Assert.Equal(rifleman, GVar.Instance.playerBase.GetUnitTypeInSlot(slot));
		int price = GVar.Instance.GetUnitTrainingPriceAtLevel(rifleman, GVar.Instance.playerBase.GetUnitSizeLevelOfUnit(rifleman, 1));
		Assert.Equal(before - slots * price, Player.GetResourceAmount(GVar.Instance.GetUnitTrainingCostType(rifleman)));
	}

	[Fact]
	public void UnitUpgradeRaisesTheDamageLevelUpToTheHqLimitThenHidesItsButton() {
		TrainSubMenu train = OpenTraining();
		UnitBase.UnitType rifleman = UnitBase.UnitType.Rifleman;
		// The number of damage levels the current HQ level allows is the level the loop below must
		// end at.
		int available = GVar.Instance.GetUnitDamageUpgradeLevelsAvailable(rifleman, GVar.Instance.playerBase.GetHQ().level);
		Give(GameResource.ResourceType.Coins, 10000000);
		Give(GameResource.ResourceType.Supplies, 10000000);
		NextClick();
		train.UpgradeButtonClicked(ItemChild(train, "Train", (int)rifleman, "UpgradeButton"));
		Assert.True(train.upgradeMenu.activeSelf);

		// Clicks until the submenu hides the damage button; the assert then ties the reached level
		// to the HQ's limit.
		while (train.damageUpgradeButton.activeSelf) {
			NextClick();
			train.DamageUpgradeClicked(train.damageUpgradeButton);
		}

		Assert.Equal(available, GVar.Instance.playerBase.GetDamageLevelOfUnit(rifleman, 1));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ABattleCardIsDevelopedAndUpgraded() {
		// The HQ is raised first, because the HQ level of a new game may allow no technology
		// center.
		RaiseHqUntilItAllows(Base.BuildingType.TechnologyCenter);
		BuildReady(Base.BuildingType.TechnologyCenter);
		// The Develop state opens the tech submenu for the selected technology center; two frames
		// let its card list fill.
		Gui.ChangeStateTo(InGameGUIController.InGameGUIState.Develop);
		Host.RunFrames(2);
		TechCenterSubMenu tech = Menu<TechCenterSubMenu>("TechCenterSubMenu");
		BattleCardBase.CardType card = BattleCardBase.CardType.ArtilleryStrike;
		Give(GameResource.ResourceType.Coins, 10000000);
		Give(GameResource.ResourceType.Supplies, 10000000);
		// Alliance money is given along with coins and supplies, so no resource needed for
		// developing or upgrading the card is missing.
		Give(GameResource.ResourceType.AllianceMoney, 10000000);
		byte level = GVar.Instance.playerBase.GetBattleCardLevel(card);

		// The card's Front/Buy child is the clicked object; developing puts the card in battle
		// card slot 1.
		tech.DevelopBattleCard(ItemChild(tech, "Tech", (int)card, "Front/Buy"));
		Assert.Equal(card, GVar.Instance.playerBase.GetBattleCardTypeInSlot(1));

		tech.BuyBattleCardUpgradeClicked(ItemChild(tech, "Tech", (int)card, "Back/BuyUpgrade"));
		Assert.Equal(level + 1, GVar.Instance.playerBase.GetBattleCardLevel(card));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ABlueprintBoostWithoutBlueprintsIsRefused() {
		ResearchCenterSubMenu research = Menu<ResearchCenterSubMenu>("ResearchCenterSubMenu");
		BlueprintBonusType bonus = BlueprintBonusType.GoldMineBoost;
		BlueprintBoost boost = Player.GetBlueprintBoostData(bonus);
		int price = GVar.Instance.blueprintBonusProperties[bonus].GetPrice();
		// Asserts the starting state: a new game cannot pay the boost's blueprint price.
		Assert.False(Player.CanAffordBlueprint(boost.costType, price));

		NextClick();
		research.StartBoostButtonClicked();

		// Refusal is checked as the boost not being active at the current game time.
		Assert.False(Player.IsBlueprintBoostActive(bonus, GVar.Instance.timestamp));
	}

	// Blueprints come from the debug menu's "GET BLUEPRINTS" (the server is told to give the same); the research menu of a
	// research center starts a boost for its price in blueprints, upgrades it for resources and combines blueprints of a
	// colour into a gold one.
	[Fact]
	public void ABlueprintBoostIsActivatedUpgradedAndBlueprintsCombined() {
		RaiseHqUntilItAllows(Base.BuildingType.ResearchCenter);
		BuildReady(Base.BuildingType.ResearchCenter);
		// The send command calls the debug handler directly; the click commands then press the
		// debug menu's buttons by their labels.
		Program.Run("send InGameGUIController DebugButtonClicked");
		Host.RunFrames(1);
		Program.Run("click GET BLUEPRINTS");
		Host.RunFrames(1);
		Program.Run("click Back");
		Host.RunFrames(1);
		Gui.ChangeStateTo(InGameGUIController.InGameGUIState.Research);
		Host.RunFrames(2);
		ResearchCenterSubMenu research = Menu<ResearchCenterSubMenu>("ResearchCenterSubMenu");
		BlueprintBonusType bonus = BlueprintBonusType.GoldMineBoost;
		BlueprintBoost boost = Player.GetBlueprintBoostData(bonus);
		int blueprints = Player.GetAmountOfBlueprints(boost.costType);
		// The debug grant is expected to leave exactly ten blueprints of the colour this boost
		// costs.
		Assert.Equal(10, blueprints);

		NextClick();
		// Selects the boost by its button under LeftButtons, named after the bonus type, before
		// the start click.
		research.BoostElementButtonClicked(research.targetParent.transform.Find("LeftButtons/Button - " + bonus).gameObject);
		NextClick();
		research.StartBoostButtonClicked();
		Assert.True(Player.IsBlueprintBoostActive(bonus, GVar.Instance.timestamp));
		Assert.Equal(blueprints - GVar.Instance.blueprintBonusProperties[bonus].GetPrice(), Player.GetAmountOfBlueprints(boost.costType));

		// The upgrade is priced at the level after the boost's current one.
		GameResource upgradeCost = GVar.Instance.blueprintBonusProperties[bonus].GetUpgradeCost((byte)(boost.currentLevel + 1));
		Give(upgradeCost.type, upgradeCost.amount);
		int resource = Player.GetResourceAmount(upgradeCost.type);
		byte level = boost.currentLevel;
		NextClick();
		research.RealUpgrade();
		// The boost data is fetched again, and its level is compared with the level kept before
		// RealUpgrade.
		Assert.Equal(level + 1, Player.GetBlueprintBoostData(bonus).currentLevel);
		Assert.Equal(resource - upgradeCost.amount, Player.GetResourceAmount(upgradeCost.type));

		int gold = Player.GetAmountOfBlueprints(BlueprintType.Gold);
		int blue = Player.GetAmountOfBlueprints(BlueprintType.Blue);
		NextClick();
		// The combine view is opened before RealCombine is given the blue conversion button.
		research.StartBlueprintCombine();
		NextClick();
		research.RealCombine(research.targetParent.transform.Find("GoldConversion/BlueConversion/ConvertButton").gameObject);
		Assert.Equal(gold + 1, Player.GetAmountOfBlueprints(BlueprintType.Gold));
		// One gold blueprint costs exactly blueprintsNeededForConvertingToGold blue ones.
		Assert.Equal(blue - GVar.Instance.blueprintsNeededForConvertingToGold, Player.GetAmountOfBlueprints(BlueprintType.Blue));
		Assert.Empty(Host.Exceptions);
	}

	// With no coins nor supplies, reinforcing, training, a unit upgrade and a battle card are refused: nothing changes and
	// the medals popup offers what is missing.
	[Fact]
	public void WhatCannotBeAffordedIsRefusedAndOfferedForMedals() {
		TrainSubMenu train = OpenTraining();
		RaiseHqUntilItAllows(Base.BuildingType.TechnologyCenter);
		BuildReady(Base.BuildingType.TechnologyCenter);
		FinishWithMedalsPopup popup = Menu<FinishWithMedalsPopup>("FinishWithMedalsPopup");
		// Alliance money is emptied as well, so the battle card cannot be paid for with any
		// resource.
		foreach (GameResource.ResourceType type in new[] { GameResource.ResourceType.Coins, GameResource.ResourceType.Supplies, GameResource.ResourceType.AllianceMoney })
			Player.UseResource(new GameResource(Player.GetResourceAmount(type), type));
		BuildingBase hq = GVar.Instance.playerBase.GetHQ();
		// the first armour level costs nothing
		Assert.Equal(ActionResult.Success, hq.DoOneLevelArmourUpgrade());
		int armour = hq.armourLevel;
		// The next armour level must have a price, so the refusal below comes from empty resources
		// and not from a free level.
		Assert.True(hq.GetNextArmourUpdateCost().amount > 0);

		BuildingReinforcementSubMenu reinforce = Menu<BuildingReinforcementSubMenu>("BuildingReinforcementSubMenu");
		reinforce.DoReinforceButtonAction(hq);
		NextClick();
		reinforce.ReinforceBuildingButtonClicked();
		Assert.Equal(armour, hq.armourLevel);
		Assert.Equal(FinishWithMedalsPopup.ActionType.ArmourLevelIncrease, popup.actionType);

		UnitBase.UnitType rifleman = UnitBase.UnitType.Rifleman;
		train.DoTrainingButtonAction(rifleman, 1);
		// Every slot is still empty, so the refused training queued nothing.
		Assert.Equal(GVar.Instance.playerBase.GetMaxUnitSlots(), GVar.Instance.playerBase.GetAmountOfEmptySlots());
		Assert.Equal(FinishWithMedalsPopup.ActionType.BuildTroops, popup.actionType);

		NextClick();
		train.UpgradeButtonClicked(ItemChild(train, "Train", (int)rifleman, "UpgradeButton"));
		byte damage = GVar.Instance.playerBase.GetDamageLevelOfUnit(rifleman, 1);
		NextClick();
		train.DamageUpgradeClicked(train.damageUpgradeButton);
		Assert.Equal(damage, GVar.Instance.playerBase.GetDamageLevelOfUnit(rifleman, 1));
		Assert.Equal(FinishWithMedalsPopup.ActionType.UpgradeTroops, popup.actionType);

		Gui.ChangeStateTo(InGameGUIController.InGameGUIState.Develop);
		Host.RunFrames(2);
		TechCenterSubMenu tech = Menu<TechCenterSubMenu>("TechCenterSubMenu");
		BattleCardBase.CardType card = BattleCardBase.CardType.ArtilleryStrike;
		tech.DevelopBattleCard(ItemChild(tech, "Tech", (int)card, "Front/Buy"));
		// Every battle card slot is still empty after the refused develop.
		Assert.Equal(GVar.Instance.playerBase.GetMaxBattleCardSlots(), GVar.Instance.playerBase.GetAmountOfEmptyBattleCardSlots());
		Assert.Equal(FinishWithMedalsPopup.ActionType.BuildCard, popup.actionType);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheFinishNowPriceGrowsWithTheTimeLeft() {
		int fiveMinutes = GVar.Instance.ConvertTimeToMedals(TimeSpan.FromMinutes(5));
		int oneHour = GVar.Instance.ConvertTimeToMedals(TimeSpan.FromHours(1));
		int oneDay = GVar.Instance.ConvertTimeToMedals(TimeSpan.FromDays(1));

		// Only the ordering of the prices is checked: at least one medal for five minutes, and
		// strictly more for an hour and again for a day.
		Assert.True(fiveMinutes >= 1);
		Assert.True(oneHour > fiveMinutes);
		Assert.True(oneDay > oneHour);
	}
}
