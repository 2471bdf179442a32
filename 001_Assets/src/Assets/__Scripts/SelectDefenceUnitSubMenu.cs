using UnityEngine;

/// <summary>
/// The reserve building's menu where the defending unit type is chosen.
/// </summary>
public class SelectDefenceUnitSubMenu : SubMenuBase
{
	private BuildingBase reserveBuilding;

	public void DoSelectDefenceUnitAction(BuildingBase building)
	{
		reserveBuilding = building;
		parentScript.HideContextMenu(true);
	}

	public void SelectDefenceUnitCloseButtonClicked()
	{
		reserveBuilding = null;
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}
}
