using UnityEngine;

/// <summary>
/// Tells that the alliance war started or ended (ServerGUIBridge.warStartedInfo / warEndedInfo); the news is
/// consumed when the popup is closed.
/// </summary>
public class WarStartedEndedSubMenu : SubMenuBase
{
	public UILabel topicLabel;

	private bool isWarStartedMode = true;

	public void SetMode(bool warStarted)
	{
		isWarStartedMode = warStarted;
	}

	protected override void PopulateSubMenu()
	{
		topicLabel.text = isWarStartedMode ? TextManager.GetText("WAR_STARTED") : TextManager.GetText("WAR_ENDED");
	}

	public void CloseWarStartedEnded()
	{
		if (isWarStartedMode)
		{
			ServerGUIBridge.warStartedInfo = null;
		}
		else
		{
			ServerGUIBridge.warEndedInfo = null;
		}
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}
}
