/// <summary>
/// Kinds of daily missions, in the order of the rows of the daily missions CSV
/// </summary>
public enum DailyMissionType
{
    DestroyCollectors,
    DestroyStorageBuildings,
    DestroyDefenciveBuildings,
    DestroyHQs,
    StealCoins,
    StealSteel
}
