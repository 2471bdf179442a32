/*
 * HQ building, built with the Coins resource type and a true flag, that reports its unit slot
 * limit from a per-level table.
 */
using System;

[Serializable]
public class HQ : BuildingBase
{
    private HQ()
        : base()
    {
    }

    public HQ(int id, DateTime buildTime)
        : base(id, Base.BuildingType.HQ, GameResource.ResourceType.Coins, buildTime, true)
    {
    }

    public HQ(HQ previous)
        : base(previous)
    {
    }

    public int GetMaxUnitSlots()
    {
        // Level is 1-based: level 1 reads index 0. A level of 0, or one past the table's end,
        // throws IndexOutOfRangeException.
        return GVar.Instance.unitSlotsAmount[level - 1];
    }

    public override String GetClassName()
    {
        return typeof(HQ).Name;
    }

}
