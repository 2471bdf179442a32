/*
 * Runs one reusable confirmation popup in the editor for several prompts: removing an obstacle,
 * unlocking a terrain theme, confirming exit or save, and inactivity, break or lost-connection
 * notices. Each Set method fills the three labels and records the prompt in actionType. The OK and
 * close handlers later act on that stored value and reset it to NONE. The inactivity,
 * personal-break and connection-lost prompts all store TooLongInactive, so either button
 * disconnects and loads the main menu after a one-second delay.
 */
using System;
using UnityEngine;
using static Base;

public class EditorPopup : SubMenuBase
{
	public enum ActionType
	{
		NONE,
		RemoveObstacle,
		NotEnoughMedalsToRemove,
		UnlockTheme,
		ReallyExit,
		ReallySave,
		TooLongInactive
	}
	
	public UILabel topicTextLabel;
	public UILabel bodyTextLabel;
	
	public UILabel buttonTextLabel;
	
	/// <summary>
	/// Obstacle stored by SetRemoveObstacleAction; Update looks it up by id and HandleAction
	/// destroys it.
	/// </summary>
	private DestroyableBase removeDestroyable;
	
	public EditorController editorController;
	
	public Base.TerrainType terrainTypeToUnlock;
	
	public ActionType actionType;
	/// <summary>
	/// Optional second action that FinishWithMedalsOkClicked runs after actionType when it is not
	/// NONE.
	/// </summary>
	private ActionType additionalAction;
	
	/// <summary>
	/// While an obstacle prompt is open, this checks every frame whether the obstacle still exists
	/// in the player base, and closes the popup without acting if it is gone.
	/// </summary>
	private void Update() 
	{
		if (actionType == ActionType.RemoveObstacle)
		{
			DestroyableBase foundDestroyable = GVar.Instance.playerBase.GetDestroyableWithId(removeDestroyable.id);
			if (foundDestroyable==null)
			{
				HideSubMenu(true);
				actionType = ActionType.NONE;
				additionalAction = ActionType.NONE;
			}
		}
	}
	
