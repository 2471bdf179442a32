using UnityEngine;

/// <summary>
/// The attack menu opened by the HUD's attack button: a match against an enemy the server finds (the battle scene asks
/// for it) or a campaign's mission, or closing it returns to the base.
/// </summary>
public class FindMatchSubMenu : SubMenuBase
{
	private float attackButtonLastClickTime;
	private float findMatchSubMenuLastClickTime;
	private bool isSceneChangeStarted = false;

	/// <summary>
	/// The HUD's attack button.
	/// </summary>
	public void AttackButtonClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref attackButtonLastClickTime))
		{
			return;
		}

		if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
		{
			return;
		}

		// if clicked on context menu building, reset building pos..
		if (ControllerHelper.touchClicker != null)
		{
			ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
		}

		parentScript.PressCancelIfOkAndCancelIsOpen();

		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.FindMatch);
	}

	/// <summary>
	/// Find a match: with trained troops, to the battle scene after the black clouds.
	/// </summary>
	public void FindMatchButtonClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref findMatchSubMenuLastClickTime))
		{
			return;
		}

		if (!GVar.Instance.playerBase.IsThereAtLeastOneTrainedUnitSlot())
		{
			parentScript.ShowRedNotificationText(ActionResult.YouCannotAttackWithoutUnits);
			return;
		}

		parentScript.FadeInBlackClouds(true);
		Invoke("GoToBattle", parentScript.GetSceneChangeFadeInTime());
	}

	/// <summary>
	/// A campaign's button (named after the campaign's number): its highest unlocked mission, against the mission's base.
	/// </summary>
	public void CampaignButtonClicked(GameObject button)
	{
		if (!GVar.Instance.playerBase.IsThereAtLeastOneTrainedUnitSlot())
		{
			parentScript.ShowRedNotificationText(ActionResult.YouCannotAttackWithoutUnits);
			return;
		}

		int campaignIndex = int.Parse(button.name.Substring(button.name.LastIndexOf(' ') + 1)) - 1;
		GVar.Instance.singlePlayerBattle = true;
		GVar.Instance.battleController.singlePlayerCampaignIndex = campaignIndex;
		GVar.Instance.battleController.singlePlayerMissionIndex = GVar.Instance.user.singlePlayerCampaigns[campaignIndex].FindHighestUnlockedMission();
		FindMatchButtonClicked();
	}

	public void GoToBattle()
	{
		if (isSceneChangeStarted)
		{
			return;
		}

		isSceneChangeStarted = true;
		GVar.Instance.saveSystem.SetCurrentSaveSlotNumber(2);
		GVar.Instance.goingToBattle = true;
		GVar.Instance.enemyLoadedFromServer = false;
		Application.LoadLevel(SceneHelper.GetNameOfNextSceneToLoad());
	}

	public void FindMatchCloseButtonClicked()
	{
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}
}
