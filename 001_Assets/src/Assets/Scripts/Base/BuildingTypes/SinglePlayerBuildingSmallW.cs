/*
 * Building of type SinglePlayerBuildingSmallW: its id and build-time constructor passes that type
 * and the build time to BuildingBase, and the copy constructor defers to the base copy.
 */
using System;

[Serializable]
public class SinglePlayerBuildingSmallW : BuildingBase
{
    private SinglePlayerBuildingSmallW()
        : base()
    {
    }

    public SinglePlayerBuildingSmallW(int id, DateTime buildTime)
        : base(id, Base.BuildingType.SinglePlayerBuildingSmallW, buildTime)
    {
    }

    public SinglePlayerBuildingSmallW(SinglePlayerBuildingSmallW previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(SinglePlayerBuildingSmallW).Name;
    }

}
