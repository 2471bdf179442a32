/*
 * Builds atlas sprite names by joining fixed prefixes to enum names or numbers; nothing is looked
 * up, so a name only works if the atlas holds a sprite with exactly that spelling. Enum-based
 * names keep the enum's casing for units, cards and terrain but lowercase it for blueprints and
 * resources, and numbered names are zero-padded to two digits.
 */
using UnityEngine;

/// <summary>
/// The names of the atlas sprites the GUI shows for units, cards, resources, blueprints, alliances and the context menu
/// </summary>
public static class SpriteNameHelper
{
	// Parts of the building info icons ("HD_building_info_" + part + "_icon")
	public const string damageSpriteName = "damage";
	public const string healthSpriteName = "health";
	public const string rearmSpriteName = "rearm";
	public const string reinforcementSpriteName = "reinforcement";
	public const string techSpriteName = "tech";
	/// <summary>
	/// Also used by the default case of GetSpriteNameForCapasityIcon, so changing it changes that
	/// icon name too.
	/// </summary>
	public const string unitsSpriteName = "units";
	
	// Context menu buttons
	public const string contextMenuInfoSpriteName = "HD_context_info";
	public const string contextMenuUpgradeSpriteName = "HD_context_upgrade";
	public const string contextMenuTimeCutSpriteName = "HD_context_timecut";
	public const string contextMenuBoostSpriteName = "HD_context_boost";
	public const string contextMenuProductUpSpriteName = "HD_context_productup";
	public const string contextMenuCancel = "HD_context_cancel";
	public const string contextMenuRemoveSpriteName = "HD_context_remove";
	public const string contextMenuTrainSpriteName = "HD_context_train";
	public const string contextMenuDevelopSpriteName = "HD_context_develop";
	public const string contextMenuResearchSpriteName = "HD_context_research";
	public const string contextMenuReinforcementSpriteName = "HD_context_reinforcement";
	public const string contextMenuRearmSpriteName = "HD_context_rearm";
	public const string contextMenuRearmAllSpriteName = "HD_context_rearm_all";
	public const string contextMenuReloadSpriteName = "HD_context_reload";
	public const string contextMenuReloadAllSpriteName = "HD_context_reload_all";
	public const string contextMenuReserveSpriteName = "HD_context_reserve";
	public const string contextMenuSelectShoot = "HD_context_select_shoot";
	public const string contextMenuAllianceSpriteName = "HD_context_alliance";
	public const string contextMenuWarSpriteName = "HD_context_war";
	
	/// <summary>
	/// The enum member's text goes in as written, so its casing must match the atlas; an undefined
	/// numeric value would put its digits in the name instead.
	/// </summary>
	public static string GetSmallIconNameWithUnitType(UnitBase.UnitType unitType)
	{
		return "HD_unit_" + unitType.ToString() + "_small";
	}
	
	public static string GetBigIconNameWithUnitType(UnitBase.UnitType unitType)
	{
		return "HD_unit_" + unitType.ToString() + "_big";
	}
	
	public static string GetSmallIconNameWithBattleCardType(BattleCardBase.CardType cardType)
	{
		return "HD_card_" + cardType.ToString() + "_small";
	}
	
	public static string GetBigIconNameWithBattleCardType(BattleCardBase.CardType cardType)
	{
		return "HD_card_" + cardType.ToString() + "_big";
	}
	
	/// <summary>
	/// Lowercased, unlike the unit and card names: a member spelled Alpha would give
	/// "HD_blueprint_alpha".
	/// </summary>
	public static string GetBlueprintIconNameWithBlueprintType(BlueprintType blueprintType)
	{
		return "HD_blueprint_" + blueprintType.ToString().ToLower();
	}
	
	public static string GetBlueprintArrowSpriteName(BlueprintType blueprintType)
	{
		return "HD_blueprint_arrow_" + blueprintType.ToString().ToLower();
	}
	
	public static string GetBlueprintGreyArrowSpriteName()
	{
		return "HD_blueprint_arrow_grey";
	}
	
	public static string GetCollectIconNameWithResourceType(GameResource.ResourceType resourceType)
	{
		return "HD_collect_" + resourceType.ToString().ToLower();
	}
	
