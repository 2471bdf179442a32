/*
 * Elite barracks building: its id and build-time constructor passes the EliteBarracks type and
 * build time to BuildingBase, and copies go through the base copy constructor.
 */
using System;

[Serializable]
public class EliteBarracks : BuildingBase
{
    private EliteBarracks()
        : base()
    {
    }

    public EliteBarracks(int id, DateTime buildTime)
        : base(id, Base.BuildingType.EliteBarracks, buildTime)
    {
    }

    public EliteBarracks(EliteBarracks previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(EliteBarracks).Name;
    }

}
