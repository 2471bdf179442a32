using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Static parsers that fill GVar.Instance from CSV text. Each parser first skips forward to a
/// header line found by its prefix. That line must exist, or ReadLine returns null and the search
/// loop throws NullReferenceException.
/// </summary>
public static class CSVParser
{
	public static Dictionary<CSVType, CSVParserDelegate> parserDictionary;

	public enum ParseMode
	{
		FindingEntry, // We try to find the next entry in the input string
		SkipOne, // Skip the first line following an entry name
		SkipTwo, // Skip the second line following an entry name
		ValuesRead, // We are reading the values of an entry
		FindValue, // We are looking for a specific value
	}
	
	// Initializing parse system with the different pointers to helpers
	static CSVParser()
	{
		// The capacity of 16 matches the sixteen registrations below. Add throws on a duplicate
		// key, so each CSVType can be registered only once.
		parserDictionary = new Dictionary<CSVType, CSVParserDelegate>(16);
		parserDictionary.Add(CSVType.Buildings, ParseBuildingCSV);
		parserDictionary.Add(CSVType.Units, ParseUnitCSV);
		parserDictionary.Add(CSVType.BuildingsAmount, ParseBuildingAmountCSV);
		parserDictionary.Add(CSVType.GeneralData, ParseGeneralDataCSV);
		parserDictionary.Add(CSVType.BattleCards, ParseBattleCardCSV);
		parserDictionary.Add(CSVType.Campaigns, ParseCampaignCSV);
		parserDictionary.Add(CSVType.UnitUpdates, ParseUnitUpdateCSV);
		parserDictionary.Add(CSVType.UnitPrices, ParseUnitPricesCSV);
		parserDictionary.Add(CSVType.Achievements, ParseAchievementsCSV);
		parserDictionary.Add(CSVType.Destroyables, ParseDestroyablesCSV);
		parserDictionary.Add(CSVType.UnitUpgradeHq, ParseUnitUpgradeHqCSV);
		parserDictionary.Add(CSVType.BattleCardsUpgradeHq, ParseBattleCardUpgradeHqCSV);
		parserDictionary.Add(CSVType.Decorations, ParseDecorationsCSV);
		parserDictionary.Add(CSVType.LeagueValues, ParseLeaguesCSV);
		parserDictionary.Add(CSVType.Reinforcement, ParseReinforcementCSV);
		parserDictionary.Add(CSVType.DailyMissions, ParseDailyMissionsCSV);
	} // constructor ends

	// Helper variable to simplify splitting
	static readonly char splitChar = ',';
	/// <summary>
	/// These states are static, so they persist between calls and are shared by every caller. The
	/// entry parsers reset theirs to FindingEntry at the start. The two HQ parsers rely on theirs
	/// being ValuesRead on entry and set it back to ValuesRead when they finish.
	/// </summary>
	static ParseMode currentUnitParseState = ParseMode.FindingEntry;
	static ParseMode currentBuildingParseState = ParseMode.FindingEntry;
	static ParseMode currentCampaignParseState = ParseMode.FindingEntry;
	static ParseMode currentUnitUpgradeHqParseState = ParseMode.ValuesRead;
	static ParseMode currentBattleCardUpgradeHqParseState = ParseMode.ValuesRead;


