/*
 * Drives the research center sub-menu. On each population it reads the last clicked building,
 * caches UI references once, and refreshes the boost buttons on the left, the blueprint counts and
 * the detail panel for the selected bonus type. Picking a button parses the bonus type from the
 * button's name and redraws the panel through SetBoostSelected. That method chooses one of four
 * states (locked by building level, active, battle-rank cooldown, purchasable) and then fills the
 * upgrade section. Every public handler shares one click-time field for debouncing, and countdowns
 * are LabelTimeUpdater components added to or destroyed on label GameObjects.
 */
using System;
using UnityEngine;

public class ResearchCenterSubMenu : SubMenuBase {
	
	// Misc controll variables
	private float researchCenterSubMenuLastClickTime = 0.0f;
	/// <summary>
	/// Guards InitIfNeeded so the Find lookups, cached references and per-button cost labels are
	/// set up once for the life of this object.
	/// </summary>
	private bool firstTimeInitDone = false;
	/// <summary>
	/// Guards the one-time cloning of the red and green conversion cards; without it each opening
	/// of the dialog would add another pair of children.
	/// </summary>
	private bool conversionDialogInitDone = false;
	
	// Storage variables
	private BuildingBase selectedBuilding;
	
	// reference variables
	private GameObject upgradeParent;
	
	/// <summary>
	/// Cached by InitIfNeeded; the labels and objects down to goldprintsAmount are all null until
	/// it has run.
	/// </summary>
	private UILabel boostTitle;
	private UILabel boostDescription;
	private UILabel boostDuration;
	private UILabel lvlRequirement;
	private UILabel boostTimeValue;
	private UILabel boostTimeText;
	private UILabel costText;
	private UILabel costPrice;
	private GameObject attentionSigns;
	private UISprite costPrint;
	
	private UISprite iconLarge;
	private Vector3 iconOriginalLocalScale;
	
	private UILabel blueprintsAmount;
	private UILabel redprintsAmount;
	private UILabel greenprintsAmount;
	private UILabel goldprintsAmount;
	
	/// <summary>
	/// Fetched in InitIfNeeded, while the three card fields below stay null until
	/// ShowGoldConversionDialog first runs.
	/// </summary>
	private GameObject goldConversionDialog;
	private GameObject blueConversion;
	private GameObject redConversion;
	private GameObject greenConversion;
		
	/// <summary>
	/// Holds the enum's zero value until a button is clicked, and keeps its value between openings
	/// so the panel reopens on the last chosen boost. SetUpgradePart reads this field directly, so
	/// it has to name the bonus being drawn.
	/// </summary>
	private BlueprintBonusType selectedBonus;
	
	/// <summary>
	/// Null before the first selection; MoveSelectorToButton uses it to put the previous button
	/// back to its plain sprite.
	/// </summary>
	private Transform lastSelectedButton;
	
	// Original softedges atlas
	private UIAtlas originalSoftEdgesAtlas;
	
	// This is the number of pixels between a blue and red or green conversion dialog
	// The blue, red and green dialog have to be placed so that they would form a row
	// where the red one would be centered one on the diving page.
	private int spaceBetweenConversionCards
	{
		// Evaluated on every read, but only read during the first dialog setup, so the gap stays
		// fixed after that.
		get
		{
			// Hax
			if(AspectRatioHelper.IsUIRootIphoneHeight())
				return 12;
			else
				return 20;
		}
	}

	/// <summary>
	/// Order matters: the building is read first because every level check below, including those
	/// inside DisableHighlightForButton, uses its level, and InitIfNeeded must run before any
	/// cached label is touched.
	/// </summary>
	protected override void PopulateSubMenu()
	{
		selectedBuilding = ControllerHelper.touchClicker.GetLastClickedBuilding();
		InitIfNeeded();
		var topic = targetParent.transform.Find("Topic").GetComponent<UILabel>();
		GUIHelper.ChangeToAsianFontIfNeeded(topic, parentScript.asianFontLoader.LoadCorrectAsianFont());
		// Builds e.g. the upper-cased localized building type, then the "LEVEL" text, then the
		// level number, separated by spaces.
		topic.text = LocalizationHelper.GetLocalizedBuildingType(selectedBuilding.buildingType).ToUpper()+" "+TextManager.GetText ("LEVEL")+" "+selectedBuilding.level;
		
		UpdateBlueprintsAmounts();
		
		// Iterate all BlueprintBonusTypes and make sure all of them are ok
		foreach(BlueprintBonusType bonus in System.Enum.GetValues(typeof(BlueprintBonusType)))
		{
			// Clears each glow and countdown; the active ones come back only after the show
			// animation, in DoAdditionalStepsAfterShowAnimationIsDone. A bonus counts as locked
			// when its level-1 requirement exceeds the building level, e.g. requirement 3 with
			// building level 2.
			DisableHighlightForButton(bonus);
			// Button states
			if(GVar.Instance.blueprintBonusProperties[bonus].GetResearchCenterLevelRequirement(1) > selectedBuilding.level)
				SetButtonToLockedState(bonus);
			else
				SetButtonToUnlockedState(bonus);
		}
		
		// Draws the detail panel for the remembered bonus, which is the enum's zero value on the
		// first opening.
		SetBoostSelected(selectedBonus);
	}
	
	/// <summary>
	/// Glows and countdowns of running boosts are switched on only once the show animation has
	/// finished.
	/// </summary>
	protected override void DoAdditionalStepsAfterShowAnimationIsDone()
	{
		EnableNeededHighlights();
	}

