/// <summary>
/// Destroyable properties (rocks, ruins, trees): one row of the destroyables CSV
/// </summary>
public class DestroyableProperties
{
    private int size;
    private int xpAmount;
    private int startCount;
    private int destructPrice;
    private GameResource.ResourceType costResourceType;
    private int destructTimeInSeconds;

    /// <summary>
    /// Reads the row by column name. The destruct cost is split into an amount (GetDestructPrice)
    /// and a currency (GetCostResourceType), with no combined GameResource getter here.
    /// </summary>
    public DestroyableProperties(CSVArrayElement element)
    {
        size = StringHelper.GetInt(element.GetWithId("Size"));
        xpAmount = StringHelper.GetInt(element.GetWithId("XP"));
        startCount = StringHelper.GetInt(element.GetWithId("Start count"));
        destructPrice = StringHelper.GetInt(element.GetWithId("Price"));
        costResourceType = StringHelper.ParseResourceTypeFrom(element.GetWithId("Currency"));
        // The time cell is turned into seconds by the same StringHelper.ParseTimeInSecondFrom that
        // BuildingProperties uses for build and boost times.
        destructTimeInSeconds = StringHelper.ParseTimeInSecondFrom(element.GetWithId("Destruct time"));
    }

    public int GetSize()
    {
        return size;
    }

    public int GetXpAmount()
    {
        return xpAmount;
    }

    /// <summary>
    /// How many are placed on the map of a new game
    /// </summary>
    public int GetStartCount()
    {
        return startCount;
    }

    public int GetDestructPrice()
    {
        return destructPrice;
    }

    public GameResource.ResourceType GetCostResourceType()
    {
        return costResourceType;
    }

    public int GetDestructTimeInSeconds()
    {
        return destructTimeInSeconds;
    }
}
