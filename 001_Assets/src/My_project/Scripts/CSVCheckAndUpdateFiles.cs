using System.IO;
using UnityEngine;

// The game data files (one CSV file for each CSVType) that the server or "Download Game data" replaces;
// GVar's CSV init reads them back in place of the built-in values.
public static class CSVCheckAndUpdateFiles
{
	public static string GetFileName(CSVType type)
	{
		return type.ToString() + ".csv";
	}

	public static string GetFilePath(CSVType type)
	{
		return Application.persistentDataPath + "/" + GetFileName(type);
	}

	public static void UpdateFile(CSVType type, string data)
	{
		if (data == null || data.Length == 0)
		{
			return;
		}
		File.WriteAllText(GetFilePath(type), data);
	}

	// CSV data from the server: each file that came with the message is written over the old one.
	public static void UpdateFiles(CSVDataUpdateV2 msg)
	{
		UpdateFile(CSVType.Units, msg.unitsData);
		UpdateFile(CSVType.Buildings, msg.buildingsData);
		UpdateFile(CSVType.BuildingsAmount, msg.buildingsAmountData);
		UpdateFile(CSVType.GeneralData, msg.generalData);
		UpdateFile(CSVType.BattleCards, msg.battleCardsData);
		UpdateFile(CSVType.Campaigns, msg.campaignsData);
		UpdateFile(CSVType.UnitUpdates, msg.unitUpdatesData);
		UpdateFile(CSVType.UnitPrices, msg.unitPricesData);
		UpdateFile(CSVType.Achievements, msg.achievementsData);
		UpdateFile(CSVType.Destroyables, msg.destroyablesData);
		UpdateFile(CSVType.UnitUpgradeHq, msg.unitUpgradeHqData);
		UpdateFile(CSVType.BattleCardsUpgradeHq, msg.battleCardsUpgradeHqData);
		UpdateFile(CSVType.Decorations, msg.decorationsData);
		UpdateFile(CSVType.LeagueValues, msg.leagueValuesData);
		UpdateFile(CSVType.Profanity, msg.profanityData);
		UpdateFile(CSVType.Reinforcement, msg.reinforcementData);
		UpdateFile(CSVType.DailyMissions, msg.dailyMissionsData);
		UpdateFile(CSVType.BlueprintBonus, msg.blueprintsBonusData);
	}
}
