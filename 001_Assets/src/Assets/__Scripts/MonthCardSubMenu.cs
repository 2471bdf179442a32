using UnityEngine;

/// <summary>
/// The month card (VIP) offer opened by the HUD's VIP button.
/// </summary>
public class MonthCardSubMenu : SubMenuBase
{
	public void BuyMonthCardButtonClicked()
	{
		IAPAgent.PurchaseVip();
	}

	public void CloseMonthCardButtonClicked()
	{
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}
}
