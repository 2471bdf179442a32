/*
 * Drives the base's in-game GUI the way a player would, through the start menu, screen taps and
 * state changes, then reads back labels and sub-menu visibility. NewLocalGame brings the
 * controller to its Basic state. TapBuilding turns a building's map position into a screen point
 * so the touch clicker selects it. ActiveContextButtonTexts lists what the context menu offers
 * after UpdateContextMenuItems. Every test starts from a reset Host and GVar with a fresh data
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The base's in-game GUI (J6, J7): the HUD over the user's amounts, the context menu's buttons by the building's state,
// the controller's states.
[Collection("Engine")]
public class HudTests : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "hud-tests-" + Guid.NewGuid().ToString("N"));

	public HudTests() {
		Host.Reset();
		Host.SetDataPath(folder);
		GVar.Clean();
		Scenes.RegisterAll();
	}

	public void Dispose() {
		GVar.Clean();
		Host.Reset();
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	// From the start menu, "New local game" into the base, until the controller's DelayedStart is done.
	static InGameGUIController NewLocalGame() {
		Host.LoadScene(Scenes.StartMenu);
		Host.RunFrames(1);
		Program.Run("click New local game");
		// One simulated second gives the controller's delayed start time to finish before its
		// state is checked.
		Host.RunSeconds(1f);
		InGameGUIController gui = ControllerHelper.inGameGUIController;
		Assert.NotNull(gui);
		Assert.Equal(InGameGUIController.InGameGUIState.Basic, gui.GetCurrentState());
		return gui;
	}

	static string Amount(int amount) {
		// Amounts are formatted the way the HUD shows them, so labels can be compared as plain
		// strings.
		return StringHelper.GetSpaceToResourceAmount(amount.ToString());
	}

	static BuildingBase Building(Base.BuildingType type) {
		return GVar.Instance.playerBase.baseBuildings.First(b => b.buildingType == type);
	}

	// A tap on the middle of the building's blocks where the camera shows them: the touch clicker selects it and opens
	// the context menu.
	static void TapBuilding(BuildingBase building) {
		int size = GVar.Instance.GetBuildingSize(building.buildingType);
		// Offsetting by half the size on x and z aims at the centre of the footprint. For example,
		// a size of 4 adds (2, 0, 2) to the building's corner.
		Vector3 world = ControllerHelper.touchClicker.GetBuildingWithId(building.id).transform.position + new Vector3(size / 2f, 0f, size / 2f);
		Vector3 screen = ControllerHelper.mainCamera.WorldToScreenPoint(world);
		// Screen coordinates are truncated to whole pixels for the tap command.
		Program.Run("tap " + (int)screen.x + " " + (int)screen.y);
		Host.RunFrames(5);
	}

	static string[] ActiveContextButtonTexts(InGameGUIController gui) {
		// Only active buttons count, and each one's text is read from its "Label - Bot" child
		// label.
		return gui.contextButtons.Where(b => b.activeSelf)
			.Select(b => b.transform.Find("Label - Bot").GetComponent<UILabel>().text).ToArray();
	}

	[Fact]
	public void HudShowsTheUsersAmountsAndFollowsThem() {
		InGameGUIController gui = NewLocalGame();
		User user = GVar.Instance.user;

		Assert.Equal(Amount(user.coins), gui.coinLabel.text);
		Assert.Equal(Amount(user.supplies), gui.supplyLabel.text);
		Assert.Equal(Amount(user.medals), gui.medalLabel.text);
		Assert.Equal(TextManager.GetText("MAX_COLON") + Amount(GVar.Instance.playerBase.maxCoinsStorage), gui.coinMaxLabel.text);
		Assert.Equal(GVar.Instance.playerBase.GetFreeEngineers() + "/" + GVar.Instance.playerBase.CountConstructionYards(), gui.engineersLabel.text);
		Assert.Equal(GVar.Instance.GetExperienceLevel(user.xp).ToString(), gui.levelNumber.text);

		user.coins -= 100;
		user.medals += 5;
		// One frame is enough for the labels to pick up the changed user amounts.
		Host.RunFrames(1);

		Assert.Equal(Amount(user.coins), gui.coinLabel.text);
		Assert.Equal(Amount(user.medals), gui.medalLabel.text);
	}

	[Fact]
	public void ContextMenuOfABuildingBeingUpgradedOffersFinishNowAndCancelInsteadOfUpgrade() {
		InGameGUIController gui = NewLocalGame();
		GVar.Instance.user.tutorial.EndTutorial();
		// Filling both storages makes the HQ upgrade affordable, so Upgrade can return Success.
		GVar.Instance.user.coins = GVar.Instance.playerBase.maxCoinsStorage;
		GVar.Instance.user.supplies = GVar.Instance.playerBase.maxSupplyStorage;
		BuildingBase hq = Building(Base.BuildingType.HQ);
		// The tap comes first so that the context menu belongs to the HQ when it is rebuilt after
		// the upgrade starts.
		TapBuilding(hq);
		Assert.Equal(ActionResult.Success, hq.Upgrade());
		gui.UpdateContextMenuItems();

		string[] buttons = ActiveContextButtonTexts(gui);
		Assert.Contains(TextManager.GetText("CONTEXT_FINISH_NOW"), buttons);
		Assert.Contains(TextManager.GetText("CONTEXT_CANCEL"), buttons);
		Assert.DoesNotContain(TextManager.GetText("CONTEXT_UPGRADE"), buttons);
	}

	[Fact]
	public void StatesShowOneSubMenuAtATimeAndPopReturnsToThePreviousOne() {
		InGameGUIController gui = NewLocalGame();

		gui.ChangeStateTo(InGameGUIController.InGameGUIState.Shop);
		Host.RunSeconds(1f);
		Assert.True(gui.shopSubMenu.targetParent.activeSelf);

		// Pushing keeps Shop underneath, which is why popState returns to Shop rather than Basic.
		gui.pushState(InGameGUIController.InGameGUIState.Settings);
		Host.RunSeconds(1f);
		Assert.Equal(InGameGUIController.InGameGUIState.Settings, gui.GetCurrentState());
		Assert.False(gui.shopSubMenu.targetParent.activeSelf);
		Assert.True(gui.settingsSubMenu.targetParent.activeSelf);

		gui.popState();
		Host.RunSeconds(1f);
		Assert.Equal(InGameGUIController.InGameGUIState.Shop, gui.GetCurrentState());
		Assert.False(gui.settingsSubMenu.targetParent.activeSelf);

		gui.ForceChangeStateToWithOutAnimation(InGameGUIController.InGameGUIState.Basic);
		// No frames run after the forced change, so the shop must be hidden at once, with no
		// animation.
		Assert.False(gui.shopSubMenu.targetParent.activeSelf);
	}
}