	/// <summary>
	/// All paths are relative to targetParent. If a child is missing, Find returns null and the
	/// following GetComponent or gameObject access throws a NullReferenceException.
	/// </summary>
	private void InitIfNeeded()
	{
		if(!firstTimeInitDone)
		{
			upgradeParent = targetParent.transform.Find("UpgradeParent").gameObject;
			
			boostTitle = targetParent.transform.Find("BoostSection/Label - BoostTitle").GetComponent<UILabel>();
			boostDescription = targetParent.transform.Find("BoostSection/Label - BoostDescription").GetComponent<UILabel>();
			boostDuration = targetParent.transform.Find("BoostSection/Label - Duration").GetComponent<UILabel>();
			lvlRequirement = targetParent.transform.Find("BoostSection/Label - Requirement").GetComponent<UILabel>();
			boostTimeValue = targetParent.transform.Find("BoostSection/Label - BoostTime").GetComponent<UILabel>();
			boostTimeText = targetParent.transform.Find("BoostSection/Label - BoostLeft").GetComponent<UILabel>();
			costText = targetParent.transform.Find("BoostSection/Label - Cost").GetComponent<UILabel>();
			attentionSigns = targetParent.transform.Find("BoostSection/WarningSigns").gameObject;
			
			blueprintsAmount = targetParent.transform.Find("BlueprintsBottom/BlueAmount").GetComponent<UILabel>();
			redprintsAmount = targetParent.transform.Find("BlueprintsBottom/RedAmount").GetComponent<UILabel>();
			greenprintsAmount = targetParent.transform.Find("BlueprintsBottom/GreenAmount").GetComponent<UILabel>();
			goldprintsAmount = targetParent.transform.Find("BlueprintsBottom/GoldAmount").GetComponent<UILabel>();
			
			goldConversionDialog = targetParent.transform.Find("GoldConversion").gameObject;
			
			costPrice = targetParent.transform.Find("BoostSection/Cost - Amount").GetComponent<UILabel>();
			costPrint = targetParent.transform.Find("BoostSection/Cost - Blueprint").GetComponent<UISprite>();
			
			iconLarge = targetParent.transform.Find("BoostSection/Icon").GetComponent<UISprite>();
			// Saved before SetBoostSelected calls MakePixelPerfect, which can resize the icon; the
			// saved scale is put back after every selection.
			iconOriginalLocalScale = iconLarge.transform.localScale;
			
			// Taken before any greyscale swap can replace the atlas on this sprite.
			originalSoftEdgesAtlas = targetParent.transform.Find("BoostSection/Button - StartBoost/Background").GetComponent<UISprite>().atlas;
			
			// Cost labels
			foreach(BlueprintBonusType bonus in System.Enum.GetValues(typeof(BlueprintBonusType)))
				targetParent.transform.Find("LeftButtons/Button - "+bonus.ToString()+"/CostParent/Label").GetComponent<UILabel>().text = GVar.Instance.blueprintBonusProperties[bonus].GetPrice()+"x";

			// Must come after all the fields above are assigned, because it changes the fonts on
			// them. The cost labels just above show each bonus's price as e.g. "5x" and are
			// written only here.
			LocalizeElementsNeeded();
			
			// Set last, so an exception part-way through leaves setup to be retried on the next
			// population.
			firstTimeInitDone = true;
		}
	}

