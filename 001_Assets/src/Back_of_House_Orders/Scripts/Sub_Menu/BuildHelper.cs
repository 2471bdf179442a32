/// <summary>
/// Settings of this build of the game
/// </summary>
public static class BuildHelper
{
    /// <summary>
    /// A release build keeps its saves on the server only (no local save files) and hides the items listed below
    /// </summary>
    public static bool isReleaseMode = false;

    /// <summary>
    /// The demo build starts with the demo player's name
    /// </summary>
    public static bool isZalrizoBuildMode = false;

    /// <summary>
    /// Logs the damage of each hit
    /// </summary>
    public static bool useHitDamageDebug = false;

    /// <summary>
    /// Highest level of the HQ and so of every building
    /// </summary>
    public static readonly byte maxBuildingLevel = 10;

    /// <summary>
    /// Buildings not offered in a release build
    /// </summary>
    public static Base.BuildingType[] hideTheseBuildings = new Base.BuildingType[0];

    /// <summary>
    /// Terrains not offered in a release build
    /// </summary>
    public static Base.TerrainType[] doNotShowTheseTerrainWithRelease = new Base.TerrainType[0];
}
