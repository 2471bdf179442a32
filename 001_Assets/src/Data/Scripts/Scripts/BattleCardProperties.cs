/// <summary>
/// Holds a battle card's stats, parsed once from a CSV row and read back through getters. The
/// constructor reads single values from named columns of the row through StringHelper and parses
/// three extra string arrays into development prices, upgrade prices and upgrade factors. The
/// getters index these arrays by card level: development prices start at level 1 and upgrades at
/// level 2.
/// </summary>
public class BattleCardProperties
{
    private int durationInSeconds;

    private int developmentTimeInSeconds;

    private int[] developmentPrice;

    private GameResource.ResourceType costResourceType;

    private float areaRadius;

    private float effectValue;

    private int[] upgradePricesInCp;

    private float[] upgradeFactor;

    public BattleCardProperties(CSVArrayElement arrayElement, string[] developmentPrices, string[] upgradePrices, string[] upgradeFactors)
    {
        this.durationInSeconds = StringHelper.ParseTimeInSecondFrom(arrayElement.GetWithId("Duration"));
        this.developmentTimeInSeconds = StringHelper.ParseTimeInSecondFrom(arrayElement.GetWithId("Time"));
        // Index 0 holds the base Price column and the extra development prices follow it, so this
        // array is one element longer than developmentPrices.
        this.developmentPrice = new int[developmentPrices.Length + 1];
        this.developmentPrice[0] = StringHelper.GetInt(arrayElement.GetWithId("Price"));
        this.costResourceType = StringHelper.ParseResourceTypeFrom(arrayElement.GetWithId("Currency"));
        this.areaRadius = StringHelper.GetFloat(arrayElement.GetWithId("Radius"));
        this.effectValue = StringHelper.GetFloat(arrayElement.GetWithId("Effectvalue"));
        for (int i = 0; i < developmentPrices.Length; i++)
        {
            this.developmentPrice[i + 1] = StringHelper.GetInt(developmentPrices[i]);
        }
        this.upgradePricesInCp = new int[upgradePrices.Length];
        for (int j = 0; j < upgradePrices.Length; j++)
        {
            this.upgradePricesInCp[j] = StringHelper.GetInt(upgradePrices[j]);
        }
        this.upgradeFactor = new float[upgradeFactors.Length];
        for (int k = 0; k < upgradeFactors.Length; k++)
        {
            this.upgradeFactor[k] = StringHelper.GetFloat(upgradeFactors[k]);
        }
    }

    public int GetDurationInSeconds()
    {
        return this.durationInSeconds;
    }

    public int GetDevelopmentTimeInSeconds()
    {
        return this.developmentTimeInSeconds;
    }

    public int GetDevelopmentPrice(byte ofLevel)
    {
        // Level 1 reads the base price at index 0, and level n reads entry n - 1, so ofLevel must
        // be at least 1.
        return this.developmentPrice[(int)(ofLevel - 1)];
    }

    public GameResource.ResourceType GetCostResourceType()
    {
        return this.costResourceType;
    }

    public float GetAreaRadius()
    {
        return this.areaRadius;
    }

    public float GetEffectValue()
    {
        return this.effectValue;
    }

    public int GetUpgradePrice(byte ofLevel)
    {
        // The upgrade tables start at level 2: level 2 reads index 0 and level 3 reads index 1, so
        // each array covers levels 2 to its length + 1.
        return this.upgradePricesInCp[(int)(ofLevel - 2)];
    }

    public float GetUpgradeFactor(byte ofLevel)
    {
        return this.upgradeFactor[(int)(ofLevel - 2)];
    }
}
