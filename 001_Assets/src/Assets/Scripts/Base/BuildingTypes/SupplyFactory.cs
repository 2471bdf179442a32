/*
 * Supply factory building: its id and build-time constructor passes the SupplyFactory type, the
 * Supplies resource type, the build time and a true flag to BuildingBase.
 */
using System;

[Serializable]
public class SupplyFactory : BuildingBase
{
    public SupplyFactory(int id, DateTime buildTime)
        : base(id, Base.BuildingType.SupplyFactory, GameResource.ResourceType.Supplies, buildTime, true)
    {
    }

    public SupplyFactory()
        : base()
    {
    }

    public SupplyFactory(SupplyFactory previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(SupplyFactory).Name;
    }

}
