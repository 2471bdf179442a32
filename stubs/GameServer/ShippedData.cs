// Stand-in of the game's server: the game data (one CSV text for each CSVType) that it hands out: the game's shipped
// texts (CSVDefaultValues), or the files of a data folder (named <CSVType>.csv) in their place, and their MD5 that
// tells the client whether its data are current.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class ShippedData
{
	static readonly Dictionary<CSVType, string> files = new Dictionary<CSVType, string>();
	static string md5 = string.Empty;

	public static void Open(string folder)
	{
		StringBuilder all = new StringBuilder();
		foreach (CSVType type in Enum.GetValues(typeof(CSVType)))
		{
			string path = folder == null ? null : Path.Combine(folder, type + ".csv");
			string name = type.ToString();
			// the shipped text of a table is CSVDefaultValues' field named after it (Units: unitsCSV)
			files[type] = path != null && File.Exists(path) ? File.ReadAllText(path)
				: (string)typeof(CSVDefaultValues).GetField(char.ToLowerInvariant(name[0]) + name.Substring(1) + "CSV").GetValue(null);
			all.Append(files[type]);
		}
		md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(all.ToString()))).ToLowerInvariant();
	}

	public static string Get(CSVType type)
	{
		string text;
		return files.TryGetValue(type, out text) ? text : null;
	}

	// Null when the client's data are current (or there are none to give).
	public static CSVDataUpdateV2 GetUpdate(string clientMD5)
	{
		if (files.Count == 0 || clientMD5 == md5)
			return null;
		CSVDataUpdateV2 update = new CSVDataUpdateV2();
		update.csvDataMD5 = md5;
		update.unitsData = Get(CSVType.Units);
		update.buildingsData = Get(CSVType.Buildings);
		update.buildingsAmountData = Get(CSVType.BuildingsAmount);
		update.generalData = Get(CSVType.GeneralData);
		update.battleCardsData = Get(CSVType.BattleCards);
		update.campaignsData = Get(CSVType.Campaigns);
		update.unitUpdatesData = Get(CSVType.UnitUpdates);
		update.unitPricesData = Get(CSVType.UnitPrices);
		update.achievementsData = Get(CSVType.Achievements);
		update.destroyablesData = Get(CSVType.Destroyables);
		update.unitUpgradeHqData = Get(CSVType.UnitUpgradeHq);
		update.battleCardsUpgradeHqData = Get(CSVType.BattleCardsUpgradeHq);
		update.decorationsData = Get(CSVType.Decorations);
		update.leagueValuesData = Get(CSVType.LeagueValues);
		update.profanityData = Get(CSVType.Profanity);
		update.reinforcementData = Get(CSVType.Reinforcement);
		update.dailyMissionsData = Get(CSVType.DailyMissions);
		update.blueprintsBonusData = Get(CSVType.BlueprintBonus);
		return update;
	}
}
