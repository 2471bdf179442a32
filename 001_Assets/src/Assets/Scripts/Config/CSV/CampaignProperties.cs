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
        foreach (CSVArrayElement element in csvArrayElements)
        {
            levelNames.Add(element.GetWithId("Level name"));
            maxCoins.Add(StringHelper.GetInt(element.GetWithId("Max coins")));
            maxSupplies.Add(StringHelper.GetInt(element.GetWithId("Max supplies")));
        }
    }

    public string GetCampaignName()
    {
        return campaignName;
    }

    public int GetMissionCount()
    {
        return levelNames.Count;
    }

    public string GetMissionLevelName(int index)
    {
        return levelNames[index];
    }

    public int GetMissionMaxCoins(int index)
    {
        return maxCoins[index];
    }

    public int GetMissionMaxSupplies(int index)
    {
        return maxSupplies[index];
    }

    /// <summary>
    /// The campaign with its missions, none of them played yet
    /// </summary>
    public SinglePlayerCampaign CreateCampaign()
    {
        SinglePlayerCampaign campaign = new SinglePlayerCampaign(campaignName);
        for (int i = 0; i < levelNames.Count; i++)
        {
            campaign.AddMission(levelNames[i], maxCoins[i], maxSupplies[i]);
        }
        return campaign;
    }
}