	/// <summary>
	/// Expected layout: a type-name row, two ignored rows, then level rows with the level number in
	/// column 0. The first row that starts with a comma or has an empty column 5 closes the block.
	/// </summary>
	public static void ParseBuildingCSV(string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		// Trying to locate where the line that defines the Property-Names is
		while (!localString.StartsWith("name", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}

		// Hard reset all the values in the already parsed entries
		GVar.Instance.buildingProperties.Clear();
		currentBuildingParseState = CSVParser.ParseMode.FindingEntry;
		
		// We create a helper string array, so the delegate is able to make the difference
		string[] header = localString.Split(splitChar);
		localString = reader.ReadLine();
		string[] elements;

		// Variables for later usages
		Base.BuildingType bType = Base.BuildingType.VehicleFactory;
		var elementArray = new CSVArrayElement[10];
		
		while (localString != null) {
			if (currentBuildingParseState == ParseMode.FindingEntry) {
				// Lines must be non-empty, because indexing [0] on an empty line throws.
				if (localString[0] != splitChar) {
					elements = localString.Split (splitChar);

					var bTypeString = elements [0].Trim ();
					// Type names need at least two characters. Rows starting with "#", "Name" or
					// "Level" are treated as comments or repeated headers.
					if (bTypeString.Length > 1) { // string is longer than 1 character
						if (!bTypeString.StartsWith ("#") && !bTypeString.StartsWith ("Name") && !bTypeString.StartsWith ("Level")) {
							bType = CSVNameHelper.ParseBuildingTypeFromString (bTypeString);
							currentBuildingParseState = ParseMode.SkipOne;
						}
					}
				}
			} else if (currentBuildingParseState == ParseMode.SkipOne) {
				currentBuildingParseState = ParseMode.SkipTwo;
			} else if (currentBuildingParseState == ParseMode.SkipTwo) {
				currentBuildingParseState = ParseMode.ValuesRead;
			} else if (currentBuildingParseState == ParseMode.ValuesRead) {
				bool ResetParser = true;
				if (localString [0] != splitChar) {
					elements = localString.Split (splitChar);
					var level = elements [0].Trim ();
					// Every level row needs at least six columns, or this index throws.
					var isLevelValid = elements [5].Trim ().Length > 0;
					if (level.Length > 0 && isLevelValid) {
						// We found a valid level property
						int levelNum = int.Parse (level);
						// Level n goes to slot n-1, so levels must be 1 to 10. For example, "3"
						// lands in elementArray[2].
						elementArray [(levelNum - 1)] = new CSVArrayElement (header, elements);
						ResetParser = false;
					}
				}
				// The closing row is consumed here and never read as a type name. A type row with
				// a value in column 5 directly after the last level would reach int.Parse and
				// throw, so blocks need a separator row.
				if (ResetParser) {
					// We have reached the end of a valid level values definitions, so we save the results
					GVar.Instance.InitBuildingProperty (bType, elementArray);
					currentBuildingParseState = ParseMode.FindingEntry;
					// A fresh array means the next type never writes into the array just handed to
					// InitBuildingProperty.
					elementArray = new CSVArrayElement[10];
				}
			}
			localString = reader.ReadLine();
		} // parsing loop end
		// Stores the last block when the input ends without a closing row.
		if (currentBuildingParseState == ParseMode.ValuesRead) {
			GVar.Instance.InitBuildingProperty (bType, elementArray);
			currentBuildingParseState = ParseMode.FindingEntry;
		}
	} // function end

	/// <summary>
	/// Same layout as the building sheet, but only levels "1" to "5" are accepted, matched as exact
	/// strings. Any other first cell, including a blank one, closes the block and is consumed.
	/// </summary>
	public static void ParseUnitCSV(string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		// Finding id string
		while (!localString.StartsWith("name", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		GVar.Instance.unitProperties.Clear();
		currentUnitParseState = CSVParser.ParseMode.FindingEntry;
		
		string[] header = localString.Split(splitChar);
		localString = reader.ReadLine();
		string[] elements;

		// Variables for later usages
		UnitBase.UnitType uType = UnitBase.UnitType.NONE;
		var elementArray = new CSVArrayElement[5];

		while (localString != null) {
			if (currentUnitParseState == ParseMode.FindingEntry) {
				elements = localString.Split(splitChar);
				var uTypeString = elements [0].Trim ();
				// Unit type names need at least three characters.
				if (uTypeString.Length > 2) { // string is longer than 2 characters
					if (!uTypeString.StartsWith ("#", StringComparison.OrdinalIgnoreCase) && !uTypeString.StartsWith ("Name", StringComparison.OrdinalIgnoreCase) && !uTypeString.StartsWith ("Level", StringComparison.OrdinalIgnoreCase)) {
						// If the string is not too short, is not commented and is not the name or level string, it is useful and is a Type name
						uType = CSVNameHelper.ParseUnitTypeFromString (uTypeString);
						currentUnitParseState = CSVParser.ParseMode.SkipOne;
					}
				}
			} else if (currentUnitParseState == ParseMode.SkipOne) {
				currentUnitParseState = CSVParser.ParseMode.SkipTwo;
			} else if (currentUnitParseState == ParseMode.SkipTwo) {
				currentUnitParseState = CSVParser.ParseMode.ValuesRead;
			} else if (currentUnitParseState == ParseMode.ValuesRead) {
				elements = localString.Split(splitChar);
				var levelString = elements [0].Trim ();
				if (levelString == "1") {
					elementArray [0] = new CSVArrayElement (header, elements);
				} else if (levelString == "2") {
					elementArray [1] = new CSVArrayElement (header, elements);
				} else if (levelString == "3") {
					elementArray [2] = new CSVArrayElement (header, elements);
				} else if (levelString == "4") {
					elementArray [3] = new CSVArrayElement (header, elements);
				} else if (levelString == "5") {
					elementArray [4] = new CSVArrayElement (header, elements);
				} else {
					GVar.Instance.InitUnitProperty (uType, elementArray);
					currentUnitParseState = CSVParser.ParseMode.FindingEntry;
				}
			}
			
			localString = reader.ReadLine();
		} // parsing loop end
		// Stores the last unit when the input ends while its levels are still being read.
		if (currentUnitParseState == ParseMode.ValuesRead) {
			GVar.Instance.InitUnitProperty (uType, elementArray);
			currentUnitParseState = CSVParser.ParseMode.FindingEntry;
		}
	} // function end

	/// <summary>
	/// Rows whose first cell parses as an integer are HQ levels, and level n goes to slot n-1.
	/// Levels above Base.maxHqLevel are ignored. The table is stored only when the row for
	/// maxHqLevel itself appears.
	/// </summary>
	public static void ParseBuildingAmountCSV(string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();

		// Finding id string
		while (!localString.StartsWith("hq level", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		GVar.Instance.buildingMaximumAmount.Clear();
		
		string[] header = localString.Split(splitChar);
		localString = reader.ReadLine();
		string[] elements;

		// Variables for later usages
		var elementArray = new CSVArrayElement[Base.maxHqLevel];
		
		while (localString != null) {
			elements = localString.Split(splitChar);

			int level;
			if (int.TryParse(elements [0].Trim (), out level)) {
				if (level <= Base.maxHqLevel) {
					elementArray[level - 1] = new CSVArrayElement(header, elements);
				}
				if (level == Base.maxHqLevel) {
					GVar.Instance.InitBuildingMaxAmounts (elementArray);
				}
			}
			localString = reader.ReadLine();
		} // parsing loop end
	} // function end
	
	public static void ParseGeneralDataCSV(string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();

		// Finding id string
		while (!localString.StartsWith("oilwellmaxcapacity", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		string[] elements;
		List<string[]> allLines = new List<string[]>();
		
		while (localString != null) {
			elements = localString.Split(splitChar);
			// The header row is included as the first entry, and every row is passed on exactly as
			// split.
			allLines.Add(elements);

			localString = reader.ReadLine();
		} // parsing loop end

		GVar.Instance.InitGeneralDataProperties (allLines);
	
	} // function end
	
	public static void ParseBattleCardCSV(string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();

		// Finding id string
		while (!localString.StartsWith("card", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		GVar.Instance.battleCardProperties.Clear();
		
		string[] header = localString.Split(splitChar);
		
		// Column indices are located by exact, case-sensitive header names. A missing column
		// leaves -1, and indexing with it throws.
		int priceIndex = -1;
		int upgradePriceIndex = -1;
		int upgradeFactorIndex = -1;

		for (int i = 0 ; i < header.Length ; ++i) {
			if(priceIndex < 0 && header[i] == "Price")
				priceIndex = i;
			if(upgradePriceIndex < 0 && header[i] == "Upgrade Price")
				upgradePriceIndex = i;
			if(upgradeFactorIndex < 0 && header[i] == "Upgrade Factor")
				upgradeFactorIndex = i;
		} // loop end
		
		localString = reader.ReadLine();
		string[] elements;
		
		BattleCardBase.CardType cType = BattleCardBase.CardType.NONE;
		string[] pricesArray = new string[9];
		string[] upgradePricesArray = new string[9];
		string[] upgradeFactorsArray = new string[9];
		string[] standardElement = null;
		
		while (localString != null) {
			elements = localString.Split(splitChar);
			if(elements[0].StartsWith("upgrade", StringComparison.OrdinalIgnoreCase)){

				// The level is the text after the first space, so "Upgrade 4" fills slot 3. A
				// missing or non-numeric part makes this throw.
				string[] levelSplit = elements[0].Split (new char[] {' '});
				int currentLevel = int.Parse (levelSplit[1]);
				
				// Adding new element in array
				if(currentLevel <= 9){
					pricesArray[currentLevel - 1] = elements[priceIndex];
					upgradePricesArray[currentLevel - 1] = elements[upgradePriceIndex];
					upgradeFactorsArray[currentLevel - 1] = elements[upgradeFactorIndex];
				} 
				// We have a full set of information for each level
				if(currentLevel == 9) {
					GVar.Instance.InitBattleCardProperty(cType, new CSVArrayElement(header, standardElement), pricesArray, upgradePricesArray, upgradeFactorsArray);
					pricesArray = new string[9];
					upgradePricesArray = new string[9];
					upgradeFactorsArray = new string[9];
				}
			} else if(elements[0].Length > 2) {
				cType = CSVNameHelper.ParseBattleCardTypeFromString(elements[0].Trim());
				standardElement = elements;
			}
			localString = reader.ReadLine();
		} // loop end


	} // function end

	public static void ParseCampaignCSV(string inputString)
	{
		// Campaigns are cleared before parsing, so a header that is never found leaves them empty.
		GVar.Instance.ClearCampaignProperties ();
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		
		// Finding id string
		while (!localString.StartsWith("campaign", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		currentCampaignParseState = CSVParser.ParseMode.FindingEntry;
		
		string[] header = localString.Split(splitChar);
		localString = reader.ReadLine();
		string[] elements;
		// Variables for later usages
		string currentCampaign = string.Empty;
		List<CSVArrayElement> elementArray = new List<CSVArrayElement>();

		while (localString != null) {
			elements = localString.Split(splitChar);

			if (currentCampaignParseState == ParseMode.FindingEntry) {
				var campaignTypeString = elements [0].Trim ();
				// Campaign names need more than five characters and must not start with "Level".
				// One row after the name is skipped.
				if (campaignTypeString.Length > 5) { // string is longer than 5 characters
					if (!campaignTypeString.StartsWith("Level")) {
						currentCampaign = campaignTypeString;
						currentCampaignParseState = CSVParser.ParseMode.SkipOne;
					}
				}
			} else if (currentCampaignParseState == ParseMode.SkipOne) {
				currentCampaignParseState = CSVParser.ParseMode.FindValue;
			} else if (currentCampaignParseState == ParseMode.FindValue) {

				// Level rows start with a digit. The first row that does not closes the campaign
				// and is consumed, so a campaign name directly after the last level row would be
				// missed.
				if(elements[0].Trim().Length > 0 && Char.IsDigit(elements[0].Trim()[0])) {
					// Expected it is a numeric expression
					elementArray.Add(new CSVArrayElement(header, elements));
				} else {
					GVar.Instance.InitCampaignProperty(currentCampaign, elementArray.ToArray());
					currentCampaignParseState = CSVParser.ParseMode.FindingEntry;
					// ToArray made a copy, so clearing the list does not affect the stored array.
					elementArray.Clear ();
				}
			}

			localString = reader.ReadLine();
		} // parsing loop end
		
		// Stores the last campaign when the input ends without a closing row.
		if (elementArray.Count > 0) {
			GVar.Instance.InitCampaignProperty (currentCampaign, elementArray.ToArray ());
		}
	} // function end

	public static void ParseUnitUpdateCSV(string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		
		// Finding id string
		while (!localString.StartsWith("update", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		string[] elements;

		string[] specialHeader = localString.Split(splitChar);
		List<UnitBase.UnitType> unitTypeList = new List<UnitBase.UnitType>();
		// Column 0 is a label. Each later cell longer than two characters names one unit type, in
		// column order.
		for (int l = 1; l < specialHeader.Length; ++l) {
			if(specialHeader[l].Length > 2) {
				unitTypeList.Add(CSVNameHelper.ParseUnitTypeFromString(specialHeader[l].Trim()));	
			}
		}

		// We use the first line to contain which unit effects is applied to
		localString = reader.ReadLine();
		string[] header = localString.Split(splitChar);
		int j = 1;
		// Each unit owns three consecutive columns. Its enum value is appended to each header cell
		// so the keys stay distinct per unit. For example, cell "X" for a type with value 3
		// becomes "X 3". The header must have at least 1 + 3 × unit-count cells.
		for (int i = 0 ; i < unitTypeList.Count ; ++i) {
			for (int k = 0 ; k < 3 ; ++k) {
				header[j] = header[j] + " " + (int)unitTypeList[i];
				++j;
			}
		}

		localString = reader.ReadLine();

		// The sections must appear in this order: "Damage" followed by 11 rows, then "Damage
		// increase %" followed by one row holding the value in column 0. Health and Speed follow
		// the same pattern, and "Size" is followed by 5 rows. A missing section runs ReadLine to
		// null and the next Split throws.
		CSVArrayElement[] damageArray = new CSVArrayElement[11];
		while (localString != null) {
			elements = localString.Split(splitChar);

			if(elements[0].Trim().Length > 2 && elements[0].Trim() == "Damage" ) {
				break;
			}
			localString = reader.ReadLine();
		} // parsing loop end
		for (int r = 0 ; r < damageArray.Length ; ++r) {
			localString = reader.ReadLine();
			elements = localString.Split(splitChar);
			damageArray[r] = new CSVArrayElement(header, elements);
		}
		while (localString != null) {
			elements = localString.Split(splitChar);
			
			if(elements[0].Trim().Length > 2 && elements[0].Trim() == "Damage increase %" ) {
				break;
			}
			localString = reader.ReadLine();
		} // parsing loop end
		localString = reader.ReadLine();
		elements = localString.Split(splitChar);
		float damageIncreaseValue = StringHelper.GetFloat(elements[0].Trim());

		CSVArrayElement[] healthArray = new CSVArrayElement[11];
		while (localString != null) {
			elements = localString.Split(splitChar);
			
			if(elements[0].Trim().Length > 2 && elements[0].Trim() == "Health" ) {
				break;
			}
			localString = reader.ReadLine();
		} // parsing loop end
		for (int r = 0 ; r < healthArray.Length ; ++r) {
			localString = reader.ReadLine();
			elements = localString.Split(splitChar);
			healthArray[r] = new CSVArrayElement(header, elements);
		}
		while (localString != null) {
			elements = localString.Split(splitChar);
			
			if(elements[0].Trim().Length > 2 && elements[0].Trim() == "Health increase %" ) {
				break;
			}
			localString = reader.ReadLine();
		} // parsing loop end
		localString = reader.ReadLine();
		elements = localString.Split(splitChar);
		float healthIncreaseValue = StringHelper.GetFloat(elements[0].Trim());
		
		CSVArrayElement[] speedArray = new CSVArrayElement[11];
		while (localString != null) {
			elements = localString.Split(splitChar);
			
			if(elements[0].Trim().Length > 2 && elements[0].Trim() == "Speed" ) {
				break;
			}
			localString = reader.ReadLine();
		} // parsing loop end
		for (int r = 0 ; r < speedArray.Length ; ++r) {
			localString = reader.ReadLine();
			elements = localString.Split(splitChar);
			speedArray[r] = new CSVArrayElement(header, elements);
		}
		while (localString != null) {
			elements = localString.Split(splitChar);
			
			if(elements[0].Trim().Length > 2 && elements[0].Trim() == "Speed increase %" ) {
				break;
			}
			localString = reader.ReadLine();
		} // parsing loop end
		localString = reader.ReadLine();
		elements = localString.Split(splitChar);
		float speedIncreaseValue = StringHelper.GetFloat(elements[0].Trim());

		CSVArrayElement[] sizeArray = new CSVArrayElement[5];
		while (localString != null) {
			elements = localString.Split(splitChar);
			if(elements[0].Trim().Length > 2 && elements[0].Trim() == "Size" ) {
				break;
			}
			localString = reader.ReadLine();
		} // parsing loop end
		for (int r = 0 ; r < sizeArray.Length ; ++r) {
			localString = reader.ReadLine();
			elements = localString.Split(splitChar);
			sizeArray[r] = new CSVArrayElement(header, elements);
		}

		GVar.Instance.InitUnitUpdateProperty(unitTypeList.ToArray(), damageArray, damageIncreaseValue, healthArray, healthIncreaseValue, speedArray, speedIncreaseValue, sizeArray);
	} // function end

	public static void ParseUnitPricesCSV(string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		
		// Finding id string
		while (!localString.ToLower().Contains("rifleman")) {
			localString = reader.ReadLine();
		}
		string[] specialHeader = localString.Split(splitChar);
		List<UnitBase.UnitType> unitTypeList = new List<UnitBase.UnitType>();
		for (int l = 1; l < specialHeader.Length; ++l) {
			if(specialHeader[l].Length > 2) {
				unitTypeList.Add(CSVNameHelper.ParseUnitTypeFromString(specialHeader[l].Trim()));	
			}
		}

		// Finding production queue size 3 values
		while (!localString.StartsWith("3", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		string[] queueSizeArray = localString.Split(splitChar);

		while (!localString.StartsWith("price increase multiplier", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		string[] priceIncreaseArray = localString.Split(splitChar);

		GVar.Instance.InitUnitPriceProperty (unitTypeList.ToArray (), queueSizeArray, priceIncreaseArray);
	} // function end

	public static void ParseAchievementsCSV(string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		
		// Finding id string
		while (!localString.ToLower().Contains("name")) {
			localString = reader.ReadLine();
		}
		string[] header = localString.Split(splitChar);

		// Reset helper variables and specific data
		int currentId = 1;
		int positionInAchievementItem = 0;
		string[] elements;
		CSVArrayElement elementOneValues = null;
		CSVArrayElement elementTwoValues = null;
		CSVArrayElement elementThreeValues = null;

		while (localString != null) {
			elements = localString.Split(splitChar);
			
			// Each achievement is an integer id row followed by exactly three value rows. At
			// position 0, rows that are not ids are skipped, including the header row, which the
			// loop reads first.
			if (positionInAchievementItem == 0 && StringHelper.IsInt (elements [0])) {
				currentId = StringHelper.GetInt (elements [0]);
				++positionInAchievementItem;
			} else {
				if (positionInAchievementItem == 1) {
					elementOneValues = new CSVArrayElement(header, elements);
					++positionInAchievementItem;
				} else if (positionInAchievementItem == 2) {
					elementTwoValues = new CSVArrayElement(header, elements);
					++positionInAchievementItem;
				} else if (positionInAchievementItem == 3) {
					elementThreeValues = new CSVArrayElement(header, elements);
					GVar.Instance.InitAchievementItem (currentId, elementOneValues, elementTwoValues, elementThreeValues);
					positionInAchievementItem = 0;
				}
			}
			localString = reader.ReadLine();
		} // parsing loop end
	} // function end

	public static void ParseDestroyablesCSV (string inputString)
	{
		// Entries are keyed by the untrimmed first cell. Only cells longer than two characters
		// count.
		GVar.Instance.destroyableProperties.Clear();
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		
		// Finding id string
		while (!localString.StartsWith("id", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		string[] header = localString.Split(splitChar);

		localString = reader.ReadLine();
		while (localString != null) {
			string[] elements = localString.Split(splitChar);
			if(elements[0].Length > 2) {
				GVar.Instance.InitDestroyableProperty(elements[0], new CSVArrayElement(header, elements));
			}
			localString = reader.ReadLine();
		} // parsing loop end
	} // function end

	/// <summary>
	/// Three tables, A, B and C, each of Base.maxHqLevel rows. The first starts right after the
	/// header, and each later one starts after the next row beginning with "hq lvl". The data is
	/// stored only after all three are complete.
	/// </summary>
	public static void ParseUnitUpgradeHqCSV (string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		
		// Finding id string
		while (!localString.StartsWith("hq lvl", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		string[] header = localString.Split(splitChar);
		localString = reader.ReadLine();

		string[] elements;
		
		// Variables for later usages
		int workingLevel = 1;
		int cHelper = 0;
		CSVArrayElement[] elementAArray = new CSVArrayElement[Base.maxHqLevel];
		CSVArrayElement[] elementBArray = new CSVArrayElement[Base.maxHqLevel];
		CSVArrayElement[] elementCArray = new CSVArrayElement[Base.maxHqLevel];
		
		while (localString != null) {
			elements = localString.Split(splitChar);
			
			switch (currentUnitUpgradeHqParseState) {
			case ParseMode.ValuesRead:
				if (cHelper == 0) {
					elementAArray[workingLevel - 1] = new CSVArrayElement(header, elements);
				} else if (cHelper == 1) {
					elementBArray[workingLevel - 1] = new CSVArrayElement(header, elements);
				} else if (cHelper == 2) {
					elementCArray[workingLevel - 1] = new CSVArrayElement(header, elements);
				}
				++workingLevel;
				if(workingLevel == Base.maxHqLevel + 1) {
					workingLevel = 1; 
					++cHelper;
					if(cHelper == 3) {
						GVar.Instance.InitUnitUpgradeHqProperty(elementAArray, elementBArray, elementCArray);
					}
					currentUnitUpgradeHqParseState = ParseMode.FindValue;
				}
				break;
			case ParseMode.FindValue:
				if(elements[0].StartsWith("hq lvl", StringComparison.OrdinalIgnoreCase)) {
					currentUnitUpgradeHqParseState = ParseMode.ValuesRead;
				}
				break;
			} // switch end
			
			localString = reader.ReadLine();
		} // parsing loop end
		currentUnitUpgradeHqParseState = ParseMode.ValuesRead;
	} // function end

	/// <summary>
	/// Reads one table of Base.maxHqLevel rows right after the header. Everything after it is
	/// ignored.
	/// </summary>
	public static void ParseBattleCardUpgradeHqCSV (string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		
		// Finding id string
		while (!localString.StartsWith("hq lvl", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}

		string[] header = localString.Split(splitChar);
		localString = reader.ReadLine();
		
		string[] elements;
		
		// Variables for later usages
		int workingLevel = 1;
		CSVArrayElement[] elementAArray = new CSVArrayElement[Base.maxHqLevel];
		
		while (localString != null) {
			elements = localString.Split(splitChar);
			switch (currentBattleCardUpgradeHqParseState) {
				case ParseMode.ValuesRead:
					elementAArray[workingLevel - 1] = new CSVArrayElement(header, elements);
					++workingLevel;
					if(workingLevel == Base.maxHqLevel + 1) {
 						GVar.Instance.InitBattleCardUpgradeHqProperty(elementAArray);						
						currentBattleCardUpgradeHqParseState = ParseMode.FindValue;
					}
					break;
				case ParseMode.FindValue:
					break;
			} // switch end
			
			localString = reader.ReadLine();
		} // parsing loop end
		currentBattleCardUpgradeHqParseState = ParseMode.ValuesRead;
	} // function end

	public static void ParseDecorationsCSV (string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		
		// Finding id string
		while (!localString.StartsWith("decoration", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		string[] header = localString.Split(splitChar);

		localString = reader.ReadLine();   
		while (localString != null) {
			string[] elements = localString.Split (splitChar);
			// Decoration rows need a first cell longer than two characters, which is mapped to a
			// building type by its decoration name.
			if (elements [0].Length > 2) {
				GVar.Instance.InitDecorationProperty (CSVNameHelper.ParseBuildingTypeFromDecorationString (elements [0]), new CSVArrayElement (header, elements));
			}
			localString = reader.ReadLine ();
		} // loop end
	} // function end

	public static void ParseLeaguesCSV (string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();

		// Finding id string
		while (!localString.StartsWith("rookie", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		string[] header = localString.Split(splitChar);
		localString = reader.ReadLine();

		// Variables for later usages
		string[] elements;
		List<CSVArrayElement> leagueArray = new List<CSVArrayElement>();
		while (localString != null) {
			elements = localString.Split(splitChar);
			// Rows are kept in file order. Only the first character is tested, so "10" or "25"
			// also qualify.
			if(elements[0].StartsWith("1") || elements[0].StartsWith("2") || elements[0].StartsWith("3")) {
				leagueArray.Add(new CSVArrayElement(header, elements));
			}
			localString = reader.ReadLine();
		} // parsing loop end

		GVar.Instance.InitLeagueRewards (leagueArray.ToArray ());
	} // function end

	public static void ParseReinforcementCSV (string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		
		// Finding id string
		while (!localString.StartsWith("reinforcement", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}

		string[] header = localString.Split(splitChar);

		string[] elements;
		int workingLevel = 0;
		localString = reader.ReadLine();

		// At most 20 rows are read, and row i fills index i of each array. Column 0 is ignored.
		// Columns 1, 2 and 3 hold the HQ level requirement, armour points and price.
		while (localString != null && workingLevel < 20) {
			elements = localString.Split(splitChar);
			GVar.Instance.reinforcementHqLevelRequirement[workingLevel] = StringHelper.GetByte(elements[1]);
			GVar.Instance.reinforcementArmourPoints[workingLevel] = StringHelper.GetInt(elements[2]);
			GVar.Instance.reinforcementPrice[workingLevel] = StringHelper.GetInt(elements[3]);
			localString = reader.ReadLine();
			++workingLevel;
		} // parsing loop end
	} // function end

	public static void ParseDailyMissionsCSV (string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		
		// Finding id string
		while (!localString.StartsWith("mission type", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}

		// Each of the two tables holds one row per DailyMissionType. Rows are matched by position
		// to the order Enum.GetValues returns, which is sorted by underlying value. More rows than
		// enum members throw; fewer leave null entries.
		int missionCount = Enum.GetNames(typeof(DailyMissionType)).Length;
		CSVArrayElement[] startArray = new CSVArrayElement[missionCount];
		CSVArrayElement[] ascendingArray = new CSVArrayElement[missionCount];

		// Getting useful info from table
		string[] header = localString.Split(splitChar);
		localString = reader.ReadLine();

		// Searching next split
		while (localString != null && !Char.IsLetter(localString[0])) {
			localString = reader.ReadLine();
		}
		
		// Start values
		string[] elements;
		int workingLevel = 0;
		while (localString != null && Char.IsLetter(localString[0])) {
			elements = localString.Split(splitChar);
			startArray[workingLevel] = new CSVArrayElement(header, elements);
			localString = reader.ReadLine();
			++workingLevel;
		} // parsing loop end

		// INFO on next table
		while (localString != null && !localString.StartsWith("mission type", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		header = localString.Split(splitChar);
		localString = reader.ReadLine();

		// Searching next split
		while (localString != null && !Char.IsLetter(localString[0])) {
			localString = reader.ReadLine();
		}
		
		// Ascension values
		workingLevel = 0;
		while (localString != null && Char.IsLetter(localString[0])) {
			elements = localString.Split(splitChar);
			ascendingArray[workingLevel] = new CSVArrayElement(header, elements);
			localString = reader.ReadLine();
			++workingLevel;
		} // parsing loop end

		int index = 0;
		// Init
		foreach (DailyMissionType mission in Enum.GetValues(typeof(DailyMissionType))) {
			GVar.Instance.InitDailyMissionItem(mission, startArray[index], ascendingArray[index]);
			++index;
		}
	} // function end

	public static void ParseBluePrintCSV (string inputString)
	{
		StringReader reader = new StringReader(inputString);
		string localString = reader.ReadLine();
		
		// Finding id string
		while (!localString.StartsWith("bonus", StringComparison.OrdinalIgnoreCase)) {
			localString = reader.ReadLine();
		}
		string[] header = localString.Split(splitChar);
		localString = reader.ReadLine();

		// Variables for later usages
		string[] elements;
		List<CSVArrayElement> blueprintArray = new List<CSVArrayElement>();

		while (localString != null) {
			elements = localString.Split(splitChar);
			blueprintArray.Add(new CSVArrayElement(header, elements));
			localString = reader.ReadLine();
		} // parsing loop end

		int workingIndex = 0;
		// Each bonus type takes one row in file order. If that row's "Bonus" value ends in "1",
		// the next two rows belong to the same bonus as well. For example, rows "A1", "A2", "A3"
		// and "B" give A three rows and B one.
		foreach (BlueprintBonusType bonus in Enum.GetValues(typeof(BlueprintBonusType))) {
			List<CSVArrayElement> elementsForBonus = new List<CSVArrayElement>();
			elementsForBonus.Add(blueprintArray[workingIndex]);
			++workingIndex;
			if(elementsForBonus[0].GetWithId("Bonus").EndsWith("1")) {
				elementsForBonus.Add(blueprintArray[workingIndex]);
				++workingIndex;
				elementsForBonus.Add(blueprintArray[workingIndex]);
				++workingIndex;
			}
			GVar.Instance.InitBlueprintBonusItem(bonus, elementsForBonus.ToArray());
		} // loop end
	} // function end

} // class end
