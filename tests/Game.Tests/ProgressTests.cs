/*
 * Tests that drive the game's progress features (achievements, daily missions, level-up and rank
 * popups, promotions, the Facebook-like popup and the tutorial) through the engine host, the way a
 * player would. A fresh instance is built for each test: the constructor resets the host, points
 * saved data at a new temp folder, registers the scenes and shows the start menu, and Dispose
 * undoes all of this. Local tests begin with NewLocalGame. Server tests start a server process
 * through BattleTests, play as a named player, then reconnect through PlayOnServerAgain to check
 * what the server kept. xUnit runs tests in the shared "Engine" collection one at a time, which
 * these tests rely on because they share static state such as GVar and Host.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// Progress (J31-J37): achievements, daily missions, level-up popups, the rank ladder, promotions, the tutorial and the
// main-menu info popup, in the Player's scenes of a new local game; then the tutorial's rules.
[Collection("Engine")]
public class ProgressTests : IDisposable {
	/// <summary>
	/// Each instance gets its own folder, and the "N" format keeps the name to hex digits with no
	/// hyphens. The saved game data and any server data live under it, so Dispose can remove them
	/// in one delete.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "progress-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Only the server tests set this; it stays null for local games.
	/// </summary>
	Process server;

	public ProgressTests() {
		Host.Reset();
		Host.SetDataPath(folder);
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.StartMenu);
		// Lets the start menu run one frame before a test clicks anything.
		Host.RunFrames(1);
	}

	public void Dispose() {
		NetClient.Reset();
		GVar.Clean();
		Host.Reset();
		if (server != null && !server.HasExited) {
			server.Kill();
			// Waits for the killed process to exit so that it has ended before its data folder is
			// deleted below.
			server.WaitForExit();
		}
		// A leftover file that cannot be deleted does not fail the test; other exception types
		// still propagate.
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	static void NewLocalGame() {
		Program.Run("click New local game");
		// Ten frames give the new base and its HUD time to appear before the test reads GVar.
		Host.RunFrames(10);
	}

	// Every message applied by the server, then the game closed and "Play on server" again as the same player.
	static void PlayOnServerAgain(string name) {
		// Waits until the server has applied the earlier messages, because the reset below
		// discards the client's state. Everything read after reconnecting therefore comes from the
		// server.
		BattleTests.WaitForReceipts();
		NetClient.Reset();
		GVar.Clean();
		BattleTests.PlayOnServer(name);
	}

	static T Menu<T>(string name) where T : Component {
		// GameObject.Find only sees active objects, so a missing or hidden menu fails here with a
		// NullReferenceException.
		return GameObject.Find(name).GetComponent<T>();
	}

	static InGameGUIController Gui { get { return ControllerHelper.inGameGUIController; } }

	// The HQ upgraded and finished with medals, level by level.
	static void RaiseHqTo(int level) {
		BuildingBase hq = GVar.Instance.playerBase.GetHQ();
		while (hq.level < level) {
			GameResource cost = hq.GetUpgradeCost();
			// The exact upgrade cost is given first, so the Upgrade call cannot fail for lack of
			// resources.
			GVar.Instance.user.GiveResource(cost);
			Assert.Equal(ActionResult.OK, hq.Upgrade());
			// Gives exactly the medals needed to finish the upgrade at once, so no time has to
			// pass between levels.
			GVar.Instance.user.GiveResource(new GameResource(hq.GetUpgradeNowMedalsNeed(), GameResource.ResourceType.Medals));
			Assert.Equal(ActionResult.OK, hq.FinishUpgradeNow());
		}
	}

	[Fact]
	public void AReachedAchievementIsClaimedAndPaysItsMedals() {
		NewLocalGame();
		AchievementItem item = GVar.Instance.achievementAgent.GetAchievementItem(AchievementType.HighCommand);
		// Raises the progress to the current level's limit, which is just enough to make that
		// level claimable.
		GVar.Instance.achievementAgent.SetXToAchievementIfHigherThanCurrent(AchievementType.HighCommand, item.GetCurrentUnclaimedLevelLimit());
		int reward = item.GetCurrentUncollectedMedalReward();
		// The reward and the balance are read before claiming, so the final assert checks only the
		// change.
		int medals = GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals);
		Assert.True(item.IsPossibleToClaim());

		Gui.ChangeStateTo(InGameGUIController.InGameGUIState.Achievements);
		Host.RunSeconds(1f);
		// The card's name uses the enum value padded to two digits, so a value of 3 gives
		// "Achievement 03".
		GameObject claim = GameObject.Find("Achievement " + ((int)AchievementType.HighCommand).ToString("D2")).transform.Find("Button - Claim").gameObject;
		Menu<AchievementsSubMenu>("AchievementsSubMenu").ClaimButtonClicked(claim);

		Assert.Equal(medals + reward, GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals));
		Assert.False(item.IsPossibleToClaim());
	}

	[Fact]
	public void AnAchievementClaimedOnTheServerIsStillClaimedWhenPlayingAgain() {
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		BattleTests.PlayOnServer("ann");
		RaiseHqTo(3);
		Gui.ChangeStateTo(InGameGUIController.InGameGUIState.Achievements);
		Host.RunSeconds(1f);
		GameObject claim = GameObject.Find("Achievement " + ((int)AchievementType.HighCommand).ToString("D2")).transform.Find("Button - Claim").gameObject;
		Menu<AchievementsSubMenu>("AchievementsSubMenu").ClaimButtonClicked(claim);
		// The XP is taken after the claim, so the assert after reconnecting shows that playing
		// again does not pay the claim a second time.
		int xp = GVar.Instance.user.xp;

		PlayOnServerAgain("ann");

		AchievementItem item = GVar.Instance.achievementAgent.GetAchievementItem(AchievementType.HighCommand);
		Assert.Equal(1, item.GetLevelsClaimed());
		Assert.False(item.IsPossibleToClaim());
		Assert.Equal(xp, GVar.Instance.user.xp);
	}

	[Fact]
	public void DailyMissionsStartWhenTheMenuOpensAndCountPlay() {
		NewLocalGame();
		// the HUD shows the daily missions' button from HQ level 3 on
		RaiseHqTo(3);
		Gui.ChangeStateTo(InGameGUIController.InGameGUIState.DailyTasks);
		Host.RunSeconds(1f);

		// Opening the menu is expected to move the missions on from the state in which they were
		// only generated.
		Assert.NotEqual(DailyMissionsState.MissionsGenerated, GVar.Instance.user.currentDailyMissionState);
		DailyMissionTask task = GVar.Instance.user.currentDailyMissionTasks[0];
		int limit = GVar.Instance.dailyMissionAgent.GetLimitOfMission(task.taskType, task.hqLevelWhenTaskWasGiven);
		// Counting one short of the limit must not complete the task, while the next single count
		// must. With a limit of 5, for example, 4 leaves it open and 1 more completes it.
		task.ReduceXFromTask(limit - 1);
		Assert.False(task.IsTaskCompleted());
		task.ReduceXFromTask(1);
		Assert.True(task.IsTaskCompleted());
	}

	[Fact]
	public void AfterTheLastClaimTheDaysPrizeIsOfferedThenTheCooldownStarts() {
		NewLocalGame();
		RaiseHqTo(3);
		Gui.ChangeStateTo(InGameGUIController.InGameGUIState.DailyTasks);
		Host.RunSeconds(1f);
		DailyTasksSubMenu menu = Menu<DailyTasksSubMenu>("DailyTasksSubMenu");
		BlueprintType prize = GVar.Instance.user.allDailyMissionsCompletedBlueprintReward;
		int blueprints = GVar.Instance.user.GetAmountOfBlueprints(prize);

		for (int i = 1; i <= 3; i++) {
			// A count far beyond any mission's limit completes each task, whatever its type.
			GVar.Instance.user.currentDailyMissionTasks[i - 1].ReduceXFromTask(1000000);
			// Cards are named from 1 while the task list is indexed from 0, so card i claims task
			// i - 1.
			menu.ClaimTaskButtonClicked(menu.targetParent.transform.Find("TaskCard " + i + "/ClaimSection/ClaimButton").gameObject);
			Host.RunSeconds(1f);
		}

		// All three missions are claimed, but the state stays MissionsStarted until the day's
		// prize is taken.
		Assert.Equal(DailyMissionsState.MissionsStarted, GVar.Instance.user.currentDailyMissionState);
		Assert.True(menu.targetParent.transform.Find("ClaimDaily").gameObject.activeSelf);
		menu.ClaimDaily();
		Assert.Equal(blueprints + 1, GVar.Instance.user.GetAmountOfBlueprints(prize));
		Assert.Equal(DailyMissionsState.CooldownOn, GVar.Instance.user.currentDailyMissionState);
	}

	[Fact]
	public void TheHqLevelUpPopupShowsAndIsReportedSeen() {
		NewLocalGame();
		// from level 3 on, an HQ level-up pops up once the HUD is back to its basic state
		RaiseHqTo(3);
		// Two seconds let the HUD return to its basic state so that the level-up popup can open.
		Host.RunSeconds(2f);

		Assert.Equal(InGameGUIController.InGameGUIState.LevelUp, Gui.GetCurrentState());
		Assert.Equal(3, GVar.Instance.user.lastHqLevelUpLevel);
		// The popup must also have opened without any exception recorded by the host.
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheRankLadderOpensAndCloses() {
		NewLocalGame();
		Gui.ChangeStateTo(InGameGUIController.InGameGUIState.RankTimer);
		Host.RunSeconds(2f);

		Menu<RankTimerSubMenu>("RankTimerSubMenu").CloseRankTimerButtonClicked();
		Host.RunFrames(2);

		Assert.Equal(InGameGUIController.InGameGUIState.Basic, Gui.GetCurrentState());
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PromotionsOpenAndNeitherAGiftWithoutMedalsNorAnUnpaidRechargeRewardIsGiven() {
		NewLocalGame();
		EventSubMenu events = Menu<EventSubMenu>("EventMenu");
		// Uses up every medal the player holds, so the rookie gift cannot be paid for.
		GVar.Instance.user.UseResource(new GameResource(GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals), GameResource.ResourceType.Medals));

		Gui.ChangeStateTo(InGameGUIController.InGameGUIState.EventMenu);
		Host.RunSeconds(1f);
		events.RookieButtonClicked();

		Assert.False(GVar.Instance.NeedToPopUpBuyRookieGift);
		// Without medals, the gift is not queued to pop up and the medals popup is set to send the
		// player to the shop.
		Assert.Equal(FinishWithMedalsPopup.ActionType.GoToShop, Menu<FinishWithMedalsPopup>("FinishWithMedalsPopup").actionType);

		// the first recharge's reward: nothing was paid, nothing is given
		Host.RunSeconds(1f);
		events.getFirstRecharge(events.targetParent.transform.Find("Panel - RechangeFirst/btnGoRechage").gameObject);
		// No recharge was paid, so the bag must still be empty after this click.
		Assert.Empty(GVar.Instance.user.bagItems);
	}

	// The developer menu's "Show FB like": the popup tells the like's medals; its close button goes back to the base.
	[Fact]
	public void TheFacebookLikePopupShowsItsRewardAndCloses() {
		NewLocalGame();
		// Opens the developer menu, where the "Show FB like" button lives.
		Program.Run("send InGameGUIController DebugButtonClicked");
		Host.RunFrames(1);
		Program.Run("click Show FB like");
		Host.RunSeconds(1f);

		// The label must equal the localized description with the reward's medal count filled in.
		Assert.Equal(string.Format(TextManager.GetText("FACEBOOK_LIKE_DESCRIPTION"), GVar.Instance.likeUsInFacebookRewardMedals),
			GameObject.Find("FacebookLikeText").GetComponent<UILabel>().text);
		Assert.Equal(1, GVar.Instance.user.howManyTimesFacebookLikeHasBeenShown);
		Program.Run("send \"Button - FacebookLikeClose\" OnClick");
		Assert.Equal(InGameGUIController.InGameGUIState.Basic, Gui.GetCurrentState());
	}

	[Fact]
	public void TheTutorialRunsItsStepsFromANewGameAndCanBeEnded() {
		NewLocalGame();
		TutorialSubMenu tutorialMenu = Menu<TutorialSubMenu>("TutorialSubMenu");
		Tutorial tutorial = GVar.Instance.user.tutorial;
		Assert.Equal(TutorialStatus.Started, tutorial.tutorialStatus);
		Assert.Equal(TutorialStep.Step1, tutorial.currentStep);

		// One tap moves the tutorial from its first step to the second and updates the label to
		// that step's text.
		tutorialMenu.TutorialContinueClicked();
		Assert.Equal(TutorialStep.Step2, tutorial.currentStep);
		Assert.Equal(LocalizationHelper.GetTutorialStepText(TutorialStep.Step2), tutorialMenu.tutorialStepLabel.text);

		Host.RunSeconds(1f);
		// Skipping ends the tutorial at once and hides the step's info panel.
		tutorialMenu.TutorialSkipClicked();
		Assert.Equal(TutorialStatus.Finished, tutorial.tutorialStatus);
		Assert.Equal(TutorialStep.Ended, tutorial.currentStep);
		Assert.False(tutorialMenu.tutorialStepInfoObject.activeSelf);
	}

	[Fact]
	public void TheTutorialsStepsAndItsEndAreKeptByTheServer() {
		// Server data goes inside the test's folder, so Dispose removes it as well.
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
		BattleTests.PlayOnServer("tom");
		TutorialSubMenu tutorialMenu = Menu<TutorialSubMenu>("TutorialSubMenu");
		tutorialMenu.TutorialContinueClicked();
		Host.RunSeconds(1f);
		// Two taps with a second between them move the tutorial from Step1 to Step3, which the
		// server must keep.
		tutorialMenu.TutorialContinueClicked();

		PlayOnServerAgain("tom");
		Assert.Equal(TutorialStatus.Started, GVar.Instance.user.tutorial.tutorialStatus);
		Assert.Equal(TutorialStep.Step3, GVar.Instance.user.tutorial.currentStep);
		Host.RunSeconds(1f);
		// The skip must also be kept, so the second reconnect finds the tutorial finished and its
		// panel hidden.
		Menu<TutorialSubMenu>("TutorialSubMenu").TutorialSkipClicked();

		PlayOnServerAgain("tom");
		Assert.Equal(TutorialStatus.Finished, GVar.Instance.user.tutorial.tutorialStatus);
		Assert.False(Menu<TutorialSubMenu>("TutorialSubMenu").tutorialStepInfoObject.activeSelf);
	}

	[Fact]
	public void TappingOnAtABuildingStepWaitsForTheBuilding() {
		NewLocalGame();
		TutorialSubMenu tutorialMenu = Menu<TutorialSubMenu>("TutorialSubMenu");
		Tutorial tutorial = GVar.Instance.user.tutorial;
		// Jumps straight to the step that waits for the gold mine, without going through the
		// earlier steps.
		tutorial.JumpBackToStep(TutorialStep.GoldMine8);

		// the gold mine is not built: the tap does not pass the step
		tutorialMenu.TutorialContinueClicked();
		Assert.Equal(TutorialStep.GoldMine8, tutorial.currentStep);

		// The building added here is Base.BuildingType.OilWell, and once it exists the same tap
		// passes the step.
		GVar.Instance.playerBase.AddBuildingImmediately(Base.BuildingType.OilWell);
		Host.RunSeconds(1f);
		tutorialMenu.TutorialContinueClicked();
		Assert.Equal(TutorialStep.Resources1, tutorial.currentStep);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void TheTutorialGoesThroughEveryStepInOrderAndGivesItsBonusesOnce() {
		NewLocalGame();
		Tutorial tutorial = GVar.Instance.user.tutorial;
		int supplies = GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Supplies);
		TutorialStep previous = tutorial.currentStep;
		bool suppliesGiven = false;
		Transform medal = new GameObject("medalIcon").transform;
		medal.parent = ControllerHelper.inGameGUIController.medalsParent.transform;
		Vector3 medalPosition = medal.localPosition;

		while (tutorial.tutorialStatus == TutorialStatus.Started) {
			// what the player builds at these steps: the MG tower, then the gold mine whose gold the tutorial ages
			if (tutorial.currentStep == TutorialStep.MgTower1)
				GVar.Instance.playerBase.AddBuildingImmediately(Base.BuildingType.Turret);
			if (tutorial.currentStep == TutorialStep.GoldMine1)
				GVar.Instance.playerBase.AddBuildingImmediately(Base.BuildingType.OilWell);
			tutorial.GoToNextPhase();
			// The tutorial must advance by exactly one enum value per call, so its steps have to
			// be declared in order with no gaps.
			Assert.Equal(previous + 1, tutorial.currentStep);
			previous = tutorial.currentStep;
			if (tutorial.currentStep == TutorialStep.BuildTroops4) {
				// Reaching BuildTroops4 must have added 320 supplies on top of the starting
				// amount.
				Assert.Equal(supplies + 320, GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Supplies));
				suppliesGiven = true;
			}
		}

		Assert.True(suppliesGiven);
		Assert.Equal(TutorialStep.Ended, tutorial.currentStep);
		Assert.Equal(TutorialStatus.Finished, tutorial.tutorialStatus);
		// the medals go back down once
		Assert.Equal(medalPosition - new Vector3(0, AspectRatioHelper.IsUIRootIphoneHeight() ? 57 : 115, 0), medal.localPosition);
		tutorial.JumpBackToStep(TutorialStep.BuildTroops3);
		supplies = GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Supplies);
		// Passing the supplies step a second time after jumping back must not pay the 320 supplies
		// again.
		tutorial.GoToNextPhase();
		Assert.Equal(supplies, GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Supplies));
	}
}