	/// <summary>
	/// Each text setter swaps in the Asian font first when needed, so localized text renders; only
	/// the topic is uppercased.
	/// </summary>
	public void SetNewTopicText(string newText)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(topicTextLabel, editorController.asianFontLoader.LoadCorrectAsianFont());
		topicTextLabel.text = newText.ToUpper();
	}
	
	public void SetNewBodyText(string newText)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(bodyTextLabel, editorController.asianFontLoader.LoadCorrectAsianFont());
		bodyTextLabel.text = newText;
	}
	
	public void SetNewButtonText(string newText)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(buttonTextLabel, editorController.asianFontLoader.LoadCorrectAsianFont());
		buttonTextLabel.text = newText;
	}
	
	/// <summary>
	/// The close button still disconnects for the inactivity-type prompts, and for a theme unlock
	/// it reverts the pending theme swap.
	/// </summary>
	public void FinishWithMedalsCloseButtonClicked()
	{
		if (actionType==ActionType.TooLongInactive)
		{
			// The IsInvoking guard stops repeated clicks from disconnecting again or scheduling a
			// second main-menu load.
			if (!IsInvoking("LoadMainMenuDelayed"))
			{
				NetClient.Disconnect();
				Invoke("LoadMainMenuDelayed", 1.0f);
				GVar.lockedUserRetryCount = 0;
			}
		}
		else if (actionType == ActionType.UnlockTheme)
		{
			GameObject gui = GameObject.FindGameObjectWithTag("GUIController");
			gui.GetComponent<EditorController>().CancelThemeSwap();
		}
		
		HideSubMenu(true);
		actionType = ActionType.NONE;
		additionalAction = ActionType.NONE;
	}
	
	private void LoadMainMenuDelayed()
	{
		GVar.Instance.LoadMainMenu();
	}
	
	public void FinishWithMedalsOkClicked()
	{
		HideSubMenu(true);
		
		// If a level is already loading, the popup is hidden but actionType is left unchanged and
		// no action runs.
		if (Application.isLoadingLevel)
			return;
		
		bool isActionCompleted = false;
		
		if (HandleAction(actionType))
		{
			isActionCompleted = true;
		}
		
		if (additionalAction!=ActionType.NONE)
		{
			if (HandleAction(additionalAction))
			{
				isActionCompleted = true;
			}
		}
		
		// HandleAction returns false on every path, so this branch always runs and actionType is
		// cleared to NONE.
		if (isActionCompleted==false)
		{
			actionType = ActionType.NONE;
		}
		
		ResetActionValues();
	}
	
	/// <summary>
	/// Branches on the actionType field and returns false whatever the outcome; the NotEnoughMedals
	/// case for obstacles does nothing.
	/// </summary>
	public bool HandleAction(ActionType action)
	{
		if (actionType == ActionType.RemoveObstacle)
		{
			Debug.Log("Remove obstacle");
			
			ActionResult actionResult = removeDestroyable.InstantDesctruction();
			if (actionResult==ActionResult.NotEnoughMedals)
			{
			}
			else if (actionResult==ActionResult.Success)
			{
				editorController.HideRemoveDestroyableButton(true);
				
				// The medals notice appears only when destroying the obstacle yielded medals.
				if (removeDestroyable.medalsGotFromDestroyable > 0)
				{
					editorController.ShowWhiteNotificationText(string.Format(TextManager.GetText("YOU_FOUND_MEDALS"), removeDestroyable.medalsGotFromDestroyable));
				}
			}
		}
		else if (actionType == ActionType.UnlockTheme)
		{
			ActionResult actionResult = GVar.Instance.playerBase.UnlockTerrain(terrainTypeToUnlock);
			
			if (actionResult==ActionResult.NotEnoughMedals)
			{
				editorController.ShowWhiteNotificationText(TextManager.GetText("NOT_ENOUGH_MEDALS"));
				// For lack of medals, the unlock is abandoned and the theme swap the editor began
				// is reverted.
				GameObject gui = GameObject.FindGameObjectWithTag("GUIController");
				gui.GetComponent<EditorController>().CancelThemeSwap();
			}
			else if (actionResult==ActionResult.Success)
			{
				GameObject gui = GameObject.FindGameObjectWithTag("GUIController");
				// After a successful unlock, the theme-change timer is adjusted and the new
				// terrain is applied at once.
				gui.GetComponent<EditorController>().SetNextPossibleThemeChangeTimeToReasonableValue();
				GVar.Instance.playerBase.ChangeTerrain(terrainTypeToUnlock, false);
			}
		}
		else if (actionType == ActionType.ReallyExit)
		{
			editorController.RealExitButtonClicked();
		}
		else if (actionType == ActionType.ReallySave)
		{
			editorController.RealSaveMapButtonClicked();
		}
		else if (actionType == ActionType.TooLongInactive)
		{
			if (!IsInvoking("LoadMainMenuDelayed"))
			{
				NetClient.Disconnect();
				Invoke("LoadMainMenuDelayed", 1.0f);
				GVar.lockedUserRetryCount = 0;
			}
		}
		
		return false;
	}
	
	public void SetRemoveObstacleAction(DestroyableBase destroyable, int medalsPrice)
	{
		// Each Set method does nothing if its prompt is already showing, so repeated calls keep
		// the stored obstacle or theme in place.
		if (actionType!=ActionType.RemoveObstacle)
		{
			ShowSubMenu(true);
			SetNewTopicText(TextManager.GetText("TOPIC_REMOVE_OBSTACLE"));
			SetNewBodyText(TextManager.GetText("DESCRIPTION_REMOVE_OBSTACLE"));
			SetNewButtonText(medalsPrice.ToString() + StringHelper.medalsTag);
			actionType = ActionType.RemoveObstacle;
			
			removeDestroyable = destroyable;
		}
	}
	
	public void SetNotEnoughMedalsToRemove()
	{
		if (actionType!=ActionType.NotEnoughMedalsToRemove)
		{
			ShowSubMenu(true);
			SetNewTopicText(TextManager.GetText("NOT_ENOUGH_MEDALS"));
			SetNewBodyText(TextManager.GetText("NOT_ENOUGH_MEDALS_TO_REMOVE_OBSTACLE"));
			SetNewButtonText(TextManager.GetText("BUTTON_OK"));
			actionType = ActionType.NotEnoughMedalsToRemove;
		}
	}
	
	public void SetUnlockTheme(Base.TerrainType tt, int medalsPrice)
	{
		if (actionType!=ActionType.UnlockTheme)
		{
			ShowSubMenu(true);
			SetNewTopicText(TextManager.GetText("HEADER_UNLOCK_LAYOUT_THEME"));
			// A price below 20 shows the sale text with fixed format arguments; otherwise the body
			// names the theme.
			if (medalsPrice < 20)
				SetNewBodyText(string.Format(TextManager.GetText("WINTER_LAYOUT_SALE_POPUP"), 250, 1));
			else
				SetNewBodyText(string.Format(TextManager.GetText("UNLOCK_LAYOUT_THEME"), LocalizationHelper.GetThemeName(tt)));
			string colorTag = string.Empty;
			// Affordability is checked against the configured price in terrainPricesInMedals, not
			// medalsPrice; if the user cannot afford it, an NGUI color tag turns the button price
			// red.
			if (!GVar.Instance.user.CanAfford(new GameResource(GVar.Instance.terrainPricesInMedals[tt], GameResource.ResourceType.Medals)))
			{
				colorTag = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
			}
			SetNewButtonText(colorTag + medalsPrice.ToString() + StringHelper.medalsTag);
			actionType = ActionType.UnlockTheme;
			
			terrainTypeToUnlock = tt;
		}
	}
	
	public void SetReallyExit()
	{
		if (actionType!=ActionType.ReallyExit)
		{
			ShowSubMenu(true);
			SetNewTopicText(TextManager.GetText("REALLY_EXIT"));
			SetNewBodyText(TextManager.GetText("DESCRIPTION_REALLY_EXIT"));
			SetNewButtonText(TextManager.GetText("BUTTON_OK"));
			actionType = ActionType.ReallyExit;
		}
	}
	
	public void SetReallySave()
	{
		if (actionType!=ActionType.ReallySave)
		{
			ShowSubMenu(true);
			SetNewTopicText(TextManager.GetText("SAVE_CONFIRMATION"));
			SetNewBodyText(TextManager.GetText("DESCRIPTION_SAVE_CONFIRMATION"));
			SetNewButtonText(TextManager.GetText("BUTTON_OK"));
			actionType = ActionType.ReallySave;
		}
	}
	
	public void SetTooLongInactiveAction()
	{
		if (actionType!=ActionType.TooLongInactive)
		{
			ShowSubMenu(true);
			SetNewTopicText(TextManager.GetText("STILL_THERE"));
			SetNewBodyText(TextManager.GetText("STILL_THERE_DESCRIPTION"));
			SetNewButtonText(TextManager.GetText("BUTTON_OK"));
			actionType = ActionType.TooLongInactive;
		}
	}
	
	public void SetPersonalBreakJustActivatedAction()
	{
		// Stores TooLongInactive so OK or close disconnects and returns to the main menu; it will
		// not replace an inactivity or connection prompt already showing.
		if (actionType!=ActionType.TooLongInactive)
		{
			ShowSubMenu(true);
			SetNewTopicText(TextManager.GetText("TAKE_BREAK_TOPIC"));
			SetNewBodyText(string.Format(TextManager.GetText("TAKE_BREAK_DESCRIPTION"), GVar.Instance.personalBreakTimeoutInMinutes));
			SetNewButtonText(TextManager.GetText("BUTTON_OK"));
			actionType = ActionType.TooLongInactive;
		}
	}
	
	public void SetConnectionLostAction()
	{
		// Also stores TooLongInactive, so the restart button disconnects and reloads the main
		// menu.
		if (actionType!=ActionType.TooLongInactive)
		{
			ShowSubMenu(true);
			SetNewTopicText(TextManager.GetText("CONNECTION_LOST"));
			SetNewBodyText(TextManager.GetText("CONNECTION_LOST_DESCRIPTION"));
			SetNewButtonText(TextManager.GetText("BUTTON_RESTART"));
			actionType = ActionType.TooLongInactive;
		}
	}	
	
	/// <summary>
	/// Only additionalAction is cleared here; FinishWithMedalsOkClicked resets actionType itself.
	/// </summary>
	private void ResetActionValues()
	{
		additionalAction = ActionType.NONE;
	}
}
