/*
 * Turns game enums and indexes into display text. Most methods build a text key from a fixed
 * prefix plus an enum member name or a number, then look it up with TextManager.GetText. Other
 * methods choose the key with a switch or an if chain, and use a fallback when no case matches.
 * Unlike the rest of the class, the flag-code table and the trust-page choice do not go through
 * text keys. GetHighlightedString is shared by the building and unit description methods, and can
 * be called directly. Because many keys come from enum ToString, renaming an enum member changes
 * the key that gets looked up.
 */
using UnityEngine;
using System.Collections.Generic;

public static class LocalizationHelper
{
	/// <summary>
	/// Filled once in the static constructor and never changed after that, so lookups need no
	/// locking. Several languages can share a code: Gibberish reuses English's code.
	/// </summary>
	private static readonly Dictionary<LocalizationLanguages, string> threeLetterCountryCode;
	
	static LocalizationHelper(){
		threeLetterCountryCode = new Dictionary<LocalizationLanguages, string>();
		threeLetterCountryCode.Add(LocalizationLanguages.English, "ENG");
		threeLetterCountryCode.Add(LocalizationLanguages.Spanish, "SPA");
		threeLetterCountryCode.Add(LocalizationLanguages.French, "FRA");
		threeLetterCountryCode.Add(LocalizationLanguages.BRPortuguese, "PRG");
		threeLetterCountryCode.Add(LocalizationLanguages.Italian, "ITA");
		threeLetterCountryCode.Add(LocalizationLanguages.German, "GER");
		threeLetterCountryCode.Add(LocalizationLanguages.Chinese, "CHN");
		threeLetterCountryCode.Add(LocalizationLanguages.Russian, "RUS");
		threeLetterCountryCode.Add(LocalizationLanguages.Korean, "KOR");
		threeLetterCountryCode.Add(LocalizationLanguages.Japanese, "JPN");
		threeLetterCountryCode.Add(LocalizationLanguages.Gibberish, "ENG");
	}
	
	/// <summary>
	/// Returns the code stored for the language, or English's code for any language missing from
	/// the table. The English entry must stay in the table, because it is the fallback.
	/// </summary>
	public static string GetFlagCode(LocalizationLanguages language) {
		if (threeLetterCountryCode.ContainsKey(language)) {
			return threeLetterCountryCode[language];
		}
		return threeLetterCountryCode[LocalizationLanguages.English];
	}
	
	/// <summary>
	/// Its member names become key suffixes in GetBoostDescription. For example, Training gives
	/// "BOOST_DESCRIPTION_Training".
	/// </summary>
	public enum BoostType {
		Defense,
		Training,
		Resource,
		Develop
	}
	
	/// <summary>
	/// NONE returns the literal "ERROR!" with no lookup. Any other value looks up "BUILDING_TYPE_"
	/// plus the member name.
	/// </summary>
	public static string GetLocalizedBuildingType(Base.BuildingType bt){
		string retVal = "ERROR!";
		
		if (bt == Base.BuildingType.NONE) {
			return retVal;
		}
		
		retVal = TextManager.GetText("BUILDING_TYPE_" + bt.ToString());
		return retVal;
	}
	
	/// <summary>
	/// Like GetLocalizedBuildingType, but the looked-up text also goes through
	/// GetHighlightedString, so bracketed spans in it come back colored.
	/// </summary>
	public static string GetLocalizedBuildingDescription(Base.BuildingType bt){
		string retVal = "ERROR!";
		
		if (bt == Base.BuildingType.NONE) {
			return retVal;
		}
		
		retVal = TextManager.GetText("BUILDING_DESCRIPTION_" + bt.ToString());
		retVal = GetHighlightedString(retVal);
		return retVal;
	}
		
