/*
 * Drives the base-layout editor end to end as xUnit tests. Each test resets the engine host and
 * the GVar globals, then starts a game from the start menu, either locally or against a server
 * process launched into the temp folder. It opens the editor from the HUD and presses buttons and
 * taps the map as a player would, advancing simulated frames or seconds after each input.
 * Assertions read the shared GVar state, the current HqMap and the TouchClicker's building
 * objects. Tests that save wait in real time for the server's answer, then start again from the
 * menu to check what was kept.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Vector2i = BasicTypes.Vector2i;

// The base-layout editor (J40): the HUD's editor button opens the editor's UI root (UiRootSwitcher), its buttons are
// pressed as NGUI does (OnClick on the button), buildings are tapped on the map (TouchClicker) and brought back from the
// editor's list by pressing their list item (its event delegate: EditorController.ReturnBuildingFromScrollToMap, then
// TouchClicker.TurnOnBuildingPlacementWithCertainBuilding where the finger is). Saving talks to the game-server stand-in.
[Collection("Engine")]
public class EditorTests : IDisposable {
	/// <summary>
	/// A fresh folder per test instance holds both the client data path and the server's data, so
	/// tests never see each other's saves.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "editor-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Stays null in tests that never call StartServer, which Dispose allows for.
	/// </summary>
	Process server;

	public void Dispose() {
		NetClient.Reset();
		GVar.Clean();
		Host.Reset();
		// WaitForExit after Kill lets the process end before the folder it writes into is deleted.
		if (server != null && !server.HasExited) {
			server.Kill();
			server.WaitForExit();
		}
		// A failed delete is swallowed so cleanup cannot fail a test that passed.
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	/// <summary>
	/// These are read on every access rather than cached, since GVar.Clean and scene reloads happen
	/// between steps.
	/// </summary>
	static GVar G { get { return GVar.Instance; } }
	static HqMap Map { get { return GVar.Instance.playerMap.GetCurrentMap(); } }
	static EditorController Editor { get { return ControllerHelper.GetEditorController(); } }

	// "New local game": the base scene's GameSceneStarter makes the new game.
	void StartLocalGame() {
		// The data path is set before the start menu loads, so the new game's files land in the
		// test folder.
		Host.Reset();
		Host.SetDataPath(Path.Combine(folder, "client"));
		GVar.Clean();
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.StartMenu);
		Host.RunFrames(1);
		Program.Run("click New local game");
		Host.RunFrames(10);
		Assert.True(ControllerHelper.buildingController.AreBaseObjectsCreated());
		EndTutorial();
	}

	static void EndTutorial() {
		// Only a started tutorial is ended; two frames then let the game react before the editor
		// is opened.
		if (G.user.tutorial.tutorialStatus == TutorialStatus.Started)
			G.user.tutorial.EndTutorial();
		Host.RunFrames(2);
	}

	void StartServer() {
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
	}

	// From the start menu: Play on server as the player; the base scene's GameSceneStarter connects and applies the server's save.
	void PlayOnServer(string player) {
		// Also resets the network client because a test calls this twice, the second time to
		// reload what the server kept.
		NetClient.Reset();
		Host.Reset();
		Host.SetDataPath(Path.Combine(folder, "client"));
		GVar.Clean();
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.StartMenu);
		Host.RunFrames(1);
		Program.Run("type NameInput " + player);
		Program.Run("click Play on server");
		Host.RunFrames(10);
		// netLoaded confirms the server's save was applied before the base is checked.
		Assert.True(G.netLoaded);
		Assert.True(ControllerHelper.buildingController.AreBaseObjectsCreated());
		EndTutorial();
	}

	// The HUD's editor button; the editor comes up half a second later.
	static void OpenEditor() {
		ControllerHelper.inGameGUIController.SendMessage("EditorButtonClicked");
		// One second covers the half-second delay before the editor appears.
		Host.RunSeconds(1f);
		Assert.NotNull(Editor);
	}

	// What NGUI does when the button is tapped; the editor takes one tap in 0.3 seconds.
	static void Press(string button) {
		GameObject go = GameObject.Find(button);
		Assert.NotNull(go);
		go.SendMessage("OnClick");
		// Waiting half a second outlasts the 0.3-second tap guard, so back-to-back Press calls
		// each register.
		Host.RunSeconds(0.5f);
	}

	static void PressLayout(int index) {
		// Layout items are numbered from zero, so PressLayout(1) selects "layout2" in the tests
		// below.
		GameObject.Find("LayoutItem " + index).transform.Find("Button - ClonableLayoutItem").gameObject.SendMessage("OnClick");
		Host.RunSeconds(0.5f);
	}

	static Vector2i MapPosition(BuildingBase building) {
		// pos is a flat row-major cell index: with a side size of 100, pos 4205 gives x 5 and y
		// 42.
		return new Vector2i(building.pos % HqMap.worldSideSize, building.pos / HqMap.worldSideSize);
	}

	static void TapMap(Vector2i mapPosition, int size) {
		// Half the footprint is added on x and z to aim at the middle of the building; size 1 aims
		// at the middle of one cell.
		Vector3 world = Positioner.GetWorldCoordinateFromMapPosition(mapPosition) + new Vector3(size / 2f, 0f, size / 2f);
		Vector3 screen = ControllerHelper.mainCamera.WorldToScreenPoint(world);
		// Invariant formatting keeps a '.' decimal point in the command whatever the machine's
		// culture.
		Program.Run(FormattableString.Invariant($"tap {screen.x} {screen.y}"));
		Host.RunFrames(2);
	}

	// A building of the editor's list put down at a map position: the finger on the spot, the list item of its kind and
	// level pressed (the item is named after one of their ids), let go.
	static void PlaceFromList(BuildingBase building, Vector2i mapPosition) {
		// The first tap puts the finger where the building will go, as the list item's handler
		// places it at the finger.
		TapMap(mapPosition, 1);
		// Item names end in a building id after the last space; that id is looked up and only its
		// kind and level are matched, so any listed building of the same kind and level will do,
		// and First throws if none exists.
		Transform item = GameObject.Find("BuildingScroll").GetComponentsInChildren<Transform>().First(t => t.name.Contains("BuildingItem ")
			&& G.playerBase.GetBuildingWithId(int.Parse(t.name.Substring(t.name.LastIndexOf(' ') + 1))) is BuildingBase listed
			&& listed.buildingType == building.buildingType && listed.level == building.level);
		item.Find("Button - ClonableBuildingItem").gameObject.SendMessage("OnClick");
		Host.RunFrames(1);
		TapMap(mapPosition, 1);
		Host.RunSeconds(0.5f);
	}

	static void PlaceAllFromList() {
		// Loops over a copy; each building gets the first position that fits after the previous
		// one has taken its cells.
		foreach (BuildingBase building in G.playerBase.baseBuildings.ToArray()) {
			Vector2i free = Map.FindFirstSuitablePositionForBuilding(G.GetBuildingSize(building.buildingType));
			PlaceFromList(building, free);
			// MapPosition reads the building's pos after placing, so this also checks that pos was
			// updated.
			Assert.Equal(building.id, Map.GetBuildingIdAt(MapPosition(building)));
		}
	}

	static bool SaveEnabled() {
		// Whether saving is allowed is read from the button's Collider, the part that receives
		// taps.
		return GameObject.Find("Button - SaveMap").GetComponent<Collider>().enabled;
	}

	// The server sends new seeds for the obstacles once it has kept a saved layout.
	static void WaitForTheServerToKeepTheLayout(int[] seedsBefore) {
		// Polls up to 150 times at 0.1 real seconds, about 15 seconds, since the server runs as a
		// separate process.
		for (int i = 0; i < 150 && G.user.baseLayoutRandomSeeds.SequenceEqual(seedsBefore); i++)
			Program.RunRealSeconds(0.1f);
		Assert.False(G.user.baseLayoutRandomSeeds.SequenceEqual(seedsBefore));
	}

	[Fact]
	public void TheEditorSavesALayoutAndThemeThatTheBaseShowsAfterARestart() {
		StartServer();
		PlayOnServer("erin");
		// Expects one seed per layout.
		Assert.Equal(G.GetAllBaseLayouts().Length, G.user.baseLayoutRandomSeeds.Count);
		// Raising the HQ to layout 1's requirement unlocks that layout.
		G.playerBase.GetHQ().level = G.GetAllBaseLayouts()[1].levelRequirement;
		// Enough medals for the Snow theme, with 100 to spare.
		G.user.medals = G.terrainPricesInMedals[Base.TerrainType.Snow] + 100;
		OpenEditor();

		PressLayout(1);
		Assert.Equal("layout2", G.user.currentLayout);
		Assert.True(Map.IsCanyonAt(40, 62));
		// A new layout starts with the buildings off the map, so saving stays off until all are
		// placed.
		Assert.False(SaveEnabled());
		PlaceAllFromList();
		Assert.True(SaveEnabled());
		// Theme buttons are numbered from 1, hence the enum value plus one.
		Press("Button - Theme " + ((int)Base.TerrainType.Snow + 1));
		Press("Button - FinishWithMedalsOk");
		Assert.Equal(Base.TerrainType.Snow, G.playerBase.terrainType);
		int[] seeds = G.user.baseLayoutRandomSeeds.ToArray();
		// Positions are taken as "id:pos" before saving and compared after the reload.
		string[] positions = G.playerBase.baseBuildings.Select(b => b.id + ":" + b.pos).ToArray();
		Press("Button - SaveMap");
		// Saving asks for confirmation through the same popup.
		Press("Button - FinishWithMedalsOk");
		Host.RunSeconds(1f);
		Assert.Null(Editor);
		Assert.Equal(TouchClicker.BaseEditorMode.Off, ControllerHelper.touchClicker.GetBaseEditorMode());
		WaitForTheServerToKeepTheLayout(seeds);

		PlayOnServer("erin");

		Assert.Equal("layout2", G.user.currentLayout);
		Assert.Equal(Base.TerrainType.Snow, G.playerBase.terrainType);
		Assert.Equal(positions, G.playerBase.baseBuildings.Select(b => b.id + ":" + b.pos).ToArray());
		Assert.True(Map.IsCanyonAt(40, 62));
		foreach (BuildingBase building in G.playerBase.baseBuildings) {
			Assert.Equal(building.id, Map.GetBuildingIdAt(MapPosition(building)));
			Assert.NotNull(ControllerHelper.touchClicker.GetBuildingWithId(building.id));
		}
	}

	[Fact]
	public void EraseModeTakesATappedBuildingOffTheMapAndLeavingWithoutSavingPutsItBack() {
		StartLocalGame();
		BuildingBase hq = G.playerBase.GetHQ();
		Vector2i hqPosition = MapPosition(hq);
		OpenEditor();
		// The editor opens in MoveMode, and an untouched base can be saved at once.
		Assert.Equal(TouchClicker.BaseEditorMode.MoveMode, ControllerHelper.touchClicker.GetBaseEditorMode());
		Assert.True(SaveEnabled());

		Press("Button - EraseMode");
		Assert.Equal(TouchClicker.BaseEditorMode.EraseMode, ControllerHelper.touchClicker.GetBaseEditorMode());
		TapMap(hqPosition, G.GetBuildingSize(hq.buildingType));

		Assert.NotEqual(hq.id, Map.GetBuildingIdAt(hqPosition));
		Assert.False(ControllerHelper.touchClicker.GetBuildingWithId(hq.id).activeSelf);
		// The erased building shows up in the list under its id.
		Assert.NotNull(GameObject.Find("BuildingScroll").GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.EndsWith("BuildingItem " + hq.id)));
		// a layout with a building left off the map cannot be saved
		Assert.False(SaveEnabled());

		Press("Button - Exit");
		// Exit asks for confirmation through the popup before leaving.
		Assert.Equal(EditorPopup.ActionType.ReallyExit, Editor.doWithMedalsPopup.GetComponent<EditorPopup>().actionType);
		Press("Button - FinishWithMedalsOk");
		Host.RunSeconds(1f);

		Assert.Null(Editor);
		Assert.Equal(TouchClicker.BaseEditorMode.Off, ControllerHelper.touchClicker.GetBaseEditorMode());
		Assert.Equal(hq.id, Map.GetBuildingIdAt(hqPosition));
		// The flat pos is rebuilt as x plus y times the side size.
		Assert.Equal(hqPosition.x + hqPosition.y * HqMap.worldSideSize, hq.pos);
		Assert.True(ControllerHelper.touchClicker.GetBuildingWithId(hq.id).activeSelf);
		Assert.True(ControllerHelper.inGameGUIController.gameObject.activeInHierarchy);
	}

	[Fact]
	public void LeavingWithoutSavingRestoresTheLayoutTheThemeAndTheBuildings() {
		StartLocalGame();
		G.user.baseLayoutRandomSeeds = new System.Collections.Generic.List<int> { 11, 12, 13, 14 };
		G.playerBase.GetHQ().level = G.GetAllBaseLayouts()[3].levelRequirement;
		string[] positions = G.playerBase.baseBuildings.Select(b => b.id + ":" + b.pos).ToArray();
		OpenEditor();

		PressLayout(3);
		Assert.Equal("layout4", G.user.currentLayout);
		Assert.True(Map.IsCanyonAt(47, 30));
		// Switching to another layout hides every building object until it is placed again.
		Assert.All(G.playerBase.baseBuildings, b => Assert.False(ControllerHelper.touchClicker.GetBuildingWithId(b.id).activeSelf));
		Press("Button - Exit");
		Press("Button - FinishWithMedalsOk");
		Host.RunSeconds(1f);

		// Everything returns to the starting layout and the Grass theme.
		Assert.Equal("default_level", G.user.currentLayout);
		Assert.False(Map.IsCanyonAt(47, 30));
		Assert.Equal(Base.TerrainType.Grass, G.playerBase.terrainType);
		Assert.Equal(positions, G.playerBase.baseBuildings.Select(b => b.id + ":" + b.pos).ToArray());
		Assert.All(G.playerBase.baseBuildings, b => Assert.Equal(b.id, Map.GetBuildingIdAt(MapPosition(b))));
		Assert.All(G.playerBase.baseBuildings, b => Assert.True(ControllerHelper.touchClicker.GetBuildingWithId(b.id).activeSelf));
	}

	[Fact]
	public void ALayoutOpensAtItsHqLevel() {
		StartLocalGame();
		BaseLayout[] layouts = G.GetAllBaseLayouts();
		G.playerBase.GetHQ().level = layouts[2].levelRequirement;
		OpenEditor();

		for (int i = 0; i < layouts.Length; i++) {
			Transform item = GameObject.Find("LayoutItem " + i).transform.Find("Button - ClonableLayoutItem");
			// A layout is open when its requirement is at most the HQ level, which is set to
			// layouts[2]'s requirement.
			bool open = layouts[i].levelRequirement <= layouts[2].levelRequirement;
			Assert.Equal(open, item.GetComponent<UIButton>().isEnabled);
			Assert.Equal(layouts[i].name, item.Find("Label - Level").GetComponent<UILabel>().text);
			// An open layout shows an empty lock label; a locked one shows the localized text
			// filled in with its requirement.
			Assert.Equal(open ? string.Empty : string.Format(TextManager.GetText("OPENS_WITH_HQ_LEVEL"), layouts[i].levelRequirement),
				item.Find("Label - Locked").GetComponent<UILabel>().text);
		}

		// a locked layout's button takes no tap
		PressLayout(3);
		// Relies on layouts[3] needing a higher HQ level than layouts[2], so the tap is ignored
		// and nothing moves.
		Assert.Equal("default_level", G.user.currentLayout);
		Assert.True(G.playerBase.baseBuildings.All(b => Map.GetBuildingIdAt(MapPosition(b)) == b.id));
	}

	[Fact]
	public void SavingMovedBuildingsKeepsTheLayoutAndTheNewPositionsOnTheServer() {
		StartServer();
		PlayOnServer("finn");
		BuildingBase hq = G.playerBase.GetHQ();
		Vector2i oldPosition = MapPosition(hq);
		OpenEditor();

		Press("Button - EraseMode");
		TapMap(oldPosition, G.GetBuildingSize(hq.buildingType));
		Press("Button - EraseMode");
		Vector2i newPosition = Map.FindFirstSuitablePositionForBuilding(G.GetBuildingSize(hq.buildingType));
		PlaceFromList(hq, newPosition);
		Assert.Equal(hq.id, Map.GetBuildingIdAt(newPosition));
		Assert.NotEqual(hq.id, Map.GetBuildingIdAt(oldPosition));
		// Seeds are recorded just before saving so the wait can notice the server's new ones.
		int[] seeds = G.user.baseLayoutRandomSeeds.ToArray();
		Press("Button - SaveMap");
		Press("Button - FinishWithMedalsOk");
		WaitForTheServerToKeepTheLayout(seeds);

		PlayOnServer("finn");

		Assert.Equal("default_level", G.user.currentLayout);
		// The reloaded HQ's pos must equal the flat index of the new position.
		Assert.Equal(newPosition.x + newPosition.y * HqMap.worldSideSize, G.playerBase.GetHQ().pos);
		Assert.Equal(G.playerBase.GetHQ().id, Map.GetBuildingIdAt(newPosition));
	}

	[Fact]
	public void AnObstacleRemovedInTheEditorCostsItsMedals() {
		StartLocalGame();
		DestroyableBase obstacle = G.playerBase.baseDestroyables[0];
		int cost = obstacle.GetCostOfInstantDestruction();
		G.user.medals = cost + 5;
		OpenEditor();

		// A destroyable's pos is offset from map cells by half the area's width and height, so pos
		// (0, 0) is tapped at cell (halfAreaWidth, halfAreaHeight).
		TapMap(new Vector2i(obstacle.pos.x + Globals.halfAreaWidth, obstacle.pos.y + Globals.halfAreaHeight), G.GetDestroyableSize(obstacle.destroyableType));
		Assert.True(GameObject.Find("BuildingSpritesPanel").transform.Find("InstantRemove/Button - InstantRemove").gameObject.activeSelf);
		Press("Button - InstantRemove");
		EditorPopup popup = Editor.doWithMedalsPopup.GetComponent<EditorPopup>();
		Assert.Equal(EditorPopup.ActionType.RemoveObstacle, popup.actionType);
		// The confirm button shows the cost followed by the medal tag.
		Assert.Equal(cost + StringHelper.medalsTag, popup.buttonTextLabel.text);
		Press("Button - FinishWithMedalsOk");
		Host.RunFrames(2);

		// Paying cost out of cost + 5 leaves 5 medals.
		Assert.Equal(5, G.user.medals);
		Assert.Null(G.playerBase.GetDestroyableWithId(obstacle.id));
	}

	[Fact]
	public void AThemeThatCannotBePaidIsNotKept() {
		StartLocalGame();
		// One medal short of the City theme.
		G.user.medals = G.terrainPricesInMedals[Base.TerrainType.City] - 1;
		OpenEditor();

		Press("Button - Theme " + ((int)Base.TerrainType.City + 1));
		// The theme is shown at once, before it is paid for.
		Assert.Equal(Base.TerrainType.City, G.playerBase.terrainType);
		Assert.Equal(EditorPopup.ActionType.UnlockTheme, Editor.doWithMedalsPopup.GetComponent<EditorPopup>().actionType);
		Press("Button - FinishWithMedalsOk");

		// Confirming without enough medals puts Grass back, unlocks nothing and leaves the medals
		// as they were.
		Assert.Equal(Base.TerrainType.Grass, G.playerBase.terrainType);
		Assert.DoesNotContain(Base.TerrainType.City, G.user.unlockedTerrains);
		Assert.Equal(G.terrainPricesInMedals[Base.TerrainType.City] - 1, G.user.medals);
	}
}
