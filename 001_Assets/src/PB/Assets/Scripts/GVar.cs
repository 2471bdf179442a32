using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using BlueprintBonusMap = System.Collections.Generic.Dictionary<BlueprintBonusType, BlueprintProperties>;

public partial class GVar
{
	#region Init the properties from CSV; syntax for CSV is: 'GVAR_MAX_DESTROYABLE_AMOUNT;50;'
	public void InitCampaignData()
	{		
		// The second argument is the built-in default text for this table, passed to CSVInitHelper
		// together with the table type.
		string campaignCSV = CSVInitHelper(CSVType.Campaigns, CSVDefaultValues.campaignsCSV);
		CSVParser.ParseCampaignCSV(campaignCSV);
	}
	
	public void InitGeneralData()
	{
		string generalDataCSV = CSVInitHelper(CSVType.GeneralData, CSVDefaultValues.generalDataCSV);
		CSVParser.ParseGeneralDataCSV(generalDataCSV);
	}

	public void InitDailyMissionItem(DailyMissionType dmt, CSVArrayElement limitsElement, CSVArrayElement rewardsElement)
	{
		DailyMissionItem DMI = new DailyMissionItem(limitsElement, rewardsElement);
		
		// Items go to the agent on GVar.Instance, not on this object. On a copy that is not the
		// instance, they land on the instance's agent.
		GVar.Instance.dailyMissionAgent.AddNewDailyMissionToDictionary(dmt, DMI);
	}
	
	public void InitDailyMissionItems()
	{
		string dailyMissionCSV = CSVInitHelper(CSVType.DailyMissions, CSVDefaultValues.dailyMissionsCSV);		
		CSVParser.ParseDailyMissionsCSV(dailyMissionCSV);
	}

	public void InitBlueprintBonusItem(BlueprintBonusType bbt, CSVArrayElement[] elements)
	{
		// Writes into the table on GVar.Instance. Assigning by key lets a repeated bonus type
		// replace the earlier row.
		Instance.blueprintBonusProperties[bbt] = new BlueprintProperties(elements);
	}

