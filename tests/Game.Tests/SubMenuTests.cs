using System;
using System.IO;
using UnityEngine;
using Xunit;

// The building submenus (J11, J12, J15-J18) in the base of a new local game as the Player builds it, and the rules of
// the medals popup that pays for what is missing.
[Collection("Engine")]
public class SubMenuTests : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "submenu-tests-" + Guid.NewGuid().ToString("N"));

	public SubMenuTests() {
		Host.Reset();
		Host.SetDataPath(folder);
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.StartMenu);
		Host.RunFrames(1);
		Program.Run("click New local game");
		Host.RunFrames(10);
	}

	public void Dispose() {
		Host.Reset();
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	static T Menu<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	// Clicks are taken only a while apart (GUIHelper.IsGoodClickTimeFor)
	static void NextClick() {
		Host.RunSeconds(1f);
	}

	static User Player { get { return GVar.Instance.user; } }

	static void Give(GameResource.ResourceType type, int amount) {
		Player.GiveResource(new GameResource(amount, type));
	}

	static BuildingBase AddBuilding(Base.BuildingType type) {
		GVar.Instance.playerBase.AddBuildingImmediately(type);
		return GVar.Instance.playerBase.GetLatestAddedBuilding();
	}

	[Fact]
	public void InfoShowsTheBuildingsLevelFromTheGameData() {
		InfoBuildingSubMenu info = Menu<InfoBuildingSubMenu>("InfoBuildingSubMenu");
		BuildingBase hq = GVar.Instance.playerBase.GetHQ();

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
		int before = Player.GetResourceAmount(cost.type);

		upgrade.DoUpgradeButtonAction(hq, hq.buildingType, hq.level + 1);
		NextClick();
		upgrade.UpgradeBuildingClicked();

		Assert.True(hq.IsUpgradeUnderWork());
		Assert.Equal(before - cost.amount, Player.GetResourceAmount(cost.type));
		Assert.True(hq.GetUpgradeTimeRemaining() > TimeSpan.Zero);
	}

	[Fact]
	public void UpgradeFinishedWithMedalsRaisesTheLevelAtOnceAndCancelRefunds() {
		BuildingBase hq = GVar.Instance.playerBase.GetHQ();
		byte level = hq.level;
		GameResource cost = hq.GetUpgradeCost();
		Give(cost.type, cost.amount);
		Assert.Equal(ActionResult.OK, hq.Upgrade());
		Give(GameResource.ResourceType.Medals, hq.GetUpgradeNowMedalsNeed());

		Assert.Equal(ActionResult.OK, hq.FinishUpgradeNow());
		Assert.Equal(level + 1, hq.level);

		cost = hq.GetUpgradeCost();
		Give(cost.type, cost.amount);
		int before = Player.GetResourceAmount(cost.type);
		Assert.Equal(ActionResult.OK, hq.Upgrade());
		hq.CancelUpgrade();
		Assert.False(hq.IsUpgradeUnderWork());
		Assert.True(Player.GetResourceAmount(cost.type) > before - cost.amount);
	}

	[Fact]
	public void UpgradeNotAffordedOffersTheMissingResourceForMedalsThenTheShop() {
		BuildingUpgradeSubmenu upgrade = Menu<BuildingUpgradeSubmenu>("BuildingUpgradeSubmenu");
		FinishWithMedalsPopup popup = Menu<FinishWithMedalsPopup>("FinishWithMedalsPopup");
		BuildingBase hq = GVar.Instance.playerBase.GetHQ();
		GameResource cost = hq.GetUpgradeCost();
		Player.UseResource(new GameResource(Player.GetResourceAmount(cost.type), cost.type));
		Player.UseResource(new GameResource(Player.GetResourceAmount(GameResource.ResourceType.Medals), GameResource.ResourceType.Medals));

		upgrade.DoUpgradeButtonAction(hq, hq.buildingType, hq.level + 1);
		NextClick();
		upgrade.UpgradeBuildingClicked();
		Assert.False(hq.IsUpgradeUnderWork());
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
		int medalsNeeded = Functions.CalculateResourcesToMedals(cost.amount);
		Give(GameResource.ResourceType.Medals, medalsNeeded);
		int medals = Player.GetResourceAmount(GameResource.ResourceType.Medals);

		upgrade.DoUpgradeButtonAction(hq, hq.buildingType, hq.level + 1);
		NextClick();
		upgrade.UpgradeBuildingClicked();
		NextClick();
		popup.FinishWithMedalsOkClicked();

		Assert.True(hq.IsUpgradeUnderWork());
		Assert.Equal(medals - medalsNeeded, Player.GetResourceAmount(GameResource.ResourceType.Medals));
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
	}

	[Fact]
	public void TrainingQueuesTheUnitInTheFirstSlotAndSpendsItsPrice() {
		TrainSubMenu train = Menu<TrainSubMenu>("TrainSubMenu");
		BuildingBase barracks = AddBuilding(Base.BuildingType.Barracks);
		UnitBase.UnitType rifleman = UnitBase.UnitType.Rifleman;
		byte level = GVar.Instance.playerBase.GetUnitSizeLevelOfUnit(rifleman, 1);
		GameResource price = new GameResource(GVar.Instance.GetUnitTrainingPriceAtLevel(rifleman, level), GVar.Instance.GetUnitTrainingCostType(rifleman));
		Give(price.type, price.amount);
		int before = Player.GetResourceAmount(price.type);

		train.UpdateTrainingMenuItems(barracks, true);
		Host.RunFrames(2);
		train.DoTrainingButtonAction(rifleman, (byte)GVar.Instance.GetUnitSizeAtLevel(rifleman, level));

		Assert.Equal(rifleman, GVar.Instance.playerBase.GetUnitTypeInSlot(1));
		Assert.Equal(before - price.amount, Player.GetResourceAmount(price.type));
		Assert.True(GVar.Instance.playerBase.GetCompletionTimeOfSlot(1) > GVar.Instance.timestamp);
	}

	[Fact]
	public void TrainingRefusesWhenEverySlotIsTaken() {
		TrainSubMenu train = Menu<TrainSubMenu>("TrainSubMenu");
		BuildingBase barracks = AddBuilding(Base.BuildingType.Barracks);
		UnitBase.UnitType rifleman = UnitBase.UnitType.Rifleman;
		train.UpdateTrainingMenuItems(barracks, true);
		Host.RunFrames(2);
		Give(GVar.Instance.GetUnitTrainingCostType(rifleman), 1000000);

		int slots = GVar.Instance.playerBase.GetMaxUnitSlots();
		for (int i = 0; i <= slots; i++)
			train.DoTrainingButtonAction(rifleman, 1);

		Assert.Equal(0, GVar.Instance.playerBase.GetAmountOfEmptySlots());
		for (int slot = 1; slot <= slots; slot++)
			Assert.Equal(rifleman, GVar.Instance.playerBase.GetUnitTypeInSlot(slot));
	}

	[Fact]
	public void UnitUpgradeRaisesTheDamageLevelAndRefusesPastTheHqLimit() {
		UnitBase.UnitType rifleman = UnitBase.UnitType.Rifleman;
		byte hqLevel = GVar.Instance.playerBase.GetHQ().level;
		int available = GVar.Instance.GetUnitDamageUpgradeLevelsAvailable(rifleman, hqLevel);
		Give(GameResource.ResourceType.Coins, 10000000);
		Give(GameResource.ResourceType.Supplies, 10000000);

		for (int i = 0; i < available + 2; i++)
			GVar.Instance.playerBase.UpgradeUnitDamage(rifleman);

		Assert.Equal(available, GVar.Instance.playerBase.GetDamageLevelOfUnit(rifleman, 1));
	}

	[Fact]
	public void ABattleCardIsDevelopedAndUpgraded() {
		TechCenterSubMenu tech = Menu<TechCenterSubMenu>("TechCenterSubMenu");
		AddBuilding(Base.BuildingType.TechnologyCenter);
		BattleCardBase.CardType card = BattleCardBase.CardType.ArtilleryStrike;
		Give(GameResource.ResourceType.Coins, 10000000);
		Give(GameResource.ResourceType.Supplies, 10000000);
		Give(GameResource.ResourceType.AllianceMoney, 10000000);
		byte level = GVar.Instance.playerBase.GetBattleCardLevel(card);

		tech.DoDevelopmentButtonAction(card);
		Assert.Equal(card, GVar.Instance.playerBase.GetBattleCardTypeInSlot(1));

		Assert.Equal(ActionResult.OK, GVar.Instance.playerBase.UpgradeBattleCard(card));
		Assert.Equal(level + 1, GVar.Instance.playerBase.GetBattleCardLevel(card));
	}

	[Fact]
	public void ABlueprintBoostWithoutBlueprintsIsRefused() {
		ResearchCenterSubMenu research = Menu<ResearchCenterSubMenu>("ResearchCenterSubMenu");
		BuildingBase center = AddBuilding(Base.BuildingType.ResearchCenter);
		BlueprintBonusType bonus = BlueprintBonusType.GoldMineBoost;
		BlueprintBoost boost = Player.GetBlueprintBoostData(bonus);
		int price = GVar.Instance.blueprintBonusProperties[bonus].GetPrice();
		Assert.False(Player.CanAffordBlueprint(boost.costType, price));

		NextClick();
		research.StartBoostButtonClicked();

		Assert.False(Player.IsBlueprintBoostActive(bonus, GVar.Instance.timestamp));
	}

	[Fact]
	public void TheFinishNowPriceGrowsWithTheTimeLeft() {
		int fiveMinutes = GVar.Instance.ConvertTimeToMedals(TimeSpan.FromMinutes(5));
		int oneHour = GVar.Instance.ConvertTimeToMedals(TimeSpan.FromHours(1));
		int oneDay = GVar.Instance.ConvertTimeToMedals(TimeSpan.FromDays(1));

		Assert.True(fiveMinutes >= 1);
		Assert.True(oneHour > fiveMinutes);
		Assert.True(oneDay > oneHour);
	}
}
