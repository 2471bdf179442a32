/*
 * Shared Unity colours for texts, resources and alliance markings, plus their conversion to NGUI
 * colour tags. ColorToNguiHex writes each channel as two lowercase hex digits inside square
 * brackets, and GetColorFromResource maps a resource type to its colour with plain white as the
 * fallback.
 */
using UnityEngine;

/// <summary>
/// The game's text colours, as colours and as NGUI colour tags ("[rrggbb]" before a text)
/// </summary>
public static class ColorHelper
{
	public static readonly Color positiveGreen = new Color(0.4f, 0.9f, 0.2f);
	public static readonly Color negativeRed = new Color(1.0f, 0.2f, 0.2f);
	public static readonly Color upgradeOrange = new Color(1.0f, 0.6f, 0.0f);
	public static readonly Color upgradeAddColor = new Color(0.4f, 0.9f, 0.2f);
	public static readonly Color nameYellow = new Color(1.0f, 0.85f, 0.2f);
	public static readonly Color levelGreen = new Color(0.6f, 1.0f, 0.4f);
	public static readonly Color reinforcementBlue = new Color(0.3f, 0.7f, 1.0f);
	public static readonly Color warMasterForBlueBGColor = new Color(1.0f, 0.8f, 0.0f);
	public static readonly Color warMasterForBlackBGColor = new Color(1.0f, 0.7f, 0.1f);
	public static readonly Color ownAllianceColor = new Color(0.3f, 0.8f, 1.0f);
	public static readonly Color enemyAllianceColor = new Color(1.0f, 0.3f, 0.3f);
	public static readonly Color boardPlayerNameAndTime = new Color(0.7f, 0.7f, 0.7f);
	public static readonly Color tutorialTextHighlight = new Color(1.0f, 0.85f, 0.2f);
	public static readonly Color plainWhite = Color.white;
	
	public static readonly Color coinsColor = new Color(1.0f, 0.85f, 0.2f);
	public static readonly Color suppliesColor = new Color(0.75f, 0.8f, 0.85f);
	public static readonly Color allianceMoneyColor = new Color(0.3f, 0.8f, 1.0f);
	public static readonly Color medalsColor = new Color(1.0f, 0.6f, 0.0f);
	
	/// <summary>
	/// Static readonly fields are initialised in textual order, so these tags read colours that are
	/// already set; positiveGreen gives "[66e633]".
	/// </summary>
	public static readonly string positivePopupText = ColorToNguiHex(positiveGreen);
	public static readonly string AlliancePopupText = ColorToNguiHex(ownAllianceColor);
	
	public static string ColorToNguiHex(Color color)
	{
		// Alpha is left out: the tag carries only red, green and blue.
		return "[" + ToHexByte(color.r) + ToHexByte(color.g) + ToHexByte(color.b) + "]";
	}
	
	private static string ToHexByte(float channel)
	{
		// Clamp01 keeps out-of-range channels between 00 and ff; e.g. 0.9 times 255 is 229.5,
		// rounded to 230 and written as "e6".
		return Mathf.RoundToInt(Mathf.Clamp01(channel) * 255.0f).ToString("x2");
	}
	
	public static Color GetColorFromResource(GameResource.ResourceType type)
	{
		switch (type)
		{
			case GameResource.ResourceType.Coins:
				return coinsColor;
			case GameResource.ResourceType.Supplies:
				return suppliesColor;
			case GameResource.ResourceType.AllianceMoney:
				return allianceMoneyColor;
			case GameResource.ResourceType.Medals:
				return medalsColor;
			default:
				// Any other resource type gets plain white.
				return plainWhite;
		}
	}
}
