/*
 * Fills a building info panel for one building at one level: a title, a description, up to four
 * labelled progress bars with icons, a rendered building icon and, for some kinds of building, a
 * defence stats block or a unit slot grid. DoInfoButtonAction is the entry point. It looks up the
 * four bar slots under targetParent once, resets their foreground sprites to green, then picks one
 * branch by building type or supported action and fills the bars, mostly through the shared
 * DoHitPointPart and DoFortifyPart helpers. For a Tesla building it stores isSingleModeShowing and
 * teslaTowerLevel, so BuildingInfoSwitchButtonClicked can later flip the mode and redraw the first
 * bar and two defence labels without rebuilding the panel. DoInfoButtonAction relies on Start
 * having already cached the body's start position and the switch button.
 */
using UnityEngine;

public class InfoBuildingSubMenu:SubMenuBase {
	public UILabel buildingTopic;
	/// <summary>
	/// These four arrays run in parallel, indexed by bar slot 0 to 3. They are filled once by
	/// InitBarArraysIfNeeded, and slot i maps to the children whose names end in i+1.
	/// </summary>
	private UILabel[] progressBarLabels;
	private Transform[] progressBars;
	private UISprite[] progressIcons;	
	private UISprite[] progressIconBgs;
	
	public UILabel buildingBody;
	public GameObject buildingIconParent;
	
	public GameObject UnitListParent;
	public GameObject clonableUnitSlotItem;
	public GameObject clonableEmptyUnitSlotItem;
	public GameObject[] unitSlotPositions;
	public GameObject defenceParent;
	
	public UISprite descriptionBg;
	/// <summary>
	/// Debounce timestamp passed by ref to GUIHelper.IsGoodClickTimeFor. The switch and close
	/// handlers share it, so a click on one also delays the other.
	/// </summary>
	private float infoBuildingSubMenuLastClickTime = 0f;
	/// <summary>
	/// Captured in Start. DoInfoButtonAction restores it before any branch shifts the body down, so
	/// the offsets do not pile up when the panel is opened again.
	/// </summary>
	private Vector3 buildingBodyStartPos;
	/// <summary>
	/// Separator placed between the current and maximum amounts in the bar labels.
	/// </summary>
	private readonly string spcSlashspc = " / ";
	private GameObject switchButton;
	/// <summary>
	/// Level saved by the Tesla branch, so a later switch-button redraw uses the same level as the
	/// panel.
	/// </summary>
	private int teslaTowerLevel;
	
	/// <summary>
	/// Caches layout state that DoInfoButtonAction needs on every call.
	/// </summary>
	void Start () {
		buildingBodyStartPos = buildingBody.transform.localPosition;
		switchButton = targetParent.transform.Find("Button - Switch").gameObject;
	}
	
