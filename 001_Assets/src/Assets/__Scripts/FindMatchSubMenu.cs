using UnityEngine;

/// <summary>
/// The attack menu opened by the HUD's attack button: a match against an enemy the server finds (the battle scene asks
/// for it), or closing it returns to the base.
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
