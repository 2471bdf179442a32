// Stand-in of the game's server: the player's actions in its own base (buildings, obstacles, mines and Teslas, training,
// unit research, battle cards, blueprint boosts), applied to its save with the game's own classes as the client did them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Accounts
{
	// A context menu or submenu action on a building (BuildingBase.MakeAction: harvest, upgrade, finish now, boost, armour).
	public static void BuildingAction(Account account, BuildingAction action)
	{
		BuildingBase.BuildingActions what = (BuildingBase.BuildingActions)action.buildingAction;
		Act(account, action.timestamp, what != BuildingBase.BuildingActions.Harvest, g =>
		{
			BuildingBase building = g.playerBase.GetBuildingWithId(action.id);
			if (building != null)
				building.MakeAction(what, action.timestamp);
		});
	}

	public static void DestroyableAction(Account account, DestroyableAction action)
	{
		Act(account, action.timestamp, true, g =>
		{
			DestroyableBase destroyable = g.playerBase.GetDestroyableWithId(action.id);
			if (destroyable == null)
				return;
			switch ((DestroyableBase.DestroyableAction)action.destroyableAction)
			{
				case DestroyableBase.DestroyableAction.Destruct:
					destroyable.Destruct();
					break;
				case DestroyableBase.DestroyableAction.FinishDestructNow:
					destroyable.FinishDestructNow();
					break;
				case DestroyableBase.DestroyableAction.InstantDestruction:
					destroyable.InstantDesctruction();
					break;
				case DestroyableBase.DestroyableAction.CancelDestruct:
					destroyable.CancelDestruct();
					break;
			}
		});
	}

	// Units put in training in the first free slot (TrainSubMenu.DoTrainingButtonAction), or taken out of it.
	public static void TrainUnit(Account account, TrainUnit action)
	{
		Act(account, action.timestamp, true, g =>
		{
			Base playerBase = g.playerBase;
			UnitBase.UnitType unitType = (UnitBase.UnitType)action.unitType;
			if (!action.adding)
			{
				for (int slot = playerBase.unitSlots.Count; slot > 0; slot--)
				{
					if (playerBase.GetUnitTypeInSlot(slot) == unitType && playerBase.GetTrainingBuildingIdOfSlot(slot) == action.buildingId
						&& playerBase.UnitAmountInSlot(slot) == action.trainAmount && !playerBase.GetIsTrainingCompletedOfSlot(slot))
					{
						playerBase.CancelTrainingOfSlot(slot);
						return;
					}
				}
				return;
			}
			if (playerBase.GetAmountOfEmptySlots() == 0)
				return;
			byte level = playerBase.GetUnitSizeLevelOfUnit(unitType, 1);
			GameResource cost = new GameResource(g.GetUnitTrainingPriceAtLevel(unitType, level), g.GetUnitTrainingCostType(unitType));
			if (!g.user.CanAfford(cost))
				return;
			g.user.UseResource(cost);
			int slotNumber = playerBase.FindFirstEmptyUnitSlot();
			playerBase.SetTrainingOfSlot(slotNumber, new List<int>(playerBase.GetNextXUnitIdsAndIncreaseAfter(action.trainAmount)), unitType,
				action.buildingId, g.GetUnitTrainingTimeInSeconds(unitType, level), cost.amount);
			playerBase.gameEventSystem.AddEvent(new GameEvent(GameEventType.Training, playerBase.GetCompletionTimeOfSlot(slotNumber), action.buildingId));
		});
	}

	public static void FinishUnitTraining(Account account, FinishUnitTrainingAction action)
	{
		Act(account, action.timestamp, true, g => g.playerBase.FinishTrainingOfSlotsRelatedToBuilding(action.buildingId));
	}

	public static void ResearchUnit(Account account, ResearchUnitAction action)
	{
		Act(account, action.timestamp, true, g =>
		{
			UnitBase.UnitType unitType = (UnitBase.UnitType)action.unitType;
			switch ((ResearchType)action.researchType)
			{
				case ResearchType.Damage:
					g.playerBase.UpgradeUnitDamage(unitType);
					break;
				case ResearchType.Health:
					g.playerBase.UpgradeUnitHealth(unitType);
					break;
				case ResearchType.UnitSize:
					g.playerBase.UpgradeUnitSize(unitType);
					break;
			}
		});
	}

	// The Commands about the own base; false for the others.
	public static bool HandleBaseCommand(Account account, Command command)
	{
		Action<GVar> change = null;
		int id = command.parameter;
		switch (command.name)
		{
			case "MineRearm":
				// BuildingBase.RearmMine without the scene's mine
				change = g =>
				{
					BuildingBase mine = g.playerBase.GetBuildingWithId(id);
					GameResource cost = g.GetBuildingRearmCost(mine.buildingType, mine.level);
					if (g.user.CanAfford(cost))
					{
						g.user.UseResource(cost);
						mine.needRearming = false;
					}
				};
				break;
			case "ReloadTesla":
				change = g => g.playerBase.GetBuildingWithId(id).ReloadTesla();
				break;
			case "ChangeTeslaShootMode":
				change = g =>
				{
					Tesla tesla = (Tesla)g.playerBase.GetBuildingWithId(id);
					tesla.singleOrMultipleFlag = !tesla.singleOrMultipleFlag;
				};
				break;
			case "CancelBuilding":
				// InGameGUIController.CancelCurrentBuild: half of the price back
				change = g => RemoveBuilding(g, id, 0.5f);
				break;
			case "SellDecoration":
				// InGameGUIController.SellCurrentDecoration: a tenth of the price back
				change = g => RemoveBuilding(g, id, 0.1f);
				break;
			case "CancelUpgrade":
				change = g => g.playerBase.GetBuildingWithId(id).CancelUpgrade();
				break;
			case "BuyBattleCard":
				// TechCenterSubMenu.DevelopBattleCard: the card in development in the first free card slot
				change = g =>
				{
					BattleCardBase.CardType cardType = (BattleCardBase.CardType)id;
					GameResource price = g.GetBattleCardPrice(cardType, g.playerBase.GetBattleCardLevel(cardType));
					if (g.playerBase.GetAmountOfEmptyBattleCardSlots() == 0 || !g.user.CanAfford(price))
						return;
					g.user.UseResource(price);
					int slotNumber = g.playerBase.FindFirstEmptyCardSlot();
					g.playerBase.SetDevelopmentOfCardSlot(slotNumber, cardType, g.GetBattleCardDevelopmentTimeInSeconds(cardType), price);
					g.playerBase.gameEventSystem.AddEvent(new GameEvent(GameEventType.Development, g.playerBase.GetDevelopmentCompletedTimeOfSlot(slotNumber), g.playerBase.GetTechnologyCenter().id));
				};
				break;
			case "UpgradeBattleCard":
				change = g => g.playerBase.UpgradeBattleCard((BattleCardBase.CardType)id);
				break;
			case "CancelBattleCard":
				change = g => g.playerBase.CancelDevelopmentOfCardSlot(id);
				break;
			case "FinishDevelopments":
				change = g => g.playerBase.FinishDevelopments();
				break;
			case "ActivateBlueprintBoost":
				change = g => g.user.ActivateBlueprintBoost((BlueprintBonusType)id);
				break;
			case "UpgradeBlueprintBoost":
				change = g => g.user.UpgradeBlueprintBoost((BlueprintBonusType)id);
				break;
			case "ConvertBlueprintsToGold":
				change = g => g.user.ConvertBlueprintsToGold((BlueprintType)id);
				break;
			case "GiveMeSomeBlueprints":
				// as the debug menu's "GET BLUEPRINTS" gives them on the client
				change = g =>
				{
					g.user.AddBlueprint(BlueprintType.Blue, 10);
					g.user.AddBlueprint(BlueprintType.Gold, 10);
					g.user.AddBlueprint(BlueprintType.Green, 10);
					g.user.AddBlueprint(BlueprintType.Red, 10);
				};
				break;
			case "RequestTroops":
			case "ForceRequestTroops":
				// TrainSubMenu.SetRequestSlotToRequestedMode: the request slot waits for the alliance's troops until the cooldown ends
				change = g =>
				{
					g.playerBase.EmptyRequestSlot();
					g.playerBase.SetRequestSlotRequestEndTime(g.timestamp.AddHours(g.requestUnitsCooldownInHours));
				};
				break;
			case "UseMedal":
				// what the medals bought is spent by the action that follows; the medals left come with the sync
				return true;
		}
		if (change == null)
			return false;
		// a cancel or a sale gives back what the storages have room for: nothing is lent that would leave no room
		bool refunds = command.name == "CancelBuilding" || command.name == "SellDecoration" || command.name == "CancelUpgrade";
		Act(account, command.timestamp, !refunds, change);
		return true;
	}

	// The game's model speaks to the base's HUD in places (an HQ upgrade done sets the shop's and the editor's badges, the
	// tutorial's end shows it all, an obstacle removed has its object taken from the touch clicker): the server has them,
	// and nobody sees them.
	static void MakeUnseenHud()
	{
		ControllerHelper.touchClicker = new GameObject("TouchClicker").AddComponent<TouchClicker>();
		InGameGUIController hud = new GameObject("InGameGUIController").AddComponent<InGameGUIController>();
		hud.newBuildingsBadge = new GameObject("newBuildingsBadge").AddComponent<UISprite>();
		hud.newBuildingsBadgeNumber = new GameObject("newBuildingsBadgeNumber").AddComponent<UILabel>();
		hud.shopSubMenu = new GameObject("shopSubMenu").AddComponent<ShopSubMenu>();
		// and the tutorial's end shows the HUD's parts (Tutorial.GoToNextPhase and EndTutorial)
		foreach (string part in new[] { "topMid", "topLeftCorner", "botRightCorner", "nameLevelParent", "allianceParent", "allianceMoneyParent",
			"battleRankParent", "medalsParent", "warParent", "battleButton", "leaderBoardButton", "chatButton", "bagButton", "settingsButton" })
			typeof(InGameGUIController).GetField(part).SetValue(hud, new GameObject(part));
	}

	static void RemoveBuilding(GVar g, int id, float refund)
	{
		BuildingBase building = g.playerBase.GetBuildingWithId(id);
		if (building == null)
			return;
		g.playerBase.RemoveBuilding(id);
		GameResource costs = g.GetBuildingBuildCost(building.buildingType);
		costs.amount = Math.Min((int)(costs.amount * refund), g.user.HowMuchCanStillCollect(costs.type));
		g.user.GiveResource(costs);
	}

	// The action at the time the client did it, after what that time brought (buildings built and upgraded, training and
	// developments done, obstacles removed). The player's coins, supplies and medals are the client's: the sync after each
	// action brings them, and medals may have paid for what was missing (UseMedal does not say what), and alliance money is
	// not in the sync: an action that spends is not refused for resources; what it spends comes off what the save holds.
	static void Act(Account account, DateTime time, bool spends, Action<GVar> action)
	{
		Change(account, g =>
		{
			g.SetTime(time);
			g.playerBase.CheckBuildingsUpgrade();
			g.playerBase.CheckBuildingsBuilt();
			g.playerBase.CheckDestroyables();
			if (!spends)
			{
				action(g);
				return;
			}
			GameResource.ResourceType[] types = { GameResource.ResourceType.Coins, GameResource.ResourceType.Supplies, GameResource.ResourceType.Medals, GameResource.ResourceType.AllianceMoney };
			int[] held = new int[types.Length];
			const int plenty = int.MaxValue / 4;
			for (int i = 0; i < types.Length; i++)
			{
				held[i] = g.user.GetResourceAmount(types[i]);
				g.user.GiveResource(new GameResource(plenty, types[i]));
			}
			action(g);
			for (int i = 0; i < types.Length; i++)
			{
				int spent = held[i] + plenty - g.user.GetResourceAmount(types[i]);
				g.user.UseResource(new GameResource(g.user.GetResourceAmount(types[i]), types[i]));
				g.user.GiveResource(new GameResource(Math.Max(0, held[i] - spent), types[i]));
			}
		});
	}
}
