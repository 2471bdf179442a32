/*
 * Checks local notifications scheduled by the base scene's LocalNotificationHandler. Each test
 * fixes GVar's timestamp, sets completion times on buildings, then sends pause or resume to the
 * handler and reads xaNotification's scheduled list. Titles and bodies come from TextManager, and
 * delays are seconds from the fixed time. The readiness flag and the scheduled list are static, so
 * both the constructor and Dispose reset them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Local notifications (J39): at pause the base scene's LocalNotificationHandler schedules what finishes later, with the
// times the game computed; back in the game they are taken away. The game is ready for them once its own base is loaded.
[Collection("Engine")]
public class PlatformTests : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "platform-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// All completion times are set from this fixed time, so each expected delay is an exact count
	/// of seconds.
	/// </summary>
	readonly DateTime now = new DateTime(2026, 12, 1, 12, 0, 0);

	public PlatformTests() {
		Host.Reset();
		Host.SetDataPath(folder);
		GVar.Clean();
		xaNotification.clearNotification();
		Scenes.RegisterAll();
		Host.LoadScene(StringHelper.GetIphoneBaseSceneName());
		Host.RunFrames(1);
		GVar.Instance.Init();
		GVar.Instance.InitNewGame();
		GVar.Instance.timestamp = now;
		// the player passed the age gate and allowed notifications
		PlayerPrefs.SetInt("AgeGateValue", 1);
		// The flag is static, and Dispose clears it so it cannot carry over into later tests.
		LocalNotificationHandler.areWeReadyForLocalNotifications = true;
	}

	public void Dispose() {
		LocalNotificationHandler.areWeReadyForLocalNotifications = false;
		xaNotification.clearNotification();
		GVar.Clean();
		Host.Reset();
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	static BuildingBase Building(Base.BuildingType type) {
		return GVar.Instance.playerBase.baseBuildings.First(b => b.buildingType == type);
	}

	static void Pause(bool paused) {
		// SendMessage calls OnApplicationPause by name on the handler's components, just as the
		// engine does when the app pauses or resumes.
		GameObject.Find("LocalNotificationHandler").SendMessage("OnApplicationPause", paused);
	}

	[Fact]
	public void PausingSchedulesABuildingUpgradeReadyAtItsTime() {
		// Two hours after the fixed time gives a delay of 7200 seconds.
		Building(Base.BuildingType.HQ).upgradeCompletedTime = now.AddHours(2);

		Pause(true);

		string title = string.Format(TextManager.GetText("PUSH_UPGRADE_READY_TITLE"), LocalizationHelper.GetLocalizedBuildingType(Base.BuildingType.HQ));
		Assert.Contains(xaNotification.scheduled, n => n.title == title && n.body == TextManager.GetText("PUSH_UPGRADE_READY") && n.delaySeconds == 7200);
	}

	[Fact]
	public void NotificationsAreScheduledSoonestFirstAndTakenAwayOnReturn() {
		Building(Base.BuildingType.HQ).upgradeCompletedTime = now.AddHours(2);
		Building(Base.BuildingType.ConstructionYard).upgradeCompletedTime = now.AddMinutes(30);

		Pause(true);
		int[] delays = xaNotification.scheduled.Select(n => n.delaySeconds).ToArray();
		// The delays must be in ascending order. The construction yard's 30 minutes appears as
		// 1800.
		Assert.Equal(delays.OrderBy(d => d), delays);
		Assert.Contains(1800, delays);

		Pause(false);
		// Resuming must empty the scheduled list.
		Assert.Empty(xaNotification.scheduled);
	}

	[Fact]
	public void AQuitFromANewGameSchedulesTheBuildingUnderConstruction() {
		// The flag starts cleared, so any scheduling after the quit has to follow the base being
		// loaded through the menu.
		LocalNotificationHandler.areWeReadyForLocalNotifications = false;
		Host.LoadScene(Scenes.StartMenu);
		Host.RunFrames(1);
		Program.Run("click New local game");
		Host.RunFrames(10);
		// a barracks from the shop put on a free place: its construction starts
		Base.BuildingType type = Base.BuildingType.Barracks;
		GameResource cost = GVar.Instance.GetBuildingBuildCost(type);
		// Giving exactly the build cost lets the placement go through.
		GVar.Instance.user.GiveResource(new GameResource(cost.amount, cost.type));
		int size = GVar.Instance.GetBuildingSize(type);
		// Starts from map cell (60, 40) and finds the nearest free spot that fits the barracks'
		// size.
		BasicTypes.Vector2i free = GVar.Instance.playerMap.GetCurrentMap().FindNearestSuitablePositionOfLocation(new BasicTypes.Vector2i(60, 40), size);
		ControllerHelper.inGameGUIController.SetNewBuildingType(type);
		ControllerHelper.touchClicker.SetupNewBuildingToPosition(ControllerHelper.resourceGUI.GetPrefabByType(type), size, type, Positioner.GetWorldCoordinateFromMapPosition(free));
		Host.RunSeconds(1f);
		// One second lets the new-building placement settle before OK confirms it and starts
		// construction.
		ControllerHelper.inGameGUIController.OkButtonClicked();
		Host.RunFrames(1);
		BuildingBase barracks = GVar.Instance.playerBase.GetLatestAddedBuilding();
		// A completion time later than the game's timestamp shows the construction is still
		// running when the player quits.
		Assert.True(barracks.buildingCompletedTime > GVar.Instance.timestamp);

		// the player quits the game
		Host.Quit();

		// The building-ready title names the building type. Its delay is not checked here.
		string title = string.Format(TextManager.GetText("PUSH_BUILDING_READY_TITLE"), LocalizationHelper.GetLocalizedBuildingType(type));
		Assert.Contains(xaNotification.scheduled, n => n.title == title && n.body == TextManager.GetText("PUSH_BUILDING_READY"));
	}

	[Fact]
	public void NothingIsScheduledBeforeTheGameIsReadyForNotifications() {
		LocalNotificationHandler.areWeReadyForLocalNotifications = false;
		Building(Base.BuildingType.HQ).upgradeCompletedTime = now.AddHours(2);

		Pause(true);

		// With the flag cleared, pausing schedules nothing, even though an upgrade is still
		// pending.
		Assert.Empty(xaNotification.scheduled);
	}
}
