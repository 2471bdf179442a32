using UnityEngine;

/// <summary>
/// The credits, opened from the settings: closing returns to the settings.
/// </summary>
public class CreditsSubMenu : SubMenuBase
{
	public void CloseCreditsButtonClicked()
	{
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Settings);
	}
}
