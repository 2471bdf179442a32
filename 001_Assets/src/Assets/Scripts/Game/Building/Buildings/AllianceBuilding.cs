/*
 * AllianceBuilding stores AllianceMoney, and its capacity per level comes from
 * GVar.Instance.allianceBuildingStoreAmount; while work on the building is under way the displayed
 * amount is 0.
 */
using UnityEngine;

[System.Serializable]
public class AllianceBuilding : BuildingBase
{
    private AllianceBuilding()
    {
    }

    public AllianceBuilding(int id, System.DateTime buildTime)
        : base(id, Base.BuildingType.AllianceBuilding, GameResource.ResourceType.AllianceMoney, buildTime, true)
    {
    }

    public AllianceBuilding(AllianceBuilding previous)
        : base(previous)
    {
    }

    public override string GetClassName()
    {
        return typeof(AllianceBuilding).Name;
    }

    // THIS IS USED ONLY TO DISPLAY THE BUILDING RESOURCE AMOUNT 
    public override int GetStoreAmount()
    {
        if (IsBuildingUnderWork() == true)
        {
            return 0;
        }

        // Levels are 1-based here, so level 1 reads entry 0 and level 3 reads entry 2.
        return GVar.Instance.allianceBuildingStoreAmount[level - 1];
    }

    public override int GetStoreAmountAtLevel(byte levelToCheck)
    {
        return GVar.Instance.allianceBuildingStoreAmount[levelToCheck - 1];
    }
}
