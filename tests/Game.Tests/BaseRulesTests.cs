/*
 * Checks the base rules on the shared GVar instance: the constructor resets Host and GVar, starts
 * a new offline game, raises the HQ to Base.maxHqLevel and recalculates storage, and Dispose
 * clears that static state again, which is why the class sits in the "Engine" collection. Game
 * time moves only through Wait, so no result depends on the clock.
 */
using System;
using BasicTypes;
using UnityEngine;
using Xunit;

// The rules of the player's base that the jobs rest on: building, upgrading and finishing now, harvesting up to the
// storage, spending, and placing buildings on the map.
[Collection("Engine")]
public class BaseRulesTests : IDisposable {
	readonly GVar g;
	readonly Base playerBase;
	readonly User user;

	public BaseRulesTests() {
		Host.Reset();
		GVar.Clean();
		g = GVar.Instance;
		g.InitNewGame();
		g.loadFromNet = false;
		playerBase = g.playerBase;
		user = g.user;
		playerBase.GetHQ().level = (byte)Base.maxHqLevel;
		playerBase.RecalculateStorage();
	}

	public void Dispose() {
		GVar.Clean();
		Host.Reset();
	}

	void Rich() {
		user.coins = user.supplies = user.allianceMoney = user.medals = 100000000;
	}

	BuildingBase AddReady(Base.BuildingType type) {
		// Unlike AddBuilding, which leaves the building under work, this adds it finished;
		// GetLatestAddedBuilding then returns it.
		playerBase.AddBuildingImmediately(type);
		return playerBase.GetLatestAddedBuilding();
	}

	void Wait(double seconds) {
		g.timestamp = g.timestamp.AddSeconds(seconds);
		playerBase.CheckBuildingsBuilt();
		playerBase.CheckBuildingsUpgrade();
	}

	[Fact]
	public void NewBuildingIsBuiltAfterItsBuildTimeAndHoldsAnEngineerMeanwhile() {
		int freeBefore = playerBase.GetFreeEngineers();
		playerBase.AddBuilding(Base.BuildingType.Vault);
		BuildingBase vault = playerBase.GetLatestAddedBuilding();
		int buildSeconds = g.GetBuildingBuildTimeInSeconds(Base.BuildingType.Vault);
		Assert.True(buildSeconds > 0);
		Assert.True(vault.IsBuildingUnderWork());
		Assert.Equal(freeBefore - 1, playerBase.GetFreeEngineers());

		// The first check falls one second short of the build time and the second one second past
		// it, e.g. at 59 and 61 of 60 build seconds, so the test never depends on whether a build
		// ending at that exact second counts as done.
		Wait(buildSeconds - 1);
		Assert.True(vault.IsBuildingUnderWork());
		Wait(2);
		Assert.False(vault.IsBuildingUnderWork());
		Assert.Equal(freeBefore, playerBase.GetFreeEngineers());
		Assert.Equal(g.vaultStoreAmount[0], vault.GetStoreAmount());
	}

	[Fact]
	public void FinishNowCostsTheRemainingTimeInMedalsAndIsRefusedWithoutThem() {
		playerBase.AddBuilding(Base.BuildingType.Barracks);
		BuildingBase barracks = playerBase.GetLatestAddedBuilding();
		int medals = barracks.GetFinishBuildingNowMedalsNeed();
		Assert.True(medals > 0);

		user.medals = medals - 1;
		Assert.Equal(ActionResult.NotEnoughMedals, barracks.FinishBuildingNow());
		Assert.True(barracks.IsBuildingUnderWork());

		// With medals + 5 the 5 left over show that exactly the quoted price was taken, e.g. 17
		// medals against a price of 12.
		user.medals = medals + 5;
		Assert.Equal(ActionResult.Ok, barracks.FinishBuildingNow());
		Assert.False(barracks.IsBuildingUnderWork());
		Assert.Equal(5, user.medals);
	}

	[Fact]
	public void UpgradeWithoutEnoughResourcesIsRefusedAndSpendsNothing() {
		BuildingBase vault = AddReady(Base.BuildingType.Vault);
		GameResource cost = vault.GetUpgradeCost();
		user.coins = user.supplies = user.allianceMoney = 0;
		// All three currencies are cleared first, so the user ends one short whatever type the
		// upgrade costs.
		user.GiveResource(new GameResource(cost.amount - 1, cost.type));

		ActionResult result = vault.Upgrade();

		Assert.Equal(EnumHelper.GetActionResultFromResourceType(cost.type), result);
		Assert.NotEqual(ActionResult.Ok, result);
		Assert.Equal(cost.amount - 1, user.GetResourceAmount(cost.type));
		Assert.False(vault.IsUpgradeUnderWork());
	}

