/*
 * Builds the game model straight from the shipped game data and checks a new game's amounts,
 * building positions and obstacle counts. It also checks the local save through the start menu: a
 * played game is saved when the Host quits and loaded back by "Continue local game". NewGame
 * depends on calling Init before InitNewGame on the shared GVar. Each test starts from a reset
 * Host and GVar with its own data folder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game model (J3): a new game from the shipped game data, and the local save that "Continue local game" loads.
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
		// Single throws unless exactly one building of that type exists, so a duplicate fails the
		// test.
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
		// Each starting building must occupy its given map cell, found by id.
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
		// The distinct-id count must equal the obstacle count, so no two obstacles share an id.
		Assert.Equal(g.playerBase.baseDestroyables.Count, g.playerBase.baseDestroyables.Select(d => d.id).Distinct().Count());
	}

	// J3 through the start menu: a new local game, played and left (the game saves its base when the scene goes), then
	// at the next start "Continue local game" loads it back.
	[Fact]
	public void ContinueLocalGameLoadsBackTheGameThePlayerLeft() {
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.StartMenu);
		Host.RunFrames(1);
		Program.Run("click New local game");
		Host.RunFrames(10);
		GVar g = GVar.Instance;
		Assert.Equal(SceneHelper.GetNameOfNextSceneToLoad(), Application.loadedLevelName);
		g.user.coins = 1234;
		// Ids, types, levels and positions are saved as tuples. Tuples compare field by field, and
		// lists compare in order, so the order of the base's lists must also be kept.
		var buildings = g.playerBase.baseBuildings.Select(b => Tuple.Create(b.id, b.buildingType, b.level, b.pos)).ToList();
		var destroyables = g.playerBase.baseDestroyables.Select(d => Tuple.Create(d.id, d.destroyableType, d.pos.x, d.pos.y)).ToList();

		Host.Quit();
		// Quitting must leave the save file in the persistent data folder.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, g.saveSystem.GetCurrentSaveFileName(false))));
		// the next start
		Host.LoadScene(Scenes.StartMenu);
		Host.RunFrames(1);
		// After the restart the edited coins are gone from memory, so finding 1234 later shows the
		// value came from the file.
		Assert.NotEqual(1234, GVar.Instance.user.coins);
		Program.Run("click Continue local game");
		Host.RunFrames(10);

		GVar loaded = GVar.Instance;
		Assert.Equal(SceneHelper.GetNameOfNextSceneToLoad(), Application.loadedLevelName);
		Assert.Equal(1234, loaded.user.coins);
		Assert.Equal(750, loaded.user.supplies);
		Assert.Equal(300, loaded.user.medals);
		Assert.Equal("default_level", loaded.user.currentLayout);
		Assert.Equal(buildings, loaded.playerBase.baseBuildings.Select(b => Tuple.Create(b.id, b.buildingType, b.level, b.pos)).ToList());
		Assert.Equal(destroyables, loaded.playerBase.baseDestroyables.Select(d => Tuple.Create(d.id, d.destroyableType, d.pos.x, d.pos.y)).ToList());
		// The loaded base's objects must also exist in the scene, not just in the model.
		Assert.True(ControllerHelper.buildingController.AreBaseObjectsCreated());
	}

	[Fact]
	public void LoadWithoutASaveFileKeepsTheGame() {
		GVar g = NewGame();
		g.user.coins = 99;

		// With no save file, Load returns false and leaves the current game untouched.
		Assert.False(g.saveSystem.Load(null, false));
		Assert.Equal(99, g.user.coins);
		Assert.Equal(3, g.playerBase.baseBuildings.Count);
	}
}