	/// <summary>
	/// Rebuilds the whole panel for buildingToShow at the given level. Each branch first requests a
	/// bar count from EnableNumberOfBars, then fills only slots 0 to count minus 1. Slots are
	/// packed from 0, so the same kind of bar (hit points, fortify) can land in a different slot
	/// depending on the branch.
	/// </summary>
	public void DoInfoButtonAction(BuildingBase buildingToShow,int level)
	{
		// Must run before ReturnDefaultSpritesToBars, which loops over progressBars and would fail
		// on the first call while the arrays are still null.
		InitBarArraysIfNeeded();
		// DoFortifyPart recolours its bar blue. Without this reset, a slot that showed fortify
		// last time would stay blue when it holds a different bar now.
		ReturnDefaultSpritesToBars();
		
		GUIHelper.ChangeToAsianFontIfNeeded(buildingTopic, parentScript.asianFontLoader.LoadCorrectAsianFont());
		
		// Buildings whose maximum level is 1 get no level suffix. For example, a building with max
		// level 1 shows just its name in upper case, and one with max level 10 at level 3 shows
		// the name, the localized LEVEL word and 3.
		if(GVar.Instance.GetBuildingMaxLevel(buildingToShow.buildingType) == 1)
		{
			buildingTopic.text = LocalizationHelper.GetLocalizedBuildingType(buildingToShow.buildingType) .ToUpper();											
		}
		else
		{
			buildingTopic.text = LocalizationHelper.GetLocalizedBuildingType(buildingToShow.buildingType) .ToUpper() + " " + TextManager.GetText("LEVEL") + " " + level;		
		}		
		
		// Restores the body position first, because the defence and training branches below move
		// it relative to its current position.
		buildingBody.transform.localPosition = buildingBodyStartPos;
		buildingBody.text = LocalizationHelper.GetLocalizedBuildingDescription(buildingToShow.buildingType);
		// All optional sections start hidden; only the branches that need them turn them back on.
		UnitListParent.SetActive(false);
		defenceParent.SetActive(false);
		switchButton.SetActive(false);
		
		// When visiting another player's HQ, resource amounts come from enemyUser instead of the
		// local user.
		User actUser = GVar.Instance.user;
		if(GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq)
		{
			actUser = GVar.Instance.enemyUser;			
		}
		
		
		// AllianceBuilding and HQ are tested before the action-based branches, so they get their
		// own layout whatever actions they support.
		if(buildingToShow.buildingType == Base.BuildingType.AllianceBuilding)
		{
			GUIHelper.EnableNumberOfBars(3, progressBars, progressBarLabels, progressIcons, progressIconBgs);
			
			
			// Wraps the user's alliance money so the base can work out how much of it sits in this
			// particular building.
			GameResource res = new GameResource(actUser.allianceMoney, GameResource.ResourceType.AllianceMoney);

			// Asks the current base how much of that resource is stored in the building with this
			// id.
			int harvestResourceAmount = GVar.Instance.GetCurrentBase().GetStorageUseInBuilding(buildingToShow.id, res);
			int maxResAmount = buildingToShow.GetStoreAmount();			
			
			// First bar Storage			
			GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
			progressBarLabels[0].text = TextManager.GetText("STORAGE_CAPACITY_COLON") + StringHelper.GetSpaceToResourceAmount(harvestResourceAmount) + spcSlashspc + StringHelper.GetSpaceToResourceAmount(maxResAmount);
			// The fill is the fraction used over capacity; for example, 250 stored out of 1000
			// gives 0.25.
			GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(progressBars[0]), (float) harvestResourceAmount/maxResAmount);	
			GUIHelper.SetSpriteNameAndSnap(progressIcons[0], SpriteNameHelper.GetSpriteNameForCapasityIcon(buildingToShow.buildingType));
			
			// Both values read the same health entry for this level, so the hit point bar shows
			// the level's full health.
			int hitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);
			int maxHitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);			
			DoHitPointPart(hitpoints, maxHitpoints, progressBarLabels[1], progressIcons[1], progressBars[1]);
			
			// Fortify points at the building's armour level are measured against the points at
			// armour level 20, the top of the scale. For example, armourLevel 10 fills the bar to
			// points(10)/points(20).
			int fortifyPoints = GVar.Instance.GetBuildingArmourPoints(buildingToShow.armourLevel);
			int maxFortifyPoints = GVar.Instance.GetBuildingArmourPoints(20);
			DoFortifyPart(buildingToShow.armourLevel, fortifyPoints, maxFortifyPoints, progressBarLabels[2], progressIcons[2], progressBars[2]);
			
		}
		else if(buildingToShow.buildingType == Base.BuildingType.HQ)
		{
			// The HQ shows four bars: supplies, coins, hit points and fortify.
			GUIHelper.EnableNumberOfBars(4, progressBars, progressBarLabels, progressIcons, progressIconBgs);			
			
			// First bar supply capacity
			int suppliesAmountCurr = Mathf.Min(1000, actUser.supplies);
			// The current amount was clamped to this fixed 1000 ceiling, so 1500 supplies reads
			// 1000 / 1000 with a full bar.
			int suppliesAmountMax = 1000;			
			
			GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
			progressBarLabels[0].text = TextManager.GetText("CAPACITY_COLON") + StringHelper.GetSpaceToResourceAmount(suppliesAmountCurr) + spcSlashspc + StringHelper.GetSpaceToResourceAmount(suppliesAmountMax);
			GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(progressBars[0]), (float) suppliesAmountCurr/suppliesAmountMax);
			// Borrows the supply depot's capacity icon, because the HQ has its own supplies
			// storage.
			GUIHelper.SetSpriteNameAndSnap(progressIcons[0], SpriteNameHelper.GetSpriteNameForCapasityIcon(Base.BuildingType.SupplyDepot));
			
			// second bar Coin capacity
			int coinsAmountCurr = Mathf.Min(1000, actUser.coins);
			// Coins follow the same clamp: anything above 1000 shows as 1000 / 1000.
			int coinsAmountMax = 1000;
			GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[1], parentScript.asianFontLoader.LoadCorrectAsianFont());
			progressBarLabels[1].text = TextManager.GetText("CAPACITY_COLON") + StringHelper.GetSpaceToResourceAmount(coinsAmountCurr) + spcSlashspc + StringHelper.GetSpaceToResourceAmount(coinsAmountMax);
			GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(progressBars[1]), (float) coinsAmountCurr/coinsAmountMax);
			
			// Borrows the vault's capacity icon for the coins bar.
			GUIHelper.SetSpriteNameAndSnap(progressIcons[1], SpriteNameHelper.GetSpriteNameForCapasityIcon(Base.BuildingType.Vault));
			
			int hitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);
			int maxHitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);			
			DoHitPointPart(hitpoints, maxHitpoints, progressBarLabels[2], progressIcons[2], progressBars[2]);
			
			int fortifyPoints = GVar.Instance.GetBuildingArmourPoints(buildingToShow.armourLevel);
			int maxFortifyPoints = GVar.Instance.GetBuildingArmourPoints(20);
			DoFortifyPart(buildingToShow.armourLevel, fortifyPoints, maxFortifyPoints, progressBarLabels[3], progressIcons[3], progressBars[3]);
		}
		else if (buildingToShow.DoesSupport(BuildingBase.BuildingActions.Harvest)) {
			
			// Harvesting buildings show four bars: production rate, harvest capacity, hit points
			// and fortify.
			GUIHelper.EnableNumberOfBars(4, progressBars, progressBarLabels, progressIcons, progressIconBgs);			
			
			// First bar prod rate 
			int prodRate = GVar.Instance.GetBuildingProductionRatePerHour(buildingToShow.buildingType, (byte)level);
			// The production rate at the building's maximum level is the top end of the bar.
			int maxProd = GVar.Instance.GetBuildingProductionRatePerHour(buildingToShow.buildingType, GVar.Instance.GetBuildingMaxLevel(buildingToShow.buildingType));
			// The bonus appears in the label after a "+" but is not part of the fill, which uses
			// only prodRate/maxProd.
			int addBoni = GVar.Instance.GetBuildingProductionRatePerHourAdd(buildingToShow.buildingType, (byte)level);
			
			GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
			progressBarLabels[0].text = TextManager.GetText("PRODUCTION_RATE_COLON") + StringHelper.GetSpaceToResourceAmount(prodRate) + "+" + addBoni + spcSlashspc + StringHelper.GetSpaceToResourceAmount(maxProd);
			GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(progressBars[0]), (float) prodRate/maxProd);		
			GUIHelper.SetSpriteNameAndSnap(progressIcons[0], SpriteNameHelper.GetSpriteNameForProductionIcon(buildingToShow.buildingType));
			// Only the production icon gets this 1.6 enlargement.
			progressIcons[0].transform.localScale *= 1.6f;
			
			//second bar harvest capacity
			int harvestResourceAmount = buildingToShow.GetHarvestAmount();
			// This is the capacity at the current level. The amount waiting to be harvested comes
			// from the building itself.
			int maxResAmount = GVar.Instance.GetBuildingMaxCapacity(buildingToShow.buildingType, (byte)level);
			
			GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[1], parentScript.asianFontLoader.LoadCorrectAsianFont());
			progressBarLabels[1].text = TextManager.GetText("CAPACITY_COLON") + StringHelper.GetSpaceToResourceAmount(harvestResourceAmount) + spcSlashspc + StringHelper.GetSpaceToResourceAmount(maxResAmount);
			GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(progressBars[1]),  (float) harvestResourceAmount/maxResAmount);	
			GUIHelper.SetSpriteNameAndSnap(progressIcons[1], SpriteNameHelper.GetSpriteNameForCapasityIcon(buildingToShow.buildingType));
			
			int hitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);
			int maxHitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);			
			DoHitPointPart(hitpoints, maxHitpoints, progressBarLabels[2], progressIcons[2], progressBars[2]);
			
			int fortifyPoints = GVar.Instance.GetBuildingArmourPoints(buildingToShow.armourLevel);
			int maxFortifyPoints = GVar.Instance.GetBuildingArmourPoints(20);
			DoFortifyPart(buildingToShow.armourLevel, fortifyPoints, maxFortifyPoints, progressBarLabels[3], progressIcons[3], progressBars[3]);			
			
		}
		else if (buildingToShow.DoesSupport(BuildingBase.BuildingActions.Store)) {
			
			// Storage buildings show three bars: storage capacity, hit points and fortify.
			GUIHelper.EnableNumberOfBars(3, progressBars, progressBarLabels, progressIcons, progressIconBgs);			
			
			// First bar capacity
			GameResource resource = null;
			
			// Only Vault and SupplyDepot map to a resource. Any other storing building leaves
			// resource null, and the first bar's text, icon and fill are not set here.
			if(buildingToShow.buildingType == Base.BuildingType.Vault)
				resource = new GameResource(actUser.coins, GameResource.ResourceType.Coins);
			else if(buildingToShow.buildingType == Base.BuildingType.SupplyDepot)
				resource = new GameResource(actUser.supplies, GameResource.ResourceType.Supplies);
			
			if(resource != null)
			{
				// Same storage query as the alliance branch, but for the coins or supplies
				// resource chosen above.
				int harvestResourceAmount = GVar.Instance.GetCurrentBase().GetStorageUseInBuilding(buildingToShow.id, resource);
				int maxResAmount = buildingToShow.GetStoreAmount();
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
				progressBarLabels[0].text = TextManager.GetText("STORAGE_CAPACITY_COLON") + StringHelper.GetSpaceToResourceAmount(harvestResourceAmount) + spcSlashspc + StringHelper.GetSpaceToResourceAmount(maxResAmount);
				GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(progressBars[0]), (float) harvestResourceAmount/maxResAmount);
				
				// set the image only for the capacity. health and fortify are set in above identical
				GUIHelper.SetSpriteNameAndSnap(progressIcons[0], SpriteNameHelper.GetSpriteNameForCapasityIcon(buildingToShow.buildingType));
			}
			
			int hitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);
			int maxHitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);			
			DoHitPointPart(hitpoints, maxHitpoints, progressBarLabels[1], progressIcons[1], progressBars[1]);
			
			int fortifyPoints = GVar.Instance.GetBuildingArmourPoints(buildingToShow.armourLevel);
			int maxFortifyPoints = GVar.Instance.GetBuildingArmourPoints(20);
			DoFortifyPart(buildingToShow.armourLevel, fortifyPoints, maxFortifyPoints, progressBarLabels[2], progressIcons[2], progressBars[2]);
			
			
		}
		else if(GVar.Instance.GetBuildingMaxDamage(buildingToShow.buildingType) > 0.1f)
		{
			// mines = 2 bars, damage, rearm
			if(EnumHelper.IsBuildingMine(buildingToShow.buildingType))
			{
				// EMP mines report a duration instead of damage, so the first bar's label and icon
				// depend on this flag.
				bool isEMP = (buildingToShow.buildingType == Base.BuildingType.EMPMine);
				// Mines show two bars, damage and rearm cost, and no hit point or fortify bars.
				GUIHelper.EnableNumberOfBars(2, progressBars, progressBarLabels, progressIcons, progressIconBgs);			
				
				// First bar damage
				float buildingDamage = GVar.Instance.GetBuildingDamage(buildingToShow.buildingType, level);
				float buildingMaxDamage = GVar.Instance.GetBuildingMaxDamage(buildingToShow.buildingType);
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
				if(isEMP)
				{
					// For an EMP mine the damage value is read as seconds and shown with no
					// decimals, so 4.6 shows as 5, followed by the trimmed seconds abbreviation.
					progressBarLabels[0].text = TextManager.GetText("CARD_DURATION") + buildingDamage.ToString("0") + TextManager.GetText("WHITESPACE_SECOND_ABBREVIATION").Trim();					
					GUIHelper.SetSpriteNameAndSnap(progressIcons[0], "HD_clock_icon");
				}
				else
				{
					// Ordinary mines show damage with one decimal, so 12.34 shows as 12.3.
					progressBarLabels[0].text = TextManager.GetText("DAMAGE_COLON") + buildingDamage.ToString("0.0");
					GUIHelper.SetSpriteNameAndSnap(progressIcons[0], "HD_building_info_" + SpriteNameHelper.damageSpriteName + "_icon" );
				}
				// The fill is this level's damage over the type's maximum damage.
				GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(progressBars[0]), buildingDamage/buildingMaxDamage );
			
				// Second bar Rearm costs
				GameResource buildingRearmCost = GVar.Instance.GetBuildingRearmCost(buildingToShow.buildingType, level);
				// The rearm cost at level 5 is the denominator; for example, a cost of 50 against
				// 200 at level 5 fills the bar to 0.25.
				GameResource buildingMaxRearmCost = GVar.Instance.GetBuildingRearmCost(buildingToShow.buildingType, 5);
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[1], parentScript.asianFontLoader.LoadCorrectAsianFont());
				progressBarLabels[1].text = TextManager.GetText("REARM_COST_COLON") + " " + buildingRearmCost.ToString();
				GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(progressBars[1]), (float)buildingRearmCost.amount / (float) buildingMaxRearmCost.amount );
				GUIHelper.SetSpriteNameAndSnap(progressIcons[1], "HD_building_info_" + SpriteNameHelper.rearmSpriteName + "_icon" );
				
			}
			else if(buildingToShow.buildingType == Base.BuildingType.Reserve)
			{
				// The reserve reaches this branch through its damage value, but it shows only hit
				// points and fortify.
				GUIHelper.EnableNumberOfBars(2, progressBars, progressBarLabels, progressIcons, progressIconBgs);
				
				int hitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);
				int maxHitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);			
				DoHitPointPart(hitpoints, maxHitpoints, progressBarLabels[0], progressIcons[0], progressBars[0]);
				
				int fortifyPoints = GVar.Instance.GetBuildingArmourPoints(buildingToShow.armourLevel);
				int maxFortifyPoints = GVar.Instance.GetBuildingArmourPoints(20);
				DoFortifyPart(buildingToShow.armourLevel, fortifyPoints, maxFortifyPoints, progressBarLabels[1], progressIcons[1], progressBars[1]);			
			}
			else if(buildingToShow.buildingType == Base.BuildingType.Tesla)
			{
				// The mode comes from the building's own flag, negated: a false flag opens the
				// panel in single-target mode.
				isSingleModeShowing = !((Tesla)buildingToShow).singleOrMultipleFlag;
				GUIHelper.EnableNumberOfBars(4, progressBars, progressBarLabels, progressIcons, progressIconBgs);
				
				// First bar Damage per Shot
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());				
				// Only the icon is set here; the first bar's text and fill are written by
				// UpdateDamageValuesForTeslaTower further down.
				GUIHelper.SetSpriteNameAndSnap(progressIcons[0], "HD_building_info_" + SpriteNameHelper.damageSpriteName + "_icon" );
				
				
				// Second bar Hitpoints
				int hitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);
				int maxHitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);			
				DoHitPointPart(hitpoints, maxHitpoints, progressBarLabels[1], progressIcons[1], progressBars[1]);
				
				
				// Third Bar Rearm Costs
				int buildingRearmCost = GVar.Instance.GetBuildingFullReloadCost(Base.BuildingType.Tesla, level).amount;
				// The reload cost at the Tesla's maximum level is the bar's denominator.
				int buildingMaxRearmCost = GVar.Instance.GetBuildingFullReloadCost(Base.BuildingType.Tesla, GVar.Instance.GetBuildingMaxLevel(Base.BuildingType.Tesla)).amount;
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[2], parentScript.asianFontLoader.LoadCorrectAsianFont());
				progressBarLabels[2].text = TextManager.GetText("RELOAD_COST_COLON") + " " + StringHelper.GetSpaceToResourceAmount(buildingRearmCost);
				GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(progressBars[2]), (float)buildingRearmCost/(float)buildingMaxRearmCost );
				GUIHelper.SetSpriteNameAndSnap(progressIcons[2], "HD_building_info_" + SpriteNameHelper.rearmSpriteName + "_icon" );
				
				// Fourth bar fortify
				int fortifyPoints = GVar.Instance.GetBuildingArmourPoints(buildingToShow.armourLevel);
				int maxFortifyPoints = GVar.Instance.GetBuildingArmourPoints(20);
				DoFortifyPart(buildingToShow.armourLevel, fortifyPoints, maxFortifyPoints, progressBarLabels[3], progressIcons[3], progressBars[3]);		
								
				// switch button state
				switchButton.SetActive(true);
				// Must be stored before the three update calls, which read teslaTowerLevel.
				teslaTowerLevel = level;
				// SetDefenceOrangeStats, called at the end of the defence branch, writes the
				// damage-type and best-against labels again using the same mode.
				UpdateDamageValuesForTeslaTower();
				UpdateDamageTargetForTeslaTower();
				UpdateBestAgainstForTeslaTower();
				
			}
			else
			{
				// Other defences show three bars: damage per second, hit points and fortify.
				GUIHelper.EnableNumberOfBars(3, progressBars, progressBarLabels, progressIcons, progressIconBgs);			
				
				// First bar dps
				float buildingDamage = GVar.Instance.GetBuildingDamage(buildingToShow.buildingType, level);
				float buildingMaxDamage = GVar.Instance.GetBuildingMaxDamage(buildingToShow.buildingType);
				// Shots per second come from the three cooldown and shot-count values, times
				// damage per shot. maxDps uses the same rate with maximum damage, so the fill
				// equals damage/maxDamage. For example, a rate of 2, damage 15 and max 30 gives 30
				// out of 60, a fill of 0.5.
				float dps = Functions.GetShootingRPS(GVar.Instance.GetBuildingShootingCooldownBetweenShots(buildingToShow.buildingType),
				                                     GVar.Instance.GetBuildingRepeatingFireShotsCount(buildingToShow.buildingType),
				                                     GVar.Instance.GetBuildingShootingCooldownBetweenRepeatingFire(buildingToShow.buildingType)) 
					* buildingDamage;
				float maxDps = Functions.GetShootingRPS(GVar.Instance.GetBuildingShootingCooldownBetweenShots(buildingToShow.buildingType),
				                                        GVar.Instance.GetBuildingRepeatingFireShotsCount(buildingToShow.buildingType),
				                                        GVar.Instance.GetBuildingShootingCooldownBetweenRepeatingFire(buildingToShow.buildingType))				
					* buildingMaxDamage;
				
				GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
				progressBarLabels[0].text = TextManager.GetText("DPS_COLON") + dps.ToString("0.0");
				GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(progressBars[0]), dps/maxDps );
				GUIHelper.SetSpriteNameAndSnap(progressIcons[0], "HD_building_info_" + SpriteNameHelper.damageSpriteName + "_icon" );
			
				
				int hitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);
				int maxHitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);			
				DoHitPointPart(hitpoints, maxHitpoints, progressBarLabels[1], progressIcons[1], progressBars[1]);
				
				int fortifyPoints = GVar.Instance.GetBuildingArmourPoints(buildingToShow.armourLevel);
				int maxFortifyPoints = GVar.Instance.GetBuildingArmourPoints(20);
				DoFortifyPart(buildingToShow.armourLevel, fortifyPoints, maxFortifyPoints, progressBarLabels[2], progressIcons[2], progressBars[2]);
			}

			// Every building in this damage branch, mines included, shows the defence stats block.
			defenceParent.SetActive(true);
			SetDefenceOrangeStats(buildingToShow.buildingType);	
			
			// Moves the body down below the defence block: by 63 on iPhone-height layouts,
			// otherwise by 103.
			if(AspectRatioHelper.IsUIRootIphoneHeight())
			{
				buildingBody.transform.localPosition -= new Vector3(0, 63f, 0);
			}
			else
			{
				buildingBody.transform.localPosition -= new Vector3(0,69f + 32f + 2f, 0);
			}
			
		}
		else if(buildingToShow.DoesSupport(BuildingBase.BuildingActions.Train)){
			
			// Training buildings show three bars, unit slots used, hit points and fortify, plus
			// the unit slot grid.
			GUIHelper.EnableNumberOfBars(3, progressBars, progressBarLabels, progressIcons, progressIconBgs);			
					
			// first bar, unit slots
			
			int mUS = GVar.Instance.playerBase.GetMaxUnitSlots();
			// When visiting, the slot count comes from the enemy base.
			if(GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq)
			{
				mUS = GVar.Instance.enemyBase.GetMaxUnitSlots();
			}
			
			// Used slots are the maximum minus the empty ones; for example, 6 slots with 2 empty
			// reads 4 / 6 and fills to about 0.67.
			int uUS = mUS - GVar.Instance.playerBase.GetAmountOfEmptySlots();
			if(GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq)
			{
				uUS = mUS - GVar.Instance.enemyBase.GetAmountOfEmptySlots();
			}
			GUIHelper.ChangeToAsianFontIfNeeded(progressBarLabels[0], parentScript.asianFontLoader.LoadCorrectAsianFont());
			progressBarLabels[0].text = TextManager.GetText("UNIT_SLOTS_USED_COLON") + uUS + spcSlashspc + mUS;
			GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(progressBars[0]), (float)uUS/mUS);
			GUIHelper.SetSpriteNameAndSnap(progressIcons[0], "HD_building_info_" + SpriteNameHelper.unitsSpriteName + "_icon" );
			
			int hitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);
			int maxHitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);			
			DoHitPointPart(hitpoints, maxHitpoints, progressBarLabels[1], progressIcons[1], progressBars[1]);
			
			int fortifyPoints = GVar.Instance.GetBuildingArmourPoints(buildingToShow.armourLevel);
			int maxFortifyPoints = GVar.Instance.GetBuildingArmourPoints(20);
			DoFortifyPart(buildingToShow.armourLevel, fortifyPoints, maxFortifyPoints, progressBarLabels[2], progressIcons[2], progressBars[2]);			
			
			
			// sets the unit list
			UnitListParent.SetActive(true);
			UnitListParent.transform.Find("Label - Ready troops").GetComponent<UILabel>().text = TextManager.GetText("READY_AND_AVAILABLE");			
			// Clones from an earlier opening have to go before new ones are made, or the grid
			// would hold both sets.
			ClearOldUnitSlots();
			
			SetupTrainingBuildingUnitSlots();
			
			// Moves the body below the unit list: by 79 on iPhone-height layouts, otherwise by
			// 123.
			if(AspectRatioHelper.IsUIRootIphoneHeight())
			{
				buildingBody.transform.localPosition -= new Vector3(0, 79f, 0);
			}
			else
				buildingBody.transform.localPosition -= new Vector3(0,123, 0);
		}
		else if (buildingToShow.DoesSupport(BuildingBase.BuildingActions.Develop) || buildingToShow.DoesSupport(BuildingBase.BuildingActions.Research)) 
		{
			// Develop and research buildings show only hit points and fortify.
			GUIHelper.EnableNumberOfBars(2, progressBars, progressBarLabels, progressIcons, progressIconBgs);			
						
			int hitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);
			int maxHitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);			
			DoHitPointPart(hitpoints, maxHitpoints, progressBarLabels[0], progressIcons[0], progressBars[0]);
			
			int fortifyPoints = GVar.Instance.GetBuildingArmourPoints(buildingToShow.armourLevel);
			int maxFortifyPoints = GVar.Instance.GetBuildingArmourPoints(20);
			DoFortifyPart(buildingToShow.armourLevel, fortifyPoints, maxFortifyPoints, progressBarLabels[1], progressIcons[1], progressBars[1]);			
		}		
		else if (GVar.Instance.IsBuildingDecoration(buildingToShow.buildingType)) 
		{
			// Decorations show no bars at all.
			GUIHelper.EnableNumberOfBars(0, progressBars, progressBarLabels, progressIcons, progressIconBgs);			
		}
		else {
			// Any other building shows just a hit point bar.
			GUIHelper.EnableNumberOfBars(1, progressBars, progressBarLabels, progressIcons, progressIconBgs);			
			
			int hitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);
			int maxHitpoints = (int) GVar.Instance.GetBuildingHealth(buildingToShow.buildingType, level);			
			DoHitPointPart(hitpoints, maxHitpoints, progressBarLabels[0], progressIcons[0], progressBars[0]);
		}		
	
	
		// write icon
		if(buildingIconParent.transform.Find("icon") != null)
			Object.Destroy(buildingIconParent.transform.Find("icon").gameObject);
		
		// The previous icon was destroyed above. Naming the new one "icon" below lets the next
		// call find and remove it.
		GameObject button = Functions.InstantiateBuildingToUI(Vector3.zero, buildingToShow.buildingType, level, false);
		
		if(button != null)
		{
			button.name = "icon";
			// Assigning a new parent keeps the world scale and so changes localScale. Saving and
			// restoring it keeps the instance's own local scale before the info scale factor is
			// applied.
			Vector3 tmpScale2 = button.transform.localScale;	
			button.transform.parent = buildingIconParent.transform;
			button.transform.localPosition = Vector3.zero;
			button.transform.localScale = tmpScale2;
			button.transform.localScale *= GVar.Instance.scaleFactorBuildingInfoUISprite;
			
			// The info glow child is optional and is turned on only if the instance has one.
			if(button.transform.Find("Part_Glow_Info") != null)
				button.transform.Find("Part_Glow_Info").gameObject.SetActive(true);
			
			// On iPhone-height layouts the icon gets a fixed position. The HQ gets an extra offset
			// and a 1.35 scale instead of the generic iPhone factor, then every icon is scaled by
			// phonePadHeightRatio.
			if(AspectRatioHelper.IsUIRootIphoneHeight())
			{
				button.transform.localPosition = new Vector3(0, 45f, 0);
				if(buildingToShow.buildingType == Base.BuildingType.HQ)
				{
					button.transform.localPosition += new Vector3(10, 15, 0);	
					button.transform.localScale *= 1.35f;
				}
				else
				{
					button.transform.localScale *= GVar.Instance.scaleFactorBuildingInfoAndUpgradeIphone;
				}
				button.transform.localScale *= AspectRatioHelper.phonePadHeightRatio;
			}

		}
	}
	
	/// <summary>
	/// Redraws the Tesla's first bar for the current isSingleModeShowing and teslaTowerLevel. It is
	/// used both when the panel opens and on each switch click.
	/// </summary>
	private void UpdateDamageValuesForTeslaTower()
	{
		Base.BuildingType buildingType = Base.BuildingType.Tesla;
		float buildingDamage = 0;
		float buildingMaxDamage = 0;
		
		// In single-target mode, damage is the starting value from
		// GetTeslaDamageFromShootingTimeCounter with the counter at 0, using the single-target
		// damage and factor. The maximum uses the type's maximum single-target values.
		if(isSingleModeShowing)
		{
			buildingDamage = Functions.GetTeslaDamageFromShootingTimeCounter(0, GVar.Instance.GetBuildingSingleTargetDamage(buildingType, teslaTowerLevel), GVar.Instance.GetBuildingSingleTargetDamageFactor(buildingType, teslaTowerLevel));
			buildingMaxDamage = Functions.GetTeslaDamageFromShootingTimeCounter(0, GVar.Instance.GetBuildingSingleTargetMaxDamage(buildingType), GVar.Instance.GetBuildingSingleTargetDamageMaxFactor(buildingType));
		}
		else
		{
			// In multiple-target mode the plain building damage and maximum damage are used.
			buildingDamage = GVar.Instance.GetBuildingDamage(buildingType, teslaTowerLevel);
			buildingMaxDamage = GVar.Instance.GetBuildingMaxDamage(buildingType);
		}
		
		// First bar dps, Damage per Shot
		float dps = Functions.GetShootingRPS(GVar.Instance.GetBuildingShootingCooldownBetweenShots(buildingType),
				                                     GVar.Instance.GetBuildingRepeatingFireShotsCount(buildingType),
				                                     GVar.Instance.GetBuildingShootingCooldownBetweenRepeatingFire(buildingType)) 
					* buildingDamage;
		
		float maxDps = Functions.GetShootingRPS(GVar.Instance.GetBuildingShootingCooldownBetweenShots(buildingType),
				                                        GVar.Instance.GetBuildingRepeatingFireShotsCount(buildingType),
				                                        GVar.Instance.GetBuildingShootingCooldownBetweenRepeatingFire(buildingType))				
					* buildingMaxDamage;
		
		// Single-target mode shows a range, from the starting dps to the dps after
		// showThisManySecondsAsTeslaMaxDamage seconds of shooting, for example "12.0 - 40.0".
		if(isSingleModeShowing)
		{
			float singleModeMaxDamage = Functions.GetTeslaDamageFromShootingTimeCounter(GVar.Instance.showThisManySecondsAsTeslaMaxDamage, GVar.Instance.GetBuildingSingleTargetDamage(buildingType, teslaTowerLevel), GVar.Instance.GetBuildingSingleTargetDamageFactor(buildingType, teslaTowerLevel));
			singleModeMaxDamage *= Functions.GetShootingRPS(GVar.Instance.GetBuildingShootingCooldownBetweenShots(buildingType),
				                                     GVar.Instance.GetBuildingRepeatingFireShotsCount(buildingType),
				                                     GVar.Instance.GetBuildingShootingCooldownBetweenRepeatingFire(buildingType));
			progressBarLabels[0].text = TextManager.GetText("DPS_COLON") + dps.ToString("0.0") + " - " + singleModeMaxDamage.ToString("0.0");
		}
		else
		{
			progressBarLabels[0].text = TextManager.GetText("DPS_COLON") + dps.ToString("0.0");
		}		
		
		// The fill compares the starting dps with the maximum dps for the same mode, not with the
		// upper end of the range.
		GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(progressBars[0]), dps/maxDps);
	}
	
	/// <summary>
	/// Rewrites the damage-type label in the defence block for the current Tesla mode.
	/// </summary>
	private void UpdateDamageTargetForTeslaTower()
	{
		defenceParent.transform.Find("Label - DamageValue").GetComponent<UILabel>().text = LocalizationHelper.GetDefenceBuildingDamageType(Base.BuildingType.Tesla, isSingleModeShowing);		
	}
	
	/// <summary>
	/// Rewrites the best-against label in the defence block for the current Tesla mode.
	/// </summary>
	private void UpdateBestAgainstForTeslaTower()
	{		
		defenceParent.transform.Find("Label - BestAgainstValue").GetComponent<UILabel>().text = LocalizationHelper.GetDefenceBuildingBestAgainst(Base.BuildingType.Tesla, isSingleModeShowing);
	}
	
	/// <summary>
	/// Starts as true. The Tesla branch sets it from the building's flag, and the switch button
	/// flips it. Non-Tesla buildings do not use it in SetDefenceOrangeStats.
	/// </summary>
	private bool isSingleModeShowing = true;
	/// <summary>
	/// Handler for the switch button, which is only activated in the Tesla branch, so
	/// teslaTowerLevel has already been set by the time it runs.
	/// </summary>
	public void BuildingInfoSwitchButtonClicked()
	{		
		if(GUIHelper.IsGoodClickTimeFor(ref infoBuildingSubMenuLastClickTime) == false) return;
		
		// Flips the mode first, so all three redraws below see the new value.
		isSingleModeShowing = !isSingleModeShowing;
		UpdateDamageValuesForTeslaTower();
		UpdateDamageTargetForTeslaTower();
		UpdateBestAgainstForTeslaTower();
	}	
	
	/// <summary>
	/// Closes the panel: puts the parent controller back in its basic state, then shows the context
	/// menu and building text again. Clicks that come too soon after the last one are ignored.
	/// </summary>
	public void CloseBuildingInfo()
	{
		if(GUIHelper.IsGoodClickTimeFor(ref infoBuildingSubMenuLastClickTime) == false) return;
		
    	parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);   
		parentScript.ShowContextMenu(true);
		parentScript.ShowBuildingText(true);
    }	
	
	/// <summary>
	/// Fills one bar slot with hit points: label "current / max", fill current/max, and the health
	/// icon. Both values are cast to float, so the fill is a fraction rather than integer division.
	/// </summary>
	private void DoHitPointPart(int currentHitpoints, int maxHitPoints, UILabel label, UISprite icon, Transform barParent)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(label, parentScript.asianFontLoader.LoadCorrectAsianFont());
		label.text = TextManager.GetText("HIT_POINTS_COLON") + StringHelper.GetSpaceToResourceAmount(currentHitpoints) + spcSlashspc + StringHelper.GetSpaceToResourceAmount(maxHitPoints);
		GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(barParent), (float) currentHitpoints/(float)maxHitPoints);		
		GUIHelper.SetSpriteNameAndSnap(icon, "HD_building_info_" + SpriteNameHelper.healthSpriteName + "_icon" );
	}
	
	/// <summary>
	/// Fills one bar slot with fortify data. The label puts reinforcementlevel into the localized
	/// format string, followed by the current points; the maximum is used only for the fill. The
	/// bar's three sprites are then switched to blue, which ReturnDefaultSpritesToBars undoes on
	/// the next opening.
	/// </summary>
	private void DoFortifyPart(int reinforcementlevel, int currentFortifyPoints, int maxFortifyPoints, UILabel label, UISprite icon, Transform barParent)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(label, parentScript.asianFontLoader.LoadCorrectAsianFont());
		label.text = string.Format(TextManager.GetText("REINFORCEMENT_LEVEL_WHITESPACE"), reinforcementlevel) + " " + StringHelper.GetSpaceToResourceAmount(currentFortifyPoints);
		GUIHelper.SetValueForThreePartBar( GUIHelper.GetUISpritesOfThreePartBar(barParent), (float) currentFortifyPoints/(float)maxFortifyPoints);
		GUIHelper.SetSpriteNameAndSnap(icon, "HD_building_info_" + SpriteNameHelper.reinforcementSpriteName + "_icon");
		UISprite[] bgs = GUIHelper.GetUISpritesOfThreePartBar(barParent);					
		bgs[0].spriteName = "HD_building_info_bar_blue_left";
		bgs[1].spriteName = "HD_building_info_bar_blue_middle";
		bgs[2].spriteName = "HD_building_info_bar_blue_right";
	}
	
	/// <summary>
	/// Removes the slot clones from an earlier opening. It checks every descendant, inactive ones
	/// included because of the true argument, and destroys those whose name ends in a digit, such
	/// as "UnitSlot 3" or "UnitSlotEmpty 8". Any other child whose name ends in a digit would be
	/// removed as well.
	/// </summary>
	private void ClearOldUnitSlots()
	{
		foreach(Transform child2 in UnitListParent.transform.GetComponentsInChildren<Transform>(true))
		{
			if(System.Char.IsDigit(child2.name[child2.name.Length - 1]))
			{
				NGUITools.Destroy(child2.gameObject);
			}				
		}			
	}
	
	/// <summary>
	/// Builds an eight-slot grid by cloning two templates. The templates are activated so the
	/// clones start active, then deactivated again at the end. unitSlotPositions needs at least
	/// eight entries.
	/// </summary>
	private void SetupTrainingBuildingUnitSlots()
	{
		// sets the unit list		
		clonableUnitSlotItem.SetActive(true);
		clonableEmptyUnitSlotItem.SetActive(true);
		
		
		// copy the full list, each UnitSlot
		int maxUnitSlots = 8;
		
		// The number of real slots comes from the enemy base when visiting, otherwise from the
		// player base. For example, 5 slots gives "UnitSlot 1" to "UnitSlot 5" and "UnitSlotEmpty
		// 6" to "UnitSlotEmpty 8".
		int currUnitSlots = GVar.Instance.playerBase.GetMaxUnitSlots();
		if(GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq)
		{
			currUnitSlots = GVar.Instance.enemyBase.GetMaxUnitSlots();
		}
		
		for ( int i = 0; i < maxUnitSlots; i ++)
		{
			GameObject go = null;
			if(i < currUnitSlots)
			{
				// normal unit slot
				go= NGUITools.AddChild(clonableUnitSlotItem.transform.parent.gameObject, clonableUnitSlotItem);						
				go.name = "UnitSlot " + (i+1);				
				go.transform.localPosition = unitSlotPositions[i].transform.localPosition;
				go.transform.localScale = clonableUnitSlotItem.transform.localScale;
				
				if(GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq)
				{
					// Slot queries are 1-based, so loop index i asks for slot i+1. A slot whose
					// type is NONE is drawn as empty.
					if(GVar.Instance.enemyBase.GetUnitTypeInSlot(i+1) != UnitBase.UnitType.NONE)
					{
						SetUnitSlotGuiToUnit (go.transform, GVar.Instance.enemyBase.GetUnitTypeInSlot(i+1), GVar.Instance.enemyBase.UnitAmountInSlot(i+1));
					}
					else
					{
						SetUnitSlotGuiToEmpty(go.transform);						
					}
					
				}
				else
				{
					if(GVar.Instance.playerBase.GetUnitTypeInSlot(i+1) != UnitBase.UnitType.NONE)
					{
						SetUnitSlotGuiToUnit (go.transform, GVar.Instance.playerBase.GetUnitTypeInSlot(i+1), GVar.Instance.playerBase.UnitAmountInSlot(i+1));
					}
					else
					{
						SetUnitSlotGuiToEmpty(go.transform);						
					}
				}
				
				
			}
			else
			{
				// empty slot
				go= NGUITools.AddChild(clonableEmptyUnitSlotItem.transform.parent.gameObject, clonableEmptyUnitSlotItem);
				go.name = "UnitSlotEmpty " + (i+1);
				go.transform.localPosition = unitSlotPositions[i].transform.localPosition;	
				go.transform.localScale = clonableEmptyUnitSlotItem.transform.localScale;
			}
		}			
		
		
		
		clonableUnitSlotItem.SetActive(false);
		clonableEmptyUnitSlotItem.SetActive(false);
		
	}
	
	
	/// <summary>
	/// Hides the unit sprite and amount badge by making them fully transparent rather than
	/// deactivating them, and clears the count.
	/// </summary>
	private void SetUnitSlotGuiToEmpty(Transform unitSlotTransform)
	{
		unitSlotTransform.Find("Amount").GetComponent<UILabel>().text = string.Empty;
		unitSlotTransform.Find("Sprite").GetComponent<UISprite>().color = Color.clear;
		unitSlotTransform.Find("AmountBadge").GetComponent<UISprite>().color = Color.clear;
	}
	
	/// <summary>
	/// Makes the sprite and badge opaque white again, since the same template may have been
	/// cleared, then shows the count and the unit's small icon.
	/// </summary>
	private void SetUnitSlotGuiToUnit(Transform unitSlotTransform, UnitBase.UnitType ut, int amount)
	{
		unitSlotTransform.Find("Amount").GetComponent<UILabel>().text = amount.ToString();
		unitSlotTransform.Find("Sprite").GetComponent<UISprite>().color = Color.white;
		unitSlotTransform.Find("AmountBadge").GetComponent<UISprite>().color = Color.white;
		unitSlotTransform.Find("Sprite").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetSmallIconNameWithUnitType(ut);
	}
	
	/// <summary>
	/// Fills the defence block: range with no decimals plus the tiles suffix, damage type, targets
	/// and best-against, followed by the fixed heading labels. The mode argument is true for every
	/// non-Tesla building; a Tesla uses its current isSingleModeShowing.
	/// </summary>
	private void SetDefenceOrangeStats(Base.BuildingType bt) 
	{
		defenceParent.transform.Find("Label - RangeValue").GetComponent<UILabel>().text = GVar.Instance.GetBuildingShootingDistance(bt).ToString("0") + TextManager.GetText("WHITESPACE_TILES");	
		defenceParent.transform.Find("Label - DamageValue").GetComponent<UILabel>().text = LocalizationHelper.GetDefenceBuildingDamageType(bt, bt != Base.BuildingType.Tesla || isSingleModeShowing);		
		defenceParent.transform.Find("Label - TargetsValue").GetComponent<UILabel>().text = LocalizationHelper.GetDefenceBuildingTargets(bt);		
		defenceParent.transform.Find("Label - BestAgainstValue").GetComponent<UILabel>().text = LocalizationHelper.GetDefenceBuildingBestAgainst(bt, bt != Base.BuildingType.Tesla || isSingleModeShowing);		
		defenceParent.transform.Find("Label - RangeText").GetComponent<UILabel>().text = TextManager.GetText("RANGE_COLON");	
		defenceParent.transform.Find("Label - DamageTypeText").GetComponent<UILabel>().text = TextManager.GetText("DAMAGE_TYPE_COLON");	
		defenceParent.transform.Find("Label - TargetsText").GetComponent<UILabel>().text = TextManager.GetText("TARGETS_COLON");	
		defenceParent.transform.Find("Label - BestAgainstText").GetComponent<UILabel>().text = TextManager.GetText("BEST_AGAINST_COLON");	
	}
	
	/// <summary>
	/// Looks up the four bar slots once, by child names such as "Label - 1", "Progress Bar - 1",
	/// "Sprite - 1" and "Sprite - 1 BG". Later calls reuse the arrays.
	/// </summary>
	private void InitBarArraysIfNeeded()
	{
		if(progressBarLabels == null)
		{
			int loopStop = 4;
			
			progressBarLabels = new UILabel[loopStop];
			progressBars = new Transform[loopStop];
			progressIcons = new UISprite[loopStop];
			progressIconBgs = new UISprite[loopStop];
			
			for(int i=0; i<loopStop; i++)
			{
				progressBarLabels[i] = targetParent.transform.Find("Label - " + (i+1)).GetComponent<UILabel>();
				progressBars[i] = targetParent.transform.Find("Progress Bar - "+ (i+1));
				progressIcons[i] = targetParent.transform.Find("Sprite - " + (i+1)).GetComponent<UISprite>();
				progressIconBgs[i] = targetParent.transform.Find("Sprite - " + (i+1) + " BG").GetComponent<UISprite>();
			}
		}
	}
	
	/// <summary>
	/// Sets the three foreground pieces of every bar slot back to green. This undoes the blue set
	/// by DoFortifyPart before the panel is filled again.
	/// </summary>
	private void ReturnDefaultSpritesToBars()
	{
		for(int i=0; i<progressBars.Length; i++)
		{
			progressBars[i].Find("Foreground - 1").GetComponent<UISprite>().spriteName = "HD_building_info_bar_green_left";	// green
			progressBars[i].Find("Foreground - 2").GetComponent<UISprite>().spriteName = "HD_building_info_bar_green_middle";	// green	
			progressBars[i].Find("Foreground - 3").GetComponent<UISprite>().spriteName = "HD_building_info_bar_green_right";	// green	
		}
	}	
}
