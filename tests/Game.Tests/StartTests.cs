using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The start (J1, J2): the Player's own scenes and commands, and the game-server stand-in run as its own program.
[Collection("Engine")]
public class StartTests : IDisposable {
	/// <summary>
	/// Each test instance has its own folder under the temp path, so client and server data never
	/// carry over from one test to the next. Dispose deletes the folder.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));
	Process server;

	public StartTests() {
		Host.Reset();
		Host.SetDataPath(Path.Combine(folder, "client"));
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.StartMenu);
		// One frame lets the start menu scene set itself up before the tests look up its objects
		// by name.
		Host.RunFrames(1);
	}

	public void Dispose() {
		NetClient.Reset();
		Host.Reset();
		// A test that restarted the server holds only the latest process here. One already killed
		// and exited is left alone.
		if (server != null && !server.HasExited) {
			server.Kill();
			server.WaitForExit();
		}
		// Deleting can fail with an IOException while a file is still held open. That failure is
		// ignored so cleanup never fails the test.
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	/// <summary>
	/// The name is the first string in the userinfo file under the client's data path.
	/// </summary>
	static string StoredName() {
		using (BinaryReader reader = new BinaryReader(File.OpenRead(Path.Combine(Application.persistentDataPath, "userinfo")))) {
			return reader.ReadString();
		}
	}

	// The stand-in at NetClient's port, with its own data folder; waits until it listens.
	void StartServer() {
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
	}

	// Play on server: the base scene, whose GameSceneStarter connects and applies the server's save.
	void PlayOnServer() {
		Program.Run("click Play on server");
		Host.RunFrames(10);
		// Success means the scene SceneHelper names as next is loaded, not the start menu.
		Assert.Equal(SceneHelper.GetNameOfNextSceneToLoad(), Application.loadedLevelName);
	}

	[Fact]
	public void StartMenuStoresTheTypedNameAndShowsTheServer() {
		Assert.Equal("Server address: game-server.example", GameObject.Find("ServerAddress").GetComponent<UILabel>().text);

		Program.Run("type NameInput alice");

		Assert.Equal("alice", StoredName());
		Assert.Equal("alice", GVar.Instance.userToLoadFromServer);
	}

	[Fact]
	public void StartMenuRefusesAnEmptyName() {
		Program.Run("type NameInput bob");
		// An empty name after a valid one must leave the earlier name both on disk and in GVar.
		Program.Run("type NameInput \"\"");

		Assert.Equal("bob", StoredName());
		Assert.Equal("bob", GVar.Instance.userToLoadFromServer);
	}

	[Fact]
	public void PlayOnServerLoadsTheSaveOfTheServer() {
		StartServer();
		Program.Run("type NameInput carol");

		PlayOnServer();

		Assert.True(GVar.Instance.netLoaded);
		Assert.True(GVar.Instance.ownBaseLoadedFromNet);
		// A user id above zero means the server assigned one.
		Assert.True(GVar.Instance.user.userID > 0);
		Assert.Equal("carol", GVar.Instance.user.name);
		Assert.Contains(GVar.Instance.playerBase.baseBuildings, b => b.buildingType == Base.BuildingType.ConstructionYard);
	}

	[Fact]
	public void WithTheServerDownPlayOnServerGoesBackToTheMenuAndPlaysOnceItIsUp() {
		Program.Run("type NameInput erin");

		// With nothing listening, ten frames end back at the start menu with nothing marked
		// loaded.
		Program.Run("click Play on server");
		Host.RunFrames(10);
		Assert.Equal(Scenes.StartMenu, Application.loadedLevelName);
		Assert.False(GVar.Instance.netLoaded);

		StartServer();
		PlayOnServer();
		Assert.True(GVar.Instance.netLoaded);
		Assert.Equal("erin", GVar.Instance.user.name);
	}

	// The editor watches the connection each frame (NetClient.IsConnected): a beat missing for 7 seconds makes the client
	// connect again and send its user id; the server, back up with its data, takes the connection as the player's.
	[Fact]
	public void TheClientReconnectsWhenTheServerIsBack() {
		StartServer();
		Program.Run("type NameInput fay");
		PlayOnServer();
		GVar.Instance.user.tutorial.EndTutorial();
		ControllerHelper.inGameGUIController.SendMessage("EditorButtonClicked");
		Host.RunSeconds(1f);
		Assert.NotNull(ControllerHelper.GetEditorController());

		server.Kill();
		server.WaitForExit();
		StartServer();
		// The loop polls for at most about 15 real seconds (150 × 0.1), which covers the 7-second
		// missing beat plus the reconnect. It stops as soon as justReconnected is set.
		for (int i = 0; i < 150 && !NetClient.justReconnected; i++)
			Program.RunRealSeconds(0.1f);

		Assert.True(NetClient.justReconnected);
		Assert.True(NetClient.IsConnected());
		Assert.NotEqual(EditorPopup.ActionType.TooLongInactive, ControllerHelper.GetEditorController().doWithMedalsPopup.GetComponent<EditorPopup>().actionType);
	}

	// The server stopped and started again with its data, sooner than the game notices.
	void RestartServer() {
		server.Kill();
		server.WaitForExit();
		StartServer();
	}

	// The game is back: every message has the server's receipt, and no popup tells of a lost connection.
	static void AssertTheGameIsBack() {
		BattleTests.WaitForReceipts();
		// Only the "sync" container may remain. Every other container, pending or backup, must
		// have been emptied by the server's receipts.
		Assert.Empty(NetClient.containerNames.Concat(NetClient.backupContainerNames).Where(n => n != "sync"));
		Assert.True(NetClient.IsConnected());
		Assert.Null(GameObject.Find("MainMenuInfoPopup"));
	}

	// The base scene watches the connection each frame (GameSceneStarter): the server stopped and started again twice, the
	// client connects again each time, and what the player did while the connection was down reaches the server.
	[Fact]
	public void TheClientReconnectsAfterEachDropAndWhatWasDoneMeanwhileReachesTheServer() {
		StartServer();
		Program.Run("type NameInput gil");
		PlayOnServer();

		RestartServer();
		BattleTests.BuildBesideTheHq(Base.BuildingType.Turret);
		AssertTheGameIsBack();
		RestartServer();
		Assert.Equal(ActionResult.Ok, GVar.Instance.playerBase.baseBuildings.Single(b => b.buildingType == Base.BuildingType.Turret).FinishBuildingNow());
		AssertTheGameIsBack();

		// Client state is dropped and the game is loaded afresh, so the turret's finished state
		// can only come from the server's save.
		NetClient.Reset();
		GVar.Clean();
		BattleTests.PlayOnServer("gil");
		Assert.False(GVar.Instance.playerBase.baseBuildings.Single(b => b.buildingType == Base.BuildingType.Turret).IsBuildingUnderWork());
	}

	[Fact]
	public void ServerKicksOutAPlayerAwayTooLong() {
		StartServer();
		Program.Run("type NameInput dave");
		PlayOnServer();

		// Last activity is set an hour back. The loop then waits at most about 5 real seconds (50
		// × 0.1) for the server's kick.
		UserActiveCheck.lastActivityTime = GVar.Instance.timestamp.AddHours(-1);
		for (int i = 0; i < 50 && !GVar.Instance.tooLongInactive; i++)
			Program.RunRealSeconds(0.1f);

		Assert.True(GVar.Instance.tooLongInactive);
		// The kick must not be read as an out-of-sync message.
		Assert.False(NetClient.outOfSyncMessageReceived);
		Assert.False(NetClient.IsConnected());

		// the popup tells it; its button goes back to the start menu
		Host.RunFrames(1);
		MainMenuInfoPopup popup = GameObject.Find("MainMenuInfoPopup").GetComponent<MainMenuInfoPopup>();
		Assert.Equal(TextManager.GetText("CONNECTION_LOST").ToUpper(), popup.topicTextLabel.text);
		Program.Run("send MainMenuInfoPopup FinishWithMedalsOkClicked");
		Host.RunFrames(2);
		Assert.Equal(Scenes.StartMenu, Application.loadedLevelName);
	}
}
