using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game model (J3, J4): a new game from the shipped game data, and the local save file round trip.
[Collection("Engine")]
public class NewGameAndSaveTests : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "newgame-tests-" + Guid.NewGuid().ToString("N"));

	public NewGameAndSaveTests() {
		Host.Reset();
		Host.SetDataPath(folder);
		GVar.Clean();
	}

	public void Dispose() {
		GVar.Clean();
		Host.Reset();
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	static GVar NewGame() {
		GVar.Instance.Init();
		GVar.Instance.InitNewGame();
		return GVar.Instance;
	}

	static BuildingBase Building(Base b, Base.BuildingType type) {
		return b.baseBuildings.Single(x => x.buildingType == type);
	}

	[Fact]
	public void NewGameStartsWithTheBuildingsAndObstaclesOfTheGameData() {
		GVar g = NewGame();
		HqMap map = g.playerMap.GetCurrentMap();

		Assert.Equal(750, g.user.coins);
		Assert.Equal(750, g.user.supplies);
		Assert.Equal(300, g.user.medals);
		Assert.Equal("default_level", g.user.currentLayout);

		Assert.Equal(3, g.playerBase.baseBuildings.Count);
		Assert.Equal(Building(g.playerBase, Base.BuildingType.ConstructionYard).id, map.GetBuildingIdAt(37, 37));
		Assert.Equal(Building(g.playerBase, Base.BuildingType.HQ).id, map.GetBuildingIdAt(47, 47));
		Assert.Equal(Building(g.playerBase, Base.BuildingType.AllianceBuilding).id, map.GetBuildingIdAt(47, 67));

		// every obstacle type of a new game, as many as the Destroyables data's start count, outside the play area
		foreach (DestroyableBase.DestroyableType type in new[] {
			DestroyableBase.DestroyableType.Rock01, DestroyableBase.DestroyableType.Rock02, DestroyableBase.DestroyableType.Ruins01,
			DestroyableBase.DestroyableType.Tree01, DestroyableBase.DestroyableType.Tree02, DestroyableBase.DestroyableType.Tree03,
			DestroyableBase.DestroyableType.Tree04, DestroyableBase.DestroyableType.TreeStump01 }) {
			Assert.True(g.GetDestroyableStartCount(type) > 0);
			Assert.Equal(g.GetDestroyableStartCount(type), g.playerBase.baseDestroyables.Count(d => d.destroyableType == type));
		}
		Assert.Equal(g.playerBase.baseDestroyables.Count, g.playerBase.baseDestroyables.Select(d => d.id).Distinct().Count());
	}

	[Fact]
	public void SavedGameLoadsBackTheSameUserAndBase() {
		GVar g = NewGame();
		g.user.name = "saver";
		g.user.coins = 1234;
		BuildingBase hq = Building(g.playerBase, Base.BuildingType.HQ);
		var buildings = g.playerBase.baseBuildings.Select(b => Tuple.Create(b.id, b.buildingType, b.level, b.pos)).ToList();
		var destroyables = g.playerBase.baseDestroyables.Select(d => Tuple.Create(d.id, d.destroyableType, d.pos.x, d.pos.y)).ToList();

		g.saveSystem.Save(false);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, g.saveSystem.GetCurrentSaveFileName(false))));

		// a fresh start of the game reads the file back
		GVar.Clean();
		GVar.Instance.Init();
		Assert.NotEqual(1234, GVar.Instance.user.coins);
		Assert.True(GVar.Instance.saveSystem.Load(null, false));

		GVar loaded = GVar.Instance;
		Assert.Equal("saver", loaded.user.name);
		Assert.Equal(1234, loaded.user.coins);
		Assert.Equal(750, loaded.user.supplies);
		Assert.Equal(300, loaded.user.medals);
		Assert.Equal("default_level", loaded.user.currentLayout);
		Assert.Equal(buildings, loaded.playerBase.baseBuildings.Select(b => Tuple.Create(b.id, b.buildingType, b.level, b.pos)).ToList());
		Assert.Equal(destroyables, loaded.playerBase.baseDestroyables.Select(d => Tuple.Create(d.id, d.destroyableType, d.pos.x, d.pos.y)).ToList());
		Assert.Equal(hq.level, Building(loaded.playerBase, Base.BuildingType.HQ).level);
	}

	[Fact]
	public void LoadWithoutASaveFileKeepsTheGame() {
		GVar g = NewGame();
		g.user.coins = 99;

		Assert.False(g.saveSystem.Load(null, false));
		Assert.Equal(99, g.user.coins);
		Assert.Equal(3, g.playerBase.baseBuildings.Count);
	}
}