	/// <summary>
	/// Starts from the single-target text and overrides it for the listed area types. Tesla gives
	/// multiple targets only when isSingleTargetMode is false. The ATGun, SniperTower and Turret
	/// cases fall into default and keep the single-target text.
	/// </summary>
	public static string GetDefenceBuildingDamageType(Base.BuildingType bt, bool isSingleTargetMode = true){
		string retVal = TextManager.GetText("SINGLE_TARGET");
		switch (bt) {
		case Base.BuildingType.AABattery:
		case Base.BuildingType.AAMine:		
		case Base.BuildingType.APMine:
		case Base.BuildingType.ATMine:
		case Base.BuildingType.EMPMine:
		case Base.BuildingType.Mortar:
			retVal = TextManager.GetText("AREA_SPLASH");
			break;
		case Base.BuildingType.Tesla:
			if (! isSingleTargetMode) {
				retVal = TextManager.GetText("MULTIPLE_TARGETS");
			}
			break;
		case Base.BuildingType.ATGun:		
		case Base.BuildingType.SniperTower:		
		case Base.BuildingType.Turret:
		default:			
			break;		
		}
		
		return retVal;
	}
		
	/// <summary>
	/// Any type not listed, including the mines and Mortar, reports ground targets.
	/// </summary>
	public static string GetDefenceBuildingTargets(Base.BuildingType bt){
		string retVal = TextManager.GetText("GROUND");
		switch (bt) {
		case Base.BuildingType.AABattery:
		case Base.BuildingType.AAMine:		
			retVal = TextManager.GetText("AIR");
			break;
		case Base.BuildingType.SniperTower:		
		case Base.BuildingType.Turret:
		case Base.BuildingType.Tesla:
			retVal = TextManager.GetText("GROUND_AND_AIR");
			break;
		default:			
			break;		
		}
		
		return retVal;
	}
		
