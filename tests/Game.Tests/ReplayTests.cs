/*
 * Checks replays and the battle log against live battles run through the host. A local battle is
 * fought by sending HUD commands; its result is then replayed from the attack log and compared
 * with the live one. A second test reads the recorder's commands and the fixed frame each was
 * stamped with. A server test has one player attack another and the defender take revenge from her
 * log, checking what the server keeps. The constructor loads no scene; each test builds its own
 * through BattleSetup or BattleTests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Replays (J21) and the attack/defence log with revenge (J22).
[Collection("Engine")]
public class ReplayTests : IDisposable {
	/// <summary>
	/// The client's saves go to a client subfolder, and the server test's data to a server
	/// subfolder, so one recursive delete clears both.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "replay-tests-" + Guid.NewGuid().ToString("N"));
	Process server;

	public ReplayTests() {
		Host.Reset();
		// Saves go under folder/client; a server, when started, gets folder/server.
		Host.SetDataPath(Path.Combine(folder, "client"));
		GVar.Clean();
		Scenes.RegisterAll();
	}

	public void Dispose() {
		NetClient.Reset();
		Host.Reset();
		GVar.Clean();
		if (server != null && !server.HasExited) {
			server.Kill();
			server.WaitForExit();
		}
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	// In one's new local game, a battle of four riflemen against the local enemy's HQ, ended by retreat after some seconds.
	static BattleLogEntry FightLocalBattle(float seconds) {
		BattleSetup.NewLocalGameAgainstTheLocalEnemy();
		BattleSetup.GiveTroops(GVar.Instance.playerBase, UnitBase.UnitType.Rifleman, 4);
		// the HUD's attack button, then the find-match menu's button
		Program.Run("send battleButton OnClick");
		Program.Run("send \"Button - FindMatch\" OnClick");
		Host.RunSeconds(2f);
		Program.Run("send BattleSubMenu UnitSlotButtonClicked \"UnitSlot 1\"");
		// With slot 1 selected, a move to the enemy HQ's map position deploys the slot's riflemen
		// there.
		ControllerHelper.touchClicker.MoveUnits(BattleSetup.MapPositionOf(Base.BuildingType.HQ));
		Host.RunSeconds(seconds);
		Program.Run("send BattleSubMenu EndBattleButtonClicked");
		return GVar.Instance.user.battleLog.Last();
	}

	static List<Vector3> UnitPositions() {
		// Positions come in the controller's order; comparing two lists needs the same order and
		// exactly equal vectors.
		return ControllerHelper.peopleController.GetPlayerUnitObjects().Select(u => u.GetUnitGameObject().transform.position).ToList();
	}

	// The log as the base's menu shows it, on the tab asked.
	internal static void ShowLog(bool attackTab) {
		AttackDefenceLogSubMenu log = GameObject.Find("AttackDefenceLogSubMenu").GetComponent<AttackDefenceLogSubMenu>();
		// The defence tab is what ShowSubMenu opens. The attack tab is switched to only when
		// asked, and half a second lets the rows appear.
		log.ShowSubMenu(false);
		Host.RunFrames(1);
		if (attackTab)
			Program.Run("send AttackDefenceLogSubMenu AttackLogTabButtonClicked");
		Host.RunSeconds(0.5f);
	}

	[Fact]
	public void ReplayFromTheAttackLogPlaysTheBattleToTheSameResultWithSpeedAndRestart() {
		// The live battle's end state is recorded to compare with the replay's: unit positions and
		// the destroyed percentage.
		BattleLogEntry attack = FightLocalBattle(15f);
		List<Vector3> positions = UnitPositions();
		int destroyed = GVar.Instance.battleController.GetBuildingsDestroyedPercentageInt();
		// All four riflemen must still be alive at the end, else the position list would compare
		// fewer units.
		Assert.Equal(4, positions.Count);

		Host.RunSeconds(1f);
		Program.Run("send BattleSubMenu ReturnHomeButtonClicked");
		Host.RunSeconds(2f);
		ShowLog(true);
		// Only one replay button exists here, the one on the just-fought battle's row.
		Program.Run("send AttackDefenceLogSubMenu ReplayButtonClicked \"Button - Replay\"");
		Host.RunSeconds(2f);

		Assert.Equal(PlayerMap.MapMode.ReplayHq, GVar.Instance.playerMap.GetCurrentMapMode());
		Assert.Equal(attack.replayId, GVar.Instance.playerBase.playReplayId);
		// the attacker's army in the player's base: the HUD finds its HQ
		Assert.Empty(Host.Exceptions);
		Program.Run("send ReplaySubMenu ReplaySpeedButtonClicked");
		// The first press doubles the speed. After the third press the scale is back to 1.
		Assert.Equal(2f, Time.timeScale);
		Host.RunSeconds(0.5f);
		Program.Run("send ReplaySubMenu ReplaySpeedButtonClicked");
		Host.RunSeconds(0.5f);
		Program.Run("send ReplaySubMenu ReplaySpeedButtonClicked");
		Assert.Equal(1f, Time.timeScale);

		// At most 100 host seconds until the replay's fixed frame reaches its end frame, so a
		// stalled replay fails on the checks below instead of hanging.
		for (int i = 0; i < 100 && ControllerHelper.replay.GetFixedUpdateFrameCounter() < ReplaySubMenu.replayEndFrame; i++)
			Host.RunSeconds(1f);
		Assert.True(ControllerHelper.replay.IsReplayOk());
		// The replay must end with the same destroyed percentage and exactly the same positions as
		// the live battle.
		Assert.Equal(destroyed, GVar.Instance.battleController.GetBuildingsDestroyedPercentageInt());
		Assert.Equal(positions, UnitPositions());

		// Again from its start.
		Program.Run("send ReplaySubMenu ReplayRestartButtonClicked");
		Host.RunSeconds(2f);
		// A restart puts the frame counter back below the end frame.
		Assert.True(ControllerHelper.replay.GetFixedUpdateFrameCounter() < ReplaySubMenu.replayEndFrame);
	}

	[Fact]
	public void CommandsAreKeptByTheFixedFrameTheyCameInAndTheEndKeepsTheResult() {
		BattleSetup.LocalEnemy();
		BattleSetup.GiveTroops(GVar.Instance.playerBase, UnitBase.UnitType.Rifleman, 2);
		BattleSetup.OpenBattleScene();
		// Seven frames start the battle scene. The first five recorded commands come from its
		// setup and must be stamped with frame 0.
		Host.RunFrames(7);
		Replay replay = ControllerHelper.replay;
		ReplayObject recording = replay.GetRecordingReplayObject();
		Assert.All(recording.replayCommands.Take(5), c => Assert.Equal(0, c.fixedFrameNumber));

		int frame = replay.GetFixedUpdateFrameCounter();
		ControllerHelper.touchClicker.SetCurrentUnitSlotNumber(1);
		ReplayObject.ReplayCommand selected = recording.replayCommands.Last();
		Assert.Equal(ReplayObject.ReplayCommandType.SetCurrentUnitSlotNumber, selected.commandType);
		// A command is stamped with the fixed frame current when it comes in.
		Assert.Equal(frame, selected.fixedFrameNumber);

		// A tap on the map with the slot not yet in the battle: the move, then the slot's deploy there, at the tap's frame.
		Host.RunFrames(10);
		int tapFrame = replay.GetFixedUpdateFrameCounter();
		ControllerHelper.touchClicker.MoveUnits(new BasicTypes.Vector2i(20, 20));
		// Everything recorded after the slot choice's frame belongs to the tap: a move, then the
		// deploy of the undeployed slot, then marking the slot deployed.
		List<ReplayObject.ReplayCommand> tap = recording.replayCommands.Where(c => c.fixedFrameNumber > frame).ToList();
		Assert.Equal(new[] { ReplayObject.ReplayCommandType.Move, ReplayObject.ReplayCommandType.Deploy, ReplayObject.ReplayCommandType.SetUnitSlotDeployed }, tap.Select(c => c.commandType));
		Assert.All(tap, c => Assert.Equal(tapFrame, c.fixedFrameNumber));
		// The battle's start frame is the frame of its first deploy.
		Assert.Equal(tapFrame, recording.FindReplayBattleStartFrame());

		Host.RunFrames(10);
		int endFrame = replay.GetFixedUpdateFrameCounter();
		// Ending the battle stores the replay on the player's base under the new log entry's
		// replayId.
		GVar.Instance.battleController.EndBattle();
		ReplayObject own = GVar.Instance.playerBase.GetReplayObject(GVar.Instance.user.battleLog.Last().replayId);
		Assert.Equal(endFrame, own.FindReplayBattleEndFrame());
		ReplayObject.ReplayCommand end = own.replayCommands.Last();
		// The stored replay's last command is EndReplay, carrying the destroyed percentage and the
		// coins given plus overflow, so a replay can be checked against the live result.
		Assert.Equal(ReplayObject.ReplayCommandType.EndReplay, end.commandType);
		Assert.Equal(GVar.Instance.battleController.GetBuildingsDestroyedPercentageInt(), end.commandParameters.GetDestroyedAmount());
		Assert.Equal(GVar.Instance.battleController.coinsGivenToPlayerPlusOverflow, end.commandParameters.intParameters[0]);
	}

	[Fact]
	public void DefenceLogShowsAnotherPlayersAttackAndRevengeAttacksHimOnceWithTroopsThatAreUsedUp() {
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		// The attack is made and ended by the attacker's client first; the defender then logs in
		// to read it from the server.
		BattleLogEntry attack = BattleTests.AttackOnServer("abe", "dora");
		NetClient.Reset();
		GVar.Clean();
		BattleTests.PlayOnServer("dora");
		// the battle's end reached the server: the defender has it in her log, with its replay
		BattleLogEntry defence = GVar.Instance.user.battleLog.Single(e => e.defenderId == GVar.Instance.user.userID);
		Assert.Equal(attack.victoryPercentage, defence.victoryPercentage);
		Assert.NotNull(GVar.Instance.playerBase.GetReplayObject(defence.replayId));

		ShowLog(false);
		// The row's button name joins the attacker's id and the attack time's ticks: attacker 7 at
		// 1000 ticks gives "RevengeButton 7 1000".
		string revengeName = "RevengeButton " + defence.attackerId + " " + defence.attackTime.Ticks;
		Assert.NotNull(GameObject.Find(revengeName));
		Assert.NotNull(GameObject.Find("Button - Replay"));

		// riflemen trained in a new barracks, finished with medals (the server trains them too)
		Program.Run("send InGameGUIController EndTutorialButtonClicked");
		BattleTests.BuildBesideTheHq(Base.BuildingType.Barracks);
		GVar.Instance.playerBase.GetLatestAddedBuilding().ForceFinishBuildingNow();
		ControllerHelper.inGameGUIController.GotoTrain();
		Host.RunFrames(2);
		TrainSubMenu train = GameObject.Find("TrainSubMenu").GetComponent<TrainSubMenu>();
		train.DoTrainingButtonAction(UnitBase.UnitType.Rifleman, 2);
		train.FinishTrainingButtonClicked();
		Assert.True(GVar.Instance.playerBase.GetIsTrainingCompletedOfSlot(1));
		// The log is shown again, since training took the HUD to another menu.
		ShowLog(false);

		Program.Run("send AttackDefenceLogSubMenu RevengeButtonClicked \"" + revengeName + "\"");
		// a new player's shield: the warning that revenge ends it, then OK
		Assert.True(GVar.Instance.user.shieldEndTime > GVar.Instance.timestamp);
		Program.Run("send FinishWithMedalsPopup FinishWithMedalsOkClicked");
		BattleTests.WaitForTheEnemyBase();

		Assert.True(GVar.Instance.revengeBattle);
		Assert.Equal(PlayerMap.MapMode.EnemyHq, GVar.Instance.playerMap.GetCurrentMapMode());
		Assert.Equal("abe", GVar.Instance.enemyName);
		// The log entry is marked revenged as soon as the revenge battle starts.
		Assert.True(defence.hasBeenRevenged);

		// the riflemen sent, then back home: their slot is empty
		Program.Run("send BattleSubMenu UnitSlotButtonClicked \"UnitSlot 1\"");
		ControllerHelper.touchClicker.MoveUnits(BattleSetup.MapPositionOf(Base.BuildingType.HQ));
		Host.RunFrames(5);
		Program.Run("send BattleSubMenu ReturnHomeButtonClicked");
		BattleTests.WaitForReceipts();
		// Troops deployed in the revenge are used up: slot 1 is empty once the return home reaches
		// the server.
		Assert.True(GVar.Instance.playerBase.unitSlots[0].IsEmpty());

		// the server keeps both: no troops, the attack revenged
		NetClient.Reset();
		GVar.Clean();
		BattleTests.PlayOnServer("dora");
		Assert.True(GVar.Instance.playerBase.unitSlots[0].IsEmpty());
		Assert.Empty(GVar.Instance.playerBase.baseUnits);
		ShowLog(false);
		Assert.Null(GameObject.Find(revengeName));
	}
}
