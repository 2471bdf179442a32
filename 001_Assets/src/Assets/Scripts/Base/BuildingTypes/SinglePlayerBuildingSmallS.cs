/*
 * Building of type SinglePlayerBuildingSmallS: its id and build-time constructor passes that type
 * and the build time to BuildingBase, and the copy constructor defers to the base copy.
 */
using System;

[Serializable]
public class SinglePlayerBuildingSmallS : BuildingBase
{
    private SinglePlayerBuildingSmallS()
        : base()
    {
    }

    public SinglePlayerBuildingSmallS(int id, DateTime buildTime)
        : base(id, Base.BuildingType.SinglePlayerBuildingSmallS, buildTime)
    {
    }

    public SinglePlayerBuildingSmallS(SinglePlayerBuildingSmallS previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(SinglePlayerBuildingSmallS).Name;
    }

}
