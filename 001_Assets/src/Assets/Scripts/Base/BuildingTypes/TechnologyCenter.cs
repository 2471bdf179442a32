/*
 * Technology center building: its id and build-time constructor passes the TechnologyCenter type
 * and build time to BuildingBase, and copying defers to the base.
 */
using System;

[Serializable]
public class TechnologyCenter : BuildingBase
{
    private TechnologyCenter()
        : base()
    {
    }

    public TechnologyCenter(int id, DateTime buildTime)
        : base(id, Base.BuildingType.TechnologyCenter, buildTime)
    {
    }

    public TechnologyCenter(TechnologyCenter previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(TechnologyCenter).Name;
    }

}