	/// <summary>
	/// The default is infantry. Tesla switches to vehicles in single-target mode and keeps infantry
	/// in multi-target mode, the opposite sense to GetDefenceBuildingDamageType's Tesla branch.
	/// </summary>
	public static string GetDefenceBuildingBestAgainst(Base.BuildingType bt, bool isSingleTargetMode = true){
		string retVal = TextManager.GetText("INFANTRY_TROOPS");
		switch (bt) {
		case Base.BuildingType.AABattery:
		case Base.BuildingType.AAMine:		
			retVal = TextManager.GetText("AIR_UNITS");
			break;
		case Base.BuildingType.ATGun:		
		case Base.BuildingType.ATMine:
		case Base.BuildingType.EMPMine:
		case Base.BuildingType.Turret:
			retVal = TextManager.GetText("VEHICLES");
			break;
		case Base.BuildingType.Tesla:
			if (isSingleTargetMode) {
				retVal = TextManager.GetText("VEHICLES");
			}
			break;
		default:
			break;		
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Works the same way as GetLocalizedBuildingType, using the "UNIT_TYPE_" prefix.
	/// </summary>
	public static string GetLocalizedUnitType(UnitBase.UnitType ut){
		string retVal = "ERROR!";
		
		if (ut == UnitBase.UnitType.NONE) {
			return retVal;
		}
		
		retVal = TextManager.GetText("UNIT_TYPE_" + ut.ToString());
		return retVal;
	}
	
	/// <summary>
	/// NONE returns the literal "ERROR!". Other types get the description text with highlight
	/// markup applied.
	/// </summary>
	public static string GetLocalizedUnitDescriptionString(UnitBase.UnitType ut){
		string retVal = "ERROR!";
		
		if (ut == UnitBase.UnitType.NONE) {
			return retVal;
		}
		
		retVal = TextManager.GetText("UNIT_DESCRIPTION_" + ut.ToString());
		retVal = GetHighlightedString(retVal);
		return retVal;
	}
	
	/// <summary>
	/// Any unit type not listed, NONE included, returns the literal "ERROR!", which is not
	/// localized.
	/// </summary>
	public static string GetUnitDamageType(UnitBase.UnitType ut){
		string retVal = "ERROR!";
		
		switch(ut) {
		case UnitBase.UnitType.Rifleman:
		case UnitBase.UnitType.Paratrooper:
		case UnitBase.UnitType.LightArmouredCar:
		case UnitBase.UnitType.ArmouredFightingVehicle:
		case UnitBase.UnitType.BombRobot:
		case UnitBase.UnitType.AttackHelicopter:
		case UnitBase.UnitType.Drone:
		case UnitBase.UnitType.Jetpack:
			retVal = TextManager.GetText("SINGLE");
			break;
		case UnitBase.UnitType.Grenadier:
		case UnitBase.UnitType.MissileTrooper:
		case UnitBase.UnitType.MainBattleTank:
		case UnitBase.UnitType.MissileTank:
		case UnitBase.UnitType.Gunship:
		case UnitBase.UnitType.Hovercraft:
			retVal = TextManager.GetText("AREA");
			break;
		default:
			break;
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Maps each unit group to the building name that counters it, reusing the building-type keys.
	/// For example, Drone gives the text for "BUILDING_TYPE_AABattery". Unlisted types return the
	/// literal "ERROR!".
	/// </summary>
	public static string GetUnitWeakness(UnitBase.UnitType ut){
		string retVal = "ERROR!";
		
		switch(ut) {
		case UnitBase.UnitType.Rifleman:
		case UnitBase.UnitType.Grenadier:
		case UnitBase.UnitType.MissileTrooper:
		case UnitBase.UnitType.Paratrooper:
		case UnitBase.UnitType.Jetpack:
			retVal = TextManager.GetText("BUILDING_TYPE_Mortar");
			break;
		case UnitBase.UnitType.LightArmouredCar:
		case UnitBase.UnitType.ArmouredFightingVehicle:
		case UnitBase.UnitType.BombRobot:
		case UnitBase.UnitType.MainBattleTank:
		case UnitBase.UnitType.MissileTank:
		case UnitBase.UnitType.Hovercraft:
			retVal = TextManager.GetText("BUILDING_TYPE_ATGun");
			break;
		case UnitBase.UnitType.AttackHelicopter:
		case UnitBase.UnitType.Drone:
		case UnitBase.UnitType.Gunship:
			retVal = TextManager.GetText("BUILDING_TYPE_AABattery");
			break;		
		default:
			break;
		}
		
		return retVal;
	}	
	
	public static string GetLocalizedCardString(BattleCardBase.CardType ct){
		string retVal = "ERROR!";
		
		if (ct == BattleCardBase.CardType.NONE) {
			return retVal;
		}
		
		retVal = TextManager.GetText("CARD_TYPE_" + ct.ToString());
		return retVal;
	}
	
	/// <summary>
	/// Unlike the building and unit descriptions, card descriptions are not passed through
	/// GetHighlightedString.
	/// </summary>
	public static string GetLocalizedCardDescriptionString(BattleCardBase.CardType ct){
		string retVal = "ERROR!";
		
		if (ct == BattleCardBase.CardType.NONE) {
			return retVal;
		}
		
		retVal = TextManager.GetText("CARD_DESCRIPTION_" + ct.ToString());
		return retVal;
	}
	
	/// <summary>
	/// Names the stat that upgrading a card improves. Card types not listed return the literal
	/// "ERROR!".
	/// </summary>
	public static string GetLocalizedCardUpgradeableFeatureString(BattleCardBase.CardType ct){
		string retVal = "ERROR!";
		
		switch(ct) {
		case BattleCardBase.CardType.Assault:
		case BattleCardBase.CardType.Medic:
		case BattleCardBase.CardType.EMP:
		case BattleCardBase.CardType.Armour:
			retVal = TextManager.GetText("CARD_DURATION");
			break;
		case BattleCardBase.CardType.ArtilleryStrike:
		case BattleCardBase.CardType.Nuke:
			retVal = TextManager.GetText("CARD_TOTAL_DAMAGE");
			break;
		case BattleCardBase.CardType.Speed:
			retVal = TextManager.GetText("CARD_SPEED_BOOST");
			break;
		default:
			break;
		}
		
		return retVal;
	}
	
	/// <summary>
	/// GiftBox01 skips the terrain rules entirely. For other types, a Grass base shows Tree03 under
	/// Tree02's name, and a Snow base adds "_snow" to the key. For example, Tree03 on Snow gives
	/// "DESTROYABLE_NAME_Tree03_snow", and Tree03 on Grass gives "DESTROYABLE_NAME_Tree02". A
	/// current base must exist through GVar.Instance.
	/// </summary>
	public static string GetDestroyableName(DestroyableBase.DestroyableType dt){
		if (dt == DestroyableBase.DestroyableType.GiftBox01) {
			return TextManager.GetText("DESTROYABLE_NAME_" + dt.ToString());
		}
		
		string destroyableTypeString = dt.ToString();
		
		Base.TerrainType terrainType = GVar.Instance.GetCurrentBase().terrainType;
		if (terrainType == Base.TerrainType.Grass) {
			if (dt == DestroyableBase.DestroyableType.Tree03) {
				destroyableTypeString = DestroyableBase.DestroyableType.Tree02.ToString();
			}
		}
		
		string grassOrSnow = string.Empty;
		if (GVar.Instance.GetCurrentBase().terrainType == Base.TerrainType.Snow) {
			grassOrSnow = "_snow";
		}
		var retVal = TextManager.GetText("DESTROYABLE_NAME_" + destroyableTypeString + grassOrSnow);
		return retVal;
	}
	
	/// <summary>
	/// The tier index is zero-based but the keys start at 1: tier 0 looks up "LEAGUE_NAME_1".
	/// </summary>
	public static string GetLocalizedLeagueTopLevelName(int leagueTopLevel){
		leagueTopLevel++;
		string tTID = "LEAGUE_NAME_" + leagueTopLevel;
		string retVal = TextManager.GetText(tTID);
		return retVal;
	}
	
	/// <summary>
	/// Levels 0 to 11 map to tier = level / 3 and sub-level = level % 3 + 1. For example, level 4
	/// gives tier 1 (silver) with "LEAGUE_LEVEL_2". Level 12 is the tier-4 name alone, with no
	/// sub-level. Negative levels and levels above 12 return the literal "ERROR!". All eight texts
	/// are looked up on every call, whatever the level.
	/// </summary>
	public static string GetLocalizedLeagueName( int leagueLevel ){
		string retVal = "ERROR!";
		
		string bronze 	  = GetLocalizedLeagueTopLevelName ( 0 );
		string silver 	  = GetLocalizedLeagueTopLevelName ( 1 ); 
		string gold 	  = GetLocalizedLeagueTopLevelName ( 2 );
		string wintergold = GetLocalizedLeagueTopLevelName ( 3 );
		string diamond 	  = GetLocalizedLeagueTopLevelName ( 4 );
		
		string level1 = TextManager.GetText("LEAGUE_LEVEL_1");				
		string level2 = TextManager.GetText("LEAGUE_LEVEL_2");	
		string level3 = TextManager.GetText("LEAGUE_LEVEL_3");
		
		if( leagueLevel == 0 ){
			retVal = bronze + " " + level1;
		}else if( leagueLevel == 1 ){
			retVal = bronze + " " + level2;
		}else if( leagueLevel == 2 ){
			retVal = bronze + " " + level3;
		}else if( leagueLevel == 3 ){
			retVal = silver + " " + level1;
		}else if( leagueLevel == 4 ){
			retVal = silver + " " + level2;
		}else if( leagueLevel == 5 ){	
			retVal = silver + " " + level3;
		}else if( leagueLevel == 6 ){
			retVal = gold + " " + level1;
		}else if( leagueLevel == 7 ){
			retVal = gold + " " + level2;
		}else if( leagueLevel == 8 ){
			retVal = gold + " " + level3;
		}else if( leagueLevel == 9 ){
			retVal = wintergold + " " + level1;
		}else if( leagueLevel == 10 ){
			retVal = wintergold + " " + level2;
		}else if( leagueLevel == 11 ){
			retVal = wintergold + " " + level3;
		}else if( leagueLevel == 12 ){
			retVal = diamond;
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Masking applies only at level 1 and only to types whose name ends in "HIDDEN". Other levels
	/// of the same type show the real name.
	/// </summary>
	public static string GetLocalizedAchievementString(AchievementType at, byte achievementLevel){
		// some achievements are hidden, so we return "???" 
		if (achievementLevel == 1 && at.ToString().EndsWith("HIDDEN")) {
			return "???";
		}

		string retVal = TextManager.GetText("ACHIEVEMENT_NAME_" + at.ToString());
		return retVal;
	}
	
	public static string GetLocalizedAchievementDescriptionString(AchievementType at, byte achievementLevel){
		// some achievements are hidden, so we return a description to give more space to the achievement title 
		if (achievementLevel == 1 && at.ToString().EndsWith("HIDDEN")) {
			return TextManager.GetText("HIDDEN_ACHIEVEMENT_DESCRIPTION");
		}
		
		string retVal = TextManager.GetText("ACHIEVEMENT_DESCRIPTION_" + at.ToString());
		return retVal;
	}
	
	/// <summary>
	/// The index is zero-based and padded to two digits, so 0 gives "CAMPAIGN_NAME_01" and 9 gives
	/// "CAMPAIGN_NAME_10".
	/// </summary>
	public static string GetCampaignName(int campaignIndex){
		campaignIndex++;
		return TextManager.GetText("CAMPAIGN_NAME_" + campaignIndex.ToString("D2"));
	}
	
	public static string GetShortCampaignName(int campaignIndex){
		campaignIndex++;
		return TextManager.GetText("CAMPAIGN_NAME_SHORT_" + campaignIndex.ToString("D2"));
	}
	
	public static string GetTreasureItemText(ShopSubMenu.TreasureItems tItem){
		return TextManager.GetText("TREASURE_" + tItem.ToString());
	}
	
	public static string GetShopCategoryText(ShopSubMenu.ShopCategories category){
		string retVal = TextManager.GetText("SHOP_CATEGORY_" + category.ToString());
		return retVal;
	}
	
	/// <summary>
	/// Only Supplies, Coins and AllianceMoney have texts. Any other resource type returns an empty
	/// string. Supplies uses the "STEEL" keys, and the two methods below use the same mapping.
	/// </summary>
	public static string GetFillQuestionTopic(GameResource.ResourceType rType){
		string retVal = string.Empty;
		if (rType == GameResource.ResourceType.Supplies) {
			retVal = TextManager.GetText("FILL_STEEL_TOPIC");
		} else if (rType == GameResource.ResourceType.Coins) {
			retVal = TextManager.GetText("FILL_COINS_TOPIC");
		} else if (rType == GameResource.ResourceType.AllianceMoney) {
			retVal = TextManager.GetText("FILL_ALLIANCE_TOKENS_TOPIC");
		}
		return retVal;
	}
	
	public static string GetFillQuestionBody(GameResource.ResourceType rType){
		string retVal = string.Empty;
		if (rType == GameResource.ResourceType.Supplies) {
			retVal = TextManager.GetText("FILL_STEEL_DESCRIPTION");
		} else if (rType == GameResource.ResourceType.Coins) {
			retVal = TextManager.GetText("FILL_COINS_DESCRIPTION");
		} else if (rType == GameResource.ResourceType.AllianceMoney) {
			retVal = TextManager.GetText("FILL_ALLIANCE_TOKENS_DESCRIPTION");
		}
		return retVal;
	}
	
	public static string GetResourceFilledMessage(GameResource.ResourceType rType){
		string retVal = string.Empty;
		if (rType == GameResource.ResourceType.Supplies) {
			retVal = TextManager.GetText("FILL_STEEL_SUCCEEDED");
		} else if (rType == GameResource.ResourceType.Coins) {
			retVal = TextManager.GetText("FILL_COINS_SUCCEEDED");
		} else if (rType == GameResource.ResourceType.AllianceMoney) {
			retVal = TextManager.GetText("FILL_ALLIANCE_TOKENS_SUCCEEDED");
		}
		return retVal;
	}
	
	/// <summary>
	/// The upper bound of Next is exclusive, so i falls in 1 to 18. The key is padded, for example
	/// "LOADING_TIP_07". Adding tips means raising the bound to one above the new count.
	/// </summary>
	public static string GetRandomTip(){
		System.Random r = new System.Random();
		int i = r.Next( 1, 19); // 18 Tips
		return TextManager.GetText("LOADING_TIP_" + i.ToString("D2"));
	}
	
	/// <summary>
	/// Training buildings share one key, and unlisted types return the literal "ERROR" (no
	/// exclamation mark). AllianceBuilding is the only case whose key is built from the enum name.
	/// </summary>
	public static string GetBuildingBubbleString(Base.BuildingType bt){
		string retVal = "ERROR";
		
		switch (bt) {
		case Base.BuildingType.AllianceBuilding:
			retVal = TextManager.GetText("BUBBLE_" + bt.ToString());
			break;
		case Base.BuildingType.Hangar:
		case Base.BuildingType.VehicleFactory:
		case Base.BuildingType.EliteBarracks:
		case Base.BuildingType.Barracks:
			retVal = TextManager.GetText("BUBBLE_Train");
			break;
		case Base.BuildingType.TechnologyCenter:
			retVal = TextManager.GetText("BUBBLE_Develop");
			break;
		case Base.BuildingType.Reserve:
			retVal = TextManager.GetText("BUBBLE_Reserve");
			break;
		case Base.BuildingType.Tesla:
			retVal = TextManager.GetText("BUBBLE_RELOAD");
			break;
		case Base.BuildingType.ResearchCenter:
			retVal = TextManager.GetText("BUBBLE_RESEARCHCENTER");
			break;
		default:
			break;
		}
		
		return retVal;
	}
	
	public static string GetBuildingBubbleStringAlmostEmpty(){
		return TextManager.GetText("BUBBLE_ALMOST_EMPTY");
	}
	
	public static string GetJoinTypeAsString(AllianceJoinType ajt){
		return TextManager.GetText("JOIN_TYPE_" + ajt.ToString());
	}
	
	/// <summary>
	/// Status values are not contiguous: 1 and 2 are the upper titles, and 101 to 103 the lower
	/// ones. 0 gives an empty title, and any other value gives the literal "ERROR".
	/// </summary>
	public static string GetPlayerTitle(byte statusNumber){
		string retVal = "ERROR";
		if (statusNumber == 0) {
			retVal = string.Empty;
		} else if (statusNumber == 1) {
			retVal = TextManager.GetText("COMMANDER");
		} else if (statusNumber == 2) {
			retVal = TextManager.GetText("CAPTAIN");
		} else if (statusNumber == 103) {
			retVal = TextManager.GetText("LIUTENANT");
		} else if (statusNumber == 102) {
			retVal = TextManager.GetText("SERGEANT");
		} else if (statusNumber == 101) {
			retVal = TextManager.GetText("PRIVATE");
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Returns an empty string when isWarMaster is false, even if startWithDash is true. The dash
	/// goes only in front of an actual title.
	/// </summary>
	public static string GetPlayerHonoraryTitle(bool isWarMaster, bool startWithDash = false){
		string retVal = string.Empty;
		
		if (isWarMaster) {
			if (startWithDash) {
				retVal += " - ";
			}
			retVal += TextManager.GetText("WARMASTER");
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Actions not listed return an empty string, so the caller gets a blank label.
	/// </summary>
	public static string GetContextMenuButtonText(AllianceSubMenu.AlliancePlayerContextMenuAction apcma){
		string retVal = string.Empty;
		
		if (apcma == AllianceSubMenu.AlliancePlayerContextMenuAction.Visit) {
			retVal = TextManager.GetText("BUTTON_VISIT");
		} else if (apcma == AllianceSubMenu.AlliancePlayerContextMenuAction.Promote) {
			retVal = TextManager.GetText("BUTTON_PROMOTE");
		} else if (apcma == AllianceSubMenu.AlliancePlayerContextMenuAction.KickOut) {
			retVal = TextManager.GetText("BUTTON_KICK_OUT");
		} else if (apcma == AllianceSubMenu.AlliancePlayerContextMenuAction.Vote) {
			retVal = TextManager.GetText("BUTTON_VOTE");
		} else if (apcma == AllianceSubMenu.AlliancePlayerContextMenuAction.Demote) {
			retVal = TextManager.GetText("BUTTON_DEMOTE");
		}
		
		return retVal;
	}
	
	public static string GetAlliancePosition(int position){
		return TextManager.GetText("WAR_POSITION_" + position);
	}
	
	/// <summary>
	/// Theme keys are one-based on the enum's integer value: a terrain whose value is 0 looks up
	/// "LAYOUT_NAME_1".
	/// </summary>
	public static string GetThemeName(Base.TerrainType tt){
		return TextManager.GetText("LAYOUT_NAME_" + ((int)tt+1).ToString());
	}
	
	public static string GetBoostDescription(BoostType boostType){
		return TextManager.GetText("BOOST_DESCRIPTION_" + boostType.ToString());
	}
	
	/// <summary>
	/// The zero-based item number becomes a one-based, unpadded key: 0 gives "SHIELD_1". The two
	/// speed methods below follow the same rule.
	/// </summary>
	public static string GetLocalizedBuyableShieldName(int itemNumber){
		itemNumber++;
		return TextManager.GetText("SHIELD_" + itemNumber);
	}
	
	public static string GetLocaliszedBuyableSpeedName(int itemNumber){
		itemNumber++;
		return TextManager.GetText("SPEED_" + itemNumber);
	}
	
	public static string GetLocaliszedBuyableSpeedDescription(int itemNumber){
		itemNumber++;
		return TextManager.GetText("SPEED_DESCRIPTION_" + itemNumber);
	}
	
	public static string GetLocalizedInGameTip(AdditionalInGameTip tip){
		return TextManager.GetText("IN_GAME_TIP_" + tip.ToString());
	}
	
	/// <summary>
	/// Index 3, and any other value outside 0 to 2 including negative ones, gives the rewards
	/// header.
	/// </summary>
	public static string GetWarInfoHeader(int index){
		if (index == 0) {
			return TextManager.GetText("WAR_INFO_OVERVIEW");
		} else if (index == 1) {
			return TextManager.GetText("WAR_BATTLE_RANK");
		} else if (index == 2) {
			return TextManager.GetText("WAR_WINNING");
		} else {
			return TextManager.GetText("WAR_REWARDS");
		}
	}
	
	/// <summary>
	/// Unpadded and one-based: index 0 gives "WAR_INFO_1". Compare GetBulletInfoText, which pads to
	/// two digits.
	/// </summary>
	public static string GetWarInfoText(int index){
		index++;
		return TextManager.GetText("WAR_INFO_" + index);
	}
	
	/// <summary>
	/// Any index other than 0 or 1 falls through to the war-master header.
	/// </summary>
	public static string GetBulletInfoHeader(int index){
		if (index == 0) {
			return TextManager.GetText("WAR_BULLET_TOPLIST");
		} else if (index == 1) {
			return TextManager.GetText("WAR_BULLET_LEAGUES");
		} else {
			return TextManager.GetText("WAR_BULLET_WARMASTER");
		}
	}
	
	/// <summary>
	/// Index 0 gives "WAR_BULLET_INFO_01".
	/// </summary>
	public static string GetBulletInfoText(int index){
		index++;
		return TextManager.GetText("WAR_BULLET_INFO_" + index.ToString("D2"));
	}
	
	public static string GetSingleOrMultiTarget(bool isSingleTarget){
		string retVal = TextManager.GetText("TESLA_IN_SINGLE");
		if (!isSingleTarget) {
			retVal = TextManager.GetText("TESLA_IN_MULTI");
		}
		return retVal;
	}
	
	/// <summary>
	/// Uses the enum's integer value, not its name, padded to two digits. A member with value 3
	/// gives "DAILY_MISSION_03".
	/// </summary>
	public static string GetDailyMissionDescription(DailyMissionType dmt){
		return TextManager.GetText("DAILY_MISSION_" + ((int)dmt).ToString("D2"));
	}
	
	public static string GetBlueprintBonusTypeTitle(BlueprintBonusType bbt){
		return TextManager.GetText("BLUEPRINT_TITLE_" + bbt.ToString());
	}
	
	public static string GetBlueprintBonusTypeDescription(BlueprintBonusType bbt){
		return TextManager.GetText("BLUEPRINT_DESCRIPTION_" + bbt.ToString());
	}
	
	public static string GetTutorialStepText(TutorialStep ts){
		return TextManager.GetText("TUTORIAL_" + ts.ToString());
	}
	
	public static string GetDay(){
		return TextManager.GetText("DAY_ABBREVIATION");
	}

	public static string GetHour(){
		return TextManager.GetText("HOUR_ABBREVIATION");
	}
	
	public static string GetMinute(){
		return TextManager.GetText("MINUTE_ABBREVIATION");
	}
	
	/// <summary>
	/// This key's text carries whitespace around it, and Trim removes it so the result matches the
	/// plain day, hour and minute abbreviations.
	/// </summary>
	public static string GetSecond(){
		return TextManager.GetText("WHITESPACE_SECOND_ABBREVIATION").Trim();
	}

	/// <summary>
	/// Both branches prefix the text with the positive color tag. German uses the shorter "VICTORY"
	/// text instead of "YOUR_DEFENCE_WON".
	/// </summary>
	public static string YourDefenceWon(){
		if (TextManager.currentLanguage == LocalizationLanguages.German) {
			return ColorHelper.ColorToNguiHex(ColorHelper.positiveGreen) + TextManager.GetText("VICTORY");		
		}
		return ColorHelper.ColorToNguiHex(ColorHelper.positiveGreen) + TextManager.GetText("YOUR_DEFENCE_WON");
	}
	
	/// <summary>
	/// Mirrors YourDefenceWon with the negative color. German uses the shorter "DEFEAT" text.
	/// </summary>
	public static string YourDefenceLost(){
		if (TextManager.currentLanguage == LocalizationLanguages.German) {
			return ColorHelper.ColorToNguiHex(ColorHelper.negativeRed) + TextManager.GetText("DEFEAT");
		}
		return ColorHelper.ColorToNguiHex(ColorHelper.negativeRed) + TextManager.GetText("YOUR_DEFENCE_LOST");
	}
	
	public static string GetActionResultText(ActionResult ar){
		return TextManager.GetText("ACTION_RESULT_" + ar.ToString());
	}

	public static string GetPrivacyPolicyUrl(){
		return Terms.urlForPrivacyPolicy();
	}

	public static string GetTosUrl(){
		return Terms.urlForTOS();
	}

	public static string GetEulaUrl(){
		return Terms.urlForEULA();
	}
	
	/// <summary>
	/// Starts from the English page and replaces it for each listed language. Languages with no
	/// case, such as Gibberish, keep the English page.
	/// </summary>
	public static string GetTrustUrl(){
		string retVal = "http://privacy-policy.truste.com/certified-policy/mobile/app/en/TinyTroopersAlliance.com/index_EN.html";
		switch (TextManager.currentLanguage) {
		case LocalizationLanguages.BRPortuguese :
			retVal = "http://privacy-policy.truste.com/certified-policy/mobile/app/en/TinyTroopersAlliance.com/index_BR.html";
			break;
		case LocalizationLanguages.Chinese :
			retVal = "http://privacy-policy.truste.com/certified-policy/mobile/app/en/TinyTroopersAlliance.com/index_ZHS.html";
			break;
		case LocalizationLanguages.English :
			retVal = "http://privacy-policy.truste.com/certified-policy/mobile/app/en/TinyTroopersAlliance.com/index_EN.html";
			break;
		case LocalizationLanguages.French :
			retVal = "http://privacy-policy.truste.com/certified-policy/mobile/app/en/TinyTroopersAlliance.com/index_FR.html";
			break;
		case LocalizationLanguages.German :
			retVal = "http://privacy-policy.truste.com/certified-policy/mobile/app/en/TinyTroopersAlliance.com/index_DE.html";
			break;
		case LocalizationLanguages.Italian :
			retVal = "http://privacy-policy.truste.com/certified-policy/mobile/app/en/TinyTroopersAlliance.com/index_IT.html";
			break;
		case LocalizationLanguages.Japanese :
			retVal = "http://privacy-policy.truste.com/certified-policy/mobile/app/en/TinyTroopersAlliance.com/index_JP.html";
			break;
		case LocalizationLanguages.Korean :
			retVal = "http://privacy-policy.truste.com/certified-policy/mobile/app/en/TinyTroopersAlliance.com/index_KO.html";
			break;
		case LocalizationLanguages.Russian :
			retVal = "http://privacy-policy.truste.com/certified-policy/mobile/app/en/TinyTroopersAlliance.com/index_RU.html";
			break;
		case LocalizationLanguages.Spanish :
			retVal = "http://privacy-policy.truste.com/certified-policy/mobile/app/en/TinyTroopersAlliance.com/index_ES.html";
			break;		
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Turns bracketed spans into colored spans. For example, "Use [Shield] now" becomes "Use " +
	/// highlight tag + "Shield[-] now". Brackets are first changed to angle brackets so that the
	/// inserted tags, which contain square brackets themselves, are not rewritten by the later
	/// replacements. Angle brackets already in the input are treated as span markers too.
	/// </summary>
	public static string GetHighlightedString(string inputString){
		string tutorialHighlight = ColorHelper.ColorToNguiHex(ColorHelper.tutorialTextHighlight);
		
		string retVal = inputString;
		retVal = retVal.Replace ('[', '<');
		retVal = retVal.Replace (']', '>');
		retVal = retVal.Replace ("<", tutorialHighlight);
		retVal = retVal.Replace (">", "[-]");
		return retVal;
	}
}
