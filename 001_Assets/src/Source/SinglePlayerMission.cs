/*
 * Holds a named campaign's ordered missions and each mission's progress: unlocked, passed, stars,
 * stolen resources and tries. Missions are addressed by zero-based index, and unlocking moves
 * forward one index at a time. Star totals are summed against a maximum of three per mission.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class SinglePlayerCampaign
{
	public string bucketName;
	public List<SinglePlayerMission> missions;
    
    public SinglePlayerCampaign(string bucketName)
    {
        this.bucketName = bucketName;
        missions = new List<SinglePlayerMission>();
    }

    /// <summary>
    /// Leaves missions null until it is assigned.
    /// </summary>
    public SinglePlayerCampaign()
    {
    }

    public SinglePlayerMission GetMission(int index)
    {
        // An out-of-range index gives null instead of throwing.
        if (index >= 0 && index < missions.Count)
            return missions[index];
        else
            return null;
    }

    public void AddMission(string levelName, int maxCoins, int maxSupplies)
    {
        missions.Add(new SinglePlayerMission(levelName, maxCoins, maxSupplies));
    }

    /// <summary>
    /// With 4 missions, currentMission 2 unlocks index 3 and returns true, while currentMission 3
    /// returns false.
    /// </summary>
    public bool UnlockNextMission(int currentMission)
    {
        if (missions.Count > currentMission + 1)
        {
            missions[currentMission + 1].unlocked = true;
            return true;
        }
        return false;
    }

    /** Count all stars. */
    public int GetCollectedBullets()
    {
        int bullets = 0;
        foreach (SinglePlayerMission mission in missions)
            bullets += mission.stars;
        return bullets;
    }

    /** Is maximum (counts all stars). */
    public int GetTotalBullets()
    {
        // Assumes three stars per mission, so 5 missions give 15.
        return missions.Count * 3;
    }

    public bool HasPlayerOpenedCampaign()
    {
        return missions.Any(x=>x.unlocked==true);
    }

    /// <summary>
    /// Returns the last unlocked index even if earlier missions are locked, and returns 0 both when
    /// nothing is unlocked and when only the first mission is.
    /// </summary>
    public int FindHighestUnlockedMission()
    {
        var index = 0;
        for (int i = 0; i < missions.Count; i++)
        {
            if (missions[i].unlocked)
                index = i;
        }
        return index;
    }
}

[Serializable]
public class SinglePlayerMission
{
    public string levelName;
    public int maxCoins;
    public int maxSupplies;
    public bool passed;
    public bool unlocked;
    public int stars;       // 0-3
    public int stolenCoins;
    public int stolenSupplies;
    public int tries;

    public SinglePlayerMission(string levelName, int maxCoins, int maxSupplies)
    {
        this.levelName = levelName;
        this.maxCoins = maxCoins;
        this.maxSupplies = maxSupplies;

        passed = false;
        unlocked = false;
        stars = 0;
        stolenCoins = 0;
        stolenSupplies = 0;
    }

    public SinglePlayerMission()
    {
    }
}
