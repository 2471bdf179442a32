/*
 * Research center building: its id and build-time constructor passes the ResearchCenter type and
 * build time to BuildingBase, and copying defers to the base.
 */
using System;

[Serializable]
public class ResearchCenter : BuildingBase
{
    private ResearchCenter()
        : base()
    {
    }

    public ResearchCenter(int id, DateTime buildTime)
        : base(id, Base.BuildingType.ResearchCenter, buildTime)
    {
    }

    public ResearchCenter(ResearchCenter previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(ResearchCenter).Name;
    }

}
