/*
 * Each parser removes every space from the name, matches it against the enum's member names
 * ignoring case, and returns the enum's NONE value when nothing matches, so callers never get an
 * exception for an unknown name.
 */
using System;

/// <summary>
/// Turns the names written in the CSV tables into the game's types
/// </summary>
public static class CSVNameHelper
{
	public static Base.BuildingType ParseBuildingTypeFromString(string inputString)
	{
		return ParseEnum(inputString, Base.BuildingType.NONE);
	}

	public static Base.BuildingType ParseBuildingTypeFromDecorationString(string inputString)
	{
		string name = RemoveSpaces(inputString);
		// Decoration names may be written without their prefix: "Tall Tree" becomes
		// "DecorationTallTree", while names already starting with Decoration or GiftBox stay as
		// they are.
		if (!name.StartsWith("Decoration", StringComparison.OrdinalIgnoreCase) && !name.StartsWith("GiftBox", StringComparison.OrdinalIgnoreCase))
		{
			name = "Decoration" + name;
		}
		return ParseEnum(name, Base.BuildingType.NONE);
	}

	public static UnitBase.UnitType ParseUnitTypeFromString(string inputString)
	{
		return ParseEnum(inputString, UnitBase.UnitType.NONE);
	}

	public static BattleCardBase.CardType ParseBattleCardTypeFromString(string inputString)
	{
		return ParseEnum(inputString, BattleCardBase.CardType.NONE);
	}

	public static bool TryParseDestroyableTypeFromString(string inputString, out DestroyableBase.DestroyableType destroyableType)
	{
		// Reports a miss through the return value rather than a default, so the caller picks what
		// to do.
		return Enum.TryParse<DestroyableBase.DestroyableType>(RemoveSpaces(inputString), true, out destroyableType) && Enum.IsDefined(typeof(DestroyableBase.DestroyableType), destroyableType);
	}

	private static T ParseEnum<T>(string inputString, T defaultValue) where T : struct
	{
		T result;
		// IsDefined rejects numeric text such as "7", which TryParse accepts even when no member
		// has that value.
		if (inputString != null && Enum.TryParse<T>(RemoveSpaces(inputString), true, out result) && Enum.IsDefined(typeof(T), result))
		{
			return result;
		}
		return defaultValue;
	}

	private static string RemoveSpaces(string inputString)
	{
		// Trim runs after the spaces are removed, so it still strips tabs and line ends, as in
		// "Oil Well\r" becoming "OilWell".
		return inputString.Replace(" ", string.Empty).Trim();
	}
}
