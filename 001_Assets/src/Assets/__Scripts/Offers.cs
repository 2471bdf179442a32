using UnityEngine;

/// <summary>
/// The special offers shown over the attack menu.
/// </summary>
public static class Offers
{
	public const string offersUIName = "Offers";

	// the offers' panel goes away with the attack menu
	public static void deactivateOffersUI()
	{
		GameObject offersUI = GameObject.Find(offersUIName);
		if (offersUI != null)
		{
			offersUI.SetActive(false);
		}
	}
}