	[Fact]
	public void UpgradeIsRefusedWhenEveryEngineerIsBusy() {
		Rich();
		// The free count is read once, and each building started with AddBuilding holds an
		// engineer while under work (the first test shows this for the vault), so the loop leaves
		// none free.
		for (int i = playerBase.GetFreeEngineers(); i > 0; i--) {
			playerBase.AddBuilding(Base.BuildingType.Barracks);
		}
		BuildingBase vault = AddReady(Base.BuildingType.Vault);
		int coins = user.coins;

		Assert.Equal(ActionResult.NotEnoughEngineers, vault.Upgrade());
		Assert.Equal(coins, user.coins);
	}

	[Fact]
	public void HarvestStopsAtTheBuildingCapacityAndTheStorageKeepsTheRest() {
		BuildingBase well = AddReady(Base.BuildingType.OilWell);
		int capacity = g.GetBuildingMaxCapacity(Base.BuildingType.OilWell, 1);
		Wait(3600.0 * 24 * 30);
		Assert.Equal(capacity, well.GetHarvestAmount());

		// Setting coins half a capacity below maxCoinsStorage lets the harvest take capacity / 2
		// and leave the rest; a capacity of 101 gives 50 taken and 51 left, hence the check on
		// capacity - capacity / 2.
		user.coins = playerBase.maxCoinsStorage - capacity / 2;
		int harvested = well.Harvest();

		Assert.Equal(capacity / 2, harvested);
		Assert.Equal(playerBase.maxCoinsStorage, user.coins);
		Assert.Equal(capacity - capacity / 2, well.GetHarvestAmount());
	}

	[Fact]
	public void MapPlacesAndMovesABuildingAndRefusesTakenOrOutsideSpots() {
		HqMap map = g.playerMap.GetCurrentMap();
		BuildingBase vault = AddReady(Base.BuildingType.Vault);
		int size = g.GetBuildingSize(Base.BuildingType.Vault);
		Vector2i spot = map.FindFirstSuitablePositionForBuilding(size);

		Assert.True(map.SetBuilding(spot.x, spot.y, size, vault.id));
		// Reading the far corner, size - 1 cells along each axis, checks that the whole square is
		// taken and not just its first cell.
		Assert.Equal(vault.id, map.GetBuildingIdAt(spot.x + size - 1, spot.y + size - 1));
		Assert.False(map.IsEmptyAtSize(spot, size));
		Assert.False(map.SetBuilding(spot.x, spot.y, size, vault.id + 1000));
		// A square whose x starts at the last cell runs past the map's edge for any size above
		// one.
		Assert.False(map.IsEmptyAtSize(new Vector2i(HqMap.worldSideSize - 1, 0), size));

		Vector2i free = map.FindNearestSuitablePositionOfLocation(new Vector2i(spot.x + 2 * size, spot.y), size);
		Assert.True(map.MoveBuilding(free.x, free.y, vault.id, true));
		// The map and the base keep positions apart, so the base is given the new spot as well;
		// GetMapCheck then reads it back.
		playerBase.SetBuildingPos(vault.id, free);

		Assert.True(map.IsEmptyAtSize(spot, size));
		Assert.Equal(vault.id, map.GetBuildingIdAt(free));
		Assert.Equal(free.x, vault.GetMapCheck().xPos);
		Assert.Equal(free.y, vault.GetMapCheck().yPos);

		// a spot refused partway through leaves free the cells that it had taken
		Vector2i wide = map.FindFirstSuitablePositionForBuilding(2 * size);
		// The first square starts size - 1 columns to the right, so the second overlaps it in one
		// column; with size 2 they share column wide.x + 1.
		Assert.True(map.SetBuilding(wide.x + size - 1, wide.y, size, vault.id + 1));
		Assert.False(map.SetBuilding(wide.x, wide.y, size, vault.id + 2));
		Assert.True(map.IsEmptyAt(wide.x, wide.y));
	}
}
