/*
 * Building of type SinglePlayerBuildingLargeS: its id and build-time constructor passes that type
 * and the build time to BuildingBase, and the copy constructor defers to the base copy.
 */
using System;

[Serializable]
public class SinglePlayerBuildingLargeS : BuildingBase
{
    private SinglePlayerBuildingLargeS()
        : base()
    {
    }

    public SinglePlayerBuildingLargeS(int id, DateTime buildTime)
        : base(id, Base.BuildingType.SinglePlayerBuildingLargeS, buildTime)
    {
    }

    public SinglePlayerBuildingLargeS(SinglePlayerBuildingLargeS previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(SinglePlayerBuildingLargeS).Name;
    }

}