	public void InitBlueprintBonusProperties()
	{
		string BlueprintCSV = CSVInitHelper(CSVType.BlueprintBonus, CSVDefaultValues.blueprintBonusCSV);
		CSVParser.ParseBluePrintCSV(BlueprintCSV);
	}
	#endregion
	/// <summary>
	/// Gets the building max level.
	/// </summary>
	/// <returns>The building max level.</returns>
	/// <param name="buildingType">Building type.</param>
	public byte GetBuildingMaxLevel(Base.BuildingType buildingType)
	{
		// Buildings and decorations are kept in separate tables, and buildings are checked first.
		// Decorations report max level 1, and unknown types report 0.
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetMaxLevel();
		}
		else if (decorationProperties.ContainsKey(buildingType)) 
		{
			// in decoration there's no level
			return 1;
		}
		return 0;
	}
	
	/// <summary>
	/// Gets the building max amount in HQ level.
	/// </summary>
	/// <returns>The building max amount in HQ level.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="hqLevel">Headquarters level in which this questioned value is valid.</param>
	public byte GetBuildingMaxAmountInHqLevel(Base.BuildingType buildingType, byte hqLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			// hqLevel is 1-based, so level 1 reads index 0. Passing 0 reads index -1 and throws.
			// The max-amount array needs one entry per headquarters level.
			return buildingProperties[buildingType].GetMaxAmount()[hqLevel - 1];
		}
		else if (decorationProperties.ContainsKey(buildingType)) 
		{
			return decorationProperties[buildingType].GetMaxAmount()[hqLevel - 1];
		}
		return 0;
	}
	
	/// <summary>
	/// Gets the type of the building cost resource.
	/// </summary>
	/// <returns>The building cost resource type.</returns>
	/// <param name="buildingType">Building type.</param>
	public GameResource.ResourceType GetBuildingCostResourceType(Base.BuildingType buildingType)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetCostResourceType();
		}
		else if (decorationProperties.ContainsKey(buildingType)) 
		{
			// in decoration there's no level

			return decorationProperties[buildingType].GetCostResourceType();
		}
		return GameResource.ResourceType.None;
	}
	
	/// <summary>
	/// Gets the building build time in seconds.
	/// </summary>
	/// <returns>The building build time in seconds.</returns>
	/// <param name="buildingType">Building type.</param>
	public int GetBuildingBuildTimeInSeconds(Base.BuildingType buildingType)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			// The table time is scaled by the current build speed-up and truncated. For example,
			// 100 seconds at a factor of 0.75 gives 75. Unknown types return -1, which is not a
			// usable time.
			return (int)(buildingProperties[buildingType].GetBuildTimeInSeconds() * getSpeedUp(SpeedUp.BuildSpeed));
		}
		return -1;
	}
	
	/// <summary>
	/// Gets the building build price.
	/// </summary>
	/// <returns>The building build price.</returns>
	/// <param name="buildingType">Building type.</param>
	public int GetBuildingBuildPrice(Base.BuildingType buildingType)
	{
		if (buildingType == Base.BuildingType.ConstructionYard)
		{
			// The price is that of the next Construction Yard, based on how many the base already
			// has. It rises as more are built and bypasses the per-type table below.
			return GetConstructionYardMedalsCost(this.playerBase.CountBuildingsOfType(Base.BuildingType.ConstructionYard) + 1);
		}
		
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetBuildPrice();
		}
		else if (decorationProperties.ContainsKey(buildingType)) 
		{
			// in decoration there's no level
			return decorationProperties[buildingType].GetBuildPrice();
		}
		return -1;
	}
	
	/// <summary>
	/// Gets the building build cost.
	/// </summary>
	/// <returns>The building build cost.</returns>
	/// <param name="buildingType">Building type.</param>
	public GameResource GetBuildingBuildCost(Base.BuildingType buildingType)
	{
		if (buildingType == Base.BuildingType.ConstructionYard)
		{
            // Same count-based price as GetBuildingBuildPrice, always paid in medals.
            return new GameResource(GetConstructionYardMedalsCost(this.playerBase.CountBuildingsOfType(Base.BuildingType.ConstructionYard) + 1), GameResource.ResourceType.Medals);
		}
		
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetBuildCost();
		}
		else if (decorationProperties.ContainsKey(buildingType)) 
		{
			// in decoration there's no level
			return decorationProperties[buildingType].GetBuildCost();
		}
		return GameResource.None();
	}
	
	/// <summary>
	/// Gets the decoration xp unlock level.
	/// </summary>
	/// <returns>The decoration xp unlock level.</returns>
	/// <param name="buildingType">Building type.</param>
	public byte GetDecorationXpUnlockLevel(Base.BuildingType buildingType)
	{
		// Only decorations have an XP unlock level. Any other type returns 0.
		if (decorationProperties.ContainsKey(buildingType)) 
		{
			// in decoration there's no level
			return decorationProperties[buildingType].GetXpLevelRequirement();
		}
		return 0;
	}
	
	/// <summary>
	/// Gets the building boost time in seconds.
	/// </summary>
	/// <returns>The building boost time in seconds.</returns>
	/// <param name="buildingType">Building type.</param>
	public int GetBuildingBoostTimeInSeconds(Base.BuildingType buildingType)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetBoostTimeInSeconds();
		}
		return -1;
	}
	
	/// <summary>
	/// Gets the building boost price.
	/// </summary>
	/// <returns>The building boost price.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Current level of the building.</param>
	public int GetBuildingBoostPrice(Base.BuildingType buildingType, byte buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetBoostPrice(buildingLevel);
		}
		return 0;
	}
	
	/// <summary>
	/// Gets the building boost cost.
	/// </summary>
	/// <returns>The building boost cost.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Current level of the building.</param>
	public GameResource GetBuildingBoostCost(Base.BuildingType buildingType, byte buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetBoostCost(buildingLevel);
		}
		return GameResource.None();
	}
	
	/// <summary>
	/// Gets the building build minimum hq level.
	/// </summary>
	/// <returns>The building build minimum hq level.</returns>
	/// <param name="buildingType">Building type.</param>
	public byte GetBuildingBuildMinimumHqLevel(Base.BuildingType buildingType)
	{
		byte returnValue = 0;
		if (buildingProperties.ContainsKey(buildingType))
		{
			returnValue = buildingProperties[buildingType].GetBuildPrerequisite();
		}
		return returnValue;
	}
	
	/// <summary>
	/// Gets the building upgrade time in seconds.
	/// </summary>
	/// <returns>The building upgrade time in seconds.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public int GetBuildingUpgradeTimeInSeconds(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetUpgradeTimeInSeconds(buildingLevel);
		}
		return -1;
	}
	
	/// <summary>
	/// Gets the building upgrade price.
	/// </summary>
	/// <returns>The building upgrade price.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public int GetBuildingUpgradePrice(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetUpgradePrice(buildingLevel);
		}
		return -1;
	}
	
	/// <summary>
	/// Gets the building upgrade cost.
	/// </summary>
	/// <returns>The building upgrade cost.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public GameResource GetBuildingUpgradeCost(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetUpgradeCost(buildingLevel);
		}
		return GameResource.None();
	}
	
	/// <summary>
	/// Gets the building upgrade minimum hq level.
	/// </summary>
	/// <returns>The building upgrade minimum hq level.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="level">Level.</param>
	public byte GetBuildingUpgradeMinimumHqLevel(Base.BuildingType buildingType, int level)
	{
		byte returnValue = 0;
		if (buildingProperties.ContainsKey(buildingType))
		{
			returnValue = buildingProperties[buildingType].GetUpgradePrerequisite(level);
		}
		return returnValue;
	}
	
	/// <summary>
	/// Gets the building rearm cost.
	/// </summary>
	/// <returns>The building rearm cost.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public GameResource GetBuildingRearmCost(Base.BuildingType buildingType, int buildingLevel)
	{
		// Only the four mine types can be rearmed. Any other building, or a mine without
		// properties, returns GameResource.None().
		if (buildingType == Base.BuildingType.AAMine 
		    || buildingType == Base.BuildingType.APMine 
		    || buildingType == Base.BuildingType.ATMine
		    || buildingType == Base.BuildingType.EMPMine)
		{
			if (buildingProperties.ContainsKey(buildingType))
			{
				return buildingProperties[buildingType].GetRearmCost(buildingLevel);
			}
		}
		
		return GameResource.None();
	}
	
	/// <summary>
	/// Gets the building reload cost.
	/// </summary>
	/// <returns>The building reload cost.</returns>
	/// <param name="bb">Building.</param>
	public GameResource GetBuildingReloadCost(BuildingBase bb)
	{
		// Only Tesla buildings have a reload cost here. Every other type, or a Tesla without
		// properties, costs nothing.
		if (bb.buildingType == Base.BuildingType.Tesla && buildingProperties.ContainsKey(bb.buildingType)) {
			
			GameResource gr = buildingProperties[bb.buildingType].GetReloadCost(bb.level);
			int lackingLoad = this.teslaLoadedAmountMax - ((Tesla)bb).loadedAmount;
			// A Tesla holding more than the maximum is treated as full, so the cost never goes
			// negative.
			if (lackingLoad < 0) {
				lackingLoad = 0;
			}
			
			// The full reload cost is scaled by the empty share of the Tesla and rounded down.
			// With teslaLoadedAmountMax 10, loadedAmount 4 and a full cost of 300, 6 / 10 of 300
			// gives 180. teslaLoadedAmountMax must be above zero.
			double multiplier = ((double) lackingLoad) / ((double) this.teslaLoadedAmountMax);
			gr.amount = (int) Math.Floor(gr.amount * multiplier);
			return gr;
		}
		
		return GameResource.None();
	}
	
    /// <summary>
    /// Gets the full reload cost of the buildingwithout modification due to current resource at load.
    /// </summary>
    /// <returns>The building reload cost.</returns>
    /// <param name="buildingType">Building type.</param>
    /// <param name="level">level of the building.</param>
    public GameResource GetBuildingFullReloadCost(Base.BuildingType buildingType, int level)
    {
        if (buildingProperties.ContainsKey(buildingType)) {

            GameResource gr = buildingProperties[buildingType].GetReloadCost(level);
            return gr;
        }

        // Unknown types get a default-constructed GameResource, not GameResource.None() as the
        // other cost getters return.
        return new GameResource();
    }
	
	/// <summary>
	/// Gets the building health.
	/// </summary>
	/// <returns>The building health.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public float GetBuildingHealth(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			// halfHitpointsTest halves building health here and in GetBuildingMaxHealth, so
			// current and maximum health stay in the same scale.
			if (halfHitpointsTest)
			{
				return buildingProperties[buildingType].GetHealth(buildingLevel) / 2.0f;
			}
			else
			{
				return buildingProperties[buildingType].GetHealth(buildingLevel);
			}
		}
		return -1.0f;
	}
	
	/// <summary>
	/// Gets the maximum health.
	/// </summary>
	/// <returns>The max health.</returns>
	/// <param name="buildingType">Building type.</param>
	public float GetBuildingMaxHealth(Base.BuildingType buildingType)
	{					
		if (buildingProperties.ContainsKey(buildingType))
		{
			if (halfHitpointsTest)
			{
				return buildingProperties[buildingType].GetHealth(buildingProperties[buildingType].GetMaxLevel()) / 2.0f;
			}
			else
			{
				return buildingProperties[buildingType].GetHealth(buildingProperties[buildingType].GetMaxLevel());
			}
		}
		return -1.0f;
	}

	/// <summary>
	/// Gets the building damage.
	/// </summary>
	/// <returns>The building damage.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public float GetBuildingDamage(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetDamage(buildingLevel);
		}
		return -1.0f;
	}
	
	/// <summary>
	/// Gets the building max damage.
	/// </summary>
	/// <returns>The building max damage.</returns>
	/// <param name="buildingType">Building type.</param>
	public float GetBuildingMaxDamage(Base.BuildingType buildingType)
	{	
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetDamage(buildingProperties[buildingType].GetMaxLevel());
		}
		return -1.0f;
	}
	
	/// <summary>
	/// Gets the building single target damage.
	/// </summary>
	/// <returns>The building single target damage.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public float GetBuildingSingleTargetDamage(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetSingleTargetDamage(buildingLevel);
		}
		return -1.0f;
	}
	
	/// <summary>
	/// Gets the building single target max damage.
	/// </summary>
	/// <returns>The building single target max damage.</returns>
	/// <param name="buildingType">Building type.</param>
	public float GetBuildingSingleTargetMaxDamage(Base.BuildingType buildingType)
	{		
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetSingleTargetDamage(buildingProperties[buildingType].GetMaxLevel());
		}
		return -1.0f;
	}
	
	/// <summary>
	/// Gets the building single target damage factor.
	/// </summary>
	/// <returns>The building single target damage factor.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public float GetBuildingSingleTargetDamageFactor(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetSingleTargetDamageFactor(buildingLevel);
		}
		return -1.0f;
	}
	
	/// <summary>
	/// Gets the building single target damage max factor.
	/// </summary>
	/// <returns>The building single target damage max factor.</returns>
	/// <param name="buildingType">Building type.</param>
	public float GetBuildingSingleTargetDamageMaxFactor(Base.BuildingType buildingType)
	{		
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetSingleTargetDamageFactor(buildingProperties[buildingType].GetMaxLevel());
		}
		return -1.0f;
	}
	
	/// <summary>
	/// Gets the building shooting cooldown between shots.
	/// </summary>
	/// <returns>The building shooting cooldown between shots.</returns>
	/// <param name="buildingType">Building type.</param>
	public float GetBuildingShootingCooldownBetweenShots(Base.BuildingType buildingType)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetShootingCooldownBetweenShots();
		}
		return 0f;
	}

	/// <summary>
	/// Gets the building repeating fire shots count.
	/// </summary>
	/// <returns>The building shooting repeating fire shots count.</returns>
	/// <param name="buildingType">Building type.</param>
	public int GetBuildingRepeatingFireShotsCount(Base.BuildingType buildingType)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetRepeatingFireShotsCount();
		}
		return 0;
	}

	/// <summary>
	/// Gets the building shooting cooldown between repeating fire.
	/// </summary>
	/// <returns>The building shooting cooldown between repeating fire.</returns>
	/// <param name="buildingType">Building type.</param>
	public float GetBuildingShootingCooldownBetweenRepeatingFire(Base.BuildingType buildingType)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetShootingShootingCooldownBetweenRepeatingFire();
		}
		return 0f;
	}

	/// <summary>
	/// Gets the building shooting distance.
	/// </summary>
	/// <returns>The building shooting distance.</returns>
	/// <param name="buildingType">Building type.</param>
	public float GetBuildingShootingDistance(Base.BuildingType buildingType)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetShootingDistance();
		}
		return 0f;
	}
	
	/// <summary>
	/// Gets the building area damage radius.
	/// </summary>
	/// <returns>The building area damage radius.</returns>
	/// <param name="buildingType">Building type.</param>
	public float GetBuildingAreaDamageRadius(Base.BuildingType buildingType)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetAreaDamageRadius();
		}
		return 0;
	}

	/// <summary>
	/// Gets the building damage type.
	/// </summary>
	/// <returns>The building damage type.</returns>
	/// <param name="buildingType">Building type.</param>
	public Base.DamageType GetBuildingDamageType(Base.BuildingType buildingType)
	{
		if (!isBuildingDamageTypeCacheDone)
		{
			// The cache is built once, on the first call, from buildingProperties as it is at that
			// moment. Properties loaded later are not seen while isBuildingDamageTypeCacheDone
			// stays set. The array covers building type values 0 to 73.
			buildingDamageTypeCache = new Base.DamageType[74];
			// Value 0 is never looked up in buildingProperties and always maps to NONE.
			buildingDamageTypeCache[0] = Base.DamageType.NONE;
			
			for (int i=1; i<74; i++)
			{
				if (buildingProperties.ContainsKey((Base.BuildingType)i))
				{
					buildingDamageTypeCache[i] = buildingProperties[(Base.BuildingType)i].GetDamageType();
				}
				else
				{
					buildingDamageTypeCache[i] = Base.DamageType.NONE;
				}
			}
			
			isBuildingDamageTypeCacheDone = true;
		}
		
		// Types with a value of 74 or higher fall outside the cache and get NONE even if they have
		// properties.
		if (buildingDamageTypeCache.Length > (int)buildingType)
		{
			return buildingDamageTypeCache[(int)buildingType];
		}
		return Base.DamageType.NONE;
	}
	
	/// <summary>
	/// Gets the building animation playback speed times idle.
	/// </summary>
	/// <returns>The building animation playback speed times idle.</returns>
	/// <param name="buildingType">Building type.</param>
	public int GetBuildingAnimationPlaybackFPSIdle(Base.BuildingType buildingType)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetPlaybackFPSIdle();
		}
		return -1;
	}
	
	/// <summary>
	/// Gets the building animation playback speed times shoot.
	/// </summary>
	/// <returns>The building animation playback speed times shoot.</returns>
	/// <param name="buildingType">Building type.</param>
	public int GetBuildingAnimationPlaybackFPSShoot(Base.BuildingType buildingType)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetPlaybackFPSShoot();
		}
		// Unknown types fall back to 10 frames per second here, while the idle variant above
		// returns -1.
		return 10;
	}
	
	/// <summary>
	/// Gets the building texture string part01.
	/// </summary>
	/// <returns>The building texture string part01.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public string GetBuildingTextureStringPart01(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetTextureStringPart01(buildingLevel);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Gets the building sprite string part01.
	/// </summary>
	/// <returns>The building sprite string part01.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public string GetBuildingSpriteStringPart01(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetSpriteStringPart01(buildingLevel);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Gets the building sprite prefix string part01.
	/// </summary>
	/// <returns>The building sprite prefix string part01.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public string GetBuildingSpritePrefixStringPart01(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetSpritePrefixStringPart01(buildingLevel);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Gets the building texture string part02.
	/// </summary>
	/// <returns>The building texture string part02.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public string GetBuildingTextureStringPart02(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetTextureStringPart02(buildingLevel);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Gets the building sprite string part02.
	/// </summary>
	/// <returns>The building sprite string part02.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public string GetBuildingSpriteStringPart02(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetSpriteStringPart02(buildingLevel);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Gets the building sprite prefix string part02.
	/// </summary>
	/// <returns>The building sprite prefix string part02.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public string GetBuildingSpritePrefixStringPart02(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetSpritePrefixStringPart02(buildingLevel);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Gets the building texture string part03.
	/// </summary>
	/// <returns>The building texture string part03.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public string GetBuildingTextureStringPart03(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetTextureStringPart03(buildingLevel);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Gets the building sprite string part03.
	/// </summary>
	/// <returns>The building sprite string part03.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public string GetBuildingSpriteStringPart03(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetSpriteStringPart03(buildingLevel);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Gets the building sprite prefix string part03.
	/// </summary>
	/// <returns>The building sprite prefix string part03.</returns>
	/// <param name="buildingType">Building type.</param>
	/// <param name="buildingLevel">Building level.</param>
	public string GetBuildingSpritePrefixStringPart03(Base.BuildingType buildingType, int buildingLevel)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetSpritePrefixStringPart03(buildingLevel);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Gets the building shooting light distance factor from center.
	/// </summary>
	/// <returns>The building shooting light distance factor from center.</returns>
	/// <param name="buildingType">Building type.</param>
	public float GetBuildingShootingLightDistanceFactorFromCenter(Base.BuildingType buildingType)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetShootingLightDistanceFactorFromCenter();
		}
		return 0f;
	}
	
	/// <summary>
	/// Gets the building class type.
	/// </summary>
	/// <returns>The building class type.</returns>
	/// <param name="buildingType">Building type.</param>
	public Base.ObjectClassType GetBuildingClassType(Base.BuildingType buildingType)
	{
		if (buildingProperties.ContainsKey(buildingType))
		{
			return buildingProperties[buildingType].GetBuildingClassType();
		}
		return Base.ObjectClassType.NONE;
	}
	
	/// <summary>
	/// Gets the building armour points.
	/// </summary>
	/// <returns>The building armour points.</returns>
	/// <param name="armorLevel">Level.</param>
	public int GetBuildingArmourPoints(int armorLevel)
	{
		// Armour levels run from 1 to 20. Anything outside that range gets 0 points instead of an
		// index error.
		if (armorLevel < 1 || armorLevel > 20)
		{
			return 0;
		}

		return reinforcementArmourPoints[armorLevel - 1];
	}
	
	/// <summary>
	/// Gets the next level's building armour price.
	/// </summary>
	/// <returns>The next level building armour price.</returns>
	/// <param name="armorLevel">Level.</param>
	public int GetNextLevelBuildingArmourPrice(byte armorLevel)
	{
        // the price is stored at index ArmorLevel eg level 2 index 1 as level 1 is always free
		armorLevel++;
		// At level 20 there is nothing left to buy, so 0 is returned. An input of 0 becomes 1 and
		// reads index 0.
		if (armorLevel > 20)
		{
			return 0;
		}
		
		return reinforcementPrice[armorLevel -1];
	}
	
	/// <summary>
	/// Gets the building armour hq level requirement.
	/// </summary>
	/// <returns>The building armour hq level requirement.</returns>
	/// <param name="armorLevel">Level.</param>
	public byte GetBuildingArmourHqLevelRequirement(byte armorLevel)
	{
		// Same 1 to 20 range as the armour points. Outside it there is no requirement and 0 is
		// returned.
		if (armorLevel < 1 || armorLevel > 20)
		{
			return 0;
		}
		
		return reinforcementHqLevelRequirement[armorLevel - 1];
	}
	
	/// <summary>
	/// Gets the weight of the unit.
	/// </summary>
	/// <returns>The unit weight.</returns>
	/// <param name="unitType">Unit type.</param>
	public int GetUnitWeightValue(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetWeightValue();
		}
		return -1;
	}

	/// <summary>
	/// Gets the type of the unit class.
	/// </summary>
	/// <returns>The unit class type.</returns>
	/// <param name="unitType">Unit type.</param>
	public Base.ObjectClassType GetUnitClassType(UnitBase.UnitType unitType)
	{
		if (!isUnitClassTypeCacheDone)
		{
			// Same one-time cache as for building damage types, covering unit type values 0 to 14.
			// Later values always return NONE.
			unitClassTypeCache = new Base.ObjectClassType[15];
			
			for (int i=0; i<15; i++)
			{
				if (unitProperties.ContainsKey((UnitBase.UnitType)i))
				{
					unitClassTypeCache[i] = unitProperties[(UnitBase.UnitType)i].GetClassType();
				}
				else
				{
					unitClassTypeCache[i] = Base.ObjectClassType.NONE;
				}
			}
			
			isUnitClassTypeCacheDone = true;
		}
		
		if (unitClassTypeCache.Length > (int)unitType)
		{
			return unitClassTypeCache[(int)unitType];
		}
		return Base.ObjectClassType.NONE;
	}
	
	/// <summary>
	/// Gets the unit training time in seconds.
	/// </summary>
	/// <returns>The unit training time in seconds.</returns>
	/// <param name="unitType">Unit type.</param>
	/// <param name="unitSizeLevel">Unit size level. NOT USED you cannot produce units in pieces</param>
	public int GetUnitTrainingTimeInSeconds(UnitBase.UnitType unitType, int unitSizeLevel)
	{
		if (unitProperties.ContainsKey(unitType))
		{
            return unitProperties[unitType].GetTrainTimeInSeconds();
        }
		return -1;
	}
	
	/// <summary>
	/// Gets the unit size max level.
	/// </summary>
	/// <returns>The unit size max level.</returns>
	/// <param name="unitType">Unit type.</param>
	public byte GetUnitSizeMaxLevel(UnitBase.UnitType unitType)
	{
		// Unknown unit types get a one-entry array from GetUnitTrainingAmounts, so they report a
		// max level of 1, not 0. A length above 255 would wrap in the byte cast.
		return (byte)this.GetUnitTrainingAmounts(unitType).Length;
	}
	
	/// <summary>
	/// Gets the unit health.
	/// </summary>
	/// <returns>The unit health.</returns>
	/// <param name="unitType">Unit type.</param>
	/// <param name="healthLevel">Health level.</param>
	public float GetUnitHealth(UnitBase.UnitType unitType, int healthLevel)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			// damage = damage * increase ^(level-1) where 1 level is the base damage * no increase 
			return unitProperties[unitType].GetBaseHealth() * (float)Math.Pow(this.unitHealthIncreaseModifier, (healthLevel - 1));
		}
		return -1.0f;
	}
	
	/// <summary>
	/// Gets the unit damage.
	/// </summary>
	/// <returns>The unit damage.</returns>
	/// <param name="unitType">Unit type.</param>
	/// <param name="damageLevel">Damage level.</param>
	public float GetUnitDamage(UnitBase.UnitType unitType, int damageLevel)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			// damage = damage * increase ^(level-1) where 1 level is the base damage * no increase
			return unitProperties[unitType].GetBaseDamage() * (float)Math.Pow(this.unitDamageIncreaseModifier, (damageLevel - 1));			
		}
		return -1.0f;
	}
	
	/// <summary>
	/// Gets the unit speed.
	/// </summary>
	/// <returns>The unit speed.</returns>
	/// <param name="unitType">Unit type.</param>
	/// <param name="speedLevel">Speed level.</param>
	public float GetUnitSpeed(UnitBase.UnitType unitType, int speedLevel)
	{
		// Speed grows like health and damage: base times modifier to the power (level - 1). With
		// base 2.0, modifier 1.1 and level 3 this is 2.0 × 1.21 = 2.42, and level 1 gives the base
		// value.
		if (unitProperties.ContainsKey(unitType))
		{

            return unitProperties[unitType].GetBaseMoveSpeed() * (float)Math.Pow(this.unitSpeedIncreaseModifier, (speedLevel - 1));			
		}
		return -1.0f;
	}
	
	/// <summary>
	/// Gets the unit size in quantity.
	/// </summary>
	/// <returns>The unit size in quantity.</returns>
	/// <param name="unitType">Unit type.</param>
	/// <param name="unitLevel">Unit level.</param>
	public float GetUnitSize(UnitBase.UnitType unitType, int unitLevel)
	{
		if (unitProperties.ContainsKey(unitType))
		{
            // unitLevel is 1-based, so level 1 reads the first training amount.
            return GetUnitTrainingAmounts(unitType)[unitLevel - 1];
		}
		return -1.0f;
	}
	
	/// <summary>
	/// Gets the unit shooting cooldown between shots.
	/// </summary>
	/// <returns>The unit shooting cooldown between shots.</returns>
	/// <param name="unitType">Unit type.</param>
	public float GetUnitShootingCooldownBetweenShots(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetShootingCooldownBetweenShots();
		}
		return 0f;
	}

	/// <summary>
	/// Gets the unit repeating fire shots count.
	/// </summary>
	/// <returns>The unit shooting repeating fire shots count.</returns>
	/// <param name="unitType">Unit type.</param>
	public int GetUnitRepeatingFireShotsCount(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetRepeatingFireShotsCount();
		}
		return 0;
	}

	/// <summary>
	/// Gets the unit shooting cooldown between repeating fire.
	/// </summary>
	/// <returns>The unit shooting cooldown between repeating fire.</returns>
	/// <param name="unitType">Unit type.</param>
	public float GetUnitShootingCooldownBetweenRepeatingFire(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetShootingCooldownBetweenRepeatingFire();
		}
		return 0f;
	}

	/// <summary>
	/// Gets the unit shooting distance.
	/// </summary>
	/// <returns>The unit shooting distance.</returns>
	/// <param name="unitType">Unit type.</param>
	public float GetUnitShootingDistance(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetShootingDistance();
		}
               
		return 0f;
	}
	
	/// <summary>
	/// Gets the unit area damage radius.
	/// </summary>
	/// <returns>The unit area damage radius.</returns>
	/// <param name="unitType">Unit type.</param>
	public float GetUnitAreaDamageRadius(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetAreaDamageRadius();
		}
		return 0f;
	}
	
	/// <summary>
	/// Gets the unit damage type.
	/// </summary>
	/// <returns>The unit damage type.</returns>
	/// <param name="unitType">Unit type.</param>
	public Base.DamageType GetUnitDamageType(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetDamageType();
		}
		return Base.DamageType.NONE;
	}
	
	/// <summary>
	/// Gets the unit animation playback speed times idle.
	/// </summary>
	/// <returns>The unit animation playback speed times idle.</returns>
	/// <param name="unitType">Unit type.</param>
	public int GetUnitAnimationPlaybackFPSIdle(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetPlaybackFPSIdle();
		}
		return 10;
	}
	
	/// <summary>
	/// Gets the unit animation playback speed times move.
	/// </summary>
	/// <returns>The unit animation playback speed times move.</returns>
	/// <param name="unitType">Unit type.</param>
	public int GetUnitAnimationPlaybackFPSMove(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetPlaybackFPSMove();
		}
		return 10;
	}
	
	/// <summary>
	/// Gets the unit animation playback speed times die.
	/// </summary>
	/// <returns>The unit animation playback speed times die.</returns>
	/// <param name="unitType">Unit type.</param>
	public int GetUnitAnimationPlaybackFPSDie(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetPlaybackFPSDie();
		}
		return 10;
	}
	
	/// <summary>
	/// Gets the unit animation playback speed times shoot.
	/// </summary>
	/// <returns>The unit animation playback speed times shoot.</returns>
	/// <param name="unitType">Unit type.</param>
	public int GetUnitAnimationPlaybackFPSShoot(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetPlaybackFPSShoot();
		}
		return 10;
	}
	
	/// <summary>
	/// Gets the unit animation playback speed times shootWait.
	/// </summary>
	/// <returns>The unit animation playback speed times shoot.</returns>
	/// <param name="unitType">Unit type.</param>
	public int GetUnitAnimationPlaybackFPSShootWait(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetPlaybackFPSShootWait();
		}
		return 10;
	}
	
	/// <summary>
	/// Gets the unit shooting light distance factor from center.
	/// </summary>
	/// <returns>The unit shooting light distance factor from center.</returns>
	/// <param name="unitType">Unit type.</param>
	public float GetUnitShootingLightDistanceFactorFromCenter(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{	
			return unitProperties[unitType].GetShootingLightDistanceFactorFromCenter();
		}
		return 0f;
	}
	
	/// <summary>
	/// Gets the unit training amount in selection.
	/// </summary>
	/// <returns>The unit training amount in selection.</returns>
	/// <param name="unitType">Unit type.</param>
	/// <param name="selection">Selection.</param>
	public byte GetUnitTrainingAmountInSelection(UnitBase.UnitType unitType, int selection)
	{
		if (unitTrainingAmounts.ContainsKey(unitType))
		{
			// selection is 1-based like unitLevel in GetUnitSize, so 0 reads index -1 and throws.
			return unitTrainingAmounts[unitType][selection - 1];
		}
		return 0;
	}
	
	/// <summary>
	/// Gets the unit training amounts.
	/// </summary>
	/// <returns>The unit training amounts.</returns>
	/// <param name="unitType">Unit type.</param>
	public byte[] GetUnitTrainingAmounts(UnitBase.UnitType unitType)
	{
		if (unitTrainingAmounts.ContainsKey(unitType))
		{
			return unitTrainingAmounts[unitType];
		}
		// A one-entry array of zero instead of null lets callers take Length or read index 0
		// without a null check.
		return new Byte[1];
	}
	
	/// <summary>
	/// Gets the type of the destruction cost resource.
	/// </summary>
	/// <returns>The destruction cost resource type.</returns>
	/// <param name="destroyableType">Destroyable type.</param>
	public GameResource.ResourceType GetDestructionCostResourceType(DestroyableBase.DestroyableType destroyableType)
	{
		if (destroyableProperties.ContainsKey(destroyableType))
		{
			return destroyableProperties[destroyableType].GetCostResourceType();
		}
		return GameResource.ResourceType.None;
	}
	
	/// <summary>
	/// Gets the destruction price.
	/// </summary>
	/// <returns>The destruction price.</returns>
	/// <param name="destroyableType">Destroyable type.</param>
	public int GetDestructionPrice(DestroyableBase.DestroyableType destroyableType)
	{
		if (destroyableProperties.ContainsKey(destroyableType))
		{
			return destroyableProperties[destroyableType].GetDestructPrice();
		}
		return -1;
	}
	
	/// <summary>
	/// Gets the destruction time in seconds.
	/// </summary>
	/// <returns>The destruction time in seconds.</returns>
	/// <param name="destroyableType">Destroyable type.</param>
	public int GetDestructionTimeInSeconds(DestroyableBase.DestroyableType destroyableType)
	{
		if (destroyableProperties.ContainsKey(destroyableType))
		{
			return destroyableProperties[destroyableType].GetDestructTimeInSeconds();
		}
		return -1;
	}
	
	/// <summary>
	/// Gets the bag rewards from GVAR csv.
	/// </summary>
	/// <returns>Full bag (bagsize == maxDestroyableAmount).</returns>
	public byte[] GenerateNewGiftBag()
	{
		// The bag has maxDestroyableAmount slots, and each gift index i is written
		// giftBagRewards[i] times. The reward counts must sum to no more than the bag size, or the
		// write past the end throws. Any unfilled slots keep 0, which reads as gift index 0. With
		// rewards {2, 1} and size 5 the bag is 0,0,1,0,0 before shuffling.
		byte[] bag = new byte[maxDestroyableAmount];
		
		int bagIndex = 0;
		// Both loop counters are bytes, so there must be fewer than 256 gift kinds and each reward
		// count must stay below 256, or the loop never ends.
		for (byte giftIndex=0; giftIndex<this.giftBagRewards.Length; giftIndex++)
		{
			for (byte i=0; i<this.giftBagRewards[giftIndex]; i++)
			{
				bag[bagIndex] = giftIndex;
				bagIndex++;
			}
		}

		// Shuffling after filling keeps the per-gift counts exact while making the draw order
		// random.
		EnumHelper.Shuffle<byte>(bag);
		
		return bag;
	}

	/// <summary>
	/// Removes and returns the first entry of the bag through ref, so the user's field itself is
	/// replaced. When the last entry is taken the field becomes null, which PickFromGiftBags and
	/// InitGiftBagsIfNeeded read as a used-up bag.
	/// </summary>
	private byte PickFirstItemFromGiftBag(ref byte[] giftBack)
	{
		if (giftBack == null || giftBack.Length < 1)
		{
			DebugText("Nothing left in giftbag, cannot Pick first item!!!");
			// 0 is also a valid gift index, so the return value alone cannot tell an empty bag
			// from a drawn gift 0.
			return 0;
		}

		Queue<byte> q = new Queue<byte>(giftBack);
		byte item = q.Dequeue();
		
		if (q.Count == 0)
		{
			giftBack = null;
			return item;
		}
		
		// A new array one entry shorter is allocated on every pick, so drawing a whole bag costs
		// one copy per item.
		giftBack = new byte[q.Count];
		q.CopyTo(giftBack, 0);
		
		return item;
	}

	/// <summary>
	/// Always drains the first bag before touching the second, and returns 0 when both are null.
	/// </summary>
	public byte PickFromGiftBags()
	{
		if (user.firstGiftBag != null)
		{
			return PickFirstItemFromGiftBag(ref user.firstGiftBag);
		}
		else if (user.secondGiftBag != null)
		{
			return PickFirstItemFromGiftBag(ref user.secondGiftBag);
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// Keeps two bags ready. When only the first is used up, the second moves forward so its
	/// remaining draw order is kept, and a new bag takes the second place. If both bags are present
	/// nothing changes.
	/// </summary>
	public void InitGiftBagsIfNeeded()
	{
		if (user.firstGiftBag == null && user.secondGiftBag == null)
		{
			user.firstGiftBag = GenerateNewGiftBag();
			user.secondGiftBag = GenerateNewGiftBag();
		}
		else if (user.firstGiftBag == null && user.secondGiftBag != null)
		{
			user.firstGiftBag = user.secondGiftBag;
			user.secondGiftBag = GenerateNewGiftBag();
		}
		else if (user.firstGiftBag != null && user.secondGiftBag == null)
		{
			user.secondGiftBag = GenerateNewGiftBag();
		}
	}
	
	/// <summary>
	/// Adds one regenerated destroyable for each full 8 hours since user.lastTreeGenerationTime. It
	/// returns only the newly created ones and leaves placing or storing them to the caller.
	/// </summary>
	public List<DestroyableBase> GenerateTreesAndStumps()
	{
		List<DestroyableBase> output = new List<DestroyableBase>();
		
		TimeSpan ts = DateTime.UtcNow - Instance.user.lastTreeGenerationTime;
		int newTreeCount = 0;
		if (ts.TotalHours > 8)
		{
			// The cast applies to TotalHours before the division, so this is whole hours divided
			// by 8 in integer math. For example, 19.5 hours gives 19 / 8 = 2 trees.
			newTreeCount = (int)ts.TotalHours / 8;
		}
		
		System.Random r = new System.Random();
		while (newTreeCount > 0)
		{
			// The count is still used up when the base already holds 50 destroyables, so trees
			// missed at the cap are not carried over to a later call.
			if (Instance.playerBase.baseDestroyables.Count < 50)
			{
                DestroyableBase db = TryToCreateRandomRegeneratedDestroyable(r);

				// One failed creation stops the whole loop and drops the remaining count, but the
				// timer below is still moved forward.
				if (db == null)
				{	
					Instance.DebugText("Couldn't add tree!");
					break;
				}
				output.Add(db);

			}
			newTreeCount--;
		}
		
		// Uses the same strict "more than 8 hours" test as the count, so at exactly 8 hours no
		// tree is made and the timer is not reset.
		if (ts.TotalHours > 8)
		{
			// Keeps the leftover part of the last 8-hour period so the next tree is not delayed.
			// For 19.5 hours the remainder is 3.5, and the cast keeps only 3 of those hours.
			double remainderHours = ts.TotalHours % 8;
			
		    Instance.user.lastTreeGenerationTime = DateTime.UtcNow - new TimeSpan((int)remainderHours, 0, 0);
			Instance.DebugText("Setting tree regeneration timer to: " + Instance.user.lastTreeGenerationTime);
		}
		
		return output;
	}
	
	public void InitBattleCardProperty(BattleCardBase.CardType ct, CSVArrayElement arrayElement, string[] developmentPrices, string[] upgradePrices, string[] upgradeFactors)
	{
		if (ct == BattleCardBase.CardType.NONE)
		{
			return;
		}
			
		// Rows typed NONE are skipped. This writes to this object's own table, unlike the daily
		// mission and blueprint entries, which go to GVar.Instance.
		battleCardProperties.Add(ct, new BattleCardProperties(arrayElement, developmentPrices, upgradePrices, upgradeFactors));
	}
	
	
	public void InitBattleCardProperties()
	{
		string battlecardCSV = CSVInitHelper(CSVType.BattleCards, CSVDefaultValues.battleCardsCSV);
		CSVParser.ParseBattleCardCSV(battlecardCSV);
	}
	
	public int GetBattleCardDurationInSeconds(BattleCardBase.CardType cardType, byte level)
	{
		// For these four cards, a level above 1 takes its duration from that level's upgrade
		// factor, truncated to whole seconds. Level 1 and every other card use the base duration.
		// There is no key check here, so a card type without properties fails on lookup.
		if (cardType == BattleCardBase.CardType.EMP || cardType == BattleCardBase.CardType.Medic || cardType == BattleCardBase.CardType.Armour || cardType == BattleCardBase.CardType.Assault)
		{
            if (level == 1)
            {
                return battleCardProperties[cardType].GetDurationInSeconds();
            }
            else
            {
                return (int)battleCardProperties[cardType].GetUpgradeFactor(level);
            }
		}
		else
		{
			return battleCardProperties[cardType].GetDurationInSeconds();
		}
	}
	
	public int GetBattleCardDevelopmentTimeInSeconds(BattleCardBase.CardType cardType)
	{
		return battleCardProperties[cardType].GetDevelopmentTimeInSeconds();
	}
	
	public float GetBattleCardAreaRadius(BattleCardBase.CardType cardType)
	{
		return battleCardProperties[cardType].GetAreaRadius();
	}
	
	public float GetBattleCardEffectValue(BattleCardBase.CardType cardType, byte level)
	{
		// The enum's default value (0), Speed and Nuke take their effect from the upgrade factor
		// above level 1. All other cards ignore the level.
		if (cardType == default(BattleCardBase.CardType) || cardType == BattleCardBase.CardType.Speed || cardType == BattleCardBase.CardType.Nuke)
		{
            if (level == 1)
            {
                return battleCardProperties[cardType].GetEffectValue();
            }
            else
            {
                return battleCardProperties[cardType].GetUpgradeFactor(level);
            }
		}
		else
		{
			return battleCardProperties[cardType].GetEffectValue();
		}
	}
	
	public GameResource GetBattleCardPrice(BattleCardBase.CardType cardType, byte ofLevel)
	{
		return new GameResource(battleCardProperties[cardType].GetDevelopmentPrice(ofLevel), battleCardProperties[cardType].GetCostResourceType());
	}
	
	public GameResource GetBattleCardUpgradeCost(BattleCardBase.CardType cardType, byte nextLevel)
	{
		return new GameResource(battleCardProperties[cardType].GetUpgradePrice(nextLevel), battleCardProperties[cardType].GetCostResourceType());
	}

	/// <summary>
	/// A null baseGVar means a full load of every CSV table. A non-null one means this object is a
	/// battle copy, and the tables are not read again. In both cases the achievement and daily
	/// mission agents are rebuilt and the state set up in Init is recreated.
	/// </summary>
	public void LoadCsvAndForceInit(GVar baseGVar)
	{
		if (baseGVar == null)
		{
            // normal initialisation
			InitBuildingMaxAmount();
        	InitBuildingProperties();
        	InitUnitProperties();
            InitUnitUpdateProperties();
            InitUnitPriceProperties();
        	InitDestroyableProperties();
        	InitGeneralData();
			InitBattleCardProperties();
            InitCampaignData();
            InitUnitUpgradeHqProperties();
            InitBattleCardUpgradeHqProperties();
            InitDecorationProperties();
            InitLeagueRewardProperties();
			InitReinforcementProperties();
			InitBlueprintBonusProperties();	
		}
		else
		{
			// goes for create battleGVar (copy of player's) and we dont need to init the CSV again
		}
		
		GC.Collect();
		     
		achievementAgent = new AchievementAgent();
		InitAchievementItems();	
		     
		// The agent must exist before the daily mission CSV is parsed, because
		// InitDailyMissionItem adds each parsed item to an agent.
		dailyMissionAgent = new DailyMissionAgent();
		InitDailyMissionItems();
		
		
		// Clearing the flag forces Init to create a new user, bases and battle controller even if
		// they already exist.
		isStarted = false;
		Init ();
	}	
	
	/// <summary>
	/// The body runs only while isStarted is false. timestamp starts at DateTime.MinValue, and
	/// lastTimestamp uses local time while tree regeneration works in UTC.
	/// </summary>
	public void Init()
	{
		if(!isStarted)
		{
			isStarted = true;
			
			user = new User();
			playerBase = new Base();
			
			enemyUser = new User();
			enemyBase = new Base();
			
			battleController = new BattleController();
			
			timestamp = DateTime.MinValue;
			lastTimestamp = DateTime.Now;
		}
	}
}
