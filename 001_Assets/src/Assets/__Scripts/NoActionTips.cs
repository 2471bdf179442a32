using UnityEngine;

/// <summary>
/// The tip shown when the player has done nothing for a while in the base: the controller's timer (another thread)
/// sets setToShow, and the tip opens on the next frame while the base's HUD is showing.
/// </summary>
public class NoActionTips : SubMenuBase
{
	[HideInInspector] public bool setToShow = false;

	void Update()
	{
		if (setToShow && parentScript != null && parentScript.GetCurrentState() == InGameGUIController.InGameGUIState.Basic)
		{
			setToShow = false;
			parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.NoActionTips);
		}
	}

	public void CloseNoActionTipsClicked()
	{
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}
}
