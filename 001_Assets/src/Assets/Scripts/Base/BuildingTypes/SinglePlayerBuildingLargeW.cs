/*
 * Building of type SinglePlayerBuildingLargeW: its id and build-time constructor passes that type
 * and the build time to BuildingBase, and the copy constructor defers to the base copy.
 */
using System;

[Serializable]
public class SinglePlayerBuildingLargeW : BuildingBase
{
    private SinglePlayerBuildingLargeW()
        : base()
    {
    }

    public SinglePlayerBuildingLargeW(int id, DateTime buildTime)
        : base(id, Base.BuildingType.SinglePlayerBuildingLargeW, buildTime)
    {
    }

    public SinglePlayerBuildingLargeW(SinglePlayerBuildingLargeW previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(SinglePlayerBuildingLargeW).Name;
    }

}
