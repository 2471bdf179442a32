using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game data (CSV) as the game's own parsers read it into GVar (J4), and the newer data that the server hands out:
// "Download Game data" in the start menu, and the server's CSVDataUpdate on Play on server.
[Collection("Engine")]
public class GameDataTests : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "gamedata-tests-" + Guid.NewGuid().ToString("N"));
	Process server;

	public GameDataTests() {
		Host.Reset();
		Host.SetDataPath(folder);
		GVar.Clean();
	}

	public void Dispose() {
		NetClient.Reset();
		GVar.Clean();
		Host.Reset();
		if (server != null && !server.HasExited) {
			server.Kill();
			server.WaitForExit();
		}
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	[Fact]
	public void TableIsFoundBelowNotesAndReadByColumnName() {
		GVar g = GVar.Instance;
		// The lines above the header are notes. Durations such as "2m" are read as seconds (120),
		// and "s" means supplies.
		CSVParser.ParseDestroyablesCSV(
			"Obstacles of the base map\n" +
			"# columns may come in any order\n" +
			"Id,Destruct time,Currency,Price,Start count,XP,Size\n" +
			"Rock01,2m,s,700,6,40,7\n");

		Assert.Equal(7, g.GetDestroyableSize(DestroyableBase.DestroyableType.Rock01));
		Assert.Equal(6, g.GetDestroyableStartCount(DestroyableBase.DestroyableType.Rock01));
		Assert.Equal(40, g.GetDestroyableExperienceAmount(DestroyableBase.DestroyableType.Rock01));
		Assert.Equal(700, g.GetDestructionPrice(DestroyableBase.DestroyableType.Rock01));
		Assert.Equal(GameResource.ResourceType.Supplies, g.GetDestructionCostResourceType(DestroyableBase.DestroyableType.Rock01));
		Assert.Equal(120, g.GetDestructionTimeInSeconds(DestroyableBase.DestroyableType.Rock01));
		// the table holds only what it lists now
		Assert.Equal(-1, g.GetDestroyableSize(DestroyableBase.DestroyableType.Tree01));
	}

	[Fact]
	public void LevelRowsGiveEachLevelItsCostsAndTheBlockEndsAtTheFirstOtherRow() {
		GVar g = GVar.Instance;
		// A block is a name row, a "#" row, a "Level" row, then level rows. An empty row ends the
		// block. "1m" is 60 and "1h" is 3600 seconds.
		CSVParser.ParseBuildingCSV(
			"Name,HQ level,Build time,Price,Currency,Health,XP\n" +
			",,,,,,\n" +
			"Turret,,,,,,\n" +
			"# a turret,,,,,,\n" +
			"Level,,,,,,\n" +
			"1,1,1m,100,c,500,5\n" +
			"2,2,10m,400,c,600,10\n" +
			"3,4,1h,900,c,700,20\n" +
			"4,5,2h,2000,c,,30\n" +
			",,,,,,\n" +
			"Bunker,,,,,,\n" +
			"#,,,,,,\n" +
			"Level,,,,,,\n" +
			"1,2,5m,300,s,900,8\n" +
			",,,,,,\n");

		// level 4 has no health: it is not a level
		Assert.Equal(3, g.GetBuildingMaxLevel(Base.BuildingType.Turret));
		// Build price and time come from the level 1 row.
		Assert.Equal(100, g.GetBuildingBuildPrice(Base.BuildingType.Turret));
		Assert.Equal(60, g.GetBuildingBuildTimeInSeconds(Base.BuildingType.Turret));
		// upgrading from level N costs and takes what the row of level N + 1 says, and needs its HQ level
		Assert.Equal(400, g.GetBuildingUpgradePrice(Base.BuildingType.Turret, 1));
		Assert.Equal(3600, g.GetBuildingUpgradeTimeInSeconds(Base.BuildingType.Turret, 2));
		Assert.Equal(4, g.GetBuildingUpgradeMinimumHqLevel(Base.BuildingType.Turret, 3));
		Assert.Equal(700f, g.GetBuildingHealth(Base.BuildingType.Turret, 3));
		Assert.Equal(20, g.GetBuildingExperienceAmount(Base.BuildingType.Turret, 3));

		Assert.Equal(1, g.GetBuildingMaxLevel(Base.BuildingType.Bunker));
		Assert.Equal(GameResource.ResourceType.Supplies, g.GetBuildingCostResourceType(Base.BuildingType.Bunker));
		// A building the table does not list has max level 0.
		Assert.Equal(0, g.GetBuildingMaxLevel(Base.BuildingType.HQ));
	}

	// A table may end with its last block's level rows; a unit with no price increase trains at its base price at each size.
	[Fact]
	public void TheLastBlockIsKeptAtTheTablesEndAndNoPriceIncreaseKeepsTheBasePrice() {
		GVar g = GVar.Instance;
		// The price is read before the increase is removed, so the level 3 price is compared
		// against it.
		int price = g.GetUnitTrainingPriceAtLevel(UnitBase.UnitType.Rifleman, 1);
		g.unitTrainingPriceIncrease.Remove(UnitBase.UnitType.Rifleman);
		Assert.NotEqual(0, price);
		Assert.Equal(price, g.GetUnitTrainingPriceAtLevel(UnitBase.UnitType.Rifleman, 3));

		// There is no newline after the last row, so the block ends at the end of the text.
		CSVParser.ParseBuildingCSV("Name,HQ level,Build time,Price,Currency,Health,XP\nBunker,,,,,,\n#,,,,,,\nLevel,,,,,,\n1,2,5m,300,s,900,8");
		Assert.Equal(1, g.GetBuildingMaxLevel(Base.BuildingType.Bunker));
		// The first 11 lines of the default unit table, Rifleman among them.
		CSVParser.ParseUnitCSV(string.Join("\n", CSVDefaultValues.unitsCSV.Split('\n').Take(11)));
		Assert.True(g.unitProperties.ContainsKey(UnitBase.UnitType.Rifleman));
	}

	[Fact]
	public void MissingOptionalKeyKeepsItsDefault() {
		GVar g = GVar.Instance;
		string general = CSVDefaultValues.generalDataCSV;
		string withoutGiftBox = string.Join("\n", general.Split('\n').Where(line => !line.StartsWith("giftBoxRewardMedals")));
		// 77 only survives if the missing key is left alone. Setting 0 shows the keys that are
		// present are still read.
		g.giftBoxRewardMedals = 77;
		g.priceToCreateAlliance = 0;

		CSVParser.ParseGeneralDataCSV(withoutGiftBox);

		Assert.Equal(77, g.giftBoxRewardMedals);
		Assert.Equal(40000, g.priceToCreateAlliance);
	}

	// A data file the client got once, older than the server's: another start count of the Tree01 obstacles.
	static void HoldStaleDestroyablesFile() {
		Directory.CreateDirectory(Application.persistentDataPath);
		CSVCheckAndUpdateFiles.UpdateFile(CSVType.Destroyables, CSVDefaultValues.destroyablesCSV.Replace("\nTree01,3,5,4,", "\nTree01,3,5,9,"));
	}

	static string HeldFile(CSVType type) {
		return File.ReadAllText(CSVCheckAndUpdateFiles.GetFilePath(type));
	}

	[Fact]
	public void DownloadGameDataFromTheStartMenuFetchesEveryTableAndReloadsWithThem() {
		HoldStaleDestroyablesFile();
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.StartMenu);
		Host.RunFrames(1);
		Assert.Equal(9, GVar.Instance.GetDestroyableStartCount(DestroyableBase.DestroyableType.Tree01));

		Program.Run("click Download Game data");
		// each table comes from the server's HTTP port; when all are in, Main starts the menu again on them
		for (int i = 0; i < 100 && GVar.Instance.GetDestroyableStartCount(DestroyableBase.DestroyableType.Tree01) != 4; i++)
			Program.RunRealSeconds(0.1f);
		Host.RunFrames(2);

		Assert.Equal(4, GVar.Instance.GetDestroyableStartCount(DestroyableBase.DestroyableType.Tree01));
		Assert.Equal(Scenes.StartMenu, Application.loadedLevelName);
		Assert.Contains("Play on server", Host.GuiButtons());
		Assert.Equal(CSVDefaultValues.destroyablesCSV, HeldFile(CSVType.Destroyables));
		Assert.Equal(CSVDefaultValues.buildingsCSV, HeldFile(CSVType.Buildings));
		Assert.False(File.Exists(CSVCheckAndUpdateFiles.GetFilePath(CSVType.Profanity)));
	}

	[Fact]
	public void PlayOnServerReplacesAStaleDataFileWithTheServers() {
		HoldStaleDestroyablesFile();
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		Scenes.RegisterAll();

		BattleTests.PlayOnServer("gus");

		Assert.Equal(CSVDefaultValues.destroyablesCSV, HeldFile(CSVType.Destroyables));
		Assert.Equal(CSVDefaultValues.profanityCSV, HeldFile(CSVType.Profanity));
	}
}
