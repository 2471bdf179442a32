using System;

/// <summary>
/// Blueprint bonus properties: the rows of one bonus in the blueprint bonus CSV, one row for each level
/// </summary>
public class BlueprintProperties
{
    private BlueprintType costType;
    private int price;
    private int lengthHours;
    private int[] increaseValues;
    private GameResource[] upgradeCosts;
    private byte[] researchCenterLevelRequirements;

    public BlueprintProperties(CSVArrayElement[] elements)
    {
        costType = BlueprintType.Blue;
        if (elements.Length > 0)
        {
            Enum.TryParse<BlueprintType>(elements[0].GetWithId("Cost type"), true, out costType);
            price = StringHelper.GetInt(elements[0].GetWithId("Price"));
            lengthHours = StringHelper.GetInt(elements[0].GetWithId("Length hours"));
        }

        increaseValues = new int[elements.Length];
        upgradeCosts = new GameResource[elements.Length];
        researchCenterLevelRequirements = new byte[elements.Length];
        for (int i = 0; i < elements.Length; i++)
        {
            increaseValues[i] = StringHelper.GetInt(elements[i].GetWithId("Increase %"));
            upgradeCosts[i] = new GameResource(StringHelper.GetInt(elements[i].GetWithId("Upgrade price")), StringHelper.ParseResourceTypeFrom(elements[i].GetWithId("Upgrade currency")));
            researchCenterLevelRequirements[i] = StringHelper.GetByte(elements[i].GetWithId("Research center level"));
        }
    }

    /// <summary>
    /// Kind of blueprints the bonus costs
    /// </summary>
    public BlueprintType GetCostType()
    {
        return costType;
    }

    /// <summary>
    /// Blueprints the bonus costs to start
    /// </summary>
    public int GetPrice()
    {
        return price;
    }

    public int GetLengthHours()
    {
        return lengthHours;
    }

    public byte GetMaxLevel()
    {
        return (byte)increaseValues.Length;
    }

    /// <summary>
    /// Bonus (%) of the level
    /// </summary>
    public int GetIncreaseValue(byte level)
    {
        if (level < 1 || level > increaseValues.Length)
        {
            return 0;
        }
        return increaseValues[level - 1];
    }

    /// <summary>
    /// Cost to upgrade the bonus to the level
    /// </summary>
    public GameResource GetUpgradeCost(byte level)
    {
        if (level < 1 || level > upgradeCosts.Length)
        {
            return GameResource.None();
        }
        return upgradeCosts[level - 1];
    }

    public byte GetResearchCenterLevelRequirement(byte level)
    {
        if (level < 1 || level > researchCenterLevelRequirements.Length)
        {
            return byte.MaxValue;
        }
        return researchCenterLevelRequirements[level - 1];
    }

    /// <summary>
    /// Highest level of the bonus that a research center of the level allows (0: none)
    /// </summary>
    public byte GetHighestLevelThatResearchCenterAllows(byte researchCenterLevel)
    {
        byte highest = 0;
        for (int i = 0; i < researchCenterLevelRequirements.Length; i++)
        {
            if (researchCenterLevelRequirements[i] <= researchCenterLevel)
            {
                highest = (byte)(i + 1);
            }
        }
        return highest;
    }
}
