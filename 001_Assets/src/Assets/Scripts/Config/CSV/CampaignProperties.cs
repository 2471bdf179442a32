/*
 * Holds one campaign's missions as three parallel lists filled in CSV row order, so one index
 * reads a mission's level name, coin cap and supply cap.
 */
using System.Collections.Generic;

/// <summary>
/// Campaign properties: a single player campaign of the campaigns CSV, one row for each mission
/// </summary>
public class CampaignProperties
{
    private string campaignName;
    private List<string> levelNames = new List<string>();
    private List<int> maxCoins = new List<int>();
    private List<int> maxSupplies = new List<int>();

    public CampaignProperties(string campaignName, CSVArrayElement[] csvArrayElements)
    {
        this.campaignName = campaignName;
        // Each row adds to all three lists, keeping them equal in length; an empty array gives
        // zero missions.
        foreach (CSVArrayElement element in csvArrayElements)
        {
            levelNames.Add(element.GetWithId("Level name"));
            maxCoins.Add(StringHelper.GetInt(element.GetWithId("Max coins")));
            maxSupplies.Add(StringHelper.GetInt(element.GetWithId("Max supplies")));
        }
    }

    public string GetName()
    {
        return campaignName;
    }

    public int GetMissionCount()
    {
        return levelNames.Count;
    }

    /// <summary>
    /// Valid indexes run from 0 to GetMissionCount()-1; any other index makes the list throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public string GetLevelName(int index)
    {
        return levelNames[index];
    }

    public int GetMaxCoins(int index)
    {
        return maxCoins[index];
    }

    public int GetMaxSupplies(int index)
    {
        return maxSupplies[index];
    }
}
