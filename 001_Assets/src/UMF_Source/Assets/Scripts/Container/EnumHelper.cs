/*
 * Static helpers that share one Random: an in-place shuffle, a random, first or last value of an
 * enum, a test for the four mine building types, and the "not enough" ActionResult for a resource
 * type.
 */
using System;

/// <summary>
/// Enum helper
/// </summary>
public static class EnumHelper
{
    private static readonly Random random = new Random();

    /// <summary>
    /// Shuffles the array in place
    /// </summary>
    public static void Shuffle<T>(T[] array)
    {
        // Fisher–Yates shuffle from the end: Next(i + 1) gives 0..i, so each slot swaps with
        // itself or an earlier one; for 3 items, i=2 picks j in 0..2, then i=1 picks 0..1. Arrays
        // of length 0 or 1 stay unchanged.
        for (int i = array.Length - 1; i > 0; i--)
        {
            int j = random.Next(i + 1);
            T temp = array[i];
            array[i] = array[j];
            array[j] = temp;
        }
    }

    /// <summary>
    /// A random value of the enum
    /// </summary>
    public static T RandomEnumValue<T>()
    {
        Array values = Enum.GetValues(typeof(T));
        return (T)values.GetValue(random.Next(values.Length));
    }

    public static byte GetFirstElementAsByte<T>()
    {
        // GetValues lists the values sorted by value, so this is the smallest one (for
        // DailyMissionType, 0) and the last one below is the largest (5); Convert.ToByte throws if
        // the value is outside 0..255.
        Array values = Enum.GetValues(typeof(T));
        return Convert.ToByte(values.GetValue(0));
    }

    public static byte GetLastElementAsByte<T>()
    {
        Array values = Enum.GetValues(typeof(T));
        return Convert.ToByte(values.GetValue(values.Length - 1));
    }

    public static bool IsBuildingMine(Base.BuildingType buildingType)
    {
        return buildingType == Base.BuildingType.AAMine
            || buildingType == Base.BuildingType.APMine
            || buildingType == Base.BuildingType.ATMine
            || buildingType == Base.BuildingType.EMPMine;
    }

    /// <summary>
    /// The "not enough" result for a resource the player lacks
    /// </summary>
    public static ActionResult GetActionResultFromResourceType(GameResource.ResourceType resourceType)
    {
        switch (resourceType)
        {
        case GameResource.ResourceType.Coins:
            return ActionResult.NotEnoughCoins;
        case GameResource.ResourceType.Supplies:
            return ActionResult.NotEnoughSupplies;
        case GameResource.ResourceType.AllianceMoney:
            return ActionResult.NotEnoughAllianceMoney;
        // Every type besides the three named above, Medals among them, ends here.
        default:
            return ActionResult.NotEnoughMedals;
        }
    }
}
