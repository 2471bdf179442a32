using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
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

	// The MD5 of the files held (in CSVType order) that NetClient.CheckCsvData sends: the server answers with its data
	// when they differ.
	public static string GetMD5()
	{
		StringBuilder all = new StringBuilder();
		foreach (CSVType type in Enum.GetValues(typeof(CSVType)))
		{
			if (File.Exists(GetFilePath(type)))
			{
				all.Append(File.ReadAllText(GetFilePath(type)));
			}
		}
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(all.ToString()));
		return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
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
