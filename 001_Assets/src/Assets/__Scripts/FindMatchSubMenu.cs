using UnityEngine;

/// <summary>
/// The attack menu opened by the HUD's attack button: closing it returns to the base.
/// </summary>
public class FindMatchSubMenu : SubMenuBase
{
	public void FindMatchCloseButtonClicked()
	{
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}
}
