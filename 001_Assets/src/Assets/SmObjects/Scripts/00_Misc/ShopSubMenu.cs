using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop: buildings by category (a building bought is placed by the touch clicker, then OK or Cancel), and the
/// treasure (medal packs from the store).
/// </summary>
public class ShopSubMenu : SubMenuBase
{
	public enum ShopCategories
	{
		Treasure,
		Resources,
		Army,
		Defence,
		Decorations
	}

	public enum TreasureItems
	{
		MedalPack1,
		MedalPack2,
		MedalPack3,
		MedalPack4,
		MedalPack5,
		MedalPack6,
		MedalPack7,
		MedalPack8,
		MedalPack9
	}

	// the categories' buttons, and a list each, in the order of ShopCategories
	public GameObject categoriesParent;
	public GameObject[] categoryLists;
	// cloned for each building of a category list; its name is the building type
	public GameObject clonableBuildingItem;

	private bool isCategoryOpen = false;
	private ShopCategories currentCategory = ShopCategories.Treasure;
	private float shopLastClickTime;

	private static readonly Base.BuildingType[] resourceBuildings = {
		Base.BuildingType.OilWell, Base.BuildingType.SupplyFactory, Base.BuildingType.SupplyDepot, Base.BuildingType.Vault,
		Base.BuildingType.ConstructionYard };
	private static readonly Base.BuildingType[] armyBuildings = {
		Base.BuildingType.Barracks, Base.BuildingType.VehicleFactory, Base.BuildingType.Hangar, Base.BuildingType.EliteBarracks,
		Base.BuildingType.TechnologyCenter, Base.BuildingType.ResearchCenter, Base.BuildingType.Reserve, Base.BuildingType.AllianceBuilding };
	private static readonly Base.BuildingType[] defenceBuildings = {
		Base.BuildingType.Bunker, Base.BuildingType.SniperTower, Base.BuildingType.Mortar, Base.BuildingType.Turret,
		Base.BuildingType.ATGun, Base.BuildingType.AABattery, Base.BuildingType.Tesla, Base.BuildingType.APMine,
		Base.BuildingType.ATMine, Base.BuildingType.AAMine, Base.BuildingType.EMPMine };

	// a purchase asked for (a treasure item, the VIP or a gift) goes to the store once IAPAgent says to start it
	void Update()
	{
		if (IAPAgent.shouldWeStartPurchase)
		{
			IAPAgent.shouldWeStartPurchase = false;
			IAPAgent.StartPurchaseFromShopSubMenu();
		}
	}

	protected override void PopulateSubMenu()
	{
		isCategoryOpen = false;
		ShowCategoryLists(false);
		UpdateNewAmountBadges();
	}

	public void SwapToCategory(ShopCategories category)
	{
		currentCategory = category;
		isCategoryOpen = true;
		ShowCategoryLists(true);

		if (category != ShopCategories.Treasure)
		{
			PopulateBuildingList(category);
		}
	}

