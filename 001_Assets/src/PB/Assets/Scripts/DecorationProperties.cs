/// <summary>
/// Decoration properties: one row of the decorations CSV (decorations have no levels)
/// </summary>
public class DecorationProperties
{
    private int buildPrice;
    private GameResource.ResourceType costResourceType;
    private byte xpLevelRequirement;
    private byte[] maxAmount;

    public DecorationProperties(CSVArrayElement element)
    {
        buildPrice = StringHelper.GetInt(element.GetWithId("Price"));
        costResourceType = StringHelper.ParseResourceTypeFrom(element.GetWithId("Currency"));
        xpLevelRequirement = StringHelper.GetByte(element.GetWithId("XP level"));

        // the same amount on every HQ level
        byte amount = StringHelper.GetByte(element.GetWithId("Max amount"));
        maxAmount = new byte[Base.maxHqLevel];
        for (int i = 0; i < maxAmount.Length; i++)
        {
            maxAmount[i] = amount;
        }
    }

    public int GetBuildPrice()
    {
        return buildPrice;
    }

    public GameResource.ResourceType GetCostResourceType()
    {
        return costResourceType;
    }

    public GameResource GetBuildCost()
    {
        return new GameResource(buildPrice, costResourceType);
    }

    /// <summary>
    /// Experience level of the player that unlocks the decoration
    /// </summary>
    public byte GetXpLevelRequirement()
    {
        return xpLevelRequirement;
    }

    public byte[] GetMaxAmount()
    {
        return maxAmount;
    }
}