	/// <summary>
	/// Runs once, from InitIfNeeded, before the red and green cards are cloned.
	/// UpdateConversionElement later rewrites the "Not enough" text on every card anyway.
	/// </summary>
	private void LocalizeElementsNeeded()
	{
		var availableBoostLabel = targetParent.transform.Find ("Label - Available boosts").GetComponent<UILabel>();
		GUIHelper.ChangeToAsianFontIfNeeded(availableBoostLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		availableBoostLabel.text = TextManager.GetText("AVAILABLE_BOOSTS_COLON");
		
		var blueprintConverter = goldConversionDialog.transform.Find ("ConvertText").GetComponent<UILabel>();
		GUIHelper.ChangeToAsianFontIfNeeded(blueprintConverter, parentScript.asianFontLoader.LoadCorrectAsianFont());
		blueprintConverter.text = TextManager.GetText("BLUEPRINT_CONVERTER").ToUpper();
		
		var blueprintConverterSubLabel = goldConversionDialog.transform.Find ("Label - Description").GetComponent<UILabel>();
		GUIHelper.ChangeToAsianFontIfNeeded(blueprintConverterSubLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		blueprintConverterSubLabel.text = TextManager.GetText("CONVERT_TO_GOLD");
		
		var notEnoughRubbish = goldConversionDialog.transform.Find ("BlueConversion/Label - Not enough").GetComponent<UILabel>();
		GUIHelper.ChangeToAsianFontIfNeeded(notEnoughRubbish, parentScript.asianFontLoader.LoadCorrectAsianFont());
		notEnoughRubbish.text = TextManager.GetText("ACTION_RESULT_NotEnoughBlueprints");
		
		GUIHelper.ChangeToAsianFontIfNeeded(boostTitle, parentScript.asianFontLoader.LoadCorrectAsianFont());
		GUIHelper.ChangeToAsianFontIfNeeded(boostDescription, parentScript.asianFontLoader.LoadCorrectAsianFont());
		GUIHelper.ChangeToAsianFontIfNeeded(boostDuration, parentScript.asianFontLoader.LoadCorrectAsianFont());
		GUIHelper.ChangeToAsianFontIfNeeded(lvlRequirement, parentScript.asianFontLoader.LoadCorrectAsianFont());
		GUIHelper.ChangeToAsianFontIfNeeded(boostTimeValue, parentScript.asianFontLoader.LoadCorrectAsianFont());
		GUIHelper.ChangeToAsianFontIfNeeded(boostTimeText, parentScript.asianFontLoader.LoadCorrectAsianFont());
		
		// These upgrade labels only get their fonts here; their texts come from SetUpgradePart.
		var level = upgradeParent.transform.Find("Level").GetComponent<UILabel>();
		GUIHelper.ChangeToAsianFontIfNeeded(level, parentScript.asianFontLoader.LoadCorrectAsianFont());
		var currentBoost = upgradeParent.transform.Find("CurrentBoostAmount").GetComponent<UILabel>();
		GUIHelper.ChangeToAsianFontIfNeeded(currentBoost, parentScript.asianFontLoader.LoadCorrectAsianFont());
		var boostPlus = upgradeParent.transform.Find("UpgradeBoostAmount").GetComponent<UILabel>();
		GUIHelper.ChangeToAsianFontIfNeeded(boostPlus, parentScript.asianFontLoader.LoadCorrectAsianFont());
	}

	
	/// <summary>
	/// Called on population, after a boost is started and after a conversion, so the four counts
	/// track the user's current blueprints.
	/// </summary>
	private void UpdateBlueprintsAmounts()
	{
		blueprintsAmount.text = GVar.Instance.user.GetAmountOfBlueprints(BlueprintType.Blue).ToString();
		redprintsAmount.text = GVar.Instance.user.GetAmountOfBlueprints(BlueprintType.Red).ToString();
		greenprintsAmount.text = GVar.Instance.user.GetAmountOfBlueprints(BlueprintType.Green).ToString();
		goldprintsAmount.text = GVar.Instance.user.GetAmountOfBlueprints(BlueprintType.Gold).ToString();
	}
	
	
	/// <summary>
	/// Branch order matters. The level lock is checked first, so a locked bonus never shows an
	/// active or cooldown state. Active is checked before cooldown, so a running DoubleBattleRank
	/// boost shows its time left. Each branch sets the start button, boost countdown, requirement
	/// text, warning signs, cost text and cost price, so nothing carries over from the previous
	/// selection.
	/// </summary>
	private void SetBoostSelected(BlueprintBonusType bbt)
	{
		BlueprintBoost boost = GVar.Instance.user.GetBlueprintBoostData(bbt);
		
		// Update texts
		boostTitle.text = LocalizationHelper.GetBlueprintBonusTypeTitle(bbt).ToUpper();
		// The localized description is a format string whose placeholder receives the bonus
		// factor.
		boostDescription.text = string.Format(LocalizationHelper.GetBlueprintBonusTypeDescription(bbt), boost.bonusFactor);
		// Concatenates e.g. the duration text, 24 and the hour abbreviation with no separators.
		boostDuration.text = TextManager.GetText ("CARD_DURATION")+boost.lengthHours+TextManager.GetText ("HOUR_ABBREVIATION");
		
		// Boost start button and time left
		byte reqLvl = GVar.Instance.blueprintBonusProperties[bbt].GetResearchCenterLevelRequirement(1);
		// When set, SetUpgradePart hides the whole upgrade section.
		bool upgradeNotAllowed = false;
		if(reqLvl > selectedBuilding.level)
		{
			// Locked: no start button, but the price is still shown next to the cost label, with
			// the warning signs and the needed building level.
			HideBoostButton();
			costText.text = TextManager.GetText("COST_COLON");
			EndBoostTimeLeft();
			
			upgradeNotAllowed = true;
			
			GUIHelper.ChangeToAsianFontIfNeeded(lvlRequirement, parentScript.asianFontLoader.LoadCorrectAsianFont());
			lvlRequirement.text = string.Format(TextManager.GetText ("RESEARCH_CENTER_REQUIREMENT"), reqLvl);
			attentionSigns.SetActive(true);
			
			SetCostPrice(GVar.Instance.blueprintBonusProperties[bbt].GetPrice(), boost.costType);
		}
		else if(GVar.Instance.user.IsBlueprintBoostActive(bbt, GVar.Instance.timestamp))
		{
			// Active: the start button is hidden and the boost label counts down to the boost's
			// end time.
			HideBoostButton();
			SetBoostTimeLeft(GVar.Instance.user.GetBlueprintBoostEndTime(bbt));
			lvlRequirement.text = string.Empty;
			attentionSigns.SetActive(false);
			costText.text = string.Empty;
			HideCostPrice();
		}
		else if(bbt == BlueprintBonusType.DoubleBattleRank && GVar.Instance.timestamp < GVar.Instance.user.nextPossibleBRBoostTime)
		{
			// DoubleBattleRank on cooldown: the start button is hidden and HideBoostButton(true)
			// starts a countdown to nextPossibleBRBoostTime.
			HideBoostButton(true);
			
			EndBoostTimeLeft();
			lvlRequirement.text = string.Empty;
			attentionSigns.SetActive(false);
			costText.text = string.Empty;
			HideCostPrice();
		}
		else
		{
			// Purchasable: the price goes on the start button itself, and the separate cost row is
			// hidden.
			SetBoostPrice(GVar.Instance.blueprintBonusProperties[bbt].GetPrice(), boost.costType);
			
			EndBoostTimeLeft();
			lvlRequirement.text = string.Empty;
			attentionSigns.SetActive(false);
			costText.text = string.Empty;
			HideCostPrice();
		}
				
		// Any selection closes the conversion dialog.
		HideGoldConversionDialog();
		
		// Set icon and icon scale
		iconLarge.spriteName = "HD_ResearchC_"+bbt.ToString()+"_large";
		// MakePixelPerfect sizes the icon to its new sprite, and the saved scale is then restored.
		iconLarge.MakePixelPerfect();
		iconLarge.transform.localScale = iconOriginalLocalScale;
		
		// Set upgrade part
		SetUpgradePart(boost.currentLevel, GVar.Instance.blueprintBonusProperties[bbt].GetHighestLevelThatResearchCenterAllows(selectedBuilding.level), GVar.Instance.blueprintBonusProperties[bbt].GetMaxLevel(), upgradeNotAllowed);
		
		// The upgrade section just above uses selectedBonus internally; both callers set that
		// field to bbt before calling, so the two agree.
		MoveSelectorToButton(bbt);
	}
	
	/// <summary>
	/// Trace: currentLevel 1, researchCenterAllowedLevel 2, maxLevel 3 gives star 1 lit, star 2
	/// unlit, star 3 locked, and the upgrade button priced for level 2. With an allowed level of 1
	/// instead, the requirement for level 2 is shown in place of the button. There are always three
	/// star slots, whatever maxLevel is.
	/// </summary>
	private void SetUpgradePart(byte currentLevel, byte researchCenterAllowedLevel, byte maxLevel, bool forceHide)
	{
		// A bonus with a single level has nothing to upgrade.
		if(maxLevel == 1 || forceHide)
		{
			upgradeParent.SetActive(false);
			return;
		}
		
		byte nextLevel = currentLevel;
		nextLevel++;

		upgradeParent.SetActive(true);
		// Update all texts
		upgradeParent.transform.Find("Level").GetComponent<UILabel>().text = TextManager.GetText("LEVEL_CAPITAL")+" "+currentLevel;
		
		// Current bonus def amount
		int curBonusVal = GVar.Instance.blueprintBonusProperties[selectedBonus].GetIncreaseValue(currentLevel);
		// Shows the current level's increase value, e.g. 10 becomes "BOOST: 10%" with the
		// localized prefix.
		upgradeParent.transform.Find("CurrentBoostAmount").GetComponent<UILabel>().text = TextManager.GetText("BOOST_COLON")+" "+curBonusVal+"%";
		
		// Star lights
		for(byte i = 0; i < 3; ++i)
		{
			// Star i lights when i is below currentLevel, and gets a lock when i is at or above
			// the level the building allows.
			bool enabled = false;
			bool locked = false;
			
			if(i < currentLevel) // if (i+1) <= currentLevel than it is enabled
				enabled = true;
			if(i >= researchCenterAllowedLevel)
				locked = true;
			
			// Stars are children named "1" to "3", and their locks are "1_lock" to "3_lock".
			upgradeParent.transform.Find((i+1).ToString()).gameObject.SetActive(enabled);
			upgradeParent.transform.Find((i+1)+"_lock").gameObject.SetActive(locked);
		}
		
		// Button visibility and texts
		if(currentLevel == maxLevel) // Max level reached
		{
			// At maximum level there is no button, no increase text and no requirement.
			upgradeParent.transform.Find("Button - RealUpgrade").gameObject.SetActive(false);
			upgradeParent.transform.Find("UpgradeBoostAmount").GetComponent<UILabel>().text = string.Empty;
			upgradeParent.transform.Find("RequirementText").GetComponent<UILabel>().text = string.Empty;
		}
		else if(currentLevel >= researchCenterAllowedLevel)
		{
			// can't upgrade rigth now button visible
			upgradeParent.transform.Find("Button - RealUpgrade").gameObject.SetActive(false);
			upgradeParent.transform.Find("UpgradeBoostAmount").GetComponent<UILabel>().text = string.Empty;
			// Shows the building level needed for the next upgrade level.
			byte requirement = GVar.Instance.blueprintBonusProperties[selectedBonus].GetResearchCenterLevelRequirement(nextLevel);
			
			GUIHelper.ChangeToAsianFontIfNeeded(upgradeParent.transform.Find("RequirementText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			upgradeParent.transform.Find("RequirementText").GetComponent<UILabel>().text = string.Format(TextManager.GetText ("RESEARCH_CENTER_REQUIREMENT"), requirement);
		}
		else
		{
			// Player is cool to upgrade our boosting winning selves
			upgradeParent.transform.Find("Button - RealUpgrade").gameObject.SetActive(true);
			
			// Calculate and set values
			int nextBonusVal = GVar.Instance.blueprintBonusProperties[selectedBonus].GetIncreaseValue(nextLevel);
			// Shows only the gain, e.g. current 10 and next 15 give "+5%" in green.
			upgradeParent.transform.Find("UpgradeBoostAmount").GetComponent<UILabel>().text = FormatBoostValueString(curBonusVal, nextBonusVal);
			
			// Upgrade cost label
			GameResource upgradeCost = GVar.Instance.blueprintBonusProperties[selectedBonus].GetUpgradeCost(nextLevel);
			// A red color prefix marks an upgrade the user cannot afford; the amount is still
			// shown.
			string coloringStr = string.Empty;
			// Check if we can afford
			if(!GVar.Instance.user.CanAfford(upgradeCost))
				coloringStr = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
			
			// The label is the optional color, then the amount from
			// StringHelper.GetSpaceToResourceAmount, then the resource's NGUI icon markup.
			upgradeParent.transform.Find("Button - RealUpgrade/Label").GetComponent<UILabel>().text = coloringStr+StringHelper.GetSpaceToResourceAmount(upgradeCost.amount)+upgradeCost.GetTypeNguiIcon();
			upgradeParent.transform.Find("RequirementText").GetComponent<UILabel>().text = string.Empty;
		}
	}
	
	/// <summary>
	/// The start button stays active even when the price is unaffordable. Only its label turns red
	/// and its background switches to the grey atlas, because StartBoostButtonClicked checks
	/// affordability again itself.
	/// </summary>
	private void SetBoostPrice(int price, BlueprintType bt)
	{
		string coloringString = string.Empty;
		bool enoughResources = GVar.Instance.user.CanAffordBlueprint(bt, price);
		
		// Quite don't care about the properties here as the bbt is already known in relevant locations
		if(!enoughResources)
			coloringString = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
		
		// These are here for convience however, this should never happen here
		targetParent.transform.Find("BoostSection/Button - StartBoost").gameObject.SetActive(true);
		targetParent.transform.Find("BoostSection/Button - StartBoost/Blueprint").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetBlueprintIconNameWithBlueprintType(bt);
		targetParent.transform.Find("BoostSection/Button - StartBoost/Label").GetComponent<UILabel>().text = coloringString+price.ToString();
		
		if(enoughResources)
			TurnSpriteToNormalIfNeeded(targetParent.transform.Find("BoostSection/Button - StartBoost/Background"), originalSoftEdgesAtlas);
		else
			TurnSpriteToGreyScaleIfNeeded(targetParent.transform.Find("BoostSection/Button - StartBoost/Background"));
		
		targetParent.transform.Find("BoostSection/Label - CooldownText").GetComponent<UILabel>().text = string.Empty;
		// Clears the cooldown labels that HideBoostButton(true) may have filled for
		// DoubleBattleRank, removing the countdown component before blanking the text.
		RemoveLabelTimeUpdaterIfExists(targetParent.transform.Find("BoostSection/Label - CooldownValue").gameObject);
		targetParent.transform.Find("BoostSection/Label - CooldownValue").GetComponent<UILabel>().text = string.Empty;
	}
	
	/// <summary>
	/// Used only in the locked branch, so the user can see what the boost will cost.
	/// </summary>
	private void SetCostPrice(int price, BlueprintType bt)
	{
		costPrice.text = price.ToString();
		costPrint.gameObject.SetActive(true);
		costPrint.spriteName = SpriteNameHelper.GetBlueprintIconNameWithBlueprintType(bt);
	}
	
	private void HideCostPrice()
	{
		costPrice.text = string.Empty;
		costPrint.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// showCooldown is passed as true only for DoubleBattleRank on cooldown; otherwise both
	/// cooldown labels are blanked and their countdown removed.
	/// </summary>
	private void HideBoostButton(bool showCooldown = false)
	{
		targetParent.transform.Find("BoostSection/Button - StartBoost").gameObject.SetActive(false);
		
		var timeTextLabel = targetParent.transform.Find("BoostSection/Label - CooldownText").GetComponent<UILabel>();
		var timeValueLabel = targetParent.transform.Find("BoostSection/Label - CooldownValue").GetComponent<UILabel>();
		if(showCooldown == true)
		{
			GUIHelper.ChangeToAsianFontIfNeeded(timeTextLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			GUIHelper.ChangeToAsianFontIfNeeded(timeValueLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			timeTextLabel.text = TextManager.GetText("COOLDOWN_COLON");
			AddLabelTimeUpdaterOrSetNewEndTime(timeValueLabel.gameObject, GVar.Instance.user.nextPossibleBRBoostTime);
		}
		else
		{
			timeTextLabel.text = string.Empty;
			RemoveLabelTimeUpdaterIfExists(timeValueLabel.gameObject);	
			timeValueLabel.text = string.Empty;
		}
	}
	
	/// <summary>
	/// The countdown component drives the value label, and only the caption is set directly.
	/// </summary>
	private void SetBoostTimeLeft(DateTime boostEndTime)
	{
		AddLabelTimeUpdaterOrSetNewEndTime(boostTimeValue.gameObject, boostEndTime);	
		boostTimeText.text = TextManager.GetText("BOOST_LEFT_COLON");
	}
	
	/// <summary>
	/// Removes the countdown first, then blanks both labels.
	/// </summary>
	private void EndBoostTimeLeft()
	{
		RemoveLabelTimeUpdaterIfExists(boostTimeValue.gameObject);
		boostTimeValue.text = string.Empty;
		boostTimeText.text = string.Empty;
	}
	
	/// <summary>
	/// Same as the cooldown part of HideBoostButton, but for the small labels on the
	/// DoubleBattleRank button on the left.
	/// </summary>
	private void SetBRBoostCooldownLeft(UILabel timeText, UILabel timeValue, DateTime cooldownEndTime)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(timeText, parentScript.asianFontLoader.LoadCorrectAsianFont());
		GUIHelper.ChangeToAsianFontIfNeeded(timeValue, parentScript.asianFontLoader.LoadCorrectAsianFont());
		AddLabelTimeUpdaterOrSetNewEndTime(timeValue.gameObject, cooldownEndTime);
		timeText.text = TextManager.GetText("COOLDOWN_COLON");
	}
	
	private void EndBRBoostCooldownLeft(UILabel timeText, UILabel timeValue)
	{
		RemoveLabelTimeUpdaterIfExists(timeValue.gameObject);
		timeText.text = string.Empty;
		timeValue.text = string.Empty;
	}
	
	/// <summary>
	/// Keeps at most one LabelTimeUpdater per label. An existing one gets the new end time through
	/// SetNewEndTime(endTime, true); otherwise a new one is added and initialised with
	/// Init(endTime, false).
	/// </summary>
	private static void AddLabelTimeUpdaterOrSetNewEndTime(GameObject timeValueGo, DateTime endTime)
	{
		if(timeValueGo.GetComponent<LabelTimeUpdater>() != null)
		{
			timeValueGo.GetComponent<LabelTimeUpdater>().SetNewEndTime(endTime, true);
		}
		else
		{
			timeValueGo.gameObject.AddComponent<LabelTimeUpdater>();
			timeValueGo.GetComponent<LabelTimeUpdater>().Init(endTime, false);
		}
	}
	
	/// <summary>
	/// A no-op when the GameObject has no LabelTimeUpdater.
	/// </summary>
	private static void RemoveLabelTimeUpdaterIfExists(GameObject timeValueGo)
	{
		if(timeValueGo.GetComponent<LabelTimeUpdater>() != null)
		{
			MonoBehaviour.Destroy(timeValueGo.GetComponent<LabelTimeUpdater>());
		}
	}
	
	/// <summary>
	/// For each bonus type, a running boost gets its glow and countdown, and any other gets both
	/// cleared.
	/// </summary>
	private void EnableNeededHighlights()
	{
		foreach(BlueprintBonusType bonus in System.Enum.GetValues(typeof(BlueprintBonusType)))
		{
			if(GVar.Instance.user.IsBlueprintBoostActive(bonus, GVar.Instance.timestamp))
			{
				EnableHighlightForButton(bonus);	
			}
			else
			{
				DisableHighlightForButton(bonus);
			}
		}
	}
	
	/// <summary>
	/// Clears every glow and countdown before the conversion dialog opens;
	/// CloseGoldConversionButtonClicked brings the needed ones back.
	/// </summary>
	private void ForceHideAllHighlights()
	{
		foreach(BlueprintBonusType bonus in System.Enum.GetValues(typeof(BlueprintBonusType)))
			DisableHighlightForButton(bonus);
	}
	
	/// <summary>
	/// The glow's ResearchCenterGlowMenu is disabled before the glow is deactivated. CostParent is
	/// shown again only for unlocked bonuses, so the empty branch leaves a locked button's cost
	/// hidden.
	/// </summary>
	private void DisableHighlightForButton(BlueprintBonusType bbt)
	{
		// Handle the glows
		GameObject glow = targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/glow").gameObject;
		ResearchCenterGlowMenu menu = glow.GetComponent<ResearchCenterGlowMenu>();
		if(menu != null)
			menu.enabled = false;
		glow.SetActive(false);
		// and time labels
		if(GVar.Instance.blueprintBonusProperties[bbt].GetResearchCenterLevelRequirement(1) > selectedBuilding.level)
		{
		}
		else
		{
			targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/CostParent").gameObject.SetActive(true);
		}
		RemoveLabelTimeUpdaterIfExists(targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/TimeLeft").gameObject);
		targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/TimeLeft").GetComponent<UILabel>().text = string.Empty;
	}
	
	/// <summary>
	/// The reverse of DisableHighlightForButton: the glow is activated and its component enabled,
	/// and CostParent is hidden so the countdown takes its place.
	/// </summary>
	private void EnableHighlightForButton(BlueprintBonusType bbt)
	{
		// handle the glows
		GameObject glow = targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/glow").gameObject;
		glow.SetActive(true);
		ResearchCenterGlowMenu menu = glow.GetComponent<ResearchCenterGlowMenu>();
		if(menu != null)
			menu.enabled = true;
		// and time labels
		targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/CostParent").gameObject.SetActive(false);
		DateTime endTime = GVar.Instance.user.GetBlueprintBoostEndTime(bbt);
		AddLabelTimeUpdaterOrSetNewEndTime(targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/TimeLeft").gameObject, endTime);
	}
	
	/// <summary>
	/// A locked button shows its lock and hides its cost; for DoubleBattleRank any cooldown
	/// countdown on it is also removed.
	/// </summary>
	private void SetButtonToLockedState(BlueprintBonusType bbt)
	{
		targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/Locked").gameObject.SetActive(true);
		targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/CostParent").gameObject.SetActive(false);
		if(bbt == BlueprintBonusType.DoubleBattleRank)
		{
			var timeText = targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/CooldownText").GetComponent<UILabel>();
			var timeValue = targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/CooldownValue").GetComponent<UILabel>();
			EndBRBoostCooldownLeft(timeText, timeValue);
		}
	}
	
	/// <summary>
	/// For DoubleBattleRank, trace: timestamp before nextPossibleBRBoostTime and no active boost
	/// gives a grey background and icon with a cooldown countdown. An active boost, or a timestamp
	/// past that time, gives white and no countdown.
	/// </summary>
	private void SetButtonToUnlockedState(BlueprintBonusType bbt)
	{
		targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/Locked").gameObject.SetActive(false);
		targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/CostParent").gameObject.SetActive(true);
		
		if(bbt == BlueprintBonusType.DoubleBattleRank)
		{
			var timeText = targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/CooldownText").GetComponent<UILabel>();
			var timeValue = targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/CooldownValue").GetComponent<UILabel>();
			
			if(GVar.Instance.timestamp < GVar.Instance.user.nextPossibleBRBoostTime && GVar.Instance.user.IsBlueprintBoostActive(BlueprintBonusType.DoubleBattleRank, GVar.Instance.timestamp) == false)
			{
				// Boost on cooldown
				SetBRBoostCooldownLeft(timeText, timeValue, GVar.Instance.user.nextPossibleBRBoostTime);
				targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/Background").GetComponent<UISprite>().color = Color.gray;
				targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/Icon").GetComponent<UISprite>().color = Color.gray;
			}
			else
			{
				// Boost not on cooldown anymore or is active
				EndBRBoostCooldownLeft(timeText, timeValue);
				targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/Background").GetComponent<UISprite>().color = Color.white;
				targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString()+"/Icon").GetComponent<UISprite>().color = Color.white;
			}
		}
	}
	
	
	/// <summary>
	/// On OK it redraws the upgrade section and the description with the new bonus factor. On a
	/// coin or supply shortfall it opens the popup with the missing amount for the next level. Any
	/// other result is ignored.
	/// </summary>
	private void DoActualUpgrade()
	{
		// Actual upgrade
		ActionResult result = GVar.Instance.user.UpgradeBlueprintBoost(selectedBonus);
		
		// Update level buttons
		if(result == ActionResult.OK)
		{
			// Refreshes stars, button and cost from the boost data after the upgrade.
			ResetValuesAfterUpgrade();
			BlueprintBoost boost = GVar.Instance.user.GetBlueprintBoostData(selectedBonus);
			boostDescription.text = string.Format(LocalizationHelper.GetBlueprintBonusTypeDescription(selectedBonus), boost.bonusFactor);
		}
		// Not enough resource popup
		else if(result == ActionResult.NotEnoughCoins || result == ActionResult.NotEnoughSupplies)
		{
			BlueprintProperties prop = GVar.Instance.blueprintBonusProperties[selectedBonus];
			BlueprintBoost boost = GVar.Instance.user.GetBlueprintBoostData(selectedBonus);
			// The popup is priced for the level just above the current one, as in SetUpgradePart.
			byte nextLevel = boost.currentLevel;
			nextLevel++;
		
			GameResource upgradeCost = prop.GetUpgradeCost(nextLevel);
			// Only the shortfall is passed on, not the full upgrade cost.
			GameResource cost = GVar.Instance.user.HowMuchMoreIsNeededFor(upgradeCost);

			// Popup
			parentScript.ShowFinishWithMedalsPopup(true);
			parentScript.finishWithMedalsPopup.SetNotEnoughResources(cost);

			// The popup can call this method again as its callback, and that path bypasses the
			// click debounce in RealUpgrade.
			parentScript.finishWithMedalsPopup.SetUpgradeBlueprintAction(cost, new com.ootii.Messages.EventHandler(DoActualUpgrade));
		}
	}
	
	/// <summary>
	/// forceHide is false because the upgrade button is shown only when the bonus is unlocked.
	/// </summary>
	private void ResetValuesAfterUpgrade()
	{
		BlueprintBoost boost = GVar.Instance.user.GetBlueprintBoostData(selectedBonus);
		SetUpgradePart(boost.currentLevel, GVar.Instance.blueprintBonusProperties[selectedBonus].GetHighestLevelThatResearchCenterAllows(selectedBuilding.level), GVar.Instance.blueprintBonusProperties[selectedBonus].GetMaxLevel(), false);
	}
	
	/// <summary>
	/// Returns the prefix plus the green-colored difference, e.g. 10 and 15 give "+5%".
	/// </summary>
	private string FormatBoostValueString(int currentValue, int nextValue)
	{
		int diff = nextValue-currentValue;
		return TextManager.GetText("BOOST_COLON")+" "+ColorHelper.ColorToNguiHex(ColorHelper.positiveGreen)+"+"+diff+"%";
	}
	
	/// <summary>
	/// On first opening, the blue card is cloned twice under its own parent and the three cards are
	/// laid out in a row. Trace: BG scale x 1, width 200, gap 20 gives deltaX 220, so blue sits at
	/// -220, red at 0 and green at 220, all at blue's original y. The clone names "RedConversion"
	/// and "GreenConversion" match the prefixes RealCombine checks.
	/// </summary>
	private void ShowGoldConversionDialog()
	{
		goldConversionDialog.SetActive(true);
		
		// Conversion elements
		if(!conversionDialogInitDone)
		{
			// Create new elements and set them to position
			blueConversion = goldConversionDialog.transform.Find("BlueConversion").gameObject;
			// NGUITools.AddChild instantiates a copy of the blue card under the same parent.
			redConversion = NGUITools.AddChild(blueConversion.transform.parent.gameObject, blueConversion);
			redConversion.name = "RedConversion";
			string iconPackageSpriteName = SpriteNameHelper.GetBlueprintIconNameWithBlueprintType(BlueprintType.Red);
			redConversion.transform.Find("ConvertButton/Blueprint").GetComponent<UISprite>().spriteName = iconPackageSpriteName;
			
			greenConversion = NGUITools.AddChild(blueConversion.transform.parent.gameObject, blueConversion);
			greenConversion.name = "GreenConversion";
			string iconPackageSpriteName2 = SpriteNameHelper.GetBlueprintIconNameWithBlueprintType(BlueprintType.Green);
			greenConversion.transform.Find("ConvertButton/Blueprint").GetComponent<UISprite>().spriteName = iconPackageSpriteName2;
			
			// Set Positions
			float deltaX = blueConversion.transform.Find("BG").localScale.x * blueConversion.transform.Find("BG").GetComponent<UISprite>().width + spaceBetweenConversionCards;
			float yPos = blueConversion.transform.localPosition.y;
			blueConversion.transform.localPosition = new Vector3(-deltaX, yPos, 0.0f);
			redConversion.transform.localPosition = new Vector3(0.0f, yPos, 0.0f);
			greenConversion.transform.localPosition = new Vector3(deltaX, yPos, 0.0f);
			
			conversionDialogInitDone = true;
		}
		
		// Set element states
		UpdateConversionElement(blueConversion, BlueprintType.Blue);
		UpdateConversionElement(redConversion, BlueprintType.Red);
		UpdateConversionElement(greenConversion, BlueprintType.Green);
	}
	
	/// <summary>
	/// A card is enabled when the count reaches the threshold, e.g. threshold 10 and count 10.
	/// Otherwise its button is disabled and greyed, its label turns red and its arrows are grey.
	/// </summary>
	private void UpdateConversionElement(GameObject element, BlueprintType bt)
	{
		bool enoughBlueprints = GVar.Instance.user.GetAmountOfBlueprints(bt) >= GVar.Instance.blueprintsNeededForConvertingToGold;
		string arrowSpriteName = string.Empty;
		if(enoughBlueprints)
		{
			arrowSpriteName = SpriteNameHelper.GetBlueprintArrowSpriteName(bt);
			
			element.transform.Find("Label - Not enough").GetComponent<UILabel>().text = string.Empty;
			element.transform.Find("ConvertButton/Label").GetComponent<UILabel>().text = ColorHelper.ColorToNguiHex(ColorHelper.plainWhite)+GVar.Instance.blueprintsNeededForConvertingToGold.ToString()+" x";
			element.transform.Find("ConvertButton").GetComponent<UIButton>().isEnabled = true;
			TurnSpriteToNormalIfNeeded(element.transform.Find("ConvertButton/Background"), originalSoftEdgesAtlas);
		}
		else
		{
			arrowSpriteName = SpriteNameHelper.GetBlueprintGreyArrowSpriteName();
			
			element.transform.Find("Label - Not enough").GetComponent<UILabel>().text = TextManager.GetText("ACTION_RESULT_NotEnoughBlueprints");
			element.transform.Find("ConvertButton/Label").GetComponent<UILabel>().text = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed)+GVar.Instance.blueprintsNeededForConvertingToGold.ToString()+" x";
			element.transform.Find("ConvertButton").GetComponent<UIButton>().isEnabled = false;
			TurnSpriteToGreyScaleIfNeeded(element.transform.Find("ConvertButton/Background"));
		}
		
		element.transform.Find("ArrowLeft").GetComponent<UISprite>().spriteName = arrowSpriteName;
		element.transform.Find("ArrowRight").GetComponent<UISprite>().spriteName = arrowSpriteName;
	}
	
	private void HideGoldConversionDialog()
	{
		goldConversionDialog.SetActive(false);
	}
	
	/// <summary>
	/// Both the button's normalSprite and its background sprite are swapped, so the active look
	/// survives hover and press states.
	/// </summary>
	private void MoveSelectorToButton(BlueprintBonusType bbt)
	{
		if(lastSelectedButton != null) // Set the currently selected element's state back to non selected
		{
			lastSelectedButton.GetComponent<UIButton>().normalSprite = "HD_research_button_base_quarter";
			lastSelectedButton.Find("Background").GetComponent<UISprite>().spriteName = "HD_research_button_base_quarter";
		}
		
		Transform button = targetParent.transform.Find("LeftButtons/Button - "+bbt.ToString());
		button.GetComponent<UIButton>().normalSprite = "HD_research_button_base_quarter_active";
		button.Find("Background").GetComponent<UISprite>().spriteName = "HD_research_button_base_quarter_active";
		
		lastSelectedButton = button;
	}
	
	/// <summary>
	/// The "_grey" suffix check keeps the atlas from being swapped twice; atlasHandler supplies the
	/// grey counterpart of the current atlas.
	/// </summary>
	private void TurnSpriteToGreyScaleIfNeeded(Transform sprite)
	{
		UISprite spriteComp = sprite.GetComponent<UISprite>();
		if(spriteComp.atlas.name.EndsWith("_grey") == false)
		{
			spriteComp.atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(spriteComp.atlas);
		}
	}
	
	/// <summary>
	/// Restores the given atlas only when the sprite is currently on a grey atlas.
	/// </summary>
	private void TurnSpriteToNormalIfNeeded(Transform sprite, UIAtlas originalAtlas)
	{
		if(sprite.GetComponent<UISprite>().atlas.name.EndsWith("_grey")) // Grey ones don't contain the global script so
		{
			sprite.GetComponent<UISprite>().atlas = originalAtlas;
		}
	}
	
	
	// Button callers
	public void CloseResearchCenterButtonClicked()
	{
		// Every public handler opens with this shared debounce check and returns quietly when it
		// fails.
		if(GUIHelper.IsGoodClickTimeFor(ref researchCenterSubMenuLastClickTime) == false)
			return;
		
		// Returns the GUI to its basic state and shows the context menu and building text again.
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
		parentScript.ShowContextMenu(true);
		parentScript.ShowBuildingText(true);
	}
	
	public void CloseGoldConversionButtonClicked()
	{
		if(GUIHelper.IsGoodClickTimeFor(ref researchCenterSubMenuLastClickTime) == false)
			return;
		
		// Return to earlier state
		HideGoldConversionDialog();
		// Brings back the glows that StartBlueprintCombine hid.
		EnableNeededHighlights();
	}
	
	public void BoostElementButtonClicked(GameObject caller)
	{
		if(GUIHelper.IsGoodClickTimeFor(ref researchCenterSubMenuLastClickTime) == false)
			return;
		
		// The bonus is taken from the caller's name: "Button - DoubleBattleRank" splits on '-'
		// into " DoubleBattleRank", which is then trimmed. Enum.Parse throws when the text matches
		// no member.
		selectedBonus = (BlueprintBonusType)System.Enum.Parse(typeof(BlueprintBonusType), caller.name.Split('-')[1].Trim());
		SetBoostSelected(selectedBonus);
	}
	
	public void StartBoostButtonClicked()
	{
		if(GUIHelper.IsGoodClickTimeFor(ref researchCenterSubMenuLastClickTime) == false)
			return;
		
		BlueprintBoost boost = GVar.Instance.user.GetBlueprintBoostData(selectedBonus);
		// Affordability is checked here because SetBoostPrice leaves the start button clickable
		// when the user cannot pay.
		if(GVar.Instance.user.CanAffordBlueprint(boost.costType, GVar.Instance.blueprintBonusProperties[selectedBonus].GetPrice()) == false)
		{
			ActionResult errorResult = ActionResult.NotEnoughBlueprints;
			parentScript.ShowRedNotificationText(errorResult);
			return;
		}
		
		// Achieved the $$$$$$$$$$$$
		GVar.Instance.user.ActivateBlueprintBoost(selectedBonus);
		// Show highlights
		EnableHighlightForButton(selectedBonus);
		// Update amounts, duration etc
		UpdateBlueprintsAmounts();
		// After activation the panel switches to the active layout: no start button, and a
		// countdown to the new end time.
		HideBoostButton();
		SetBoostTimeLeft(GVar.Instance.user.GetBlueprintBoostEndTime(selectedBonus));
	}
	
	public void RealUpgrade()
	{
		// RealUpgrade is the debounced entry point; the popup callback calls DoActualUpgrade
		// directly.
		if(GUIHelper.IsGoodClickTimeFor(ref researchCenterSubMenuLastClickTime) == false)
			return;
		
		// Call same upgrade boost menu method
		DoActualUpgrade();
	}
	
	/// <summary>
	/// Hides every glow and then opens the dialog.
	/// </summary>
	public void StartBlueprintCombine()
	{
		if(GUIHelper.IsGoodClickTimeFor(ref researchCenterSubMenuLastClickTime) == false)
			return;
		
		// Force hide all highlights
		ForceHideAllHighlights();
		// Show gold conversion dialog
		ShowGoldConversionDialog();
	}
	
	public void RealCombine(GameObject caller)
	{
		if(GUIHelper.IsGoodClickTimeFor(ref researchCenterSubMenuLastClickTime) == false)
			return;
		
		// The card is chosen by the prefix of the clicked button's parent name; a name matching
		// none of the three prefixes does nothing.
		string parentName = caller.transform.parent.name;
		GameObject parentGo = null;
		BlueprintType selectedType = BlueprintType.Gold;
		if(parentName.StartsWith("Blue"))
		{
			parentGo = blueConversion;
			selectedType = BlueprintType.Blue;
		}
		else if(parentName.StartsWith("Red"))
		{
			parentGo = redConversion;
			selectedType = BlueprintType.Red;
		}
		else if(parentName.StartsWith("Green"))
		{
			parentGo = greenConversion;
			selectedType = BlueprintType.Green;
		}


		if(parentGo != null)
		{
			// Do the needed changes
			GVar.Instance.user.ConvertBlueprintsToGold(selectedType);
			// Refreshes the card first, since its enabled state depends on the count that the
			// conversion just lowered.
			UpdateConversionElement(parentGo, selectedType);
			UpdateBlueprintsAmounts();

			/*****************   VISUAL   *********************/

			var prefab = parentScript.dailyTasksSubMenu.claimParticleGoldprint;

			// The particle plays only when the prefab exists and the card has a "Goldprint" child,
			// and the sound plays only together with it.
			if(prefab != null)
			{
				// Get position
				Transform posTransform = parentGo.transform.Find("Goldprint");
				if(posTransform != null)
				{
					// Spawned at the Goldprint's world position with the prefab's rotation; the
					// clone keeps the prefab's active flag, so it is switched on next.
					GameObject particleGo = (GameObject)MonoBehaviour.Instantiate(prefab, posTransform.position, prefab.transform.rotation);
					particleGo.SetActive(true);

					if(ControllerHelper.soundManager != null)
					{
						ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.BlueprintFound, -1);
					}
				}
			}
			// Done visual
		}
	}
}