	/// <summary>
	/// Same lowercased base as the plain collect icon plus "_full", so the two names stay paired
	/// for one resource type.
	/// </summary>
	public static string GetCollectIconFullNameWithResourceType(GameResource.ResourceType resourceType)
	{
		return "HD_collect_" + resourceType.ToString().ToLower() + "_full";
	}
	
	public static string GetCurrencyIconNameWithResourceType(GameResource.ResourceType resourceType)
	{
		// Lowercased like the collect icons but with its own prefix, so one resource type maps to
		// both kinds of name.
		return "HD_currency_" + resourceType.ToString().ToLower();
	}
	
	// Storage buildings show the resource they store, the others how many units or cards they hold
	public static string GetSpriteNameForCapasityIcon(Base.BuildingType buildingType)
	{
		// Storage and production types share capacity icons in pairs; every other building type
		// falls to the default units icon.
		switch (buildingType)
		{
			case Base.BuildingType.SupplyDepot:
			case Base.BuildingType.SupplyFactory:
				return "HD_building_info_supplies_capacity_icon";
			case Base.BuildingType.Vault:
			case Base.BuildingType.OilWell:
				return "HD_building_info_coins_capacity_icon";
			default:
				return "HD_building_info_" + unitsSpriteName + "_icon";
		}
	}
	
	public static string GetSpriteNameForCapasityIcon(BuildingBase building)
	{
		// Reads building.buildingType, so a null building throws NullReferenceException.
		return GetSpriteNameForCapasityIcon(building.buildingType);
	}
	
	public static string GetSpriteNameForProductionIcon(Base.BuildingType buildingType)
	{
		// Only SupplyFactory and OilWell get resource-specific production icons; depots and vaults
		// fall to the generic name.
		switch (buildingType)
		{
			case Base.BuildingType.SupplyFactory:
				return "HD_building_info_supplies_production_icon";
			case Base.BuildingType.OilWell:
				return "HD_building_info_coins_production_icon";
			default:
				return "HD_building_info_production_icon";
		}
	}
	
	public static string GetSpriteNameForProductionIcon(BuildingBase building)
	{
		return GetSpriteNameForProductionIcon(building.buildingType);
	}
	
	public static string GetCasualNumberSprite(int number)
	{
		// Clamped to one digit: 12 gives "HD_number_9" and -3 gives "HD_number_0", so only single
		// digits have sprites here.
		return "HD_number_" + Mathf.Clamp(number, 0, 9);
	}
	
	public static string GetAllianceBannerSpriteName(int banner)
	{
		// D2 pads to at least two digits: 3 gives "HD_alliance_banner03", while 123 keeps all
		// three as "HD_alliance_banner123".
		return "HD_alliance_banner" + banner.ToString("D2");
	}
	
	public static string GetAllianceFrameSmallSpriteName(int frame)
	{
		return "HD_alliance_frame" + frame.ToString("D2") + "_small";
	}
	
	public static string GetAllianceFrameBigSpriteName(int frame)
	{
		return "HD_alliance_frame" + frame.ToString("D2") + "_big";
	}
	
	/// <summary>
	/// Same D2 padding as the frames: position 1 gives "HD_alliance_rank01_small".
	/// </summary>
	public static string GetAllianceRankSmallSpriteName(int position)
	{
		return "HD_alliance_rank" + position.ToString("D2") + "_small";
	}
	
	public static string GetLeagueSpriteName(int league)
	{
		// League 0 gives "HD_league00"; the small variant only adds "_small" after the padded
		// number.
		return "HD_league" + league.ToString("D2");
	}
	
	public static string GetLeagueSmallSpriteName(int league)
	{
		return "HD_league" + league.ToString("D2") + "_small";
	}
	
	public static string GetLastLoginIndicatorSprite(bool oneWeekOld)
	{
		// True picks the "_long" variant; both names are fixed strings.
		return oneWeekOld ? "HD_playerOnline_offline_long" : "HD_playerOnline_offline";
	}
	
	public static string GetEditorThemeSprite(Base.TerrainType terrainType)
	{
		// Keeps the TerrainType member's casing, unlike the lowercased resource names.
		return "HD_editor_theme_" + terrainType.ToString();
	}
	
	public static string GetNormalRedBadgeSpriteName()
	{
		return "HD_badge_red";
	}
	
	public static string GetExclamationRedBadgeSpriteName()
	{
		return "HD_badge_red_exclamation";
	}
}
