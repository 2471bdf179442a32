using UnityEngine;

/// <summary>
/// The month card (VIP) offer opened by the HUD's VIP button.
/// </summary>
public class MonthCardSubMenu : SubMenuBase
{
}