	// the category buttons send their own name
	public void CategoryButtonClicked(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref shopLastClickTime))
		{
			return;
		}

		foreach (ShopCategories category in Enum.GetValues(typeof(ShopCategories)))
		{
			if (caller.name.EndsWith(category.ToString()))
			{
				SwapToCategory(category);
				return;
			}
		}
	}

	public static Base.BuildingType[] GetBuildingsOfCategory(ShopCategories category)
	{
		switch (category)
		{
		case ShopCategories.Resources:
			return resourceBuildings;
		case ShopCategories.Army:
			return armyBuildings;
		case ShopCategories.Defence:
			return defenceBuildings;
		case ShopCategories.Decorations:
			List<Base.BuildingType> decorations = new List<Base.BuildingType>();
			foreach (Base.BuildingType buildingType in Enum.GetValues(typeof(Base.BuildingType)))
			{
				if (GVar.Instance.IsBuildingDecoration(buildingType))
				{
					decorations.Add(buildingType);
				}
			}
			return decorations.ToArray();
		}
		return new Base.BuildingType[0];
	}

	private void PopulateBuildingList(ShopCategories category)
	{
		GameObject list = categoryLists[(int)category];
		for (int i = list.transform.childCount - 1; i >= 0; i--)
		{
			Destroy(list.transform.GetChild(i).gameObject);
		}

		byte hqLevel = GVar.Instance.playerBase.GetHQ().level;
		foreach (Base.BuildingType buildingType in GetBuildingsOfCategory(category))
		{
			GameObject item = NGUITools.AddChild(list, clonableBuildingItem);
			item.name = buildingType.ToString();
			item.SetActive(true);

			item.transform.Find("Label - Name").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedBuildingType(buildingType);
			item.transform.Find("Label - Amount").GetComponent<UILabel>().text = GVar.Instance.playerBase.CountBuildingsOfType(buildingType) + "/" + GVar.Instance.GetBuildingMaxAmountInHqLevel(buildingType, hqLevel);
			item.transform.Find("Label - Cost").GetComponent<UILabel>().text = GVar.Instance.GetBuildingBuildCost(buildingType).ToString();
		}
	}

	// a building item of a list: its name is the building type
	public void BuildingItemClicked(GameObject caller)
	{
		BuyBuilding(caller.name);
	}

	public void BuyBuilding(string buildingTypeName)
	{
		Base.BuildingType buildingType;
		if (!Enum.TryParse(buildingTypeName, out buildingType))
		{
			return;
		}

		int amountInBase = GVar.Instance.playerBase.CountBuildingsOfType(buildingType);
		int amountAllowed = GVar.Instance.GetBuildingMaxAmountInHqLevel(buildingType, GVar.Instance.playerBase.GetHQ().level);
		if (amountInBase >= amountAllowed)
		{
			parentScript.ShowRedNotificationText(TextManager.GetText("ALREADY_BUILT_MAXIMUM_AMOUNT_OF") + LocalizationHelper.GetLocalizedBuildingType(buildingType) + "!", typeof(ShopSubMenu).ToString());
			return;
		}

		// back to the base, where the new building is placed and OK or Cancel decides
		parentScript.SetNewBuildingType(buildingType);
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
		ControllerHelper.touchClicker.SetupNewBuilding(ControllerHelper.resourceGUI.GetPrefabByType(buildingType), GVar.Instance.GetBuildingSize(buildingType), buildingType);
	}

	// a treasure item: its name is the TreasureItems value
	public void TreasureItemClicked(GameObject caller)
	{
		TreasureItems treasureItem;
		if (!Enum.TryParse(caller.name, out treasureItem))
		{
			return;
		}

		if (!IAPAgent.CanPurchasesBeDone())
		{
			IAPAgent.InitIfNeeded();
		}
		IAPAgent.PuchaseMedals((int)treasureItem + 1);
	}

	public void BuyMedalsButtonClicked()
	{
		if (parentScript.GetCurrentState() != InGameGUIController.InGameGUIState.Shop)
		{
			parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Shop);
		}
		SwapToCategory(ShopCategories.Treasure);
	}

	public void UpdateNewAmountBadges()
	{
		if (parentScript != null && GVar.Instance.user != null)
		{
			parentScript.SetNewBuildingsBadge(GVar.Instance.user.GetTotalNewBuildingsAvailable());
		}
	}

	public void CloseShopButtonClicked()
	{
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}

	// back: from a category to the categories, from the categories out of the shop
	public void HandleAndroidBackButton()
	{
		if (isCategoryOpen)
		{
			isCategoryOpen = false;
			ShowCategoryLists(false);
		}
		else
		{
			CloseShopButtonClicked();
		}
	}

	private void ShowCategoryLists(bool showCurrent)
	{
		categoriesParent.SetActive(!showCurrent);
		for (int i = 0; i < categoryLists.Length; i++)
		{
			categoryLists[i].SetActive(showCurrent && i == (int)currentCategory);
		}
	}
}
