/*
 * Drives the training sub-menu: a scrollable list of unit cards for the selected training
 * building, a row of unit queue slots plus an alliance request slot, and an upgrade panel for one
 * unit's damage, health and unit size. UpdateTrainingMenuItems is the entry point; it hides the
 * old cards at once, destroys them in the next Update, and has LateUpdate rebuild the cards
 * through the doMenuUpdate flag. Button handlers recover the unit type or slot number by parsing
 * the names given to cloned objects, so those name formats tie the builders to the handlers.
 * Resources, slot contents, levels and costs are all read from and written to GVar.Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrainSubMenu : SubMenuBase 
{
	/// <summary>
	/// trainMenu and upgradeMenu are switched as a pair: PopulateSubMenu and BackButtonPressed show
	/// the card list and hide the upgrade panel, UpgradeButtonClicked does the reverse.
	/// </summary>
	public GameObject trainMenu;
	public GameObject upgradeMenu;
	/// <summary>
	/// The card and slot templates are cloned with NGUITools.AddChild. Each template is activated
	/// just before cloning so the clones come out active, then deactivated again so only the clones
	/// are visible.
	/// </summary>
	public GameObject clonableTrainListItem;
	public GameObject clonableUnitSlotItem;
	/// <summary>
	/// Template for slot positions past the number of unlocked slots; its clones are named
	/// "UnitSlotEmpty N" and show the HQ level that unlocks them.
	/// </summary>
	public GameObject clonableEmptyUnitSlotItem;
	/// <summary>
	/// The request slot is found by child name: "RequestTime", "Amount", "AmountBadge", "Sprite"
	/// and "Button - Request" are all looked up under it by SetupUnitSlots and
	/// SetRequestSlotToRequestedMode.
	/// </summary>
	public GameObject requestSlot;
	
	/// <summary>
	/// Entry i gives the local position of slot i + 1; SetupUnitSlots reads seven entries, so at
	/// least seven positions must be assigned.
	/// </summary>
	public GameObject[] unitSlotPositions;
	
	public GameObject trainingFinishNowButton;
	private bool updateTrainingStuff;
	private int trainingBuildingId; //This is important to indentify what exactly to finish when we press the finish now button.
	
	//Training menu items
	public UILabel trainingMenuTitleLabel;
	
	public UILabel trainingTrainTroopsLabel;
	/// <summary>
	/// The total-time labels, finish-now label and finish-now button are shown and hidden together
	/// by SetStateOfFinishNow.
	/// </summary>
	public UILabel trainingTotalTimeLabel;
	public UILabel trainingTotalTimeValueLabel;
	public UILabel trainingFinishNowLabel;
	
	public UILabel unitNameLabel;
	public UILabel unitDescriptionLabel;
	public UILabel damageLabel;
	public UILabel healthLabel;
	public UILabel unitSizeLabel;
	
	/// <summary>
	/// Each upgrade button is active only while the next level is allowed at the cached HQ level;
	/// otherwise its requirement label shows which HQ level is needed.
	/// </summary>
	public GameObject damageUpgradeButton;
	public UILabel damagePriceLabel;
	public UILabel damageRequirementLabel;
	
	public GameObject healthUpgradeButton;
	public UILabel healthPriceLabel;
	public UILabel healthRequirementLabel;
	
	public GameObject unitSizeUpgradeButton;
	public UILabel unitSizePriceLabel;
	public UILabel unitSizeRequirementLabel;
	
	/// <summary>
	/// Parents of the upgrade panel's level bars. Start sorts their children into the marker, lock
	/// and background lists by name.
	/// </summary>
	public GameObject damageLevelsParent;
	public GameObject healthLevelsParent;
	public GameObject unitSizeLevelsParent;
	
	public UILabel damageTypeLabel;
	public UILabel targetsLabel;
	public UILabel trainingTimeLabel;
	public UILabel movementSpeedLabel;
	public UILabel unitCostRegularLabel;
	public UISprite upgradeMenuUnitSprite;
	
	/// <summary>
	/// Shown only when the player owns at least two buildings that train or develop, so there is
	/// something to cycle to.
	/// </summary>
	public GameObject prevBuildingButton;
	public GameObject nextBuildingButton;
	
	/// <summary>
	/// Particle prefabs instantiated by ShowUpgradeParticle; the wide one is used for the unit-size
	/// bar.
	/// </summary>
	public GameObject upgradeParticleEffectGameObject;
	public GameObject upgradeWideParticleEffectGameObject;	//this is the horizontal version
	
	/// <summary>
	/// trainingSupportedUnits holds what the building can train right now; trainingAllUnits holds
	/// every unit of the building type, and a unit's position in it plus one is shown as the
	/// building level it needs.
	/// </summary>
	private UnitBase.UnitType[] trainingSupportedUnits;
	private UnitBase.UnitType[] trainingAllUnits;
	private BuildingBase lastTrainingBuilding;
	/// <summary>
	/// Cached HQ level, set in UpdateTrainingMenuItems; every check of which upgrade levels are
	/// allowed reads this value, so it must be set before cards or the upgrade panel are built.
	/// </summary>
	private byte hqLevel;
	
	/// <summary>
	/// Gates the per-frame finish-now refresh in Update; set when the menu is filled and cleared by
	/// TrainCloseButtonClicked.
	/// </summary>
	private bool isMenuOpen;
	
	/// <summary>
	/// The unit shown in the upgrade panel; NONE until UpgradeButtonClicked picks one, and every
	/// upgrade click handler acts on it.
	/// </summary>
	private UnitBase.UnitType upgradeUnitType = UnitBase.UnitType.NONE;
	/// <summary>
	/// Marker, lock and background objects of the upgrade panel's three bars, filled once in Start
	/// and switched on and off by the Update* level helpers.
	/// </summary>
	private List<GameObject> upgradeDamageLevels = new List<GameObject>();
	private List<GameObject> upgradeDamageLockLevels = new List<GameObject>();
	private List<GameObject> upgradeDamageLevelBgs = new List<GameObject>();
	private List<GameObject> upgradeHealthLevels = new List<GameObject>();
	private List<GameObject> upgradeHealthLockLevels = new List<GameObject>();
	private List<GameObject> upgradeHealthLevelBgs = new List<GameObject>();
	private List<GameObject> upgradeUnitSizeLevels = new List<GameObject>();
	private List<GameObject> upgradeUnitSizeLockLevels = new List<GameObject>();
	private List<GameObject> upgradeUnitSizeLevelBgs = new List<GameObject>();
	
	/// <summary>
	/// Per-unit references into the current cards' labels and price button, rebuilt on every card
	/// rebuild; UpdateUnitPrices and SetUnitStats read it.
	/// </summary>
	private Dictionary<UnitBase.UnitType, UnitStatistics> unitStatistics = new Dictionary<UnitBase.UnitType, UnitStatistics>();
	/// <summary>
	/// Unit type per queue slot, index 0 for slot 1; NONE marks an empty slot. SetupUnitSlots and
	/// DoTrainingButtonAction keep it in step so GreyScaleNeeded can recolor slots without reading
	/// each slot again.
	/// </summary>
	private UnitBase.UnitType[] currentSlotUnitTypes = {UnitBase.UnitType.NONE, UnitBase.UnitType.NONE, UnitBase.UnitType.NONE, UnitBase.UnitType.NONE, UnitBase.UnitType.NONE, 
		UnitBase.UnitType.NONE, UnitBase.UnitType.NONE, UnitBase.UnitType.NONE};
	
	/// <summary>
	/// Set by UpdateTrainingMenuItems and consumed in LateUpdate, so the card list is rebuilt at
	/// most once per frame.
	/// </summary>
	private bool doMenuUpdate;
	
	/// <summary>
	/// Set with removeThese by AddElementsForDelayedRemoval; Update destroys the collected objects
	/// and clears the flag.
	/// </summary>
	private bool doDelayedRemoval;
	private List<GameObject> removeThese = new List<GameObject>();
	
	//Deal with potential input spam
	private float trainSubMenuLastClickTime;
	
	//--------------------------------------------------------------------------------------------
	
	#region Unity functions
	
	//--------------------------------------------------------------------------------------------
	
	#region Start
	void Start()
	{
		// Hidden at start; ShowFinishNowButtonIfNeeded turns the group on only once a slot of this
		// building has time left.
		SetStateOfFinishNow(false);
		
		// The upgrade panel's bars exist once, so their children are sorted here; each card gets
		// its own lists in InitializeUnitLevels because each card is a new clone.
		if (damageLevelsParent != null)
		{
			AddUpgradeBarChildsToList(damageLevelsParent, upgradeDamageLevels, upgradeDamageLockLevels, upgradeDamageLevelBgs);
		}
		if (healthLevelsParent != null)
		{
			AddUpgradeBarChildsToList(healthLevelsParent, upgradeHealthLevels, upgradeHealthLockLevels, upgradeHealthLevelBgs);
		}
		if (unitSizeLevelsParent != null)
		{
			AddUpgradeBarChildsToList(unitSizeLevelsParent, upgradeUnitSizeLevels, upgradeUnitSizeLockLevels, upgradeUnitSizeLevelBgs);
		}
	}
	#endregion Start
	//--------------------------------------------------------------------------------------------
	
	#region Update
	void Update()
	{
		// Refreshes the finish-now timer and medal price every frame while the menu is open, since
		// the price falls as time passes.
		if (isMenuOpen)
		{
			UpdateTrainingStuffInUpdate();
		}
		
		// Objects collected by AddElementsForDelayedRemoval are destroyed here, one Update after
		// they were hidden.
		if (doDelayedRemoval)
		{
			DoDelayedRemoval();
			doDelayedRemoval = false;
		}
	}
	#endregion Update
	//--------------------------------------------------------------------------------------------
	
	#region LateUpdate
	void LateUpdate()
	{
		// However many times UpdateTrainingMenuItems set the flag, the cards are rebuilt once,
		// after that frame's Update has run.
		if (doMenuUpdate)
		{
			UpdateMenuOnUpdate();
			doMenuUpdate = false;
		}
	}
	#endregion LateUpdate
	//--------------------------------------------------------------------------------------------
	
	#endregion Unity functions
	
	//--------------------------------------------------------------------------------------------
	
	#region Public functions
	
	//--------------------------------------------------------------------------------------------
	
	#region Abstract class overrides
	protected override void PopulateSubMenu()
	{
		// Opening always starts on the card list, with the upgrade panel hidden, and localizes the
		// fixed finish-now texts.
		trainMenu.SetActive(true);
		upgradeMenu.SetActive(false);
		
		LocalizeElementsNeeded();
	}
	#endregion Abstract class overrides
	//--------------------------------------------------------------------------------------------
	
	#region UpdateTrainingStuffInUpdate
	private void UpdateTrainingStuffInUpdate()
	{
		// Nothing is shown until the player base is loaded.
		if (GVar.Instance.playerBase == null)
		{
			return;
		}
		
		//Show Finish now button if slots are in postive time.
		ShowFinishNowButtonIfNeeded();
		
		//Update time left on FinishNowButton
		if (GVar.Instance.playerBase.IsThereAtLeastOneUnitSlotInTrainingInBuilding(trainingBuildingId))
		{
			// Remaining time is measured to the latest completion time among this building's
			// slots, and its medal price is written on the finish-now button with the medal tag
			// appended.
			DateTime highestTimeSoFar = GVar.Instance.playerBase.FindHighestTrainingTimeOfBuilding(trainingBuildingId, GVar.Instance.timestamp);
			TimeSpan timeLeft = highestTimeSoFar - GVar.Instance.timestamp;
			GUIHelper.UpdateButtonText(trainingFinishNowButton, GVar.Instance.ConvertTimeToMedals(timeLeft) + StringHelper.medalsTag,  parentScript.asianFontLoader.LoadCorrectAsianFont());
		}
	}
	#endregion UpdateTrainingStuffInUpdate
	//--------------------------------------------------------------------------------------------
	
	#region Update training menu items
	public void UpdateTrainingMenuItems(BuildingBase bb, bool shouldWeRedoUnitSlots)
	{
		// A null building leaves the menu exactly as it was.
		if (bb == null)
		{
			return;
		}
		//Apparently there are less than 2 train or development buildings so do not show switch buildings buttons
		if (GVar.Instance.playerBase.CountTrainOrDevelopBuildings() < 2)
		{
			prevBuildingButton.SetActive(false);
			nextBuildingButton.SetActive(false);
		}
		else
		{
			prevBuildingButton.SetActive(true);
			nextBuildingButton.SetActive(true);
		}
		
		// trainingBuildingId is what the finish-now, training and slot removal code act on;
		// lastTrainingBuilding is kept for its type, id and boost time.
		trainingBuildingId = bb.id;
		
		// Cached here so that the card rebuild in LateUpdate and the upgrade checks all use the
		// same HQ level.
		hqLevel = GVar.Instance.playerBase.GetHQ().level;
		
		clonableTrainListItem.SetActive(true);
		
		// Every child whose name starts with "Train" is hidden now and destroyed in the next
		// Update, so the old cards disappear at once while UpdateMenuOnUpdate adds the new ones.
		AddElementsForDelayedRemoval(clonableTrainListItem.transform.parent.gameObject, "Train");
		
		lastTrainingBuilding = bb;
		
		//Set title
		GUIHelper.ChangeToAsianFontIfNeeded(trainingMenuTitleLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		// The title is the upper-cased localized building type, the "LEVEL" text and the number,
		// for example the type, "LEVEL" and 3 for a level 3 building.
		trainingMenuTitleLabel.text = LocalizationHelper.GetLocalizedBuildingType(bb.buildingType).ToUpper() + " " + TextManager.GetText("LEVEL") + " " + bb.level;
		
		//this is all units
		trainingSupportedUnits = bb.GetSupportedTrainingUnits();
		trainingAllUnits = bb.GetAllPossibleTrainingUnits();
		
		// The cards are built later in LateUpdate, not in this call.
		doMenuUpdate = true;
		
		// The queue slots hold units of every building, so switching buildings with false keeps
		// the slot objects and only recolors slots whose units this building cannot train.
		if (shouldWeRedoUnitSlots)
		{
			SetupUnitSlots();
		}
		else
		{
			GreyScaleNeeded();
		}
		
		//Show Finish now button if slots are in postive time.
		ShowFinishNowButtonIfNeeded();
		
		// Turns on the per-frame finish-now refresh in Update.
		isMenuOpen = true;
	}
	#endregion Update training menu items
	
	#region UpdateMenuOnUpdate
	/// <summary>
	/// Builds one card per unit in trainingAllUnits: clones the template, fills name, icon, stats
	/// and price, marks units not yet trainable as disabled with their required building level, and
	/// shows upgrade arrows where an affordable upgrade exists outside the tutorial.
	/// </summary>
	private void UpdateMenuOnUpdate()
	{
		// Cleared so the dictionary refers only to the cards made in this pass; the old cards are
		// already queued for destruction.
		unitStatistics.Clear();
		
		//clone and populate
		for (int i = 0, c = trainingAllUnits.Length; i < c; i++)
		{
			UnitBase.UnitType ut = trainingAllUnits[i];
			// NONE entries get no card but still take up an index, so the required level computed
			// below still counts them.
			if (ut == UnitBase.UnitType.NONE)
			{
				continue;
			}
			
			GameObject newTrainlingItem = NGUITools.AddChild(clonableTrainListItem.transform.parent.gameObject, clonableTrainListItem);
			// Name format "Train <index> <unit type number>", for example index 3 and unit type 5
			// give "Train 03 5"; the click handlers split on spaces and parse the third part back
			// to the unit type.
			newTrainlingItem.name = "Train " + i.ToString("D2") + " " + (int)ut;
			
			GUIHelper.ChangeToAsianFontIfNeeded(newTrainlingItem.transform.FindChild("Label - Unit type").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			newTrainlingItem.transform.FindChild("Label - Unit type").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedUnitType(ut).ToUpper();
			
			newTrainlingItem.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetBigIconNameWithUnitType(ut);
			newTrainlingItem.transform.FindChild("Sprite").GetComponent<UISprite>().MakePixelPerfect();
			// MakePixelPerfect resizes the sprite to its native size, so on the iPhone-height UI
			// root the template's scale is copied back over it.
			if (AspectRatioHelper.IsUIRootIphoneHeight())
			{
				newTrainlingItem.transform.FindChild("Sprite").localScale = clonableTrainListItem.transform.Find("Sprite").localScale;
			}
			
			// Collects the card's stat labels and its "NormalButton" price button so SetUnitStats
			// and UpdateUnitPrices can update them later.
			UnitStatistics us = new UnitStatistics();
			us.damageLabel = newTrainlingItem.transform.FindChild("Label - Damage").GetComponent<UILabel>();
			us.healthLabel = newTrainlingItem.transform.FindChild("Label - Health").GetComponent<UILabel>();
			us.unitSizeLabel = newTrainlingItem.transform.FindChild("Label - Unit size").GetComponent<UILabel>();
			us.priceButton = newTrainlingItem.transform.Find("NormalButton");
			
			InitializeUnitLevels(newTrainlingItem, ut, us);
			
			// Stored before SetUnitStats because that method looks the unit up with the dictionary
			// indexer, which throws for a missing key.
			unitStatistics[ut] = us;
			
			SetUnitStats(ut);
			
			//Tutorial script reference for button
			if (ut == UnitBase.UnitType.Rifleman)
			{
				ControllerHelper.inGameGUIController.tutorialSubMenu.trainRiflemanButtonObject = us.priceButton.gameObject; //Used to make the tutorial sequence on which the player must press this button.
			}
			
			//Requirements
			if (DoesTrainingSupportedUnitsContain(ut))
			{
				// A unit the building can train now has no requirement text.
				newTrainlingItem.transform.FindChild("Label - Requirement").GetComponent<UILabel>().text = string.Empty;
			}
			else
			{
				// The required level is the unit's position in trainingAllUnits plus one: a unit
				// at index 2 shows level 3.
				int levelRequired = Array.FindIndex(trainingAllUnits, (item) => { return (item == ut); }) + 1;
				
				GUIHelper.ChangeToAsianFontIfNeeded(newTrainlingItem.transform.FindChild("Label - Requirement").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
				newTrainlingItem.transform.FindChild("Label - Requirement").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedBuildingType(lastTrainingBuilding.buildingType) + " " + TextManager.GetText("LEVEL_SMALL") + " " + levelRequired + TextManager.GetText("WHITESPACE_REQUIRED");
				// Greys the card and redirects its buttons to CannotTrainButtonClicked.
				SetTrainingCardToDisabled(newTrainlingItem.transform);
			}
			
			//Upgrade indication
			if (IsThereUpgradeAvailableForUnitType(ut) && DoesTrainingSupportedUnitsContain(ut) && GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
			{
				// The arrow and the three bar indicators each need an affordable upgrade, a unit
				// the building can train now, and a tutorial that is not running.
				newTrainlingItem.transform.Find("UpgradeButtonArrows").gameObject.SetActive(true);
			}
			else
			{
				newTrainlingItem.transform.Find("UpgradeButtonArrows").gameObject.SetActive(false);
			}
			
			if (IsThereDamageUpgradeAvailableForUnitType(ut) && DoesTrainingSupportedUnitsContain(ut) && GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
			{
				newTrainlingItem.transform.Find("DamageLevelsUpgrade").gameObject.SetActive(true);
			}
			else
			{
				newTrainlingItem.transform.Find("DamageLevelsUpgrade").gameObject.SetActive(false);
			}
			
			if (IsThereHealthUpgradeAvailableForUnitType(ut) && DoesTrainingSupportedUnitsContain(ut) && GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
			{
				newTrainlingItem.transform.Find("HealthLevelsUpgrade").gameObject.SetActive(true);
			}
			else
			{
				newTrainlingItem.transform.Find("HealthLevelsUpgrade").gameObject.SetActive(false);
			}

			if (IsThereSizeUpgradeAvailableForUnitType(ut) && DoesTrainingSupportedUnitsContain(ut) && GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
			{
				newTrainlingItem.transform.Find("UnitSizeLevelsUpgrade").gameObject.SetActive(true);
			}
			else
			{
				newTrainlingItem.transform.Find("UnitSizeLevelsUpgrade").gameObject.SetActive(false);
			}
			
			//Localize "UPGRADE" button text
			GUIHelper.ChangeToAsianFontIfNeeded(newTrainlingItem.transform.Find("UpgradeButton/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			newTrainlingItem.transform.Find("UpgradeButton/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_UPGRADE");
			// The "UPGRADE" label is shrunk to 70 percent for Asian languages.
			if (TextManager.IsAsianLanguage())
			{
				newTrainlingItem.transform.Find("UpgradeButton/Label").GetComponent<UILabel>().transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			}
		}
		
		//Hide the clonable thing
		clonableTrainListItem.SetActive(false);
		
		// After the template is hidden, the grid lays out the new cards and the scroll view is
		// reset to its start.
		clonableTrainListItem.transform.parent.GetComponent<UIGrid>().Reposition();
		clonableTrainListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
		clonableTrainListItem.transform.parent.parent.GetComponent<UIScrollView>().firstPress = true;
	}
	#endregion UpdateMenuOnUpdate
	//--------------------------------------------------------------------------------------------
	
	#region InitializeUnitLevels
	private void InitializeUnitLevels(GameObject unitCardObject, UnitBase.UnitType unitType, UnitStatistics stats)
	{
		// Sorts the children of the card's "DamageLevels", "HealthLevels" and "UnitSizeLevels"
		// objects into the matching marker, lock and background lists of the card's
		// UnitStatistics.
		GameObject damageCardObject = unitCardObject.transform.FindChild("DamageLevels").gameObject;
		if (damageCardObject != null)
		{
			AddUpgradeBarChildsToList(damageCardObject, stats.damageLevels, stats.damageLockLevels, stats.damagLevelsBgs);
		}
		
		GameObject healthCardObject = unitCardObject.transform.FindChild("HealthLevels").gameObject;
		if (healthCardObject != null)
		{
			AddUpgradeBarChildsToList(healthCardObject, stats.healthLevels, stats.healthLockLevels, stats.healtLevelsBgs);
		}
		
		GameObject unitSizeCardObject = unitCardObject.transform.FindChild("UnitSizeLevels").gameObject;
		if (unitSizeCardObject != null)
		{
			AddUpgradeBarChildsToList(unitSizeCardObject, stats.unitSizeLevels, stats.unitSizeLockLevels, stats.unitSizeLevelsBgs);
		}
	}
	#endregion InitializeUnitLevels
	//--------------------------------------------------------------------------------------------
	
	#region SetUnitStats
	private void SetUnitStats(UnitBase.UnitType unitType)
	{
		// Writes the card's stats and price for one unit; the unit must already be in
		// unitStatistics.
		UnitStatistics stats = unitStatistics[unitType];
		
		if (stats != null)
		{
			// Current research levels of the unit; each is used below both for the stat value and
			// for how many bar markers are lit.
			int damageLevelOfUnit = GVar.Instance.playerBase.GetDamageLevelOfUnit(unitType, 1);
			int healthLevelOfUnit = GVar.Instance.playerBase.GetHealthLevelOfUnit(unitType, 1);
			int unitSizeLevelOfUnit = GVar.Instance.playerBase.GetUnitSizeLevelOfUnit(unitType, 1);
			byte unitSizeMaxLevel = GVar.Instance.GetUnitSizeMaxLevel(unitType);
			
			GUIHelper.ChangeToAsianFontIfNeeded(stats.damageLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			// BombRobot shows plain damage; every other unit shows damage per second, the
			// shots-per-second rate times damage per shot, so a rate of 2 with damage 15 reads
			// "30.0".
			if (unitType == UnitBase.UnitType.BombRobot)
			{
				stats.damageLabel.text = TextManager.GetText("DAMAGE_COLON") + GVar.Instance.GetUnitDamage(unitType, damageLevelOfUnit).ToString("0.0");
			}
			else
			{
				stats.damageLabel.text = TextManager.GetText("DPS_COLON") + (Functions.GetShootingRPS(
					GVar.Instance.GetUnitShootingCooldownBetweenShots(unitType),
					GVar.Instance.GetUnitRepeatingFireShotsCount(unitType),
					GVar.Instance.GetUnitShootingCooldownBetweenRepeatingFire(unitType)) * GVar.Instance.GetUnitDamage(unitType, damageLevelOfUnit)).ToString("0.0");
			}
			
			GUIHelper.ChangeToAsianFontIfNeeded(stats.healthLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			stats.healthLabel.text = TextManager.GetText("HEALTH_COLON") + GVar.Instance.GetUnitHealth(unitType, healthLevelOfUnit).ToString("0");
			
			GUIHelper.ChangeToAsianFontIfNeeded(stats.unitSizeLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			stats.unitSizeLabel.text = TextManager.GetText("UNIT_SIZE_COLON") + GVar.Instance.GetUnitSize(unitType, unitSizeLevelOfUnit).ToString("0");
			
			// The training price depends on the unit-size level and uses the unit's own cost type;
			// unaffordable prices are shown in red.
			UpdateTrainingPriceInButton(stats.priceButton, new GameResource(GVar.Instance.GetUnitTrainingPriceAtLevel(unitType, unitSizeLevelOfUnit), GVar.Instance.GetUnitTrainingCostType(unitType)));

			//Levels
			UpdateLevelsInfo(stats.damageLevels, damageLevelOfUnit);
			// The bar is as long as the damage levels available at the highest building level;
			// markers up to the current level are lit, locks cover levels the current HQ level
			// does not allow, and levels beyond the bar length are hidden.
			byte damageLocksAmount = GVar.Instance.GetUnitDamageUpgradeLevelsAvailable(unitType, BuildHelper.maxBuildingLevel);
			UpdateLevelLocks(stats.damageLockLevels, GVar.Instance.GetUnitDamageUpgradeLevelsAvailable(unitType, hqLevel), damageLocksAmount);
			UpdateUnitSizeBgs(stats.damagLevelsBgs, damageLocksAmount);
			
			UpdateLevelsInfo(stats.healthLevels, healthLevelOfUnit);
			byte healthLocksAmount = GVar.Instance.GetUnitHealthUpgradeLevelsAvailable(unitType, BuildHelper.maxBuildingLevel);
			UpdateLevelLocks(stats.healthLockLevels, GVar.Instance.GetUnitHealthUpgradeLevelsAvailable(unitType, hqLevel), healthLocksAmount);
			UpdateUnitSizeBgs(stats.healtLevelsBgs, healthLocksAmount);
			
			UpdateLevelsInfo(stats.unitSizeLevels, unitSizeLevelOfUnit);
			// For unit size the bar length is the unit's maximum size level instead of an HQ-based
			// count.
			UpdateLevelLocks(stats.unitSizeLockLevels, GVar.Instance.GetUnitSizeUpgradeLevelsAvailable(unitType, hqLevel), unitSizeMaxLevel);
			UpdateUnitSizeBgs(stats.unitSizeLevelsBgs, unitSizeMaxLevel);
		}
	}
	#endregion SetUnitStats
	//--------------------------------------------------------------------------------------------
	
	#region TrainCloseButtonClicked
	public void TrainCloseButtonClicked()
	{
		// Clicks arriving too close to the previous one are dropped; the same timestamp is shared
		// by all the throttled handlers.
		if (!GUIHelper.IsGoodClickTimeFor(ref trainSubMenuLastClickTime))
		{
			return;
		}
		
		// Returns the GUI to the basic state and brings back the context menu and building text.
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
		parentScript.ShowContextMenu(true);
		parentScript.ShowBuildingText(true);
		
		// Stops the per-frame finish-now refresh.
		isMenuOpen = false;
	}
	#endregion TrainCloseButtonClicked
	//--------------------------------------------------------------------------------------------
	
	#region CannotTrainButtonClicked
	public void CannotTrainButtonClicked(GameObject caller)
	{
		//Send feedback
		string callerName = caller.transform.parent.name;
		// Disabled cards route their button here; the unit type is parsed from the card name as in
		// TrainButtonClicked and the required building level is shown as a red notice.
		if (callerName.Contains("Train"))
		{
			string[] array = callerName.Split(' ');
			UnitBase.UnitType ut = (UnitBase.UnitType)int.Parse(array[2]);
			
			int levelRequired = Array.FindIndex(trainingAllUnits, (item) => { return (item == ut); }) + 1;
			
			parentScript.ShowRedNotificationText(TextManager.GetText("LEVEL_CAPITAL") + levelRequired + " " + LocalizationHelper.GetLocalizedBuildingType(lastTrainingBuilding.buildingType) + TextManager.GetText("WHITESPACE_REQUIRED") + "!", typeof(TrainSubMenu).Name);
		}
	}
	#endregion CannotTrainButtonClicked
	//--------------------------------------------------------------------------------------------
	
	#region TrainButtonClicked
	public void TrainButtonClicked(GameObject caller)
	{
		// The clicked button's parent is the card, whose name carries the unit type.
		string callerName = caller.transform.parent.name;
		if (callerName.Contains("Train"))
		{
			string[] array = callerName.Split(' ');
			UnitBase.UnitType ut = (UnitBase.UnitType)int.Parse(array[2]);
			
			// The amount trained is the unit size at the unit's current size level.
			DoTrainingButtonAction(ut, GVar.Instance.GetUnitSizeAtLevel(ut, GVar.Instance.playerBase.GetUnitSizeLevelOfUnit(ut, 1)));

			ShowFinishNowButtonIfNeeded();
		
			// Spending resources may make other prices unaffordable, so every card's price color
			// is refreshed.
			UpdateUnitPrices();
		}
	}
	#endregion TrainButtonClicked
	//--------------------------------------------------------------------------------------------
	
	
	
	#region FinishTrainingButtonClicked
	public void FinishTrainingButtonClicked()
	{
		// During the tutorial, finishing is allowed only at the BuildTroops6 step.
		if (!GUIHelper.IsGoodClickTimeFor(ref trainSubMenuLastClickTime))
		{
			return;
		}
		
		if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started && GVar.Instance.user.tutorial.currentStep != TutorialStep.BuildTroops6) //LAST STEP TUTORIAL
		{
			return;
		}
		
		// The medal cost is derived from the time left until the building's last slot completes.
		DateTime highestTimeSoFar = GVar.Instance.playerBase.FindHighestTrainingTimeOfBuilding(trainingBuildingId, GVar.Instance.timestamp);
		TimeSpan timeLeft = highestTimeSoFar - GVar.Instance.timestamp;
		GameResource cost = new GameResource(GVar.Instance.ConvertTimeToMedals(timeLeft), GameResource.ResourceType.Medals);
		
		//You cannot afford cost
		if (!GVar.Instance.user.CanAfford(cost))
		{
			// When medals are short, the popup is given the shortfall, the cost minus the medals
			// held.
			parentScript.finishWithMedalsPopup.SetGoToShopAction(cost.amount - GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals));
			return;
		}
		// After finishing, all slot objects are rebuilt rather than tracking which slots changed.
		GVar.Instance.playerBase.FinishTrainingOfSlotsRelatedToBuilding(trainingBuildingId);
		
		//Instead of looking for which slot is its only sure this way.
		SetupUnitSlots();
		
		//Show Finish now button if slots are in postive time.
		ShowFinishNowButtonIfNeeded();
	}
	#endregion FinishTrainingButtonClicked
	//--------------------------------------------------------------------------------------------
	
	#region UpgradeButtonClicked
	public void UpgradeButtonClicked(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref trainSubMenuLastClickTime))
		{
			return;
		}
		
		// Upgrades cannot be opened while the tutorial runs.
		if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
		{
			return;
		}
		
		string callerName = caller.transform.parent.name;
		
		if (callerName.Contains("Train"))
		{
			string[] array = callerName.Split(' ');
			UnitBase.UnitType ut = (UnitBase.UnitType)int.Parse(array[2]);
			
			// Swaps to the upgrade panel and fills it for the unit parsed from the card name.
			trainMenu.SetActive(false);
			upgradeMenu.SetActive(true);
			
			PopulateUpgradeMenu(ut);
		}
	}
	#endregion UpgradeButtonClicked
	//--------------------------------------------------------------------------------------------
	
	#region BackButtonPressed
	public void BackButtonPressed(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref trainSubMenuLastClickTime))
		{
			return;
		}
		
		trainMenu.SetActive(true);
		upgradeMenu.SetActive(false);
		
		// Affordability may have changed in the upgrade panel, so the card indicators are
		// recomputed on return.
		RecheckUpgradeIndicators();
	}
	#endregion BackButtonPressed
	//--------------------------------------------------------------------------------------------
	
	#region RemoveUnitFromSlot
	public void RemoveUnitFromSlot(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref trainSubMenuLastClickTime))
		{
			return;
		}
		
		// Slots cannot be emptied while the tutorial runs.
		if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
		{
			return;
		}
		
		string callerName = caller.transform.parent.name;
		
		if (callerName.Contains("UnitSlot"))
		{
			string[] array = callerName.Split(' ');
			// Slot objects are named "UnitSlot N" with N from 1, so "UnitSlot 3" yields 3 and the
			// slot array is read at index 2.
			int slotChosen = int.Parse(array[1]);
			
			if (!GVar.Instance.playerBase.unitSlots[slotChosen - 1].isTrainingCompleted)
			{
				// The training event is removed first because it is looked up by the slot's
				// completion time, which has to be read while the slot still holds its unit.
				GVar.Instance.playerBase.gameEventSystem.RemoveEvent(GameEventType.Training, GVar.Instance.playerBase.GetCompletionTimeOfSlot(slotChosen));
				GVar.Instance.playerBase.CancelTrainingOfSlot(slotChosen);
				
				// The building's overhead text may need to move once its training queue changes.
				parentScript.RecheckBuildingTextPositionIfNeeded(trainingBuildingId);
				
				SetupUnitSlots();
				
				//Show Finish now button if slots are in postive time.
				ShowFinishNowButtonIfNeeded();
				
				// Troops in the scene are reset to their follow points; the PeopleController is
				// looked up by tag and skipped if absent.
				GameObject peopleControllerGO = GameObject.FindGameObjectWithTag("PeopleController");
				if (peopleControllerGO != null)
				{
					PeopleController peopleControllerScript = peopleControllerGO.GetComponent<PeopleController>();
					if (peopleControllerScript != null)
					{
						peopleControllerScript.ResetTroopsFollowToPoints();
					}
				}
			}
			else
			{
				// A slot that has completed training is not removed here; the popup is given the
				// slot number to warn about removing it.
				parentScript.finishWithMedalsPopup.SetRemoveUnitWarning(slotChosen);
			}
		}
		
		// Runs after every unthrottled click outside the tutorial, whichever branch was taken.
		UpdateUnitPrices();
	}
	#endregion RemoveUnitFromSlot
	//--------------------------------------------------------------------------------------------
	
	#region DamageUpgradeClicked
	public void DamageUpgradeClicked(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref trainSubMenuLastClickTime))
		{
			return;
		}
		
		// 11 is the damage level cap checked here; lower caps from the HQ level are enforced by
		// hiding the upgrade button.
		int currentLevel = GVar.Instance.playerBase.GetDamageLevelOfUnit(upgradeUnitType, 1);
		
		//Max level reached
		if (currentLevel >= 11)
		{
			return;
		}
		
		// The cost is that of the next level, current level plus one.
		GameResource cost = GVar.Instance.GetUnitDamageUpgradeCostAtLevel(upgradeUnitType, (byte)(currentLevel + 1));
		
		//You can afford it
		if (GVar.Instance.user.CanAfford(cost))
		{
			GVar.Instance.playerBase.UpgradeUnitDamage(upgradeUnitType);
			// UpdateUpgradeMenuItem rereads the new level, then the particle is placed on the bar
			// marker whose name ends with the new level number.
			UpdateUpgradeMenuItem();
			
			//Do particle effect
			ShowUpgradeParticle(GetFromListWhichHasNumberXInName(upgradeDamageLevels, (currentLevel + 1)).transform.position, false);
		}
		//You cannot afford
		else
		{
			// When the player cannot afford the upgrade, the popup gets the shortfall and a damage
			// upgrade action.
			GameResource neededResourceAmount = GVar.Instance.user.HowMuchMoreIsNeededFor(cost);
			
			parentScript.ShowFinishWithMedalsPopup(true);
			parentScript.finishWithMedalsPopup.SetNotEnoughResources(neededResourceAmount);
			parentScript.finishWithMedalsPopup.SetUpgradeTroopsAction(upgradeUnitType, neededResourceAmount, ResearchType.Damage);
		}
		
		UpdateUnitPrices();
	}
	#endregion DamageUpgradeClicked
	//--------------------------------------------------------------------------------------------
	
	#region HealthUpgradeClicked
	public void HealthUpgradeClicked(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref trainSubMenuLastClickTime))
		{
			return;
		}
		
		// Same flow as DamageUpgradeClicked, with the health level, the same cap of 11 and a
		// health upgrade action.
		int currentLevel = GVar.Instance.playerBase.GetHealthLevelOfUnit(upgradeUnitType, 1);
		
		//Max level reached
		if (currentLevel >= 11)
		{
			return;
		}
		
		GameResource cost = GVar.Instance.GetUnitHealthUpgradeCostAtLevel(upgradeUnitType, (byte)(currentLevel + 1));
		
		//You can afford it
		if (GVar.Instance.user.CanAfford(cost))
		{
			GVar.Instance.playerBase.UpgradeUnitHealth(upgradeUnitType);
			UpdateUpgradeMenuItem();
			
			//Do particle effect
			ShowUpgradeParticle(GetFromListWhichHasNumberXInName(upgradeHealthLevels, (currentLevel + 1)).transform.position, false);
		}
		//You cannot afford
		else
		{
			GameResource neededResourceAmount = GVar.Instance.user.HowMuchMoreIsNeededFor(cost);
			
			parentScript.ShowFinishWithMedalsPopup(true);
			parentScript.finishWithMedalsPopup.SetNotEnoughResources(neededResourceAmount);
			parentScript.finishWithMedalsPopup.SetUpgradeTroopsAction(upgradeUnitType, neededResourceAmount, ResearchType.Health);
		}
		
		UpdateUnitPrices();
	}
	#endregion HealthUpgradeClicked
	//--------------------------------------------------------------------------------------------
	
	#region UnitSizeUpgradeClicked
	public void UnitSizeUpgradeClicked(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref trainSubMenuLastClickTime))
		{
			return;
		}
		
		// Unlike damage and health, the cap here is the unit's own maximum size level.
		int currentLevel = GVar.Instance.playerBase.GetUnitSizeLevelOfUnit(upgradeUnitType, 1);
		
		//Max level reached
		if (currentLevel >= GVar.Instance.GetUnitSizeMaxLevel(upgradeUnitType))
		{
			return;
		}
		
		GameResource cost = GVar.Instance.GetUnitSizeUpgradeCostAtLevel(upgradeUnitType, (byte)(currentLevel + 1));
		
		//You can afford it
		if (GVar.Instance.user.CanAfford(cost))
		{
			// The unit-size bar uses the wide particle effect.
			GVar.Instance.playerBase.UpgradeUnitSize(upgradeUnitType);
			UpdateUpgradeMenuItem();
			
			//Do particle effect
			ShowUpgradeParticle(GetFromListWhichHasNumberXInName(upgradeUnitSizeLevels, (currentLevel + 1)).transform.position, true);
		}
		//You cannot afford
		else
		{
			// The popup gets the shortfall and a unit-size upgrade action.
			GameResource neededResourceAmount = GVar.Instance.user.HowMuchMoreIsNeededFor(cost);
			
			parentScript.ShowFinishWithMedalsPopup(true);
			parentScript.finishWithMedalsPopup.SetNotEnoughResources(neededResourceAmount);
			parentScript.finishWithMedalsPopup.SetUpgradeTroopsAction(upgradeUnitType, neededResourceAmount, ResearchType.UnitSize);
		}
		
		UpdateUnitPrices();
	}
	#endregion UnitSizeUpgradeClicked
	//--------------------------------------------------------------------------------------------
	
	#region RequestButtonClicked
	public void RequestButtonClicked()
	{
		//Only if in Alliance
		if (GVar.Instance.user.allianceId > 0)
		{
			//Is requesting active?
			if (GVar.Instance.playerBase.requestUnitSlot.GetRequestState() == Base.RequestUnitSlot.RequestState.RequestReceivedAndUsed &&
				GVar.Instance.playerBase.GetRequestSlotRequestEndTime() > GVar.Instance.timestamp)
			{
				// A used request with time left until its end can be reset early; the price is the
				// medal value of the remaining time, and DoRequestReset is handed to the
				// confirmation popup.
				int cost = GVar.Instance.ConvertTimeToMedals(GVar.Instance.playerBase.GetRequestSlotRequestEndTime() - GVar.Instance.timestamp);
				parentScript.finishWithMedalsPopup.ShowRequestResetConfirmationPopup(cost, DoRequestReset);
				return;
			}
			else
			{
				// Any other state starts a new request and restarts the cooldown.
				SetRequestSlotToRequestedMode();
				
				if (GVar.Instance.loadFromNet)
				{
					// The server is told only when the game runs online.
					NetClient.SendCommand("RequestTroops", 0);
				}
			}
		}
		else
		{
			// Players without an alliance, allianceId 0 or lower, only get a red notice.
			parentScript.ShowRedNotificationText(TextManager.GetText("REQUEST_NO_ALLIANCE"), typeof(TrainSubMenu).Name);
		}
	}
	#endregion RequestButtonClicked
	//--------------------------------------------------------------------------------------------
	
	#region SetRequestSlotToRequestedMode
	private void SetRequestSlotToRequestedMode()
	{
		// Clears the slot and sets the end time to now plus the cooldown in hours, so a cooldown
		// of 4 gives an end four hours from the current timestamp.
		GVar.Instance.playerBase.EmptyRequestSlot();
		GVar.Instance.playerBase.SetRequestSlotRequestEndTime(GVar.Instance.timestamp.AddHours(GVar.Instance.requestUnitsCooldownInHours));
		
		// The timer counts down to that end time and the request button is hidden until
		// SetupUnitSlots shows it again.
		GameObject timerLabel = requestSlot.transform.Find("RequestTime").gameObject;
		AddAndOrUpdateRequestTimer(timerLabel, TextManager.GetText("REQUEST_ACTIVE_COLON"));
		HideRequestButton(requestSlot.transform.Find("Button - Request"));
	}
	#endregion SetRequestSlotToRequestedMode
	//--------------------------------------------------------------------------------------------
	
	#region DoRequestReset
	private bool DoRequestReset()
	{
		// Nothing to reset once the timer has already expired; false is returned.
		if (GVar.Instance.playerBase.GetRequestSlotRequestEndTime() < GVar.Instance.timestamp)
		{
			Debug.Log("Cannot reset request timer since request timer is OFF");
			return false;
		}
		
		// The price is recomputed from the time left at this moment, which can be lower than the
		// amount shown when the popup opened.
		int cost = GVar.Instance.ConvertTimeToMedals(GVar.Instance.playerBase.GetRequestSlotRequestEndTime() - GVar.Instance.timestamp);
		GameResource pleaseLetMeIn = new GameResource(cost, GameResource.ResourceType.Medals);
		
		if (!GVar.Instance.user.CanAfford(pleaseLetMeIn))
		{
			// Short on medals: the shop action gets the shortfall and true is returned.
			parentScript.finishWithMedalsPopup.SetGoToShopAction(cost - GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals));
			return true;
		}
		
		// The medals are spent, recorded through Statistics and TDGAItem, and a new request is
		// started with its own fresh cooldown.
		GVar.Instance.user.UseResource(pleaseLetMeIn);
		Statistics.sendSuc(Statistics.MainID_UseRes, Statistics.SubID_RequestReset, "|" + GameResource.ResourceType.Medals.ToString() + "|" + cost);
        TDGAItem.OnPurchase(Statistics.SubID_RequestReset,3, cost);
		SetRequestSlotToRequestedMode();
		
		if (GVar.Instance.loadFromNet)
		{
			// Online games send "ForceRequestTroops" instead of the normal "RequestTroops".
			NetClient.SendCommand("ForceRequestTroops", 0);
		}
		
		return false;
	}
	#endregion DoRequestReset
	//--------------------------------------------------------------------------------------------
	
	#region NextTrainBuilding
	public void NextTrainBuilding()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref trainSubMenuLastClickTime))
		{
			return;
		}
		
		// The next building after the current one by id; null leaves the menu as it is.
		BuildingBase bb = GVar.Instance.playerBase.GetNextTrainOrDevelopBuilding(lastTrainingBuilding.id);
		
		//Jumped to another type?
		if (bb != null)
		{
			// Another training building keeps this menu and its slot objects; a developing
			// building switches the GUI to the Develop state without animation.
			if (bb.DoesSupport(BuildingBase.BuildingActions.Train))
			{
				//stay here
				UpdateTrainingMenuItems(bb, false);
			}
			else if (bb.DoesSupport(BuildingBase.BuildingActions.Develop))
			{
				parentScript.ForceChangeStateToWithOutAnimation(InGameGUIController.InGameGUIState.Develop);
			}
		}
	}
	#endregion NextTrainBuilding
	//--------------------------------------------------------------------------------------------
	
	#region PreviousTrainBuilding
	public void PreviousTrainBuilding()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref trainSubMenuLastClickTime))
		{
			return;
		}
		
		// Mirror of NextTrainBuilding, stepping to the previous building.
		BuildingBase bb = GVar.Instance.playerBase.GetPreviousTrainOrDevelopBuilding(lastTrainingBuilding.id);
		
		//Jumped to another type?
		if (bb != null)
		{
			if (bb.DoesSupport(BuildingBase.BuildingActions.Train))
			{
				//stay here
				UpdateTrainingMenuItems(bb, false);
			}
			else if (bb.DoesSupport(BuildingBase.BuildingActions.Develop))
			{
				parentScript.ForceChangeStateToWithOutAnimation(InGameGUIController.InGameGUIState.Develop);
			}
		}
	}
	#endregion PreviousTrainBuilding
	//--------------------------------------------------------------------------------------------
	
	#region DoTrainingButtonAction
	public void DoTrainingButtonAction(UnitBase.UnitType unitToTrain, byte trainAmount)
	{
		// Training needs a free queue slot; with none, a notice is shown and nothing is spent.
		if (GVar.Instance.playerBase.GetAmountOfEmptySlots() == 0)
		{
			parentScript.ShowRedNotificationText(LocalizationHelper.GetActionResultText(ActionResult.NoSpaceInUnitSlots), typeof(TrainSubMenu).Name); 
			return;
		}
		
		//Check if you can afford
		int levelForUnit = GVar.Instance.playerBase.GetUnitSizeLevelOfUnit(unitToTrain, 1);
		// The price is taken at the unit's current size level, the same level that set trainAmount
		// in TrainButtonClicked.
		GameResource cost = new GameResource(GVar.Instance.GetUnitTrainingPriceAtLevel(unitToTrain, levelForUnit), GVar.Instance.GetUnitTrainingCostType(unitToTrain));
		
		//You cannot afford cost
		if (!GVar.Instance.user.CanAfford(cost))
		{
			// When the player cannot afford it, the popup gets the shortfall and a build action
			// carrying the unit, amount and full cost.
			GameResource neededResourceAmount = GVar.Instance.user.HowMuchMoreIsNeededFor(cost);
			
			parentScript.ShowFinishWithMedalsPopup(true);
			parentScript.finishWithMedalsPopup.SetNotEnoughResources(neededResourceAmount);
			parentScript.finishWithMedalsPopup.SetBuildTroopsAction(unitToTrain, trainAmount, cost);
			return;
		}

		//Can afford cost
		GVar.Instance.user.UseResource(cost);
		// The spend is recorded with the unit, size level, resource type and amount.
		Statistics.sendSuc(Statistics.MainID_UseRes, Statistics.SubID_TrainingCost, unitToTrain.ToString() + levelForUnit + "|" + cost.type.ToString() + "|" + cost.amount);
        TDGAItem.OnUse(cost.type.ToString() + Statistics.SubID_TrainingCost, cost.amount);

		// Slot ids start at 1; the cache array below is indexed with id minus one.
		int firstEmptySlotId = GVar.Instance.playerBase.FindFirstEmptyUnitSlot();																								
		// Reserves trainAmount new unit ids and fills the slot with them, the building, the
		// training time for the size level and the amount paid.
		GVar.Instance.playerBase.SetTrainingOfSlot(firstEmptySlotId, new List<int>(GVar.Instance.playerBase.GetNextXUnitIdsAndIncreaseAfter(trainAmount)), unitToTrain, 
			trainingBuildingId, GVar.Instance.GetUnitTrainingTimeInSeconds(unitToTrain, levelForUnit), cost.amount);
		
		//Cache it for greyscale useage
		currentSlotUnitTypes[firstEmptySlotId - 1] = unitToTrain;
		// The existing slot object is updated in place instead of rebuilding every slot;
		// inThisBuilding is true because the unit was just trained here.
		SetUnitSlotGuiToUnit(clonableUnitSlotItem.transform.parent.Find("UnitSlot " + firstEmptySlotId), unitToTrain, trainAmount, 
			GVar.Instance.playerBase.GetIsTrainingCompletedOfSlot(firstEmptySlotId), GVar.Instance.playerBase.GetStartTimeOfSlot(firstEmptySlotId), GVar.Instance.playerBase.GetCompletionTimeOfSlot(firstEmptySlotId), 
			GVar.Instance.playerBase.IsThisSlotCurrentTrainingItem(firstEmptySlotId), true, lastTrainingBuilding.boostCompletedTime);
		
		//this building which has the slot must have an IDLE timer set up
		GVar.Instance.playerBase.gameEventSystem.AddEvent(new GameEvent(GameEventType.Training, GVar.Instance.playerBase.GetCompletionTimeOfSlot(firstEmptySlotId), trainingBuildingId));
		// Sets up the building's training timer and moves its text if needed.
		parentScript.SetupTimerToTraining(ControllerHelper.touchClicker.GetBuildingGuiTargetWithId(trainingBuildingId), GVar.Instance.playerBase.GetBuildingWithId(trainingBuildingId), false);
		parentScript.RecheckBuildingTextPositionIfNeeded(trainingBuildingId);
		
		if (GVar.Instance.loadFromNet)
		{
			// Online games tell the server about the new units.
			NetClient.SendAddUnitCommand(unitToTrain, trainAmount, trainingBuildingId, true);
		}
	}
	#endregion DoTrainingButtonAction
	//--------------------------------------------------------------------------------------------
	
	#region Greyscale stuff
	private void GreyScaleNeeded()
	{
		// Recolors existing slot objects for the current building without rebuilding them: units
		// this building can train use the regular atlases, others the greyscale ones.
		int max = GVar.Instance.playerBase.GetMaxUnitSlots();
		for (int i = 0; i < max; i++)
		{
			Transform slot = clonableUnitSlotItem.transform.parent.Find("UnitSlot " + (i + 1));
			if (slot != null)
			{
				//Empty slot, nothing needed for that
				if (currentSlotUnitTypes[i] == UnitBase.UnitType.NONE)
				{
					continue;
				}
				
				// Occupied slots whose unit this building can train go back to white and the
				// template's atlases; others are greyscaled only if their atlas name does not
				// already end in "_grey", so a grey atlas is not converted again.
				if (Array.Exists<UnitBase.UnitType>(lastTrainingBuilding.GetAllPossibleTrainingUnits(), (element) => {return element == currentSlotUnitTypes[i];}))
				{
					slot.Find("Sprite").GetComponent<UISprite>().color = Color.white;
					
					UseRegularAtlasesForUnitSlot(slot);
				}
				else if (!slot.Find("Sprite").GetComponent<UISprite>().atlas.name.EndsWith("_grey"))
				{
					UseGreyscaleAtlasesForUnitSlot(slot);
				}
			}
		}
	}
	#endregion GreyScaleNeeded
	//--------------------------------------------------------------------------------------------
	
	#endregion Public functions
	
	//--------------------------------------------------------------------------------------------
	
	#region Private functions
	
	//--------------------------------------------------------------------------------------------
	
	#region DoesTrainingSupportedUnitsContain
	private bool DoesTrainingSupportedUnitsContain(UnitBase.UnitType ut)
	{
		// Linear scan of the currently trainable units; an empty list returns false.
		for (int i = 0; i < trainingSupportedUnits.Length; i++)
		{
			if (ut == trainingSupportedUnits[i])
			{
				return true;
			}
		}
		return false;
	}
	#endregion DoesTrainingSupportedUnitsContain
	//--------------------------------------------------------------------------------------------
	
	#region UpdateTrainingPriceInButton
	private void UpdateTrainingPriceInButton(Transform buttonTransform, GameResource newCost)
	{
		string colorString = string.Empty;
		// Unaffordable prices get the red NGUI color code in front of the amount and resource
		// icon.
		if (!GVar.Instance.user.CanAfford(newCost))
		{
			colorString = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
		}
		
		buttonTransform.Find("Price").GetComponent<UILabel>().text = colorString + StringHelper.GetSpaceToResourceAmount(newCost.amount) + newCost.GetTypeNguiIcon();
	}
	#endregion UpdateTrainingPriceInButton
	//--------------------------------------------------------------------------------------------
	
	#region SetUnitSlotGuiToEmpty
	private void SetUnitSlotGuiToEmpty(Transform unitSlotTransform)
	{
		// An empty slot is hidden by clearing colors and texts rather than deactivating it, and
		// its remove button is disabled.
		unitSlotTransform.Find("Amount").GetComponent<UILabel>().text = string.Empty;
		unitSlotTransform.Find("Sprite").GetComponent<UISprite>().color = Color.clear;
		unitSlotTransform.Find("AmountBadge").GetComponent<UISprite>().color = Color.clear;
		unitSlotTransform.Find("Button - Remove/Remove").GetComponent<UILabel>().color = Color.clear;
		GUIHelper.DisableBasicButtonIfNeeded(unitSlotTransform.Find("Button - Remove").gameObject);
		
		unitSlotTransform.Find("Progress Bar").gameObject.SetActive(false);
		
		unitSlotTransform.Find("Time").GetComponent<UILabel>().text = string.Empty;
	}
	#endregion SetUnitSlotGuiToEmpty
	//--------------------------------------------------------------------------------------------
	
	#region SetUnitSlotGuiToUnit
	private void SetUnitSlotGuiToUnit(Transform unitSlotTransform, UnitBase.UnitType ut, int amount, bool isTrainingCompleted, 
		DateTime startTime, DateTime completionTime, bool isCurrent, bool inThisBuilding, DateTime boostEndTime)
	{
		// Fills a slot with the unit's icon, amount badge and enabled remove button.
		unitSlotTransform.Find("Amount").GetComponent<UILabel>().text = amount.ToString();
		unitSlotTransform.Find("Sprite").GetComponent<UISprite>().color = Color.white;
		unitSlotTransform.Find("AmountBadge").GetComponent<UISprite>().color = Color.white;
		
		unitSlotTransform.Find("Button - Remove/Remove").GetComponent<UILabel>().color = Color.white;
		GUIHelper.ChangeToAsianFontIfNeeded(unitSlotTransform.Find("Button - Remove/Remove").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		unitSlotTransform.Find("Button - Remove/Remove").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_REMOVE");
		
		GUIHelper.EnableBasicButtonIfNeeded(unitSlotTransform.Find("Button - Remove").gameObject);

		unitSlotTransform.Find("Sprite").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetSmallIconNameWithUnitType(ut);
		// A unit this building cannot train is greyed, unless its sprite already uses a greyscale
		// atlas.
		if (!inThisBuilding && !unitSlotTransform.Find("Sprite").GetComponent<UISprite>().atlas.name.EndsWith("_grey"))
		{
			UseGreyscaleAtlasesForUnitSlot(unitSlotTransform);
		}
		
		// A slot still training gets a countdown and progress bar; a finished slot shows neither.
		if (!isTrainingCompleted)
		{
			GUIHelper.ChangeToAsianFontIfNeeded(unitSlotTransform.Find("Time").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			unitSlotTransform.Find("Time").GetComponent<UILabel>().text = TimerHandler.GetStringFromTimeSpan(completionTime - GVar.Instance.timestamp);
			
			// SimpleTimer and SimpleProgress are added to the slot's objects; slots are fresh
			// clones or slots just cleared by SetUnitSlotGuiToEmpty, so each slot gets one of
			// each.
			unitSlotTransform.Find("Time").gameObject.AddComponent<SimpleTimer>();
			// The timer is given the building's boost end time and boost factor and the "WAITING"
			// text.
			unitSlotTransform.Find("Time").GetComponent<SimpleTimer>().InitToLifeTime(startTime, completionTime, boostEndTime, GVar.Instance.trainingBuildingBoostFactor, string.Empty, TextManager.GetText("WAITING"));
			
			if (TextManager.IsAsianLanguage())
			{
				unitSlotTransform.Find("Time").gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			}
			
			unitSlotTransform.Find("Progress Bar").gameObject.SetActive(true);
			unitSlotTransform.Find("Progress Bar").gameObject.AddComponent<SimpleProgress>();
			unitSlotTransform.Find("Progress Bar").GetComponent<SimpleProgress>().InitToLifeTime(startTime, completionTime);
		}
		else
		{
			unitSlotTransform.Find("Progress Bar").gameObject.SetActive(false);
			unitSlotTransform.Find("Time").GetComponent<UILabel>().text = string.Empty;
		}
	}
	#endregion SetUnitSlotGuiToUnit
	//--------------------------------------------------------------------------------------------
	
	#region SetupUnitSlots
	public void SetupUnitSlots()
	{
		// Both templates are activated so clones start active; they are hidden again at the end.
		clonableUnitSlotItem.SetActive(true);
		clonableEmptyUnitSlotItem.SetActive(true);
		
		// Old slot objects are removed by name before new ones are made.
		RemoveGuiUnitSlots();
		
		// Seven slot positions are always filled: the first GetMaxUnitSlots get real slots, the
		// rest show the HQ level that unlocks them.
		int maxUnitSlots = 7;
		int currentUnitSlots = GVar.Instance.playerBase.GetMaxUnitSlots();
		
		for (int i = 0; i < maxUnitSlots; i++)
		{
			GameObject unitSlotGO = null;
			
			if (i < currentUnitSlots)
			{
				unitSlotGO = NGUITools.AddChild(clonableUnitSlotItem.transform.parent.gameObject, clonableUnitSlotItem);
				unitSlotGO.name = "UnitSlot " + (i+1);
				unitSlotGO.transform.localPosition = unitSlotPositions[i].transform.localPosition;
				
				// Occupied slots update the cache and show their unit; empty ones are marked NONE
				// and cleared.
				if (GVar.Instance.playerBase.GetUnitTypeInSlot(i + 1) != UnitBase.UnitType.NONE)
				{
					currentSlotUnitTypes[i] = GVar.Instance.playerBase.GetUnitTypeInSlot(i + 1);
					// Whether the current building can train the slot's unit, which decides if the
					// slot is greyed.
					bool isCurrent = Array.Exists<UnitBase.UnitType>(lastTrainingBuilding.GetAllPossibleTrainingUnits(), (element) => {return element == GVar.Instance.playerBase.GetUnitTypeInSlot(i + 1);});
					
					// A building id of 0 or below means no boost is looked up and
					// DateTime.MinValue is passed.
					int currentTrainingBuildingId = GVar.Instance.playerBase.GetTrainingBuildingIdOfSlot(i + 1);
					DateTime buildingBoost = DateTime.MinValue;
					if (currentTrainingBuildingId > 0)
					{
						buildingBoost = GVar.Instance.playerBase.FindBuildingWithId(currentTrainingBuildingId).boostCompletedTime;
					}
					
					SetUnitSlotGuiToUnit(unitSlotGO.transform, GVar.Instance.playerBase.GetUnitTypeInSlot(i + 1), 
						GVar.Instance.playerBase.UnitAmountInSlot(i + 1), GVar.Instance.playerBase.GetIsTrainingCompletedOfSlot(i + 1), 
						GVar.Instance.playerBase.GetStartTimeOfSlot(i + 1), GVar.Instance.playerBase.GetCompletionTimeOfSlot(i + 1), 
						GVar.Instance.playerBase.IsThisSlotCurrentTrainingItem(i + 1),
						isCurrent, buildingBoost);
				}
				else
				{
					currentSlotUnitTypes[i] = UnitBase.UnitType.NONE;
					SetUnitSlotGuiToEmpty(unitSlotGO.transform);
				}
			}
			else
			{
				// Locked positions are named "UnitSlotEmpty N" so RemoveGuiUnitSlots can find
				// them.
				unitSlotGO = NGUITools.AddChild(clonableEmptyUnitSlotItem.transform.parent.gameObject, clonableEmptyUnitSlotItem);
				unitSlotGO.name = "UnitSlotEmpty " + (i+1);
				unitSlotGO.transform.localPosition = unitSlotPositions[i].transform.localPosition;
				
				GUIHelper.ChangeToAsianFontIfNeeded(unitSlotGO.transform.FindChild("Label - Requirement").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
				// Shows the first HQ level whose slot count reaches this slot number.
				unitSlotGO.transform.FindChild("Label - Requirement").GetComponent<UILabel>().text = TextManager.GetText("LVL") + GetFirstHqLevelWhichOpensSlotNumber(i + 1) + TextManager.GetText("NEW_LINE_REQUIRED");
			}
		}
		
		GameObject requestRequestTimer = requestSlot.transform.Find("RequestTime").gameObject;
		// An empty request slot hides its unit and then picks one of three states from the request
		// end time and state.
		if (GVar.Instance.playerBase.IsRequestSlotEmpty())
		{
			requestSlot.transform.Find("Amount").GetComponent<UILabel>().text = string.Empty;
			requestSlot.transform.Find("AmountBadge").GetComponent<UISprite>().color = Color.clear;
			requestSlot.transform.Find("Sprite").GetComponent<UISprite>().color = Color.clear;
			
			// Cooldown over: the timer is removed and the request button shown.
			if (GVar.Instance.playerBase.GetRequestSlotRequestEndTime() < GVar.Instance.timestamp)
			{
				RemoveRequestTimer(requestRequestTimer.transform);
				ShowRequestButton(requestSlot.transform.Find("Button - Request"));
			}
			else if (GVar.Instance.playerBase.requestUnitSlot.GetRequestState() == Base.RequestUnitSlot.RequestState.RequestReceivedAndUsed)
			{
				// Used request still cooling down: the timer shows the next request time and the
				// button stays, leading to the reset offer in RequestButtonClicked.
				AddAndOrUpdateRequestTimer(requestRequestTimer, TextManager.GetText("NEXT_REQUEST_IN_COLON"));
				ShowRequestButton(requestSlot.transform.Find("Button - Request"));
			}
			else
			{
				// Otherwise a request is active: the timer runs and the button is hidden.
				AddAndOrUpdateRequestTimer(requestRequestTimer, TextManager.GetText("REQUEST_ACTIVE_COLON"));
				HideRequestButton(requestSlot.transform.Find("Button - Request"));
			}
		}
		else
		{
			// A filled request slot shows the unit size at the received size level and the unit's
			// icon, with no timer or button.
			requestSlot.transform.Find("Amount").GetComponent<UILabel>().text = GVar.Instance.GetUnitSizeAtLevel(
				GVar.Instance.playerBase.requestUnitSlot.unitType, GVar.Instance.playerBase.requestUnitSlot.sizeLevel).ToString();
			requestSlot.transform.Find("AmountBadge").GetComponent<UISprite>().color = Color.white;
			requestSlot.transform.Find("Sprite").GetComponent<UISprite>().color = Color.white;
			requestSlot.transform.Find("Sprite").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetSmallIconNameWithUnitType(GVar.Instance.playerBase.requestUnitSlot.unitType);
			
			RemoveRequestTimer(requestRequestTimer.transform);
			HideRequestButton(requestSlot.transform.Find("Button - Request"));
		}
		
		// Templates hidden so only clones show.
		clonableUnitSlotItem.SetActive(false);
		clonableEmptyUnitSlotItem.SetActive(false);
	}
	#endregion SetupUnitSlots
	//--------------------------------------------------------------------------------------------
	
	#region RemoveGuiUnitSlots
	private void RemoveGuiUnitSlots()
	{
		// Destroys every active descendant whose name starts with "UnitSlot " or "UnitSlotEmpty ";
		// the trailing space in "UnitSlot " keeps the two prefixes distinct.
		Transform[] transforms = clonableUnitSlotItem.transform.parent.GetComponentsInChildren<Transform>();
		
		foreach (Transform tf in transforms)
		{
			if (tf.name.StartsWith("UnitSlotEmpty ") || tf.name.StartsWith("UnitSlot "))
			{
				NGUITools.Destroy(tf.gameObject);
			}
		}
	}
	#endregion RemoveGuiUnitSlots
	//--------------------------------------------------------------------------------------------
	
	#region SetTrainingCardToDisabled
	private void SetTrainingCardToDisabled(Transform cardToDisable)
	{
		// Walks a card recursively and makes it look and act unavailable; a child takes only the
		// first matching branch in the order sprite, label, button, other, and only the last two
		// recurse.
		foreach (Transform child in cardToDisable)
		{
			// The card's disable overlay is shown and not descended into.
			if (child.name == "DisableBackground")
			{
				child.gameObject.SetActive(true);
				continue;
			}
			
			//Sprites get greyscaled
			UISprite uiSprite = child.GetComponent<UISprite>();
			if (uiSprite != null)
			{
				// Sprites are moved to the greyscale version of their atlas.
				uiSprite.atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(uiSprite.atlas);
			}
			//Labels get decolored
			else if (child.GetComponent<UILabel>() != null)
			{
				if (child.name == "Price")
				{
					// Split(']')[1] keeps the text after the first ']' up to any second one,
					// dropping a leading color code such as the red unaffordable tag.
					if (child.GetComponent<UILabel>().text.Contains("]"))
					{
						child.GetComponent<UILabel>().text = child.GetComponent<UILabel>().text.Split(']')[1]; //removes the color code if any
					}
				}
			}
			//Buttons get passed under a reference to change their function (and perhaps appearance)
			else if (child.GetComponent<UIButton>() != null)
			{
				// The button now sends CannotTrainButtonClicked, which shows the requirement
				// instead of training.
				child.GetComponent<UIButtonMessage>().functionName = "CannotTrainButtonClicked";
				SetTrainingCardToDisabled(child);
			}
			else
			{
				SetTrainingCardToDisabled(child);
			}
		}
	}
	#endregion SetTrainingCardToDisabled
	//--------------------------------------------------------------------------------------------
	
	#region SetStateOfFinishNow
	private void SetStateOfFinishNow(bool isActive)
	{
		// Shows or hides the whole finish-now group together.
		trainingTotalTimeLabel.gameObject.SetActive(isActive);
		trainingTotalTimeValueLabel.gameObject.SetActive(isActive);
		trainingFinishNowLabel.gameObject.SetActive(isActive);
		trainingFinishNowButton.gameObject.SetActive(isActive);
	}
	#endregion SetStateOfFinishNow
	//--------------------------------------------------------------------------------------------
	
	#region ShowFinishNowButtonIfNeeded
	public void ShowFinishNowButtonIfNeeded()
	{
		//Show Finish now button if slot has positive time.
		DateTime highestTrainingTimeSoFar = GVar.Instance.playerBase.FindHighestTrainingTimeOfBuilding(trainingBuildingId, GVar.Instance.timestamp);
		// Shown only while the latest completion time of this building's slots is still ahead of
		// the current time.
		if (highestTrainingTimeSoFar > GVar.Instance.timestamp)
		{
			SetStateOfFinishNow(true);
			
			// The building's boost end time lets the timer account for a training boost.
			DateTime boostEndTime = GVar.Instance.playerBase.FindBuildingWithId(lastTrainingBuilding.id).boostCompletedTime;
			
			// The timer component is created once and then only reinitialized, since this runs
			// every frame while the menu is open.
			if (trainingTotalTimeValueLabel.GetComponent<SimpleTimer>() == null)
			{
				trainingTotalTimeValueLabel.gameObject.AddComponent<SimpleTimer>();
				trainingTotalTimeValueLabel.GetComponent<SimpleTimer>().InitToLifeTime(GVar.Instance.timestamp, highestTrainingTimeSoFar, boostEndTime, GVar.Instance.trainingBuildingBoostFactor, string.Empty, string.Empty);
			}
			else
			{
				trainingTotalTimeValueLabel.GetComponent<SimpleTimer>().ReinitTime(highestTrainingTimeSoFar, boostEndTime, GVar.Instance.trainingBuildingBoostFactor);
			}
		}
		else
		{
			// With nothing left to finish, the group is hidden and its timer removed.
			SetStateOfFinishNow(false);
			if (trainingTotalTimeValueLabel.GetComponent<SimpleTimer>() != null)
			{
				Destroy(trainingTotalTimeValueLabel.GetComponent<SimpleTimer>());
			}
		}
	}
	#endregion ShowFinishNowButtonIfNeeded
	//--------------------------------------------------------------------------------------------
	
	#region GetFirstHqLevelWhichOpensSlotNumber
	private int GetFirstHqLevelWhichOpensSlotNumber(int number)
	{
		// unitSlotsAmount holds the slot count per HQ level, index 0 for level 1; the first level
		// whose count reaches the slot number is returned, so counts of 2, 3, 4 give level 2 for
		// slot 3, and 0 if no level reaches it.
		int hqLevel = 0;
		for (int i = 0; i < GVar.Instance.unitSlotsAmount.Length; i++)
		{
			if (GVar.Instance.unitSlotsAmount[i] >= number) //Should never go over max HQ level since all slots for a level are unlocked at that level
			{
				hqLevel = i + 1;
				break;
			}
		}
		return hqLevel;
	}
	#endregion GetFirstHqLevelWhichOpensSlotNumber
	//--------------------------------------------------------------------------------------------
	
	#region HideRequestButton
	private void HideRequestButton(Transform button)
	{
		// Disables the collider and button and blanks the visuals, so the button stays in place
		// but cannot be seen or pressed.
		button.GetComponent<BoxCollider>().enabled = false;
		button.GetComponent<UIButton>().enabled = false;
		button.Find("Background").GetComponent<UISprite>().color = Color.clear;
		button.Find("Request").GetComponent<UILabel>().text = string.Empty;
	}
	#endregion HideRequestButton
	//--------------------------------------------------------------------------------------------
	
	#region ShowRequestButton
	private void ShowRequestButton(Transform button)
	{
		// Restores the visuals and the localized "REQUEST" text, then re-enables the collider and
		// button.
		button.Find("Background").GetComponent<UISprite>().color = Color.white;
		GUIHelper.ChangeToAsianFontIfNeeded(button.Find("Request").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		button.Find("Request").GetComponent<UILabel>().text = TextManager.GetText("REQUEST");
		button.GetComponent<BoxCollider>().enabled = true;
		button.GetComponent<UIButton>().enabled = true;
	}
	#endregion ShowRequestButton
	//--------------------------------------------------------------------------------------------
	
	#region RemoveRequestTimer
	private void RemoveRequestTimer(Transform label)
	{
		// Clears the text and removes any timer component from the label.
		label.GetComponent<UILabel>().text = string.Empty;
		if (label.GetComponent<SimpleTimer>() != null)
		{
			Destroy(label.GetComponent<SimpleTimer>());
		}
	}
	#endregion RemoveRequestTimer
	//--------------------------------------------------------------------------------------------
	
	#region AddAndOrUpdateRequestTimer
	private void AddAndOrUpdateRequestTimer(GameObject label, string text)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(label.GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		
		// Creates the timer on first use with the given prefix text, otherwise only moves its end
		// to the current request end time; no boost is applied.
		if (label.GetComponent<SimpleTimer>() == null)
		{
			label.AddComponent<SimpleTimer>();
			label.GetComponent<SimpleTimer>().InitToLifeTime(GVar.Instance.timestamp, GVar.Instance.playerBase.GetRequestSlotRequestEndTime(), DateTime.MinValue, 0.0f, text, string.Empty);
		}
		else
		{
			label.GetComponent<SimpleTimer>().ReinitTime(GVar.Instance.playerBase.GetRequestSlotRequestEndTime(), DateTime.MinValue, 0.0f);
		}
	}
	#endregion AddAndOrUpdateRequestTimer
	//--------------------------------------------------------------------------------------------
	
	#region PopulateUpgradeMenu
	private void PopulateUpgradeMenu(UnitBase.UnitType unitType)
	{
		// The chosen unit is stored first because UpdateUpgradeMenuItem and all upgrade click
		// handlers read it.
		upgradeUnitType = unitType;

		UpdateUpgradeMenuItem();
	}
	#endregion PopulateUpgradeMenu
	//--------------------------------------------------------------------------------------------
	
	#region UpdateUpgradeMenuItem
	public void UpdateUpgradeMenuItem()
	{
		//Update buttons
		byte damageLevelOfUnit = GVar.Instance.playerBase.GetDamageLevelOfUnit(upgradeUnitType, 1);
		// Fills the whole upgrade panel for upgradeUnitType: for each of damage, health and size
		// it shows the next level's price when the HQ level allows it, otherwise the HQ
		// requirement or nothing at maximum.
		byte healthLevelOfUnit = GVar.Instance.playerBase.GetHealthLevelOfUnit(upgradeUnitType, 1);
		byte unitSizeLevelOfUnit = GVar.Instance.playerBase.GetUnitSizeLevelOfUnit(upgradeUnitType, 1);
		byte unitSizeMaxLevel = GVar.Instance.GetUnitSizeMaxLevel(upgradeUnitType);
		
		// An upgrade button appears only while the current level is below what the cached HQ level
		// allows.
		if (damageLevelOfUnit < GVar.Instance.GetUnitDamageUpgradeLevelsAvailable(upgradeUnitType, hqLevel))
		{
			GameResource cost = GVar.Instance.GetUnitDamageUpgradeCostAtLevel(upgradeUnitType, (byte)(damageLevelOfUnit + 1));
			
			string colorString = string.Empty;
			if (!GVar.Instance.user.CanAfford(cost))
			{
				colorString = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
			}
			
			damageUpgradeButton.SetActive(true);
			damagePriceLabel.text = colorString + StringHelper.GetSpaceToResourceAmount(cost.amount) + cost.GetTypeNguiIcon();
			damageRequirementLabel.text = string.Empty;
		}
		else
		{
			damageUpgradeButton.SetActive(false);
			
			// At the overall maximum no requirement is shown; below it, the HQ level that unlocks
			// the next step is named.
			if (damageLevelOfUnit == GVar.Instance.GetUnitDamageUpgradeLevelsAvailable(upgradeUnitType, BuildHelper.maxBuildingLevel))
			{
				damageRequirementLabel.text = string.Empty;
			}
			else
			{
				GUIHelper.ChangeToAsianFontIfNeeded(damageRequirementLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
				damageRequirementLabel.text = LocalizationHelper.GetLocalizedBuildingType(Base.BuildingType.HQ) + " " + TextManager.GetText("LEVEL_SMALL") + " " + GVar.Instance.GetUnitDamageUpgradeNextHqLevel(upgradeUnitType, hqLevel) + TextManager.GetText("WHITESPACE_REQUIRED");
			}
		}
		
		// Same pattern as damage, using health levels and costs.
		if (healthLevelOfUnit < GVar.Instance.GetUnitHealthUpgradeLevelsAvailable(upgradeUnitType, hqLevel))
		{
			GameResource cost = GVar.Instance.GetUnitHealthUpgradeCostAtLevel(upgradeUnitType, (byte)(healthLevelOfUnit + 1));
			
			string colorString = string.Empty;
			if (!GVar.Instance.user.CanAfford(cost))
			{
				colorString = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
			}
			
			healthUpgradeButton.SetActive(true);
			healthPriceLabel.text = colorString + StringHelper.GetSpaceToResourceAmount(cost.amount) + cost.GetTypeNguiIcon();
			healthRequirementLabel.text = string.Empty;
		}
		else
		{
			healthUpgradeButton.SetActive(false);
			
			if (healthLevelOfUnit == GVar.Instance.GetUnitHealthUpgradeLevelsAvailable(upgradeUnitType, BuildHelper.maxBuildingLevel))
			{
				healthRequirementLabel.text = string.Empty;
			}
			else
			{
				GUIHelper.ChangeToAsianFontIfNeeded(healthRequirementLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
				healthRequirementLabel.text = LocalizationHelper.GetLocalizedBuildingType(Base.BuildingType.HQ) + " " + TextManager.GetText("LEVEL_SMALL") + " " + GVar.Instance.GetUnitHealthUpgradeNextHqLevel(upgradeUnitType, hqLevel) + TextManager.GetText("WHITESPACE_REQUIRED");
			}
		}
		
		// Same pattern again for unit size, with the unit's maximum size level as the top.
		if (unitSizeLevelOfUnit < GVar.Instance.GetUnitSizeUpgradeLevelsAvailable(upgradeUnitType, hqLevel))
		{
			GameResource cost = GVar.Instance.GetUnitSizeUpgradeCostAtLevel(upgradeUnitType, (byte)(unitSizeLevelOfUnit + 1));
			
			string colorString = string.Empty;
			if (!GVar.Instance.user.CanAfford(cost))
			{
				colorString = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
			}
			
			unitSizeUpgradeButton.SetActive(true);
			unitSizePriceLabel.text = colorString + StringHelper.GetSpaceToResourceAmount(cost.amount) + cost.GetTypeNguiIcon();
			unitSizeRequirementLabel.text = string.Empty;
		}
		else
		{
			unitSizeUpgradeButton.SetActive(false);
			
			if (unitSizeLevelOfUnit == GVar.Instance.GetUnitSizeMaxLevel(upgradeUnitType))
			{
				unitSizeRequirementLabel.text = string.Empty;
			}
			else
			{
				GUIHelper.ChangeToAsianFontIfNeeded(unitSizeRequirementLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
				unitSizeRequirementLabel.text = LocalizationHelper.GetLocalizedBuildingType(Base.BuildingType.HQ) + " " + TextManager.GetText("LEVEL_SMALL") + " " + GVar.Instance.GetUnitSizeUpgradeNextHqLevel(upgradeUnitType, hqLevel) + TextManager.GetText("WHITESPACE_REQUIRED");
			}
		}
		
		//Update stats labels
		GUIHelper.ChangeToAsianFontIfNeeded(unitNameLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		unitNameLabel.text = LocalizationHelper.GetLocalizedUnitType(upgradeUnitType).ToUpper();
		
		GUIHelper.ChangeToAsianFontIfNeeded(unitDescriptionLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		unitDescriptionLabel.text = LocalizationHelper.GetLocalizedUnitDescriptionString(upgradeUnitType);
		
		string addedDamageString = string.Empty;
		// Current damage per second is the shooting rate times damage at the current level.
		float currentDamage = Functions.GetShootingRPS(GVar.Instance.GetUnitShootingCooldownBetweenShots(upgradeUnitType), GVar.Instance.GetUnitRepeatingFireShotsCount(upgradeUnitType), GVar.Instance.GetUnitShootingCooldownBetweenRepeatingFire(upgradeUnitType)) 
			* GVar.Instance.GetUnitDamage(upgradeUnitType, damageLevelOfUnit);
		byte maxLevel = GVar.Instance.GetUnitDamageUpgradeLevelsAvailable(upgradeUnitType, BuildHelper.maxBuildingLevel);
		if (damageLevelOfUnit < maxLevel)
		{
			float nextLevelDamage = Functions.GetShootingRPS(GVar.Instance.GetUnitShootingCooldownBetweenShots(upgradeUnitType), GVar.Instance.GetUnitRepeatingFireShotsCount(upgradeUnitType), GVar.Instance.GetUnitShootingCooldownBetweenRepeatingFire(upgradeUnitType)) 
				* GVar.Instance.GetUnitDamage(upgradeUnitType, (byte)(damageLevelOfUnit + 1));
			// While below the overall maximum, the increase to the next level is appended, for
			// example " (+4.5)".
			addedDamageString = " (+" + (nextLevelDamage - currentDamage).ToString("0.0") + ")";
		}
		
		GUIHelper.ChangeToAsianFontIfNeeded(damageLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		//Bomb robot is a special case where it always does less than minimum damage (1.0f)
		if (upgradeUnitType == UnitBase.UnitType.BombRobot)
		{
			// BombRobot shows plain damage and computes its increase separately, with level 11 as
			// its top and no increase shown there.
			if (damageLevelOfUnit < 11)
			{
				float nextLevelDamage = GVar.Instance.GetUnitDamage(upgradeUnitType, (byte)(damageLevelOfUnit + 1));
				addedDamageString = " (+" + (nextLevelDamage - currentDamage).ToString("0.0") + ")";
			}
			else
			{
				addedDamageString = string.Empty;
			}
			
			damageLabel.text = TextManager.GetText("DAMAGE_COLON") + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + GVar.Instance.GetUnitDamage(upgradeUnitType, damageLevelOfUnit).ToString("0.0") + ColorHelper.ColorToNguiHex(ColorHelper.upgradeAddColor) + addedDamageString;
		}
		else
		{
			// Current value in the upgrade orange, then the increase in the add color.
			damageLabel.text = TextManager.GetText("DPS_COLON") + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + (Functions.GetShootingRPS(
			GVar.Instance.GetUnitShootingCooldownBetweenShots(upgradeUnitType),
			GVar.Instance.GetUnitRepeatingFireShotsCount(upgradeUnitType),
			GVar.Instance.GetUnitShootingCooldownBetweenRepeatingFire(upgradeUnitType)) * GVar.Instance.GetUnitDamage(upgradeUnitType, damageLevelOfUnit)).ToString("0.0") + ColorHelper.ColorToNguiHex(ColorHelper.upgradeAddColor) + addedDamageString;
		}
		
		string addedHealthString = string.Empty;
		byte maxHealthLevel = GVar.Instance.GetUnitHealthUpgradeLevelsAvailable(upgradeUnitType, BuildHelper.maxBuildingLevel);
		if (healthLevelOfUnit < maxHealthLevel)
		{
			// Health increase is next level minus current level, with no decimals.
			addedHealthString = 
				" (+" +
				(GVar.Instance.GetUnitHealth(upgradeUnitType, (byte)(healthLevelOfUnit + 1)) - GVar.Instance.GetUnitHealth(upgradeUnitType, healthLevelOfUnit)).ToString("0") +
				")";
		}
		
		GUIHelper.ChangeToAsianFontIfNeeded(healthLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		healthLabel.text = TextManager.GetText("HEALTH_COLON") + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + GVar.Instance.GetUnitHealth(upgradeUnitType, healthLevelOfUnit).ToString("0") + ColorHelper.ColorToNguiHex(ColorHelper.upgradeAddColor) + addedHealthString;
		
		string addedUnitSize = string.Empty;
		// Unit size increase is shown only below the unit's maximum size level.
		if (unitSizeLevelOfUnit < GVar.Instance.GetUnitSizeMaxLevel(upgradeUnitType))
		{
			addedUnitSize = 
				" (+" +
				(GVar.Instance.GetUnitSizeAtLevel(upgradeUnitType, (byte)(unitSizeLevelOfUnit + 1)) - GVar.Instance.GetUnitSizeAtLevel(upgradeUnitType, unitSizeLevelOfUnit)).ToString("0") +
				")";
		}
		
		// True only when damage and health are both at their overall maximum; it decides whether
		// the price increase is appended below.
		bool showingLocks = (damageLevelOfUnit == maxLevel && healthLevelOfUnit == maxHealthLevel);
		
		GUIHelper.ChangeToAsianFontIfNeeded(unitSizeLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		unitSizeLabel.text = TextManager.GetText("UNIT_SIZE_COLON") + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + GVar.Instance.GetUnitSizeAtLevel(upgradeUnitType, unitSizeLevelOfUnit).ToString("0") + ColorHelper.ColorToNguiHex(ColorHelper.upgradeAddColor) + addedUnitSize;
		
		//Levels
		UpdateLevelsInfo(upgradeDamageLevels, damageLevelOfUnit);
		// Bars in the panel use the same lit, locked and hidden rules as the cards in
		// SetUnitStats.
		UpdateLevelLocks(upgradeDamageLockLevels, GVar.Instance.GetUnitDamageUpgradeLevelsAvailable(upgradeUnitType, hqLevel), maxLevel);
		UpdateUnitSizeBgs(upgradeDamageLevelBgs, maxLevel);
		
		UpdateLevelsInfo(upgradeHealthLevels, healthLevelOfUnit);
		UpdateLevelLocks(upgradeHealthLockLevels, GVar.Instance.GetUnitHealthUpgradeLevelsAvailable(upgradeUnitType, hqLevel), maxHealthLevel);
		UpdateUnitSizeBgs(upgradeHealthLevelBgs, maxHealthLevel);
		
		UpdateLevelsInfo(upgradeUnitSizeLevels, unitSizeLevelOfUnit);
		UpdateLevelLocks(upgradeUnitSizeLockLevels, GVar.Instance.GetUnitSizeUpgradeLevelsAvailable(upgradeUnitType, hqLevel), unitSizeMaxLevel);
		UpdateUnitSizeBgs(upgradeUnitSizeLevelBgs, unitSizeMaxLevel);
		
		//Make sure normal card is up to date
		SetUnitStats(upgradeUnitType);
		
		//Upgrade specific text
		GUIHelper.ChangeToAsianFontIfNeeded(damageTypeLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		damageTypeLabel.text = LocalizationHelper.GetUnitDamageType(upgradeUnitType);
		
		GUIHelper.ChangeToAsianFontIfNeeded(targetsLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		targetsLabel.text = LocalizationHelper.GetUnitWeakness(upgradeUnitType);
		
		// Training time and price use the current unit-size level.
		TimeSpan trainingTime = TimeSpan.FromSeconds(GVar.Instance.GetUnitTrainingTimeInSeconds(upgradeUnitType, unitSizeLevelOfUnit));
		GUIHelper.ChangeToAsianFontIfNeeded(trainingTimeLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		trainingTimeLabel.text = TimerHandler.GetStringFromTimeSpan(trainingTime, 2);
		
		movementSpeedLabel.text = GVar.Instance.GetUnitSpeedAtLevel(upgradeUnitType).ToString("0");
		
		//Actual unit cost
		int unitCostOriginalValue = GVar.Instance.GetUnitTrainingPriceAtLevel(upgradeUnitType, unitSizeLevelOfUnit);
		// Current training price in orange, and unless showingLocks is true, the price increase
		// for the next size level in brackets.
		unitCostRegularLabel.text = ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + StringHelper.GetSpaceToResourceAmount(unitCostOriginalValue) + ColorHelper.ColorToNguiHex(ColorHelper.upgradeAddColor);
		if (!showingLocks)
		{
			unitCostRegularLabel.text += " (+" + StringHelper.GetSpaceToResourceAmount(GVar.Instance.GetUnitTrainingPriceIncreaseForNextLevel(upgradeUnitType, unitSizeLevelOfUnit)) + ")";
		}
		
		//Fill in rest of texts
		GUIHelper.ChangeToAsianFontIfNeeded(damageTypeLabel.transform.parent.Find("Label - Damage Type").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		damageTypeLabel.transform.parent.Find("Label - Damage Type").GetComponent<UILabel>().text = TextManager.GetText("DAMAGE_TYPE_COLON");
		
		GUIHelper.ChangeToAsianFontIfNeeded(targetsLabel.transform.parent.Find("Label - Weakness").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		targetsLabel.transform.parent.Find("Label - Weakness").GetComponent<UILabel>().text = TextManager.GetText("WEAKNESS_COLON");
		
		GUIHelper.ChangeToAsianFontIfNeeded(trainingTimeLabel.transform.parent.Find("Label - Training time").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		trainingTimeLabel.transform.parent.Find("Label - Training time").GetComponent<UILabel>().text = TextManager.GetText("TRAINING_TIME_COLON");
		
		GUIHelper.ChangeToAsianFontIfNeeded(movementSpeedLabel.transform.parent.Find("Label - Speed").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		movementSpeedLabel.transform.parent.Find("Label - Speed").GetComponent<UILabel>().text = TextManager.GetText("SPEED_COLON");
		
		GUIHelper.ChangeToAsianFontIfNeeded(unitCostRegularLabel.transform.parent.Find("Label - Unit cost").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		unitCostRegularLabel.transform.parent.Find("Label - Unit cost").GetComponent<UILabel>().text = TextManager.GetText("UNIT_COST_COLON");
		
		// On the iPhone-height UI root the icon is halved after MakePixelPerfect sets its native
		// size.
		upgradeMenuUnitSprite.spriteName = SpriteNameHelper.GetBigIconNameWithUnitType(upgradeUnitType);
		upgradeMenuUnitSprite.MakePixelPerfect();
		if (AspectRatioHelper.IsUIRootIphoneHeight())
		{
			upgradeMenuUnitSprite.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}
	}
	#endregion UpdateUpgradeMenuItem
	//--------------------------------------------------------------------------------------------
	
	#region UpdateLevelsInfo
	private void UpdateLevelsInfo(List<GameObject> levelsList, int level)
	{
		// Lights markers whose name, parsed as a number, is at or below the level: level 3 lights
		// "1", "2" and "3".
		for (int i = 0; i < levelsList.Count; i++)
		{
			// Marker names must be plain numbers or int.Parse throws.
			int index = int.Parse(levelsList[i].name);
			if (index <= level)
			{
				levelsList[i].SetActive(true);
			}
			else
			{
				levelsList[i].SetActive(false);
			}
		}
	}
	#endregion UpdateLevelsInfo
	//--------------------------------------------------------------------------------------------
	
	#region UpdateLevelLocks
	private void UpdateLevelLocks(List<GameObject> locksList, int lastUnlocked)
	{
		if (lastUnlocked < 1)
		{
			lastUnlocked = 1;
		}
		
		for (int i = 0; i < locksList.Count; i++)
		{
			string lockName = locksList[i].name;
			int index = int.Parse(lockName.Replace("_lock",string.Empty));
			
			if (index <= lastUnlocked)
			{
				locksList[i].SetActive(false);
			}
			else
			{
				locksList[i].SetActive(true);
			}
		}
	}
	#endregion UpdateLevelLocks
	//--------------------------------------------------------------------------------------------
	
	#region UpdateLevelLocks
	private void UpdateLevelLocks(List<GameObject> locksList, int lastUnlocked, int maxLocksToShow)
	{
		// Levels below 1 are treated as 1, so the first lock is never shown.
		if (lastUnlocked < 1)
		{
			lastUnlocked = 1;
		}
		
		for (int i = 0; i < locksList.Count; i++)
		{
			string lockName = locksList[i].name;
			int index = int.Parse(lockName.Replace("_lock",string.Empty));
			
			// A lock shows only above the last unlocked level and within the bar length: 4
			// unlocked of 8 shows locks 5 to 8 and hides 1 to 4 and 9 to 11.
			if (index <= lastUnlocked || index > maxLocksToShow)
			{
				locksList[i].SetActive(false);
			}
			else
			{
				locksList[i].SetActive(true);
			}
		}
	}
	#endregion UpdateLevelLocks
	//--------------------------------------------------------------------------------------------
	
	#region UpdateUnitSizeBgs
	private void UpdateUnitSizeBgs(List<GameObject> levelsList, int level)
	{
		// Shows background pieces up to the given level and hides the rest.
		for (int i = 0; i < levelsList.Count; i++)
		{
			// The level comes from the first one or two characters: a name starting "3_" parses as
			// 3, one starting "10" as 10; names shorter than two characters would throw.
			string name = levelsList[i].name.Substring(0, 2);
			if (name[1] == '_')
			{
				name = name.Substring(0, 1);
			}
			int index = int.Parse(name);
			if (index <= level)
			{
				levelsList[i].SetActive(true);
			}
			else
			{
				levelsList[i].SetActive(false);
			}
		}
	}
	#endregion UpdateUnitSizeBgs
	//--------------------------------------------------------------------------------------------
	
	#region UpdateUnitPrices
	public void UpdateUnitPrices()
	{
		// Refreshes the price and its red color on every current card, since affordability changes
		// after any spend or upgrade.
		foreach (KeyValuePair<UnitBase.UnitType, UnitStatistics> pair in unitStatistics)
		{
			int usLevel = GVar.Instance.playerBase.GetUnitSizeLevelOfUnit(pair.Key, 1);
			UpdateTrainingPriceInButton(pair.Value.priceButton, new GameResource(GVar.Instance.GetUnitTrainingPriceAtLevel(pair.Key, usLevel), GVar.Instance.GetUnitTrainingCostType(pair.Key)));
		}
	}
	#endregion UpdateUnitPrices
	//--------------------------------------------------------------------------------------------
	
	#region IsThereUpgradeAvailableForUnitType
	private bool IsThereUpgradeAvailableForUnitType(UnitBase.UnitType unitType)
	{
		// True if any of damage, health or size has an affordable next level allowed at the cached
		// HQ level.
		if (IsThereDamageUpgradeAvailableForUnitType(unitType))
		{
			return true;
		}
		if (IsThereHealthUpgradeAvailableForUnitType(unitType))
		{
			return true;
		}
		if (IsThereSizeUpgradeAvailableForUnitType(unitType))
		{
			return true;
		}
		
		return false;
	}
	#endregion IsThereUpgradeAvailableForUnitType
	//--------------------------------------------------------------------------------------------
	
	#region IsThereDamageUpgradeAvailableForUnitType
	public bool IsThereDamageUpgradeAvailableForUnitType(UnitBase.UnitType unitType)
	{
		// Available means the current level is below what the HQ level allows and the next level's
		// cost can be afforded.
		int currentLevel = GVar.Instance.playerBase.GetDamageLevelOfUnit(unitType, 1);
		if (currentLevel < GVar.Instance.GetUnitDamageUpgradeLevelsAvailable(unitType, hqLevel))
		{
			GameResource cost = GVar.Instance.GetUnitDamageUpgradeCostAtLevel(unitType, (byte)(currentLevel + 1));
			if (GVar.Instance.user.CanAfford(cost))
			{
				return true;
			}
		}
		return false;
	}
	#endregion IsThereDamageUpgradeAvailableForUnitType
	//--------------------------------------------------------------------------------------------
	
	#region IsThereHealthUpgradeAvailableForUnitType
	public bool IsThereHealthUpgradeAvailableForUnitType(UnitBase.UnitType unitType)
	{
		int currentLevel = GVar.Instance.playerBase.GetHealthLevelOfUnit(unitType, 1);
		if (currentLevel < GVar.Instance.GetUnitHealthUpgradeLevelsAvailable(unitType, hqLevel))
		{
			GameResource cost = GVar.Instance.GetUnitHealthUpgradeCostAtLevel(unitType, (byte)(currentLevel + 1));
			if (GVar.Instance.user.CanAfford(cost))
			{
				return true;
			}
		}
		return false;
	}
	#endregion IsThereHealthUpgradeAvailableForUnitType
	//--------------------------------------------------------------------------------------------
	
	#region IsThereSizeUpgradeAvailableForUnitType
	public bool IsThereSizeUpgradeAvailableForUnitType(UnitBase.UnitType unitType)
	{
		int currentLevel = GVar.Instance.playerBase.GetUnitSizeLevelOfUnit(unitType, 1);
		if (currentLevel < GVar.Instance.GetUnitSizeUpgradeLevelsAvailable(unitType, hqLevel))
		{
			GameResource cost = GVar.Instance.GetUnitSizeUpgradeCostAtLevel(unitType, (byte)(currentLevel + 1));
			if (GVar.Instance.user.CanAfford(cost))
			{
				return true;
			}
		}
		return false;
	}
	#endregion IsThereSizeUpgradeAvailableForUnitType
	//--------------------------------------------------------------------------------------------
	
	#region RecheckUpgradeIndicators
	private void RecheckUpgradeIndicators()
	{
		// Recomputes the arrows and bar indicators of each card named "Train ..." after leaving
		// the upgrade panel.
		int count = clonableTrainListItem.transform.parent.childCount;
		for (int i = 0; i < count; i++)
		{
			Transform cTransform = clonableTrainListItem.transform.parent.GetChild(i);
			string callerName = cTransform.name;
			
			// Unit type parsed from the card name, as in the click handlers.
			if (callerName.StartsWith("Train"))
			{
				string[] array = callerName.Split(' ');
				UnitBase.UnitType ut = (UnitBase.UnitType)int.Parse(array[2]);
				
				//Upgrade indication
				if (IsThereUpgradeAvailableForUnitType(ut) && GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
				{
					cTransform.Find("UpgradeButtonArrows").gameObject.SetActive(true);
				}
				else
				{
					cTransform.Find("UpgradeButtonArrows").gameObject.SetActive(false);
				}
				
				//Damage
				if (IsThereDamageUpgradeAvailableForUnitType(ut) && GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
				{
					cTransform.Find("DamageLevelsUpgrade").gameObject.SetActive(true);
				}
				else
				{
					cTransform.Find("DamageLevelsUpgrade").gameObject.SetActive(false);
				}
				
				//Health
				if (IsThereHealthUpgradeAvailableForUnitType(ut) && GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
				{
					cTransform.Find("HealthLevelsUpgrade").gameObject.SetActive(true);
				}
				else
				{
					cTransform.Find("HealthLevelsUpgrade").gameObject.SetActive(false);
				}
				
				//Size
				if (IsThereSizeUpgradeAvailableForUnitType(ut) && GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
				{
					cTransform.Find("UnitSizeLevelsUpgrade").gameObject.SetActive(true);
				}
				else
				{
					cTransform.Find("UnitSizeLevelsUpgrade").gameObject.SetActive(false);
				}
			}
		}
	}
	#endregion RecheckUpgradeIndicators
	//--------------------------------------------------------------------------------------------
	
	#region RemoveExcessIndicatorsFromBar
	private void RemoveExcessIndicatorsFromBar(GameObject parentGO, int maxLevel, int centerX)
	{
		bool hasChanged = false;
		int maxXAmongChildren = 0;
		
		for (int i = 0; i < parentGO.transform.childCount; i++)
		{
			GameObject child = parentGO.transform.GetChild(i).gameObject;
			
			if (StringHelper.GetInt(StringHelper.RemoveLetters(child.name)) > maxLevel)
			{
				Destroy(child);
				hasChanged = true;
			}
			else
			{
				int childX = Mathf.RoundToInt(child.transform.localPosition.x);
				if (childX > maxXAmongChildren)
				{
					maxXAmongChildren = childX;
				}
			}
		}
		
		//Only if something got removed
		if (hasChanged)
		{
			Vector3 tempPos = parentGO.transform.localPosition;
			tempPos.x = centerX - maxXAmongChildren/2;
			parentGO.transform.localPosition = tempPos;
		}
	}
	#endregion RemoveExcessIndicatorsFromBar
	//--------------------------------------------------------------------------------------------
	
	#region AddUpgradeBarChildsToList
	private void AddUpgradeBarChildsToList(GameObject parentGO, List<GameObject> levels, List<GameObject> locks)
	{
		for (int i = 0; i < parentGO.transform.childCount; i++)
		{
			GameObject child = parentGO.transform.GetChild(i).gameObject;
			
			//Do not allow more than max lock + levels shown
			if (StringHelper.GetInt(StringHelper.RemoveLetters(child.name)) > 11)
			{
				continue;
			}
			
			//Only number labels have this short length
			if (child.name.Length < 3)
			{
				levels.Add(child);
			}
			else if (child.name.EndsWith("lock"))
			{
				locks.Add(child);
			}
		}
	}
	#endregion AddUpgradeBarChildsToList
	//--------------------------------------------------------------------------------------------
	
	#region AddUpgradeBarChildsToList
	private void AddUpgradeBarChildsToList(GameObject parentGO, List<GameObject> levels, List<GameObject> locks, List<GameObject> bgs)
	{
		// Sorts a bar's children by name: names under three characters are level markers such as
		// "1" or "11", names ending in "lock" are locks, everything else is background.
		for (int i = 0; i < parentGO.transform.childCount; i++)
		{
			GameObject child = parentGO.transform.GetChild(i).gameObject;
			
			//Only number labels have this short length
			if (child.name.Length < 3)
			{
				levels.Add(child);
			}
			else if (child.name.EndsWith("lock"))
			{
				locks.Add(child);
			}
			else
			{
				bgs.Add(child);
			}
		}
	}
	#endregion AddUpgradeBarChildsToList
	//--------------------------------------------------------------------------------------------
	
	#region ShowUpgradeParticle
	public void ShowUpgradeParticle(Vector3 pos, bool isWide)
	{
		// Creates a new particle instance at the given world position with the prefab's rotation.
		GameObject particleEffect = null;
		
		if (isWide)
		{
			particleEffect = (GameObject)Instantiate(upgradeWideParticleEffectGameObject, pos, upgradeWideParticleEffectGameObject.transform.rotation);
		}
		else
		{
			particleEffect = (GameObject)Instantiate(upgradeParticleEffectGameObject, pos, upgradeParticleEffectGameObject.transform.rotation);
		}
		
		// The instance is activated explicitly in case the prefab is stored inactive, and the
		// upgrade sound plays if a sound manager exists.
		particleEffect.SetActive(true);
		if (ControllerHelper.soundManager != null)
		{
			ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.UnitUpgrade, -1);
		}
	}
	#endregion ShowUpgradeParticle
	//--------------------------------------------------------------------------------------------
	
	#region GetFromListWhichHasNumberXInName
	private GameObject GetFromListWhichHasNumberXInName(List<GameObject> levels, int numberX)
	{
		// Returns the first marker whose name ends with the given number, or null if none matches.
		GameObject foundGo = null;
		for (int i = 0; i < levels.Count; i++)
		{
			if (levels[i].name.EndsWith(numberX.ToString()))
			{
				foundGo = levels[i];
				break;
			}
		}
		
		return foundGo;
	}
	#endregion GetFromListWhichHasNumberXInName
	//--------------------------------------------------------------------------------------------
	
	#region GetFromListWhichHasNumberXInName_ByType
	public GameObject GetFromListWhichHasNumberXInName_ByType(ResearchType Type, int numberX)
	{
		// Maps a research type to the upgrade panel's marker list; Speed and any other type return
		// null.
		if (Type == ResearchType.Damage)
		{
			return GetFromListWhichHasNumberXInName(upgradeDamageLevels, numberX);
		}
		else if (Type == ResearchType.Health)
		{
			return GetFromListWhichHasNumberXInName(upgradeHealthLevels, numberX);
		}
		else if (Type == ResearchType.Speed)
		{
		}
		else if (Type == ResearchType.UnitSize)
		{
			return GetFromListWhichHasNumberXInName(upgradeUnitSizeLevels, numberX);
		}
		
		return null;
	}
	#endregion GetFromListWhichHasNumberXInName_ByType
	//--------------------------------------------------------------------------------------------
	
	#region UseRegularAtlasesForUnitSlot
	private void UseRegularAtlasesForUnitSlot(Transform slot)
	{
		// The templates keep the regular atlases, so copying theirs undoes a greyscale swap.
		slot.Find("Sprite").GetComponent<UISprite>().atlas = clonableUnitSlotItem.transform.Find("Sprite").GetComponent<UISprite>().atlas;
		slot.Find("AmountBadge").GetComponent<UISprite>().atlas = clonableUnitSlotItem.transform.Find("AmountBadge").GetComponent<UISprite>().atlas;
		slot.Find("Bg").GetComponent<UISprite>().atlas = clonableUnitSlotItem.transform.Find("Bg").GetComponent<UISprite>().atlas;
	}
	#endregion UseRegularAtlasesForUnitSlot
	//--------------------------------------------------------------------------------------------
	
	#region UseGreyscaleAtlasesForUnitSlot
	private void UseGreyscaleAtlasesForUnitSlot(Transform slot)
	{
		// Each sprite moves to the greyscale copy of its atlas.
		slot.Find("Sprite").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(slot.Find("Sprite").GetComponent<UISprite>().atlas);
		
		Color tempColor = slot.Find("Sprite").GetComponent<UISprite>().color;
		// The unit icon is also made translucent, alpha 110 of 255, about 43 percent;
		// GreyScaleNeeded resets the color to white when restoring a slot.
		tempColor.a = 110f/255f;
		slot.Find("Sprite").GetComponent<UISprite>().color = tempColor;
		
		slot.Find("AmountBadge").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(slot.Find("AmountBadge").GetComponent<UISprite>().atlas);
		slot.Find("Bg").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(slot.Find("Bg").GetComponent<UISprite>().atlas);
	}
	#endregion UseGreyscaleAtlasesForUnitSlot
	//--------------------------------------------------------------------------------------------
	
	#region AddElementsForDelayedRemoval
	private void AddElementsForDelayedRemoval(GameObject parentGO, string seek)
	{
		// Children whose names start with the prefix are hidden at once and queued, and the flag
		// makes the next Update destroy them.
		foreach (Transform ctf in parentGO.transform)
		{
			if (ctf.name.StartsWith(seek))
			{
				removeThese.Add(ctf.gameObject);
				ctf.gameObject.SetActive(false);
			}
		}
		
		doDelayedRemoval = true;
	}
	#endregion AddElementsForDelayedRemoval
	//--------------------------------------------------------------------------------------------
	
	#region DoDelayedRemoval
	private void DoDelayedRemoval()
	{
		// Destroys each queued object, then empties the list so nothing is destroyed twice.
		if (removeThese != null && removeThese.Count > 0)
		{
			for (int i = 0; i < removeThese.Count; i++)
			{
				Destroy(removeThese[i]);
			}
			
			removeThese.Clear();
		}
	}
	#endregion DoDelayedRemoval
	//--------------------------------------------------------------------------------------------
	
	#region LocalizeElementsNeeded
	private void LocalizeElementsNeeded()
	{
		//Localizes the strings needed before the menu opens, which are reused afterwards
		GUIHelper.ChangeToAsianFontIfNeeded(trainingFinishNowLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		// Fixed texts for the finish-now group are set once when the menu is populated.
		trainingFinishNowLabel.text = TextManager.GetText("FINISH_NOW");
		
		GUIHelper.ChangeToAsianFontIfNeeded(trainingTotalTimeLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		trainingTotalTimeLabel.text = TextManager.GetText("TOTAL_TIME_COLON");
		
		GUIHelper.ChangeToAsianFontIfNeeded(trainingTotalTimeValueLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		
		// On the iPhone-height UI root, Asian languages get a total-time value label scaled to 80
		// percent.
		if (TextManager.IsAsianLanguage() && AspectRatioHelper.IsUIRootIphoneHeight())
		{
			trainingTotalTimeValueLabel.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
	}
	#endregion LocalizeElementsNeeded
	//--------------------------------------------------------------------------------------------
	
	#endregion Private functions
	
	//--------------------------------------------------------------------------------------------
}
