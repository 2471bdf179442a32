using UnityEngine;

/// <summary>
/// The settings menu opened from the HUD.
/// </summary>
public class SettingsSubMenu : SubMenuBase
{
	public void CloseSettingsButtonClicked()
	{
		PlayerPrefs.Save();
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}
}
