/*
 * Fills and drives the in-game panel that previews a building's next upgrade level and starts the
 * upgrade. DoUpgradeButtonAction stores the target building in bb and writes the title, time and
 * cost. It then picks one stat layout by building type or capability, fills up to three progress
 * bars through DoHitPointPart and the GUIHelper bar routine, and finally instantiates a model of
 * the next level as the icon. The Tesla layout shares isSingleModeShowing with the switch button
 * handler, which recomputes the damage bar and defence labels. UpgradeBuildingClicked asks bb to
 * upgrade and, if coins, supplies or engineers run short, passes the case to the parent's
 * finish-with-medals popup. Start must run before the first preview, because it caches the HQ list
 * template and the switch button.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingUpgradeSubmenu : SubMenuBase
{
	/// <summary>
	/// Title label; DoUpgradeButtonAction sets it to the localized upgrade prompt followed by the
	/// next level number.
	/// </summary>
	public UILabel	buildingTopic;
	public UILabel 	buildingBodyHeader;
	
	/// <summary>
	/// The upgrade button is greyed out by swapping its background atlas and disabling its UIButton
	/// when the HQ level is too low, and it is restored otherwise.
	/// </summary>
	public GameObject 	upgradeButton;
	public UILabel	upgradeCost;
	public UILabel	upgradeTimeText;
	public UILabel	upgradeTimeValue;
	
	/// <summary>
	/// These four arrays are parallel, with index i holding the label, bar, icon and icon
	/// background of one stat row. Each layout enables 1 to 3 rows through
	/// GUIHelper.EnableNumberOfBars and then writes rows 0 upward.
	/// </summary>
	public UILabel[] 	progressBarLabels;
	public Transform[] 	progressBars;
	public UISprite[]	progressIcons;
	public UISprite[]	progressIconBgs;
	
	/// <summary>
	/// Parent of the instantiated building model. Its child named "icon" is replaced on every
	/// preview.
	/// </summary>
	public GameObject	buildingIconParent;
	
	public GameObject attentionParent;
	public GameObject unitUnlockParent;
	public GameObject cardUnlockParent;
	
	/// <summary>
	/// Scroll view that lists the buildings an HQ upgrade opens. It is only shown in the HQ layout.
	/// </summary>
	public GameObject hqScroll;
	
	public GameObject defenceParent;
	/// <summary>
	/// Template list item found under hqScroll in Start. Clones are made from it and named with the
	/// "HqItem " prefix; the template itself stays inactive and is never destroyed.
	/// </summary>
	private GameObject clonableHqListItem;
	
	/// <summary>
	/// The building being previewed. The Tesla damage update, the upgrade click and the medal
	/// popups all read it, so it must be set by DoUpgradeButtonAction before any of them runs.
	/// </summary>
	private BuildingBase bb;
	
	private readonly string spcPlusSpc = " + ";
	
	public BuildingUpgradeSubmenu() {}

	/// <summary>
	/// Both lookups are by fixed child path, so renaming "UIGrid/Item 0" or "Button - Switch" in
	/// the scene breaks them. Later code uses the cached objects without null checks.
	/// </summary>
	private void Start()
	{
		clonableHqListItem = hqScroll.transform.Find("UIGrid/Item 0").gameObject;
		switchButton = targetParent.transform.Find("Button - Switch").gameObject;
	}
	
	/// <summary>
	/// Builds the preview for moving ourTargetBuilding from level to level + 1. Cost, time, health
	/// and damage figures come from the GVar tables keyed by buildingToShow and level, while
	/// capacity and slot figures come from the building instance or the player base.
	/// </summary>
	public void DoUpgradeButtonAction(BuildingBase ourTargetBuilding, Base.BuildingType buildingToShow, int level)
	{
		bb = ourTargetBuilding;
		
		GUIHelper.ChangeToAsianFontIfNeeded(buildingTopic, parentScript.asianFontLoader.LoadCorrectAsianFont());
		buildingTopic.text = TextManager.GetText("UPGRADE_TO_LEVEL") + (level + 1) + "?";
		
		GUIHelper.ChangeToAsianFontIfNeeded(upgradeTimeText, parentScript.asianFontLoader.LoadCorrectAsianFont());
		upgradeTimeText.text = TextManager.GetText("UPGRADE_TIME_COLON");
		
		GUIHelper.ChangeToAsianFontIfNeeded(upgradeTimeValue, parentScript.asianFontLoader.LoadCorrectAsianFont());
		upgradeTimeValue.text = TimerHandler.GetStringFromSecondsInt(GVar.Instance.GetBuildingUpgradeTimeInSeconds(buildingToShow, level), 1);
		
		// Centres the "upgrade time" caption and its value as one group around the x position of
		// the "Upgrade BG" sibling, with an 8-unit gap between them. Each width is scaled by the
		// label's local scale. Example: middleX 0, caption width 100, value width 60 gives a total
		// of 168 and a half of 84, so the caption goes to x = 0 - (84 - 100) = 16 and the value to
		// x = 0 + (84 - 60) = 24. These positions leave exactly 8 units between the two when the
		// caption is anchored at its right edge and the value at its left edge.
		float middleX = upgradeTimeValue.transform.parent.Find("Upgrade BG").localPosition.x;
		float leftWidth = upgradeTimeText.width * upgradeTimeText.transform.localScale.x;
		float rightWidth = upgradeTimeValue.width * upgradeTimeValue.transform.localScale.x;
		float totalWidth = leftWidth + rightWidth + 8;
		float halfTotalWidth = totalWidth/2;
		Vector3 leftPos = new Vector3(middleX - (halfTotalWidth - leftWidth), upgradeTimeText.transform.localPosition.y, upgradeTimeText.transform.localPosition.z);
		Vector3 rightPos = new Vector3(middleX + (halfTotalWidth - rightWidth), upgradeTimeValue.transform.localPosition.y, upgradeTimeValue.transform.localPosition.z);
		upgradeTimeText.transform.localPosition = leftPos;
		upgradeTimeValue.transform.localPosition =  rightPos;
		
		// Hidden by default. Only the HQ layout turns it back on.
		hqScroll.SetActive(false);
		
		GameResource cost = GVar.Instance.GetBuildingUpgradeCost(buildingToShow, level);
		string red = string.Empty;
		// The cost text gets a red colour code in front only when the user cannot afford the
		// upgrade. Otherwise it keeps the label's own colour.
		if (!GVar.Instance.user.CanAfford(cost))
		{
			red = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
		}
		upgradeCost.text = red + StringHelper.GetSpaceToResourceAmount(cost.amount) +  cost.GetTypeNguiIcon();
		
		// Resets every optional section and the body header before a layout is chosen, so nothing
		// from a previous preview stays visible. Each branch below re-enables only the sections it
		// needs.
		unitUnlockParent.SetActive(false);
		cardUnlockParent.SetActive(false);
		defenceParent.SetActive(false);
		switchButton.SetActive(false);
		buildingBodyHeader.text = "";
		
		// At max level no branch runs, so the rows, attention box and button keep whatever state
		// the previous preview left. Only the resets above and the icon below are applied.
		if (GVar.Instance.GetBuildingMaxLevel(buildingToShow) > level)
		{
			byte buildingMaxLevel = GVar.Instance.GetBuildingMaxLevel(buildingToShow);
			bool disableTrainAndDevelopShowing = false;
			
			// The HQ requirement is looked up for the target level (level + 1), not the current
			// one.
			byte reqHqLevel = GVar.Instance.GetBuildingUpgradeMinimumHqLevel(buildingToShow, level + 1);
			if (!GVar.Instance.GetCurrentBase().IsBuildingUpgradePrerequisiteMet(reqHqLevel))
			{
				attentionParent.SetActive(true);
				attentionParent.transform.Find("AttentionText").GetComponent<UILabel>().text = TextManager.GetText("HQ_UPGRADE_REQUIRED") + reqHqLevel + "!";
				
				UISprite upBgSpr = upgradeButton.transform.Find("Background").GetComponent<UISprite>();
				// The "_grey" check keeps an already-greyed atlas from being greyed a second time.
				// The button is disabled in the same step, so a button that is already grey keeps
				// its disabled state.
				if (!upBgSpr.atlas.name.Contains("_grey"))
				{
					upBgSpr.atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(upBgSpr.atlas);
					upgradeButton.GetComponent<UIButton>().isEnabled = false;
				}
				
				// This flag later suppresses the unlock previews (troop, card) and the defence
				// stats block when the HQ requirement is unmet.
				disableTrainAndDevelopShowing = true;
			}
			else
			{
				attentionParent.SetActive(false);
				// Restores the normal look by reusing the atlas of the first progress icon, which
				// assumes both share one atlas.
				upgradeButton.transform.Find("Background").GetComponent<UISprite>().atlas = progressIcons[0].atlas;
				upgradeButton.GetComponent<UIButton>().isEnabled = true;
			}
			
			// The layouts form one else-if chain, so a building gets the first one that matches.
			// The order is: alliance building by type, then harvest, store, train and develop
			// capability, then the player's HQ by reference, then research centre, and finally the
			// defence group.
			if (ourTargetBuilding.buildingType == Base.BuildingType.AllianceBuilding)
			{
				GUIHelper.EnableNumberOfBars(2, progressBars, progressBarLabels, progressIcons, progressIconBgs);
				
				// Current storage comes from the live building, while the next and max values come
				// from GetStoreAmountAtLevel. The label shows current + gain, for example 2000 and
				// 3500 give "2 000 + 1 500" if GetSpaceToResourceAmount groups digits with spaces.
				int currentCap = ourTargetBuilding.GetStoreAmount();
				int plusCap = ourTargetBuilding.GetStoreAmountAtLevel((byte)(level + 1));
				int buildingCap = ourTargetBuilding.GetStoreAmountAtLevel(buildingMaxLevel);
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
				progressBarLabels[0].text = TextManager.GetText("STORAGE_CAPACITY_COLON") + StringHelper.GetSpaceToResourceAmount(currentCap) + spcPlusSpc + StringHelper.GetSpaceToResourceAmount(plusCap-currentCap);
				
				GUIHelper.UpdateSixPartUgradeBar(progressBars[0], (float)currentCap, plusCap, (float)buildingCap);
				GUIHelper.SetSpriteNameAndSnap(progressIcons[0], SpriteNameHelper.GetSpriteNameForCapasityIcon(buildingToShow));
				
				// Health values are floats and are truncated to int when passed to DoHitPointPart.
				float currentHP = GVar.Instance.GetBuildingHealth(buildingToShow, level);
				float deltaHP = GVar.Instance.GetBuildingHealth(buildingToShow, level + 1) - currentHP;
				DoHitPointPart((int)currentHP, (int)deltaHP, (int)GVar.Instance.GetBuildingMaxHealth(buildingToShow), progressBarLabels[1], progressIcons[1], progressBars[1]);
			}
			else if (ourTargetBuilding.DoesSupport(BuildingBase.BuildingActions.Harvest))
			{
				GUIHelper.EnableNumberOfBars(3, progressBars, progressBarLabels, progressIcons, progressIconBgs);
				
				// Production rate and capacity each get a row showing current + gain, with the bar
				// scaled against the value at the building's max level. Harvest buildings
				// therefore use three rows, with health last.
				int currentAmount = GVar.Instance.GetBuildingProductionRatePerHour(buildingToShow, (byte)(level));
				int plusAmount = GVar.Instance.GetBuildingProductionRatePerHour(buildingToShow, (byte)(level + 1));
				int buildingAmount = GVar.Instance.GetBuildingProductionRatePerHour(buildingToShow, buildingMaxLevel);
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
				progressBarLabels[0].text = TextManager.GetText("PRODUCTION_RATE_COLON") + StringHelper.GetSpaceToResourceAmount(Functions.RoundToNearest(currentAmount,1))+ spcPlusSpc +StringHelper.GetSpaceToResourceAmount(Functions.RoundToNearest(plusAmount - currentAmount,1)) + " " + TextManager.GetText("PER_HOUR");
				GUIHelper.UpdateSixPartUgradeBar(progressBars[0], (float)currentAmount, plusAmount, (float)buildingAmount);
				GUIHelper.SetSpriteNameAndSnap(progressIcons[0], SpriteNameHelper.GetSpriteNameForProductionIcon(buildingToShow));
				// Multiplies the production icon's current scale by 1.6 after the sprite is set
				// and snapped.
				progressIcons[0].transform.localScale *= ((1.6f) * 1.0f);
				
				int currentCapacity = GVar.Instance.GetBuildingMaxCapacity(buildingToShow, (byte)level);
				int plusCapacity = GVar.Instance.GetBuildingMaxCapacity(buildingToShow, (byte)(level + 1));
				int buildingCapacity = GVar.Instance.GetBuildingMaxCapacity(buildingToShow, buildingMaxLevel);
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[1], parentScript.asianFontLoader.LoadCorrectAsianFont());
				progressBarLabels[1].text = TextManager.GetText("CAPACITY_COLON") + StringHelper.GetSpaceToResourceAmount(currentCapacity) + spcPlusSpc + StringHelper.GetSpaceToResourceAmount(plusCapacity-currentCapacity);
				
				GUIHelper.UpdateSixPartUgradeBar(progressBars[1], (float)currentCapacity, plusCapacity, (float)buildingCapacity);
				GUIHelper.SetSpriteNameAndSnap(progressIcons[1], SpriteNameHelper.GetSpriteNameForCapasityIcon(buildingToShow));
				
				float currentHP = GVar.Instance.GetBuildingHealth(buildingToShow, level);
				float deltaHP = GVar.Instance.GetBuildingHealth(buildingToShow, level + 1) - currentHP;
				DoHitPointPart((int)currentHP, (int)deltaHP, (int)GVar.Instance.GetBuildingMaxHealth(buildingToShow), progressBarLabels[2], progressIcons[2], progressBars[2]);
			}
			else if (ourTargetBuilding.DoesSupport(BuildingBase.BuildingActions.Store))
			{
				GUIHelper.EnableNumberOfBars(2, progressBars, progressBarLabels, progressIcons, progressIconBgs);
				
				int currentCap = ourTargetBuilding.GetStoreAmount();
				int plusCap = ourTargetBuilding.GetStoreAmountAtLevel((byte)(level + 1));
				int buildingCap = ourTargetBuilding.GetStoreAmountAtLevel(buildingMaxLevel);
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
				progressBarLabels[0].text = TextManager.GetText("STORAGE_CAPACITY_COLON") + StringHelper.GetSpaceToResourceAmount(currentCap) + spcPlusSpc + StringHelper.GetSpaceToResourceAmount(plusCap-currentCap);
				
				GUIHelper.UpdateSixPartUgradeBar(progressBars[0], (float)currentCap, plusCap, (float)buildingCap);
				GUIHelper.SetSpriteNameAndSnap(progressIcons[0], SpriteNameHelper.GetSpriteNameForCapasityIcon(buildingToShow));
				
				float currentHP = GVar.Instance.GetBuildingHealth(buildingToShow, level);
				float deltaHP = GVar.Instance.GetBuildingHealth(buildingToShow, level + 1) - currentHP;
				DoHitPointPart((int)currentHP, (int)deltaHP, (int)GVar.Instance.GetBuildingMaxHealth(buildingToShow), progressBarLabels[1], progressIcons[1], progressBars[1]);
			}
			else if (ourTargetBuilding.DoesSupport(BuildingBase.BuildingActions.Train))
			{
				GUIHelper.EnableNumberOfBars(2, progressBars, progressBarLabels, progressIcons, progressIconBgs);
				
				// Shows the player base's current unit slot total with no gain. The bar is drawn
				// with the current value as its max, so it is full.
				int currentSlots = GVar.Instance.playerBase.GetMaxUnitSlots();
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
				progressBarLabels[0].text = TextManager.GetText("UNIT_SLOTS_AVAILABLE_COLON") + currentSlots ;
				
				GUIHelper.UpdateSixPartUgradeBar(progressBars[0], (float)currentSlots, 0, (float)currentSlots);
				GUIHelper.SetSpriteNameAndSnap(progressIcons[0], "HD_building_info_" + SpriteNameHelper.unitsSpriteName + "_icon");
				
				float currentHP = GVar.Instance.GetBuildingHealth(buildingToShow, level);
				float deltaHP = GVar.Instance.GetBuildingHealth(buildingToShow, level + 1) - currentHP;
				DoHitPointPart((int)currentHP, (int)deltaHP, (int)GVar.Instance.GetBuildingMaxHealth(buildingToShow), progressBarLabels[1], progressIcons[1], progressBars[1]);
				
				UnitBase.UnitType uType = ourTargetBuilding.GetUnitThatBuildingUpgradeUnlocks();
				// The troop unlock preview appears only when the upgrade unlocks a unit type and
				// the HQ requirement is met.
				if (uType != UnitBase.UnitType.NONE && !disableTrainAndDevelopShowing)
				{
					unitUnlockParent.SetActive(true);
					unitUnlockParent.transform.Find("UnitSlotItem/Sprite").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetSmallIconNameWithUnitType(uType);
					buildingBodyHeader.text = TextManager.GetText("UNLOCKS_TROOP_TYPE_COLON") + LocalizationHelper.GetLocalizedUnitType(uType);
				}
			}
			else if (ourTargetBuilding.DoesSupport(BuildingBase.BuildingActions.Develop))
			{
				GUIHelper.EnableNumberOfBars(2, progressBars, progressBarLabels, progressIcons, progressIconBgs);
				
				// Same layout as the train branch, using battle card slots.
				int currentSlots = GVar.Instance.playerBase.GetMaxBattleCardSlots();
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
				progressBarLabels[0].text = TextManager.GetText("CARD_SLOTS_AVAILABLE_COLON") + currentSlots ;
				
				GUIHelper.UpdateSixPartUgradeBar(progressBars[0], (float)currentSlots, 0, (float)currentSlots);
				GUIHelper.SetSpriteNameAndSnap(progressIcons[0], "HD_building_info_" + SpriteNameHelper.techSpriteName + "_icon");
				
				float currentHP = GVar.Instance.GetBuildingHealth(buildingToShow, level);
				float deltaHP = GVar.Instance.GetBuildingHealth(buildingToShow, level + 1) - currentHP;
				DoHitPointPart((int)currentHP, (int)deltaHP, (int)GVar.Instance.GetBuildingMaxHealth(buildingToShow), progressBarLabels[1], progressIcons[1], progressBars[1]);
				
				if (!disableTrainAndDevelopShowing)
				{
					// Indexes the tech centre unlock table by the building instance's own level +
					// 1, not by the level argument. The last entry of that array is shown as the
					// newest card. This throws if the entry is missing or empty.
					BattleCardBase.CardType[] bCards = GVar.Instance.techCenterBuildableItems[(byte)(ourTargetBuilding.level+1)];
					BattleCardBase.CardType newestCard =  bCards[bCards.Length-1];
					
					cardUnlockParent.SetActive(true);
					cardUnlockParent.transform.Find("CardSlotItem/Sprite").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetSmallIconNameWithBattleCardType(newestCard);
					buildingBodyHeader.text = TextManager.GetText("UNLOCKS_CARD_TYPE_COLON") + LocalizationHelper.GetLocalizedCardString(newestCard);
				}
			}
			else if (GVar.Instance.playerBase.GetHQ() == ourTargetBuilding)
			{
				// The HQ layout shows two fixed capacity rows reading "1000" with full bars, using
				// the supply depot and vault icons. The health row follows, and then the list of
				// buildings unlocked at the next HQ level.
				hqScroll.SetActive(true);
				GUIHelper.EnableNumberOfBars(3, progressBars, progressBarLabels, progressIcons, progressIconBgs);
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
				progressBarLabels[0].text = TextManager.GetText("CAPACITY_COLON") + "1000";
				
				GUIHelper.UpdateSixPartUgradeBar(progressBars[0], 1000, 1000, 1000);
				GUIHelper.SetSpriteNameAndSnap(progressIcons[0], SpriteNameHelper.GetSpriteNameForCapasityIcon(Base.BuildingType.SupplyDepot));
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[1], parentScript.asianFontLoader.LoadCorrectAsianFont());
				progressBarLabels[1].text = TextManager.GetText("CAPACITY_COLON") + "1000";
				
				GUIHelper.UpdateSixPartUgradeBar(progressBars[1], 1000, 1000, 1000);
				GUIHelper.SetSpriteNameAndSnap(progressIcons[1], SpriteNameHelper.GetSpriteNameForCapasityIcon(Base.BuildingType.Vault));
				
				float currentHP = GVar.Instance.GetBuildingHealth(buildingToShow, level);
				float deltaHP = GVar.Instance.GetBuildingHealth(buildingToShow, level + 1) - currentHP;
				DoHitPointPart((int)currentHP, (int)deltaHP, (int)GVar.Instance.GetBuildingMaxHealth(buildingToShow), progressBarLabels[2], progressIcons[2], progressBars[2]);
				
				
				// Adds one clone per unlocked building type. Clones stay until ClearHqScrollList
				// runs, which happens when the menu closes or when an upgrade fails for lack of
				// resources.
				UpdateHqScrollList(GVar.Instance.GetBuildingsThatHqUpgradeOpens((byte)(level + 1)));
				buildingBodyHeader.text = TextManager.GetText("UPGRADE_UNLOCKS_COLON");
			}
			else if (ourTargetBuilding.buildingType == Base.BuildingType.ResearchCenter)
			{
				// The research centre shows only a health row and, unlike the defence group, no
				// defence stats.
				GUIHelper.EnableNumberOfBars(1, progressBars, progressBarLabels, progressIcons, progressIconBgs);
				
				float currentHP = GVar.Instance.GetBuildingHealth(buildingToShow, level);
				float deltaHP = GVar.Instance.GetBuildingHealth(buildingToShow, level + 1) - currentHP;
				DoHitPointPart((int)currentHP, (int)deltaHP, (int)GVar.Instance.GetBuildingMaxHealth(buildingToShow), progressBarLabels[0], progressIcons[0], progressBars[0]);
				
			}
			else
			{
				// The defence group: the reserve shows health only, mines show damage and rearm
				// cost, the Tesla tower has its own switchable layout, and everything else shows
				// DPS and health. All of them then show the defence stats block unless the HQ
				// requirement is unmet.
				if (buildingToShow == Base.BuildingType.Reserve)
				{
					GUIHelper.EnableNumberOfBars(1, progressBars, progressBarLabels, progressIcons, progressIconBgs);
					
					float currentHP = GVar.Instance.GetBuildingHealth(buildingToShow, level);
					float deltaHP = GVar.Instance.GetBuildingHealth(buildingToShow, level + 1) - currentHP;
					DoHitPointPart((int)currentHP, (int)deltaHP, (int)GVar.Instance.GetBuildingMaxHealth(buildingToShow), progressBarLabels[0], progressIcons[0], progressBars[0]);
				} 
				else if (EnumHelper.IsBuildingMine(buildingToShow))
				{
					// For the EMP mine the damage table values are shown as a duration in whole
					// seconds with a clock icon. Other mines show damage with one decimal.
					bool UpgradingEMPMinesDuration = false;
					if(buildingToShow == Base.BuildingType.EMPMine) { //show secs
						UpgradingEMPMinesDuration = true;
					}
					GUIHelper.EnableNumberOfBars(2, progressBars, progressBarLabels, progressIcons, progressIconBgs);
					
					float currentDmg = GVar.Instance.GetBuildingDamage(buildingToShow, level);
					float deltaDmg = GVar.Instance.GetBuildingDamage(buildingToShow, level + 1) - currentDmg;
					float maxDmg = GVar.Instance.GetBuildingMaxDamage(buildingToShow);
					
					// need to handle the EMPMines duration and damage differently
					GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
					if (UpgradingEMPMinesDuration) {
						string secs = TextManager.GetText("WHITESPACE_SECOND_ABBREVIATION").Trim();
						progressBarLabels[0].text = TextManager.GetText("CARD_DURATION") + currentDmg.ToString("0") + secs + spcPlusSpc + deltaDmg.ToString("0") + secs;
						GUIHelper.SetSpriteNameAndSnap(progressIcons[0], "HD_clock_icon");
					} else {
						progressBarLabels[0].text = TextManager.GetText("DAMAGE_COLON") + currentDmg.ToString("0.0") + spcPlusSpc + deltaDmg.ToString("0.0");
						GUIHelper.SetSpriteNameAndSnap(progressIcons[0], "HD_building_info_" + SpriteNameHelper.damageSpriteName + "_icon");
					}
					// The bar goes from current to next-level damage against the max damage, so
					// its second argument is the upgraded value rather than the gain.
					GUIHelper.UpdateSixPartUgradeBar(progressBars[0], currentDmg, currentDmg + deltaDmg, maxDmg);
					
					GameResource currentRearmCost = GVar.Instance.GetBuildingRearmCost(buildingToShow, level);
					int deltaRearmCost = GVar.Instance.GetBuildingRearmCost(buildingToShow, level + 1).amount - currentRearmCost.amount;
					// The rearm cost bar uses the cost at level 5 as its upper end.
					GameResource maxRearmCost = GVar.Instance.GetBuildingRearmCost(buildingToShow, 5);
					
					GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[1], parentScript.asianFontLoader.LoadCorrectAsianFont());
					progressBarLabels[1].text = TextManager.GetText("REARM_COST_COLON") + " " + currentRearmCost.amount + spcPlusSpc + deltaRearmCost;
					
					GUIHelper.UpdateSixPartUgradeBar(progressBars[1], currentRearmCost.amount, currentRearmCost.amount + deltaRearmCost, maxRearmCost.amount);
					GUIHelper.SetSpriteNameAndSnap(progressIcons[1], "HD_building_info_" + SpriteNameHelper.rearmSpriteName + "_icon");
					
					
				}
				else if (buildingToShow == Base.BuildingType.Tesla)
				{
					
					// Casts the target to Tesla, which only works when the previewed instance is a
					// Tesla. The display mode starts as the inverse of the tower's
					// singleOrMultipleFlag.
					Tesla tt = (Tesla)ourTargetBuilding;
					isSingleModeShowing = !tt.singleOrMultipleFlag;
					
					GUIHelper.EnableNumberOfBars(3, progressBars, progressBarLabels, progressIcons, progressIconBgs);
					
					GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
					// Row 0 gets only its font and icon here. Its DPS text and bar are written by
					// UpdateDamageValuesForTeslaTower below, which the switch button also calls.
					GUIHelper.SetSpriteNameAndSnap(progressIcons[0], "HD_building_info_" + SpriteNameHelper.damageSpriteName + "_icon");
					
					int currentReloadCost =  GVar.Instance.GetBuildingFullReloadCost(Base.BuildingType.Tesla, level).amount;
					int plusReloadCost =  GVar.Instance.GetBuildingFullReloadCost(Base.BuildingType.Tesla, level + 1).amount;
					int delataReload = plusReloadCost - currentReloadCost;
					// A lower reload cost at the next level is shown as a gain of 0 rather than a
					// negative number. For example, 500 now and 450 next shows "500 + 0" with the
					// bar at 500.
					if (delataReload < 0)
					{
						delataReload = 0;
					}
					int maxReloadCost = GVar.Instance.GetBuildingFullReloadCost(Base.BuildingType.Tesla, GVar.Instance.GetBuildingMaxLevel(Base.BuildingType.Tesla)).amount;
					GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[1], parentScript.asianFontLoader.LoadCorrectAsianFont());
					progressBarLabels[1].text = TextManager.GetText("RELOAD_COST_COLON") + StringHelper.GetSpaceToResourceAmount(currentReloadCost) + spcPlusSpc + StringHelper.GetSpaceToResourceAmount(delataReload) ;
					GUIHelper.UpdateSixPartUgradeBar(progressBars[1], (float)currentReloadCost, (float)(currentReloadCost+delataReload), (float)maxReloadCost);
					GUIHelper.SetSpriteNameAndSnap(progressIcons[1], "HD_building_info_" + SpriteNameHelper.rearmSpriteName + "_icon");
					
					
					float currentHP = GVar.Instance.GetBuildingHealth(buildingToShow, level);
					float deltaHP = GVar.Instance.GetBuildingHealth(buildingToShow, level + 1) - currentHP;
					DoHitPointPart((int)currentHP, (int)deltaHP, (int)GVar.Instance.GetBuildingMaxHealth(buildingToShow), progressBarLabels[2], progressIcons[2], progressBars[2]);
					
					// The switch button is shown only in this layout, so the mode toggle applies
					// to Tesla previews alone. The three calls after it fill row 0 and the damage
					// type and best against labels for the current mode.
					switchButton.SetActive(true);
					UpdateDamageValuesForTeslaTower();
					UpdateDamageTargetForTeslaTower();
					UpdateBestAgainstForTeslaTower();
				}
				else
				{
					GUIHelper.EnableNumberOfBars(2, progressBars, progressBarLabels, progressIcons, progressIconBgs);
					
					float currentDmg = GVar.Instance.GetBuildingDamage(buildingToShow, level);
					float deltaDmg = GVar.Instance.GetBuildingDamage(buildingToShow, level + 1) - currentDmg;
					float maxDmg = GVar.Instance.GetBuildingMaxDamage(buildingToShow);
					
					// Rounds per second come from the shot cooldown, the burst shot count and the
					// cooldown between bursts. Multiplying by damage gives the DPS shown. Example:
					// RPS 2 and damage 10 going to 15 with max 20 shows "20.0 + 10.0", with the
					// bar at 20 to 30 out of 40.
					float RPS = Functions.GetShootingRPS(
						GVar.Instance.GetBuildingShootingCooldownBetweenShots(buildingToShow),
						GVar.Instance.GetBuildingRepeatingFireShotsCount(buildingToShow),
						GVar.Instance.GetBuildingShootingCooldownBetweenRepeatingFire(buildingToShow)
					);
					
					float dpsCurrent = RPS * currentDmg;
					float dpsMax = RPS * maxDmg;
					float dpsDelta = RPS * deltaDmg;
					
					GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
					progressBarLabels[0].text = TextManager.GetText("DPS_COLON") + dpsCurrent.ToString("0.0") + spcPlusSpc + dpsDelta.ToString("0.0");
					GUIHelper.UpdateSixPartUgradeBar(progressBars[0], dpsCurrent, dpsCurrent + dpsDelta, dpsMax);
					GUIHelper.SetSpriteNameAndSnap(progressIcons[0], "HD_building_info_" + SpriteNameHelper.damageSpriteName + "_icon");
					
					float currentHP = GVar.Instance.GetBuildingHealth(buildingToShow, level);
					float deltaHP = GVar.Instance.GetBuildingHealth(buildingToShow, level + 1) - currentHP;
					
					DoHitPointPart((int)currentHP, (int)deltaHP, (int)GVar.Instance.GetBuildingMaxHealth(buildingToShow), progressBarLabels[1], progressIcons[1], progressBars[1]);
					
					
				}
				
				// Filled last, so for the Tesla tower SetDefenceOrangeStats overwrites the damage
				// type and best against labels with the same mode-dependent values.
				if (!disableTrainAndDevelopShowing)
				{
					defenceParent.SetActive(true);
					SetDefenceOrangeStats(buildingToShow);
				}
			}
			
		}
		
		// Building icon is an instantiated item
		if (buildingIconParent.transform.Find("icon") != null)
		{
			Destroy(buildingIconParent.transform.Find("icon").gameObject);
		}
		// The model shows the building at the next level (level + 1). If instantiation returns
		// null, the icon area stays empty.
		GameObject tempIcon = Functions.InstantiateBuildingToUI(Vector3.zero, buildingToShow, level + 1, false);
		if (tempIcon != null)
		{
			tempIcon.name = "icon";
			// Assigning transform.parent keeps the world transform and so changes localScale. The
			// saved local scale is put back before the UI scale factor is applied.
			Vector3 scaleReset = tempIcon.transform.localScale;
			tempIcon.transform.parent = buildingIconParent.transform;
			tempIcon.transform.localPosition = Vector3.zero;
			tempIcon.transform.localScale = scaleReset;
			tempIcon.transform.localScale *= GVar.Instance.scaleFactorBuildingInfoUISprite;
			
			if (tempIcon.transform.Find("Part_Glow_Info") != null)
			{
				tempIcon.transform.Find("Part_Glow_Info").gameObject.SetActive(true);
			}
			// On iPhone-height UI roots the model is lifted to y 25. The HQ gets an extra offset
			// and a 1.3 scale, other buildings get the iPhone factor, and then all are scaled by
			// the phone/pad height ratio.
			if (AspectRatioHelper.IsUIRootIphoneHeight())
			{
				tempIcon.transform.localPosition = new Vector3(0,25,0);
				if (buildingToShow == Base.BuildingType.HQ)
				{
					tempIcon.transform.localPosition += new Vector3(10,15,0);
					tempIcon.transform.localScale *= 1.3f;
				}
				else
				{
					tempIcon.transform.localScale *= GVar.Instance.scaleFactorBuildingInfoAndUpgradeIphone;
				}
				tempIcon.transform.localScale *= AspectRatioHelper.phonePadHeightRatio;
			}
			
		}
	}
	
	/// <summary>
	/// Writes one health row as "current + gain" and draws its bar from current to current + gain
	/// against the health at max level. Example: 800 now and 950 next with max 1200 shows "800 +
	/// 150", with the bar at 800 to 950 of 1200.
	/// </summary>
	private void DoHitPointPart(int currentHitpoints, int deltaHitpoints, int maxLevelHitpoints, UILabel label, UISprite icon, Transform barParent)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(label, parentScript.asianFontLoader.LoadCorrectAsianFont());
		label.text = TextManager.GetText("HIT_POINTS_COLON") + StringHelper.GetSpaceToResourceAmount(currentHitpoints) + spcPlusSpc + StringHelper.GetSpaceToResourceAmount(deltaHitpoints);

		GUIHelper.UpdateSixPartUgradeBar(barParent, currentHitpoints, currentHitpoints + deltaHitpoints, maxLevelHitpoints);
		GUIHelper.SetSpriteNameAndSnap(icon, "HD_building_info_" + SpriteNameHelper.healthSpriteName + "_icon");
	}
	
	/// <summary>
	/// Builds one list entry per dictionary entry, showing "x " and the count next to a level-1
	/// model of that building. The template is activated first so the clones are created active,
	/// and deactivated afterwards so it does not appear itself. The grid is then repositioned and
	/// the scroll view reset so the new items are laid out from the start. An empty dictionary
	/// leaves the list empty.
	/// </summary>
	private void UpdateHqScrollList(Dictionary<Base.BuildingType, byte> buildingAmountDictionary)
	{
		clonableHqListItem.SetActive(true);
		
		foreach(KeyValuePair<Base.BuildingType, byte> element in buildingAmountDictionary)
		{
			GameObject go = NGUITools.AddChild(clonableHqListItem.transform.parent.gameObject, clonableHqListItem);
			go.name = "HqItem " + element.Key.ToString();
			
			go.transform.Find("Amount").GetComponent<UILabel>().text = "x " + element.Value;
			
			// no need to change sprite, contain instantiated building instead
			go.transform.localScale = clonableHqListItem.transform.localScale;
			
			// The model is parented under the clone, with its local scale restored after
			// reparenting and then scaled by the editor sprite factor. On iPhone-height roots its
			// offset is scaled by the height ratio and its size by 0.6.
			GameObject tempBuilding = Functions.InstantiateBuildingToUI(Vector3.zero, element.Key, 1, false);
			if (tempBuilding != null)
			{
				Vector3 scaleReset = tempBuilding.transform.localScale;
				tempBuilding.transform.parent = go.transform;
				tempBuilding.transform.localPosition = new Vector3(0,25,0);
				tempBuilding.transform.localScale = scaleReset;
				tempBuilding.transform.localScale *= GVar.Instance.scaleFactorBuildingEditorSprite;
				
				if (AspectRatioHelper.IsUIRootIphoneHeight())
				{
					tempBuilding.transform.localPosition *= AspectRatioHelper.phonePadHeightRatio;
					tempBuilding.transform.localScale *= 0.6f;
				}
			}
			
		}
		
		clonableHqListItem.SetActive(false);
		
		clonableHqListItem.transform.parent.GetComponent<UIGrid>().Reposition();
		clonableHqListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	/// <summary>
	/// Removes every object under the grid whose name starts with "HqItem ". The template ("Item
	/// 0") does not match and survives. GetComponentsInChildren returns an array, so destroying
	/// entries while looping over it is fine.
	/// </summary>
	private void ClearHqScrollList()
	{
		clonableHqListItem.SetActive(true);
		
		foreach(Transform child in clonableHqListItem.transform.parent.GetComponentsInChildren<Transform>())
		{
			if (child.name.StartsWith("HqItem "))
			{
				NGUITools.Destroy(child.gameObject);
			}
		}
		
		clonableHqListItem.SetActive(false);
	}
	
	/// <summary>
	/// Computes the Tesla DPS row for the current mode from bb.level, the level stored on the
	/// building, rather than from the level argument. In single-target mode, damage is first
	/// derived over showThisManySecondsAsTeslaMaxDamage from the single-target damage and factor.
	/// In the other mode it is the plain building damage. Both are then multiplied by the same RPS.
	/// Example: RPS 2 with mode damage 10 now and 15 next shows "20.0 + 10.0".
	/// </summary>
	private void UpdateDamageValuesForTeslaTower()
	{
		Base.BuildingType tesla = Base.BuildingType.Tesla;
		float currentDmgMode = 0f;
		float deltaDmgMode = 0f;
		
		float currentDmgNormal = 0f;
		float maxDmgNormal = 0f;
		float deltaDmgNormal = 0f;
		
		float RPS = 0f;
		int level = bb.level;
		
		if (isSingleModeShowing)
		{
			currentDmgMode = Functions.GetTeslaDamageFromShootingTimeCounter(
				  GVar.Instance.showThisManySecondsAsTeslaMaxDamage
				, GVar.Instance.GetBuildingSingleTargetDamage(tesla, level)
				, GVar.Instance.GetBuildingSingleTargetDamageFactor(tesla, level)
			);
			deltaDmgMode = Functions.GetTeslaDamageFromShootingTimeCounter(
				  GVar.Instance.showThisManySecondsAsTeslaMaxDamage
				, GVar.Instance.GetBuildingSingleTargetDamage(tesla, level + 1)
				, GVar.Instance.GetBuildingSingleTargetDamageFactor(tesla, level + 1)
			) - currentDmgMode;
			
			// maxDmgNormal holds the per-shot max here and is turned into DPS by the RPS
			// multiplication below.
			maxDmgNormal = Functions.GetTeslaDamageFromShootingTimeCounter(
				  GVar.Instance.showThisManySecondsAsTeslaMaxDamage
				, GVar.Instance.GetBuildingSingleTargetMaxDamage(tesla)
				, GVar.Instance.GetBuildingSingleTargetDamageMaxFactor(tesla)
			);
			
			RPS = Functions.GetShootingRPS(
				GVar.Instance.GetBuildingShootingCooldownBetweenShots(tesla),
				GVar.Instance.GetBuildingRepeatingFireShotsCount(tesla),
				GVar.Instance.GetBuildingShootingCooldownBetweenRepeatingFire(tesla)
			);
			
			currentDmgNormal = RPS * currentDmgMode;
			maxDmgNormal = RPS * maxDmgNormal;
			deltaDmgNormal = RPS * deltaDmgMode;
		}
		else
		{
			currentDmgMode = GVar.Instance.GetBuildingDamage(tesla, level);
			deltaDmgMode = GVar.Instance.GetBuildingDamage(tesla, level + 1) - currentDmgMode;
			
			maxDmgNormal = GVar.Instance.GetBuildingMaxDamage(tesla);
			
			RPS = Functions.GetShootingRPS(
				GVar.Instance.GetBuildingShootingCooldownBetweenShots(tesla),
				GVar.Instance.GetBuildingRepeatingFireShotsCount(tesla),
				GVar.Instance.GetBuildingShootingCooldownBetweenRepeatingFire(tesla)
			);
			
			currentDmgNormal = RPS * currentDmgMode;
			maxDmgNormal = RPS * maxDmgNormal;
			deltaDmgNormal = RPS * deltaDmgMode;
		}
		
		// Only the text and bar are written. Font and icon for row 0 were set earlier in the Tesla
		// branch.
		progressBarLabels[0].text = TextManager.GetText("DPS_COLON") + currentDmgNormal.ToString("0.0") + spcPlusSpc + deltaDmgNormal.ToString("0.0");
		GUIHelper.UpdateSixPartUgradeBar(progressBars[0], currentDmgNormal, currentDmgNormal + deltaDmgNormal, maxDmgNormal);
	}
	
	/// <summary>
	/// Rewrites the damage type label for the Tesla tower in the current mode.
	/// </summary>
	private void UpdateDamageTargetForTeslaTower()
	{
		defenceParent.transform.Find("Label - DamageValue").GetComponent<UILabel>().text = LocalizationHelper.GetDefenceBuildingDamageType(Base.BuildingType.Tesla, isSingleModeShowing);
	}
	
	/// <summary>
	/// Rewrites the best against label for the Tesla tower in the current mode.
	/// </summary>
	private void UpdateBestAgainstForTeslaTower()
	{
		defenceParent.transform.Find("Label - BestAgainstValue").GetComponent<UILabel>().text = LocalizationHelper.GetDefenceBuildingBestAgainst(Base.BuildingType.Tesla, isSingleModeShowing);
	}
	
	/// <summary>
	/// Handles the upgrade button. The click is debounced through buildingUpgradeLastClickTime,
	/// which the switch and close handlers share, so a click on any of the three counts against the
	/// others. On OK it plays the build sound if a SoundManager exists, starts the upgrade timer on
	/// the building's GUI target, rechecks the building text position and closes the menu. Results
	/// other than OK and the three shortages are shown as red notification text.
	/// </summary>
	public void UpgradeBuildingClicked()
	{
		if (GUIHelper.IsGoodClickTimeFor(ref buildingUpgradeLastClickTime))
		{	
			ActionResult ar = bb.Upgrade();
			if (ar == ActionResult.OK)
			{
				GameObject soundManagerObj = GameObject.FindGameObjectWithTag("SoundManager");
				if (soundManagerObj != null)
				{
					SoundManager sm = soundManagerObj.GetComponent<SoundManager>();
					if (sm != null)
					{
						sm.PlaySFX(bb.buildingType, SoundManager.SoundType.BuildBuilding, -1);
					}
				}
				parentScript.SetupTimerToBuilding(ControllerHelper.touchClicker.GetBuildingGuiTargetWithId(bb.id), bb, TimerHandler.TimerMode.Upgrade, false);
					
				parentScript.RecheckBuildingTextPositionIfNeeded(bb.id);
				CloseBuildingUpgradeMenu();
			}
			else if (ar != ActionResult.NotEnoughCoins && ar != ActionResult.NotEnoughSupplies && ar != ActionResult.NotEnoughEngineers)
			{
				parentScript.ShowRedNotificationText(ar);
			}
			else
			{
				
				// Each shortage branch clears the HQ list and swaps this menu for the
				// finish-with-medals popup before filling it in. Here the missing coins are the
				// price minus the coins held, for example 5000 - 3200 = 1800, converted to a medal
				// price.
				if (ar == ActionResult.NotEnoughCoins)
				{
					ClearHqScrollList();
					parentScript.ShowFinishWithMedalsPopup(true);
					parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
					parentScript.ShowContextMenu(true);
				
					int first = bb.GetUpgradePrice() - GVar.Instance.user.coins;
					int second = Functions.CalculateResourcesToMedals(first);
					
					parentScript.finishWithMedalsPopup.SetNotEnoughCoins(first, second);
					parentScript.finishWithMedalsPopup.SetUpgradeAction(bb, new GameResource(first, GameResource.ResourceType.Coins), false);
				}
				else if (ar == ActionResult.NotEnoughSupplies)
				{
					ClearHqScrollList();
					parentScript.ShowFinishWithMedalsPopup(true);
					parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
					parentScript.ShowContextMenu(true);
					
					// Same as the coin case, using supplies.
					int first = bb.GetUpgradePrice() - GVar.Instance.user.supplies;
					int second = Functions.CalculateResourcesToMedals(first);
					parentScript.finishWithMedalsPopup.SetNotEnoughSupplies(first, second);
					parentScript.finishWithMedalsPopup.SetUpgradeAction(bb, new GameResource(first, GameResource.ResourceType.Supplies), false);
				}
				else if (ar == ActionResult.NotEnoughEngineers)
				{
					// With all engineers busy, the popup offers to finish the cheapest building
					// still under construction or upgrade. If there is none, it offers the
					// cheapest destroyable instead. If neither exists, only the list is cleared
					// and no popup opens.
					ClearHqScrollList();
					
					BuildingBase bbTemp = GVar.Instance.playerBase.GetCheapestToFinishBuildingUnderConstruction();
					if (bbTemp != null)
					{
						parentScript.ShowFinishWithMedalsPopup(true);
						parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
						parentScript.ShowContextMenu(true);
					
						// The medal price comes from the remaining build time or upgrade time,
						// whichever work is in progress. It stays 0 if neither applies.
						int minFinishCost = 0;
						if (bbTemp.IsBuildingUnderWork())
						{
							minFinishCost = GVar.Instance.ConvertTimeToMedals(bbTemp.GetBuildTimeRemaining());
						}
						else if (bbTemp.IsUpgradeUnderWork())
						{
							minFinishCost = GVar.Instance.ConvertTimeToMedals(bbTemp.GetUpgradeTimeRemaining());
						}
						parentScript.finishWithMedalsPopup.SetNewTopicText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY"));
						parentScript.finishWithMedalsPopup.SetNewBodyText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY_BUILDING_DESCRIPTION"));
						parentScript.finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(minFinishCost) + StringHelper.medalsTag);
						parentScript.finishWithMedalsPopup.SetCompletePreviousAction(bbTemp);
						
						// If this upgrade is also short of its resource, the missing amount's
						// medal price is added and the body and button text are rewritten. The
						// shortfall is clamped at 0, so SetUpgradeAction never receives a negative
						// amount. Example: price 5000 with 6000 coins gives a shortfall of 0 and
						// keeps the engineer-only text.
						if (bb.GetUpgradeCost().type == GameResource.ResourceType.Coins)
						{
							int coinsDoesNotHave = bb.GetUpgradePrice() - GVar.Instance.user.coins;
							if (coinsDoesNotHave < 0)
							{
								coinsDoesNotHave = 0;
							}
							
							if (coinsDoesNotHave > 0)
							{
								minFinishCost += Functions.CalculateResourcesToMedals(coinsDoesNotHave);
								parentScript.finishWithMedalsPopup.SetNewBodyText(string.Format(TextManager.GetText("NOT_ENOUGH_COINS_DESCRIPTION_2"), StringHelper.GetSpaceToResourceAmount(coinsDoesNotHave)));
								parentScript.finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(minFinishCost) + StringHelper.medalsTag);
							}
							parentScript.finishWithMedalsPopup.SetUpgradeAction(bb, new GameResource(coinsDoesNotHave, GameResource.ResourceType.Coins), true);
						}
						else if (bb.GetUpgradeCost().type == GameResource.ResourceType.Supplies)
						{
							int supDoesNotHave = bb.GetUpgradePrice() - GVar.Instance.user.supplies;
							if (supDoesNotHave < 0)
							{
								supDoesNotHave = 0;
							}
							if (supDoesNotHave > 0)
							{
								minFinishCost += Functions.CalculateResourcesToMedals(supDoesNotHave);
								parentScript.finishWithMedalsPopup.SetNewBodyText(string.Format(TextManager.GetText("NOT_ENOUGH_STEEL_DESCRIPTION_2"), StringHelper.GetSpaceToResourceAmount(supDoesNotHave)));
								parentScript.finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(minFinishCost) + StringHelper.medalsTag);
							}
							parentScript.finishWithMedalsPopup.SetUpgradeAction(bb, new GameResource(supDoesNotHave, GameResource.ResourceType.Supplies), true);
						}
					}
					else
					{
						// Fallback when no building is under work: the medal price comes from the
						// destroyable's remaining destruct time. The resource shortfall is then
						// handled as in the branch above, using the "_3" description texts.
						DestroyableBase dbTemp = GVar.Instance.playerBase.GetCheapestToFinishDestroyable();
						if (dbTemp != null)
						{
							parentScript.ShowFinishWithMedalsPopup(true);
							parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
							parentScript.ShowContextMenu(true);
							
							int minFinishCost = GVar.Instance.ConvertTimeToMedals(dbTemp.GetDestructTimeRemaining());
							
							parentScript.finishWithMedalsPopup.SetNewTopicText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY"));
							parentScript.finishWithMedalsPopup.SetNewBodyText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY_OBSTACLE_DESCRIPTION"));
							parentScript.finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(minFinishCost) + StringHelper.medalsTag);
							parentScript.finishWithMedalsPopup.SetCompletePreviousDestroyable(dbTemp);
							
							if (bb.GetUpgradeCost().type == GameResource.ResourceType.Coins)
							{
								int coinsDoesNotHave = bb.GetUpgradePrice() - GVar.Instance.user.coins;
								if (coinsDoesNotHave < 0)
								{
									coinsDoesNotHave = 0;
								}
								
								if (coinsDoesNotHave > 0)
								{
									minFinishCost += Functions.CalculateResourcesToMedals(coinsDoesNotHave);
									parentScript.finishWithMedalsPopup.SetNewBodyText(string.Format(TextManager.GetText("NOT_ENOUGH_COINS_DESCRIPTION_3"), StringHelper.GetSpaceToResourceAmount(coinsDoesNotHave)));
									parentScript.finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(minFinishCost) + StringHelper.medalsTag);
								}
								parentScript.finishWithMedalsPopup.SetUpgradeAction(bb, new GameResource(coinsDoesNotHave, GameResource.ResourceType.Coins), true);
							}
							else if (bb.GetUpgradeCost().type == GameResource.ResourceType.Supplies)
							{
								int supDoesNotHave = bb.GetUpgradePrice() - GVar.Instance.user.supplies;
								if (supDoesNotHave < 0)
								{
									supDoesNotHave = 0;
								}
								if (supDoesNotHave > 0)
								{
									minFinishCost += Functions.CalculateResourcesToMedals(supDoesNotHave);
									parentScript.finishWithMedalsPopup.SetNewBodyText(string.Format(TextManager.GetText("NOT_ENOUGH_STEEL_DESCRIPTION_3"), StringHelper.GetSpaceToResourceAmount(supDoesNotHave)));
									parentScript.finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(minFinishCost) + StringHelper.medalsTag);
								}
								parentScript.finishWithMedalsPopup.SetUpgradeAction(bb, new GameResource(supDoesNotHave, GameResource.ResourceType.Supplies), true);
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Shared debounce timestamp for the upgrade, switch and close handlers.
	/// </summary>
	private float buildingUpgradeLastClickTime;
	
	private GameObject switchButton;
	/// <summary>
	/// Chooses the Tesla display mode. It is reset from the tower each time a Tesla is previewed
	/// and flipped by the switch button. For non-Tesla buildings SetDefenceOrangeStats ignores it.
	/// </summary>
	private bool isSingleModeShowing = true;
	/// <summary>
	/// Toggles the Tesla mode and redraws only the DPS row and the two mode-dependent defence
	/// labels. It relies on bb being the Tesla set by the last preview.
	/// </summary>
	public void BuildingUpgradeSwitchButtonClicked()
	{
		if (GUIHelper.IsGoodClickTimeFor(ref buildingUpgradeLastClickTime))
		{
			isSingleModeShowing = !isSingleModeShowing;
			UpdateDamageValuesForTeslaTower();
			UpdateDamageTargetForTeslaTower();
			UpdateBestAgainstForTeslaTower();
		}
	}
	
	public void CloseBuildingUpgrade()
	{
		if (GUIHelper.IsGoodClickTimeFor(ref buildingUpgradeLastClickTime))
		{
			CloseBuildingUpgradeMenu();
		}
	}

	/// <summary>
	/// Clears the HQ list clones before returning the GUI to its basic state and showing the
	/// context menu and building text again.
	/// </summary>
	private void CloseBuildingUpgradeMenu()
	{
		ClearHqScrollList();
		
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
		parentScript.ShowContextMenu(true);
		parentScript.ShowBuildingText(true);
	}
	
	/// <summary>
	/// Fills the defence stats block: range in tiles, damage type, targets and best against, plus
	/// the localized captions. Damage type and best against always use single mode for non-Tesla
	/// buildings and the current mode for the Tesla tower.
	/// </summary>
	private void SetDefenceOrangeStats(Base.BuildingType bt)
	{
		defenceParent.transform.Find("Label - RangeValue").GetComponent<UILabel>().text = GVar.Instance.GetBuildingShootingDistance(bt).ToString("0") + TextManager.GetText("WHITESPACE_TILES");
		defenceParent.transform.Find("Label - DamageValue").GetComponent<UILabel>().text = LocalizationHelper.GetDefenceBuildingDamageType(bt, bt != Base.BuildingType.Tesla || isSingleModeShowing);
		defenceParent.transform.Find("Label - TargetsValue").GetComponent<UILabel>().text = LocalizationHelper.GetDefenceBuildingTargets(bt);
		defenceParent.transform.Find("Label - BestAgainstValue").GetComponent<UILabel>().text = LocalizationHelper.GetDefenceBuildingBestAgainst(bt, bt != Base.BuildingType.Tesla || isSingleModeShowing);
		
		defenceParent.transform.Find("Label - RangeText").GetComponent<UILabel>().text = TextManager.GetText("RANGE_COLON");
		defenceParent.transform.Find("Label - DamageTypeText").GetComponent<UILabel>().text = TextManager.GetText("DAMAGE_TYPE_COLON" );
		defenceParent.transform.Find("Label - TargetsText").GetComponent<UILabel>().text = TextManager.GetText("TARGETS_COLON");
		defenceParent.transform.Find("Label - BestAgainstText").GetComponent<UILabel>().text = TextManager.GetText("BEST_AGAINST_COLON");
	}
}
