/*
 * Loads the game's tables from CSV text and turns them into the lookup dictionaries and arrays
 * that the rest of this class reads. Each Init*Properties method takes the downloaded file when it
 * exists and is not blank, otherwise the built-in default text, and passes it to the matching
 * CSVParser method. The public Init*Property methods take already split rows and columns and fill
 * the shared fields. Order matters: building max amounts must be loaded before building
 * properties, and units before unit upgrades and prices, because those steps only read or update
 * entries that already exist. The remaining methods look up prices, levels, battle times and war
 * rewards in the filled tables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public partial class GVar
{
	#region Init the game data from CSV
	/// <summary>
	/// CSV text of the table: the file last downloaded from the server or the game data site, else the built-in one.
	/// </summary>
	public string CSVInitHelper(CSVType csvType, string defaultValue)
	{
		// The path for the table type comes from CSVCheckAndUpdateFiles; a file that is missing
		// counts the same as one that holds only whitespace.
		string path = CSVCheckAndUpdateFiles.GetFilePath(csvType);
		if (File.Exists(path))
		{
			string text = File.ReadAllText(path);
			// A blank or whitespace-only download falls back to the built-in text instead of
			// producing empty tables.
			if (text.Trim().Length > 0)
			{
				return text;
			}
		}
		
		return defaultValue;
	}
	
	public void InitBuildingMaxAmount()
	{
		string buildingsAmountCSV = CSVInitHelper(CSVType.BuildingsAmount, CSVDefaultValues.buildingsAmountCSV);
		CSVParser.ParseBuildingAmountCSV(buildingsAmountCSV);
	}
	
	/// <summary>
	/// One column for each building: how many of it can be built on each HQ level (the rows).
	/// </summary>
	public void InitBuildingMaxAmounts(CSVArrayElement[] elements)
	{
		// Only building types with a non-empty cell in the first row get a column; a type absent
		// from the table keeps whatever entry buildingMaximumAmount already had.
		foreach (Base.BuildingType bt in Enum.GetValues(typeof(Base.BuildingType)))
		{
			if (elements[0] == null || elements[0].GetWithId(bt.ToString()).Length == 0)
			{
				continue;
			}
			
			// One entry per row: amounts[i] is the cell of row i. Null rows leave 0, so with 10
			// rows the array always has 10 entries.
			byte[] amounts = new byte[elements.Length];
			for (int i = 0; i < elements.Length; i++)
			{
				if (elements[i] != null)
				{
					amounts[i] = StringHelper.GetByte(elements[i].GetWithId(bt.ToString()));
				}
			}
			buildingMaximumAmount[bt] = amounts;
		}
	}
	
	public void InitBuildingProperties()
	{
		string buildingsCSV = CSVInitHelper(CSVType.Buildings, CSVDefaultValues.buildingsCSV);
		CSVParser.ParseBuildingCSV(buildingsCSV);
		
		// The array is sized by the highest enum value plus one, so it can be indexed by (int)type
		// even if the enum values have gaps; for values 0, 1 and 5 the length is 6.
		int typeCount = 0;
		foreach (Base.BuildingType bt in Enum.GetValues(typeof(Base.BuildingType)))
		{
			typeCount = Math.Max(typeCount, (int)bt + 1);
		}
		buildingSupportedActions = new BuildingBase.BuildingActions[typeCount];
		// Building types without properties keep the default value of BuildingActions in the
		// array.
		foreach (KeyValuePair<Base.BuildingType, BuildingProperties> pair in buildingProperties)
		{
			buildingSupportedActions[(int)pair.Key] = pair.Value.GetSupportedActions();
		}
		
		barracksTrainingUnits = GetTrainingUnitsOnLevels(Base.BuildingType.Barracks);
		vehicleFactoryTrainingUnits = GetTrainingUnitsOnLevels(Base.BuildingType.VehicleFactory);
		hangarTrainingUnits = GetTrainingUnitsOnLevels(Base.BuildingType.Hangar);
		eliteBarracksTrainingUnits = GetTrainingUnitsOnLevels(Base.BuildingType.EliteBarracks);
		
		// Cleared first so a training building dropped from the table leaves no stale units; each
		// remaining one lists the units of its maximum level.
		allPossibleBuildingTrainingUnits.Clear();
		foreach (Base.BuildingType bt in new Base.BuildingType[] { Base.BuildingType.Barracks, Base.BuildingType.VehicleFactory, Base.BuildingType.Hangar, Base.BuildingType.EliteBarracks })
		{
			if (buildingProperties.ContainsKey(bt))
			{
				allPossibleBuildingTrainingUnits[bt] = buildingProperties[bt].GetUnits(buildingProperties[bt].GetMaxLevel());
			}
		}
		
		// Empty when there is no technology center; otherwise the array has maxLevel + 1 entries,
		// indexed directly by level starting at 0.
		techCenterBuildableItems = new BattleCardBase.CardType[0][];
		if (buildingProperties.ContainsKey(Base.BuildingType.TechnologyCenter))
		{
			BuildingProperties techCenter = buildingProperties[Base.BuildingType.TechnologyCenter];
			techCenterBuildableItems = new BattleCardBase.CardType[techCenter.GetMaxLevel() + 1][];
			for (int level = 0; level <= techCenter.GetMaxLevel(); level++)
			{
				techCenterBuildableItems[level] = techCenter.GetCards(level);
			}
		}
		
		// The building properties were just replaced, so the damage type cache flag is reset.
		isBuildingDamageTypeCacheDone = false;
	}
	
	public void InitBuildingProperty(Base.BuildingType buildingType, CSVArrayElement[] elements)
	{
		if (buildingType == Base.BuildingType.NONE)
		{
			return;
		}
		
		// Stays null if the max amount table has no column for this type, which is why
		// InitBuildingMaxAmount has to run first.
		byte[] maxAmount = null;
		buildingMaximumAmount.TryGetValue(buildingType, out maxAmount);
		buildingProperties[buildingType] = new BuildingProperties(elements, maxAmount);
	}
	
	/// <summary>
	/// Units trained on each level of the building (index level; level 0 trains none).
	/// </summary>
	private UnitBase.UnitType[][] GetTrainingUnitsOnLevels(Base.BuildingType buildingType)
	{
		if (!buildingProperties.ContainsKey(buildingType))
		{
			// A missing building gives a one-level table with only NONE at level 0.
			return new UnitBase.UnitType[][] { new UnitBase.UnitType[] { UnitBase.UnitType.NONE } };
		}
		
		BuildingProperties properties = buildingProperties[buildingType];
		// The table has maxLevel + 1 entries so the level itself is the index; level 0 holds NONE.
		UnitBase.UnitType[][] units = new UnitBase.UnitType[properties.GetMaxLevel() + 1][];
		units[0] = new UnitBase.UnitType[] { UnitBase.UnitType.NONE };
		for (int level = 1; level <= properties.GetMaxLevel(); level++)
		{
			units[level] = properties.GetUnits(level);
		}
		return units;
	}
	
	public void InitUnitProperties()
	{
		string unitsCSV = CSVInitHelper(CSVType.Units, CSVDefaultValues.unitsCSV);
		CSVParser.ParseUnitCSV(unitsCSV);
		isUnitClassTypeCacheDone = false;
	}
	
	public void InitUnitProperty(UnitBase.UnitType unitType, CSVArrayElement[] elements)
	{
		// The first row carries the Currency and the donation reward, so without it the unit is
		// skipped entirely.
		if (unitType == UnitBase.UnitType.NONE || elements[0] == null)
		{
			return;
		}
		
		unitProperties[unitType] = new UnitProperties(elements, StringHelper.ParseResourceTypeFrom(elements[0].GetWithId("Currency")));
		donateReward[unitType] = StringHelper.GetInt(elements[0].GetWithId("Donating alliance money"));
	}
	
	public void InitUnitUpdateProperties()
	{
		string unitUpdatesCSV = CSVInitHelper(CSVType.UnitUpdates, CSVDefaultValues.unitUpdatesCSV);
		CSVParser.ParseUnitUpdateCSV(unitUpdatesCSV);
	}
	
	/// <summary>
	/// The unit upgrade tables: for each unit a price, currency and value column on each level of damage, health, speed and size.
	/// Level 1 of damage, health and speed is the unit's base value; the increase % makes the value of the next levels.
	/// </summary>
	public void InitUnitUpdateProperty(UnitBase.UnitType[] unitTypes, CSVArrayElement[] damageArray, float damageIncrease, CSVArrayElement[] healthArray, float healthIncrease, CSVArrayElement[] speedArray, float speedIncrease, CSVArrayElement[] sizeArray)
	{
		// Percent to multiplier: an increase of 10 gives 1.1. These three fields are shared by all
		// units.
		unitDamageIncreaseModifier = 1f + damageIncrease / 100f;
		unitHealthIncreaseModifier = 1f + healthIncrease / 100f;
		unitSpeedIncreaseModifier = 1f + speedIncrease / 100f;
		
		foreach (UnitBase.UnitType ut in unitTypes)
		{
			// Columns are named by the numeric enum value, e.g. "Value 3", "Price 3" and "Currency
			// 3" for the unit type with value 3.
			string id = " " + (int)ut;
			
			// Base stats are only set on units that InitUnitProperties already created; costs and
			// sizes below are stored for every listed type.
			if (unitProperties.ContainsKey(ut))
			{
				// Row 0 of each table is level 1, so its value is the unit's base stat.
				unitProperties[ut].SetBaseDamage(StringHelper.GetFloat(damageArray[0].GetWithId("Value" + id)));
				unitProperties[ut].SetBaseHealth(StringHelper.GetFloat(healthArray[0].GetWithId("Value" + id)));
				unitProperties[ut].SetBaseMoveSpeed(StringHelper.GetFloat(speedArray[0].GetWithId("Value" + id)));
			}
			
			unitDamageUpgradeCosts[ut] = GetUpgradeCosts(damageArray, id);
			unitHealthUpgradeCosts[ut] = GetUpgradeCosts(healthArray, id);
			unitSizeUpgradeCosts[ut] = GetUpgradeCosts(sizeArray, id);
			
			// sizes[i] is the amount trained at size level i + 1; GetUnitSizeAtLevel reads index
			// sizeLevel - 1.
			byte[] sizes = new byte[sizeArray.Length];
			for (int i = 0; i < sizeArray.Length; i++)
			{
				sizes[i] = StringHelper.GetByte(sizeArray[i].GetWithId("Value" + id));
			}
			unitTrainingAmounts[ut] = sizes;
		}
	}
	
	private GameResource[] GetUpgradeCosts(CSVArrayElement[] levels, string id)
	{
		// costs[i] is the price of upgrade level i + 1; GetUpgradeCostAtLevel reads index level -
		// 1.
		GameResource[] costs = new GameResource[levels.Length];
		for (int i = 0; i < levels.Length; i++)
		{
			costs[i] = new GameResource(StringHelper.GetInt(levels[i].GetWithId("Price" + id)), StringHelper.ParseResourceTypeFrom(levels[i].GetWithId("Currency" + id)));
		}
		return costs;
	}
	
	public void InitUnitPriceProperties()
	{
		string unitPricesCSV = CSVInitHelper(CSVType.UnitPrices, CSVDefaultValues.unitPricesCSV);
		CSVParser.ParseUnitPricesCSV(unitPricesCSV);
	}
	
	/// <summary>
	/// Training price of each unit with a production queue of size 3, and the multiplier for each further size level.
	/// </summary>
	public void InitUnitPriceProperty(UnitBase.UnitType[] unitTypes, string[] queueSizeArray, string[] priceIncreaseArray)
	{
		for (int i = 0; i < unitTypes.Length; i++)
		{
			// Both string arrays are offset by one: the first cell is skipped and unit i reads
			// cell i + 1. Units without properties, or without a price cell, are skipped.
			if (i + 1 >= queueSizeArray.Length || !unitProperties.ContainsKey(unitTypes[i]))
			{
				continue;
			}
			
			unitProperties[unitTypes[i]].SetBaseTrainPrice(StringHelper.GetInt(queueSizeArray[i + 1]));
			if (i + 1 < priceIncreaseArray.Length)
			{
				// A multiplier that does not parse becomes 1, so the price stays the same at every
				// size level.
				unitTrainingPriceIncrease[unitTypes[i]] = StringHelper.GetFloatIfPossibleOtherwise(priceIncreaseArray[i + 1], 1f);
			}
		}
	}
	
	public void InitDestroyableProperties()
	{
		string destroyablesCSV = CSVInitHelper(CSVType.Destroyables, CSVDefaultValues.destroyablesCSV);
		CSVParser.ParseDestroyablesCSV(destroyablesCSV);
	}
	
	public void InitDestroyableProperty(string destroyableName, CSVArrayElement element)
	{
		DestroyableBase.DestroyableType destroyableType;
		// A name that does not parse to a destroyable type is ignored.
		if (CSVNameHelper.TryParseDestroyableTypeFromString(destroyableName, out destroyableType))
		{
			destroyableProperties[destroyableType] = new DestroyableProperties(element);
		}
	}
	
	public void InitUnitUpgradeHqProperties()
	{
		string unitUpgradeHqCSV = CSVInitHelper(CSVType.UnitUpgradeHq, CSVDefaultValues.unitUpgradeHqCSV);
		CSVParser.ParseUnitUpgradeHqCSV(unitUpgradeHqCSV);
	}
	
	/// <summary>
	/// Three tables (damage, health, size) with a column for each unit: the highest upgrade level on each HQ level (the rows).
	/// </summary>
	public void InitUnitUpgradeHqProperty(CSVArrayElement[] damageLevels, CSVArrayElement[] healthLevels, CSVArrayElement[] sizeLevels)
	{
		foreach (UnitBase.UnitType ut in Enum.GetValues(typeof(UnitBase.UnitType)))
		{
			// As with buildings, a unit type without a damage column in the first row is skipped,
			// and its three tables stay unchanged.
			if (damageLevels[0] == null || damageLevels[0].GetWithId(ut.ToString()).Length == 0)
			{
				continue;
			}
			
			unitDamageUpgradeLevelsOnHqLevel[ut] = GetLevelsOnHqLevels(damageLevels, ut.ToString());
			unitHealthUpgradeLevelsOnHqLevel[ut] = GetLevelsOnHqLevels(healthLevels, ut.ToString());
			unitSizeUpgradeLevelsOnHqLevel[ut] = GetLevelsOnHqLevels(sizeLevels, ut.ToString());
		}
	}
	
	public void InitBattleCardUpgradeHqProperties()
	{
		string battleCardsUpgradeHqCSV = CSVInitHelper(CSVType.BattleCardsUpgradeHq, CSVDefaultValues.battleCardsUpgradeHqCSV);
		CSVParser.ParseBattleCardUpgradeHqCSV(battleCardsUpgradeHqCSV);
	}
	
	/// <summary>
	/// A column for each battle card: the highest card level on each HQ level (the rows).
	/// </summary>
	public void InitBattleCardUpgradeHqProperty(CSVArrayElement[] cardLevels)
	{
		foreach (BattleCardBase.CardType ct in Enum.GetValues(typeof(BattleCardBase.CardType)))
		{
			if (cardLevels[0] == null || cardLevels[0].GetWithId(ct.ToString()).Length == 0)
			{
				continue;
			}
			
			battleCardUpgradeLevelsOnHqLevel[ct] = GetLevelsOnHqLevels(cardLevels, ct.ToString());
		}
	}
	
	private byte[] GetLevelsOnHqLevels(CSVArrayElement[] hqLevelRows, string column)
	{
		// levels[i] is the limit at HQ level i + 1, matching the hqLevel - 1 index in
		// GetLevelsAvailable; null rows give 0.
		byte[] levels = new byte[hqLevelRows.Length];
		for (int i = 0; i < hqLevelRows.Length; i++)
		{
			if (hqLevelRows[i] != null)
			{
				levels[i] = StringHelper.GetByte(hqLevelRows[i].GetWithId(column));
			}
		}
		return levels;
	}
	
	public void InitDecorationProperties()
	{
		string decorationsCSV = CSVInitHelper(CSVType.Decorations, CSVDefaultValues.decorationsCSV);
		// Decorations are cleared before parsing, unlike the building and unit tables, so removed
		// decorations disappear.
		decorationProperties.Clear();
		CSVParser.ParseDecorationsCSV(decorationsCSV);
	}
	
	public void InitDecorationProperty(Base.BuildingType buildingType, CSVArrayElement element)
	{
		if (buildingType == Base.BuildingType.NONE)
		{
			return;
		}
		
		decorationProperties[buildingType] = new DecorationProperties(element);
	}
	
	public void InitLeagueRewardProperties()
	{
		string leagueValuesCSV = CSVInitHelper(CSVType.LeagueValues, CSVDefaultValues.leagueValuesCSV);
		CSVParser.ParseLeaguesCSV(leagueValuesCSV);
	}
	
	/// <summary>
	/// Rows of the places 1-3 of a war, with the tokens, medals and battle rank requirement of each league ("League N ...").
	/// </summary>
	public void InitLeagueRewards(CSVArrayElement[] placeRows)
	{
		// Leagues are rebuilt from scratch on every load.
		warLeagueRewards.Clear();
		
		// Leagues are read as "League 0 ...", "League 1 ..." and so on until the first row has no
		// tokens cell for the next number; empty placeRows gives no leagues.
		for (int league = 0; placeRows.Length > 0 && placeRows[0].GetWithId("League " + league + " tokens").Length > 0; league++)
		{
			int[] tokens = new int[placeRows.Length];
			int[] medals = new int[placeRows.Length];
			for (int place = 0; place < placeRows.Length; place++)
			{
				tokens[place] = StringHelper.GetInt(placeRows[place].GetWithId("League " + league + " tokens"));
				medals[place] = StringHelper.GetInt(placeRows[place].GetWithId("League " + league + " medals"));
			}
			
			// The rank requirement is read from the first place row only; tokens and medals come
			// from every row.
			warLeagueRewards.Add(new WarLeagueRewards(StringHelper.GetInt(placeRows[0].GetWithId("League " + league + " rank")), tokens, medals));
		}
	}
	
	public void InitReinforcementProperties()
	{
		string reinforcementCSV = CSVInitHelper(CSVType.Reinforcement, CSVDefaultValues.reinforcementCSV);
		CSVParser.ParseReinforcementCSV(reinforcementCSV);
	}
	
	public void InitAchievementItems()
	{
		string achievementsCSV = CSVInitHelper(CSVType.Achievements, CSVDefaultValues.achievementsCSV);
		CSVParser.ParseAchievementsCSV(achievementsCSV);
	}
	
	/// <summary>
	/// An achievement of the CSV: its id (AchievementType + 1) and its three levels.
	/// </summary>
	public void InitAchievementItem(int id, CSVArrayElement levelOne, CSVArrayElement levelTwo, CSVArrayElement levelThree)
	{
		// Ids are 1-based: id 1 maps to the AchievementType with value 0, and ids without an enum
		// member are ignored.
		if (!Enum.IsDefined(typeof(AchievementType), id - 1))
		{
			return;
		}
		
		achievementAgent.AddNewAchievementToDictionary((AchievementType)(id - 1), new AchievementItem((AchievementType)(id - 1), levelOne, levelTwo, levelThree));
	}
	
	public void SetStorageStealPercentageOnHqLevel(int hqLevel, float percentage)
	{
		// hqLevel is 1-based with no range check, so the caller must keep it within 1 and the
		// array length.
		storageStealPercentageOnHqLevel[hqLevel - 1] = percentage;
	}
	
	public void SetStorageStealCapOnHqLevel(int hqLevel, int cap)
	{
		storageStealCapOnHqLevel[hqLevel - 1] = cap;
	}
	
	public float GetStorageStealPercentageOnHqLevel(int hqLevel)
	{
		// Clamped so that any level is accepted: with 10 entries, hqLevel 0 reads index 0 and
		// hqLevel 12 reads index 9.
		return storageStealPercentageOnHqLevel[Mathf.Clamp(hqLevel, 1, storageStealPercentageOnHqLevel.Length) - 1];
	}
	
	public int GetStorageStealCapOnHqLevel(int hqLevel)
	{
		return storageStealCapOnHqLevel[Mathf.Clamp(hqLevel, 1, storageStealCapOnHqLevel.Length) - 1];
	}
	#endregion
	
	#region Buildings and decorations
	public bool IsBuildingDecoration(Base.BuildingType buildingType)
	{
		// Ordinal comparison keeps the name check independent of culture; the name rule also
		// covers decorations that are not in the table.
		return decorationProperties.ContainsKey(buildingType) || buildingType.ToString().StartsWith("Decoration", StringComparison.Ordinal);
	}
	
	/// <summary>
	/// Decorations that the experience level unlocks, with how many of each can be placed.
	/// </summary>
	public Dictionary<Base.BuildingType, byte> GetDecorationsThatExperienceLevelOpens(int experienceLevel)
	{
		Dictionary<Base.BuildingType, byte> dict = new Dictionary<Base.BuildingType, byte>(BuildingTypeComparer.Instance);
		foreach (KeyValuePair<Base.BuildingType, DecorationProperties> pair in decorationProperties)
		{
			// Only an exact XP level match counts, so each decoration shows up only at the level
			// that unlocks it.
			if (pair.Value.GetXpLevelRequirement() == experienceLevel)
			{
				// The first entry of the decoration's max amount array is used as the amount to
				// place.
				dict[pair.Key] = pair.Value.GetMaxAmount()[0];
			}
		}
		return dict;
	}
	
	public bool IsDecorationUnlockLevel(int experienceLevel)
	{
		// Builds the whole dictionary only to test whether it is empty.
		return GetDecorationsThatExperienceLevelOpens(experienceLevel).Count > 0;
	}
	
	public int GetAmountOfUnitsOfTypeInReserveBuilding(UnitBase.UnitType unitType, byte level)
	{
		// Only the rifleman array length is checked, so all three arrays must be at least that
		// long.
		if (level < 1 || level > reserveBuildingRiflemanAmount.Length)
		{
			return 0;
		}
		
		switch (unitType)
		{
		case UnitBase.UnitType.Rifleman:
			return reserveBuildingRiflemanAmount[level - 1];
		case UnitBase.UnitType.Grenadier:
			return reserveBuildingGrenadierAmount[level - 1];
		case UnitBase.UnitType.MissileTrooper:
			return reserveBuildingMissileTrooperAmount[level - 1];
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Layouts of the base map that the editor offers; default_level is the one of a new game.
	/// </summary>
	public BaseLayout[] GetAllBaseLayouts()
	{
		return new BaseLayout[]
		{
			new BaseLayout("default_level", "Valley", 1, 0),
			new BaseLayout("layout2", "River", 3, 1),
			new BaseLayout("layout3", "Canyon", 5, 2),
			new BaseLayout("layout4", "Islands", 7, 3)
		};
	}
	#endregion
	
	#region Units
	public GameResource.ResourceType GetUnitTrainingCostType(UnitBase.UnitType unitType)
	{
		if (unitProperties.ContainsKey(unitType))
		{
			return unitProperties[unitType].GetCostResourceType();
		}
		return GameResource.ResourceType.None;
	}
	
	/// <summary>
	/// Training price with the unit size level: the base price (size level 1) times the price increase multiplier for each level above it.
	/// </summary>
	public int GetUnitTrainingPriceAtLevel(UnitBase.UnitType unitType, int sizeLevel)
	{
		if (!unitProperties.ContainsKey(unitType))
		{
			return 0;
		}
		
		float increase = 1f;
		// TryGetValue sets the out value to 0 on a miss, so it is reset to 1; otherwise every size
		// level would cost 0.
		if (!unitTrainingPriceIncrease.TryGetValue(unitType, out increase))
		{
			increase = 1f;
		}
		// Base price times the multiplier raised to (sizeLevel - 1): base 100, multiplier 1.5,
		// level 3 gives 100 × 2.25 = 225. Levels 1 and below give the base price. Math.Round
		// rounds halves to even, so 112.5 becomes 112.
		return (int)Math.Round(unitProperties[unitType].GetBaseTrainPrice() * Math.Pow(increase, Math.Max(sizeLevel - 1, 0)));
	}
	
	public int GetUnitTrainingPriceIncreaseForNextLevel(UnitBase.UnitType unitType, int sizeLevel)
	{
		// Difference of two separately rounded prices, so it can be off by one from the exact
		// growth.
		return GetUnitTrainingPriceAtLevel(unitType, sizeLevel + 1) - GetUnitTrainingPriceAtLevel(unitType, sizeLevel);
	}
	
	public byte GetUnitSizeAtLevel(UnitBase.UnitType unitType, byte sizeLevel)
	{
		byte[] amounts = GetUnitTrainingAmounts(unitType);
		// Size levels are 1-based; level 0 or a level past the table gives 0.
		if (sizeLevel < 1 || sizeLevel > amounts.Length)
		{
			return 0;
		}
		return amounts[sizeLevel - 1];
	}
	
	public float GetUnitSpeedAtLevel(UnitBase.UnitType unitType)
	{
		// Always asks for level 1, whatever level the unit has.
		return GetUnitSpeed(unitType, 1);
	}
	
	public GameResource GetUnitDamageUpgradeCostAtLevel(UnitBase.UnitType unitType, byte level)
	{
		return GetUpgradeCostAtLevel(unitDamageUpgradeCosts, unitType, level);
	}
	
	public GameResource GetUnitHealthUpgradeCostAtLevel(UnitBase.UnitType unitType, byte level)
	{
		return GetUpgradeCostAtLevel(unitHealthUpgradeCosts, unitType, level);
	}
	
	public GameResource GetUnitSizeUpgradeCostAtLevel(UnitBase.UnitType unitType, byte level)
	{
		return GetUpgradeCostAtLevel(unitSizeUpgradeCosts, unitType, level);
	}
	
	public byte GetUnitDamageUpgradeLevelsAvailable(UnitBase.UnitType unitType, byte hqLevel)
	{
		return GetLevelsAvailable(unitDamageUpgradeLevelsOnHqLevel, unitType, hqLevel);
	}
	
	public byte GetUnitHealthUpgradeLevelsAvailable(UnitBase.UnitType unitType, byte hqLevel)
	{
		return GetLevelsAvailable(unitHealthUpgradeLevelsOnHqLevel, unitType, hqLevel);
	}
	
	public byte GetUnitSizeUpgradeLevelsAvailable(UnitBase.UnitType unitType, byte hqLevel)
	{
		return GetLevelsAvailable(unitSizeUpgradeLevelsOnHqLevel, unitType, hqLevel);
	}
	
	public int GetUnitDamageUpgradeNextHqLevel(UnitBase.UnitType unitType, byte hqLevel)
	{
		return GetNextHqLevel(unitDamageUpgradeLevelsOnHqLevel, unitType, hqLevel);
	}
	
	public int GetUnitHealthUpgradeNextHqLevel(UnitBase.UnitType unitType, byte hqLevel)
	{
		return GetNextHqLevel(unitHealthUpgradeLevelsOnHqLevel, unitType, hqLevel);
	}
	
	public int GetUnitSizeUpgradeNextHqLevel(UnitBase.UnitType unitType, byte hqLevel)
	{
		return GetNextHqLevel(unitSizeUpgradeLevelsOnHqLevel, unitType, hqLevel);
	}
	
	private GameResource GetUpgradeCostAtLevel(Dictionary<UnitBase.UnitType, GameResource[]> costs, UnitBase.UnitType unitType, byte level)
	{
		// An unknown unit, or a level outside 1 and the array length, gives GameResource.None()
		// instead of throwing.
		if (!costs.ContainsKey(unitType) || level < 1 || level > costs[unitType].Length)
		{
			return GameResource.None();
		}
		return costs[unitType][level - 1];
	}
	#endregion
	
	#region Battle cards
	public byte GetBattleCardUpgradeLevelsAvailable(BattleCardBase.CardType cardType, byte hqLevel)
	{
		return GetLevelsAvailable(battleCardUpgradeLevelsOnHqLevel, cardType, hqLevel);
	}
	
	public int GetBattleCardUpgradeNextHqLevel(BattleCardBase.CardType cardType, byte hqLevel)
	{
		return GetNextHqLevel(battleCardUpgradeLevelsOnHqLevel, cardType, hqLevel);
	}
	#endregion
	
	/// <summary>
	/// Highest level allowed on the HQ level.
	/// </summary>
	private byte GetLevelsAvailable<T>(Dictionary<T, byte[]> levelsOnHqLevel, T type, byte hqLevel)
	{
		// hqLevel 0 gives 0, and an HQ level past the table uses the last row: levels {1,2,2,3}
		// and hqLevel 6 give 3.
		if (!levelsOnHqLevel.ContainsKey(type) || hqLevel < 1)
		{
			return 0;
		}
		byte[] levels = levelsOnHqLevel[type];
		return levels[Math.Min(hqLevel, levels.Length) - 1];
	}
	
	/// <summary>
	/// The first HQ level above the one given that allows a higher level (-1: none does).
	/// </summary>
	private int GetNextHqLevel<T>(Dictionary<T, byte[]> levelsOnHqLevel, T type, byte hqLevel)
	{
		if (!levelsOnHqLevel.ContainsKey(type))
		{
			return -1;
		}
		byte[] levels = levelsOnHqLevel[type];
		byte current = GetLevelsAvailable(levelsOnHqLevel, type, hqLevel);
		// Scans the HQ levels above the given one for the first that allows more than the current
		// limit. With levels {1,2,2,3} and hqLevel 2, the current limit is 2, level 3 still gives
		// 2, and level 4 gives 3, so the result is 4.
		for (int level = Math.Max((int)hqLevel, 0) + 1; level <= levels.Length; level++)
		{
			if (levels[level - 1] > current)
			{
				return level;
			}
		}
		return -1;
	}
	
	#region Battle rank and alliance war
	/// <summary>
	/// Index of the battle time step that the battle rank has reached.
	/// </summary>
	public int GetBattleTimeIndexOnRank(int battleRank)
	{
		int index = 0;
		// Expects ascending limits and keeps the last index whose limit is reached. With limits
		// {0,100,300}, rank 150 gives 1, and a rank below the first limit gives 0.
		for (int i = 0; i < battleTimeDependingOnBattleRankLimits.Length; i++)
		{
			if (battleRank >= battleTimeDependingOnBattleRankLimits[i])
			{
				index = i;
			}
		}
		return index;
	}
	
	/// <summary>
	/// Battle time (seconds) on the battle rank.
	/// </summary>
	public int GetBattleTimeOnRank(int battleRank)
	{
		return battleTimeDependingOnBattleRankSteps[GetBattleTimeIndexOnRank(battleRank)];
	}
	
	/// <summary>
	/// Battle rank where the next battle time step starts (0: the last step is reached).
	/// </summary>
	public int GetNextTimeRank(int battleRank)
	{
		// Continuing the example, rank 150 gives index 2 and returns 300; rank 350 gives index 3,
		// which is past the end, so the result is 0.
		int index = GetBattleTimeIndexOnRank(battleRank) + 1;
		if (index < battleTimeDependingOnBattleRankLimits.Length && battleTimeDependingOnBattleRankLimits[index] > battleRank)
		{
			return battleTimeDependingOnBattleRankLimits[index];
		}
		return 0;
	}
	
	public int CountLeagueLevels()
	{
		return warLeagueRewards.Count;
	}
	
	public WarLeagueRewards GetWarLeagueRewards(int leagueLevel)
	{
		if (warLeagueRewards.Count == 0)
		{
			// With no leagues loaded, a zero reward for three places is returned instead of
			// indexing an empty list.
			return new WarLeagueRewards(0, new int[3], new int[3]);
		}
		// Out-of-range league levels are clamped to the first or last league.
		return warLeagueRewards[Mathf.Clamp(leagueLevel, 0, warLeagueRewards.Count - 1)];
	}
	
	/// <summary>
	/// Highest league whose battle rank requirement the alliance's battle rank meets.
	/// </summary>
	public int CalculateLeagueLevelFromAllianceRank(int allianceBattleRank)
	{
		int league = 0;
		// Same scan as the battle time steps: expects ascending requirements, and a rank below
		// every requirement still gives league 0.
		for (int i = 0; i < warLeagueRewards.Count; i++)
		{
			if (allianceBattleRank >= warLeagueRewards[i].battleRankRequirement)
			{
				league = i;
			}
		}
		return league;
	}
	
	/// <summary>
	/// A member's part of the alliance's war reward: in proportion to the member's part of the alliance's war score.
	/// </summary>
	public int CalculatePlayerShareFromAllianceReward(int playerScore, int allianceScore, int allianceReward)
	{
		if (allianceScore <= 0 || playerScore <= 0)
		{
			return 0;
		}
		// The product is taken in long so reward × score cannot overflow int before the division.
		// It truncates: 1000 × 30 / 120 = 250. Because of this, the members' shares can add up to
		// less than the reward.
		return (int)((long)allianceReward * playerScore / allianceScore);
	}
	
	/// <summary>
	/// War bullets that the destroyed part (0-1) of the enemy base gives.
	/// </summary>
	public int TurnDestroyPercentageToBullets(float destroyPercentage)
	{
		// The thresholds are tested from three bullets down, so a percentage that reaches several
		// of them gets the highest count.
		if (destroyPercentage >= threeBulletsPercentage)
		{
			return 3;
		}
		if (destroyPercentage >= twoBulletsPercentage)
		{
			return 2;
		}
		if (destroyPercentage >= oneBulletPercentage)
		{
			return 1;
		}
		return 0;
	}
	
	public WarAllianceWithScoreAndLastAttackTime[] GenerateWarAllianceWithScoreAndLastAttackTimeFromWarInfo(GetWarInfo warInfo)
	{
		// Null alliance ids give an empty result. A missing score gives 0, and a missing last
		// attack gives DateTime.MaxValue, which sorts that alliance last among equal scores.
		if (warInfo.allianceIds == null)
		{
			return new WarAllianceWithScoreAndLastAttackTime[0];
		}
		
		WarAllianceWithScoreAndLastAttackTime[] alliances = new WarAllianceWithScoreAndLastAttackTime[warInfo.allianceIds.Length];
		for (int i = 0; i < alliances.Length; i++)
		{
			int score = (warInfo.allianceScores != null && i < warInfo.allianceScores.Length) ? warInfo.allianceScores[i] : 0;
			DateTime lastAttackTime = DateTime.MaxValue;
			if (warInfo.lastAttacks != null)
			{
				// Every entry is scanned, so if several entries name the same alliance, the last
				// one in the array wins.
				foreach (string lastAttack in warInfo.lastAttacks)
				{
					if (StringHelper.ParseAllianceIdFromString(lastAttack) == warInfo.allianceIds[i])
					{
						lastAttackTime = StringHelper.ParseTicksString(lastAttack);
					}
				}
			}
			alliances[i] = new WarAllianceWithScoreAndLastAttackTime(warInfo.allianceIds[i], score, lastAttackTime);
		}
		return alliances;
	}
	
	/// <summary>
	/// Orders the alliances of a war: the highest score first; on equal scores the one that got there (attacked last) earlier.
	/// </summary>
	public void SortWarAllianceWithScoreAndLastAttackTime(ref WarAllianceWithScoreAndLastAttackTime[] alliances)
	{
		// Array.Sort is not stable, so alliances with the same score and the same time can come
		// out in any order.
		Array.Sort(alliances, delegate(WarAllianceWithScoreAndLastAttackTime a, WarAllianceWithScoreAndLastAttackTime b)
		{
			if (a.score != b.score)
			{
				return b.score.CompareTo(a.score);
			}
			return a.lastAttackTime.CompareTo(b.lastAttackTime);
		});
	}
	#endregion
}
