using UnityEngine;

/// <summary>
/// The popup shown when the player's VIP month card has run out (InGameGUIState.VipTimeout); closing it returns to the base.
/// </summary>
public class VipTimeoutMenu : SubMenuBase
{
	public void closeVipTimeout()
	{
		if (parentScript != null
			&& parentScript.GetCurrentState() == InGameGUIController.InGameGUIState.VipTimeout)
		{
			parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
		}
	}
}
