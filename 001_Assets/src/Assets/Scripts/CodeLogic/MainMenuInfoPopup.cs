/*
 * Drives a modal message popup. Each Set/Show method activates it, fills the topic, body and
 * button labels from TextManager keys, records an ActionType and lifts the parent panel to depth
 * 100. The OK handler acts on the recorded type: for TooLongInactive it disconnects and reloads
 * the main menu, and for OldVersion it opens a market URL. The close handler acts only on
 * TooLongInactive. Both handlers then clear the type, which reopens the setters' guards.
 */
using UnityEngine;

public class MainMenuInfoPopup : SubMenuBase
{
	public enum ActionType
	{
		NONE,
		TooLongInactive,
		OldVersion
	}
	
	public UILabel topicTextLabel;
	public UILabel bodyTextLabel;
	public UILabel buttonTextLabel;
	
	public ActionType actionType = ActionType.NONE;
	/// <summary>
	/// Second action that OK runs after actionType; it is reset to NONE after every OK and every
	/// close.
	/// </summary>
	private ActionType additionalAction = ActionType.NONE;
	
	void Start ()
	{
	}
	
	/// <summary>
	/// Topic text is shown in uppercase. Like the other setters, this one first swaps in the Asian
	/// font when needed and needs an AsianFontLoader object in the scene.
	/// </summary>
	public void SetNewTopicText(string newText)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(topicTextLabel, GameObject.Find("AsianFontLoader").GetComponent<AsianFontLoader>().LoadCorrectAsianFont());
		topicTextLabel.text = newText.ToUpper();
	}
	
	public void SetNewBodyText(string newText)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(bodyTextLabel, GameObject.Find("AsianFontLoader").GetComponent<AsianFontLoader>().LoadCorrectAsianFont());
		bodyTextLabel.text = newText;
	}
	
	public void SetNewButtonText(string newText)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(buttonTextLabel, GameObject.Find("AsianFontLoader").GetComponent<AsianFontLoader>().LoadCorrectAsianFont());
		buttonTextLabel.text = newText;
	}
	
	public void FinishWithMedalsCloseButtonClicked()
	{
		Debug.Log("CLOSED!");
		// Closing an OldVersion message only dismisses it. Both fields are cleared afterwards so
		// the next Set call passes its guard.
		if(actionType == ActionType.TooLongInactive)
		{
			Debug.Log ("FinishWithMedalsCloseButtonClickedDisconnect");
			NetClient.Disconnect(); 
			GVar.Instance.LoadMainMenu();
			GVar.lockedUserRetryCount = 0;
		}
		
		actionType = ActionType.NONE;
		additionalAction = ActionType.NONE;
	}
	
	public void FinishWithMedalsOkClicked()
	{
		Debug.Log("OK!");
	
		// Returning here leaves actionType untouched, so a click during a load changes nothing.
		if(Application.isLoadingLevel) //this can happen if you click OK without an animation whatever while loading the level with OK
			return;
		
		bool forcedLoad = false;
		// HandleAction returns false on every path, so forcedLoad stays false and actionType
		// returns to NONE once the action has run.
		if(HandleAction(actionType))
		{
			forcedLoad = true;
		}
		if(additionalAction!=ActionType.NONE && HandleAction(additionalAction))
		{
			forcedLoad = true;
		}
		if(!forcedLoad)
		{
			actionType = ActionType.NONE;
		}
		ResetActionValues();
	}
	
	public bool HandleAction(ActionType action)
	{
		// Branches on the stored actionType; with NONE, neither branch runs.
		if(actionType == ActionType.TooLongInactive)
		{
			Debug.Log ("HANDLE ACTION DISCONNECT!");
			NetClient.Disconnect();
			GVar.Instance.LoadMainMenu();
			GVar.lockedUserRetryCount = 0;
		}
		else if(actionType == ActionType.OldVersion)
		{
			Application.OpenURL("market://details?id=com.example.strategygame.android");
		}
		
		return false;
	}
	
	public void SetConnectionLostAction()
	{
		this.gameObject.SetActive(true);
		// Connection lost, under attack, locked, banned, break, could-not-connect and no-internet
		// all record TooLongInactive. The first of these to arrive keeps its texts until close or
		// OK clears the type, though the popup is still reactivated.
		if(actionType != ActionType.TooLongInactive)
		{
			SetNewTopicText(TextManager.GetText("CONNECTION_LOST"));
			SetNewBodyText(TextManager.GetText("CONNECTION_LOST_DESCRIPTION"));
			SetNewButtonText(TextManager.GetText("BUTTON_RESTART"));
			actionType = ActionType.TooLongInactive;
			// Depth 100 draws this panel above NGUI panels with lower depth.
			targetParent.GetComponent<UIPanel>().depth = 100;
		}
	}
	
	public void SetUnderAttackAction()
	{
		this.gameObject.SetActive(true);
		if(actionType != ActionType.TooLongInactive)
		{
			SetNewTopicText(TextManager.GetText("UNDER_ATTACK"));
			SetNewBodyText(TextManager.GetText("UNDER_ATTACK_DESCRIPTION"));
			SetNewButtonText(TextManager.GetText("BUTTON_RETRY"));
			actionType = ActionType.TooLongInactive;
			targetParent.GetComponent<UIPanel>().depth = 100;
		}
	}
	
	public void SetLockedAction()
	{
		this.gameObject.SetActive(true);
		if(actionType != ActionType.TooLongInactive)
		{
			SetNewTopicText(TextManager.GetText("LOGGED_IN"));
			SetNewBodyText(TextManager.GetText("LOGGED_IN_DESCRIPTION"));
			SetNewButtonText(TextManager.GetText("BUTTON_RETRY"));
			actionType = ActionType.TooLongInactive;
			targetParent.GetComponent<UIPanel>().depth = 100;
		}
	}
	
	public void SetOldVersionAction()
	{
		this.gameObject.SetActive(true);
		// This guard checks only OldVersion, so it replaces a TooLongInactive message on screen.
		if(actionType != ActionType.OldVersion)
		{
			SetNewTopicText(TextManager.GetText("NEW_VERSION"));
			SetNewBodyText(TextManager.GetText("NEW_VERSION_DESCRIPTION"));
			SetNewButtonText(TextManager.GetText("BUTTON_OK"));
			actionType = ActionType.OldVersion;
			targetParent.GetComponent<UIPanel>().depth = 100;
		}
	}

	public void SetBannedAction()
	{
		this.gameObject.SetActive(true);
		if(actionType != ActionType.TooLongInactive)
		{
			SetNewTopicText(TextManager.GetText("BANNED"));
			// The stored userId is appended straight after the description; "0" is used when none
			// is saved.
			SetNewBodyText(TextManager.GetText("BANNED_DESCRIPTION") + PlayerPrefs.GetString(PlayerPrefsKeys.userId, "0"));
			SetNewButtonText(TextManager.GetText("BUTTON_OK"));
			actionType = ActionType.TooLongInactive;
			targetParent.GetComponent<UIPanel>().depth = 100;
		}
	}

	public void SetPersonalBreakLoginAction()
	{
		this.gameObject.SetActive(true);
		if(actionType != ActionType.TooLongInactive)
		{
			SetNewTopicText(TextManager.GetText("TAKE_BREAK_TOPIC"));
			SetNewBodyText(TextManager.GetText("TAKE_BREAK_DESCRIPTION2"));
			SetNewButtonText(TextManager.GetText("BUTTON_OK"));
			actionType = ActionType.TooLongInactive;
			targetParent.GetComponent<UIPanel>().depth = 100;
		}
	}

	public void ShowCouldNotConnect()
	{
		this.gameObject.SetActive(true);
		if(actionType != ActionType.TooLongInactive)
		{
			SetNewTopicText(TextManager.GetText("CONNECTION_ERROR"));
			SetNewBodyText(TextManager.GetText("CONNECTION_ERROR_DESCRIPTION"));
			SetNewButtonText(TextManager.GetText("BUTTON_TRY_AGAIN"));
			actionType = ActionType.TooLongInactive;
			targetParent.GetComponent<UIPanel>().depth = 100;
		}
	}
	
	public void ShowNotConnectedToInternet()
	{
		this.gameObject.SetActive(true);
		if(actionType != ActionType.TooLongInactive)
		{
			SetNewTopicText(TextManager.GetText("NO_INTERNET_CONNECTION"));
			SetNewBodyText(TextManager.GetText("NO_INTERNET_CONNECTION_DESCRIPTION"));
			SetNewButtonText(TextManager.GetText("BUTTON_TRY_AGAIN"));
			actionType = ActionType.TooLongInactive;
			targetParent.GetComponent<UIPanel>().depth = 100;
		}
	}

	private void ResetActionValues()
	{
		// Only additionalAction is cleared here; the OK handler clears actionType itself when no
		// load was forced.
		additionalAction = ActionType.NONE;
	}
}
