/*
 * Supply depot built with the Supplies resource type and a false flag, whose storage capacity
 * comes from a per-level table.
 */
using System;

[Serializable]
public class SupplyDepot : BuildingBase
{
    public SupplyDepot(int id, DateTime buildTime)
        : base(id, Base.BuildingType.SupplyDepot, GameResource.ResourceType.Supplies, buildTime, false)
    {
    }

    public SupplyDepot()
        : base()
    {
    }

    public SupplyDepot(SupplyDepot previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(SupplyDepot).Name;
    }

    public override int GetStoreAmount()
    {
        // While the building is under work it stores nothing, so callers get 0 instead of the
        // table value.
        if (IsBuildingUnderWork())
        {
            return 0;
        }
        // Level 1 reads index 0; a level of 0 throws IndexOutOfRangeException.
        return GVar.Instance.supplyDepotStoreAmount[level - 1];
    }

    public override int GetStoreAmountAtLevel(byte levelToCheck)
    {
        // Has no under-work check, so it gives the table value for any level; levelToCheck 0
        // throws.
        return GVar.Instance.supplyDepotStoreAmount[levelToCheck - 1];
    }

}
