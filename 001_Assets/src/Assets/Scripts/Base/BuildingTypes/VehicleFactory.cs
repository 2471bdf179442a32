/*
 * Vehicle factory building: its id and build-time constructor passes the VehicleFactory type and
 * build time to BuildingBase, and copies defer to the base.
 */
using System;

[Serializable]
public class VehicleFactory : BuildingBase
{
    private VehicleFactory()
        : base()
    {
    }

    public VehicleFactory(int id, DateTime buildTime)
        : base(id, Base.BuildingType.VehicleFactory, buildTime)
    {
    }

    public VehicleFactory(VehicleFactory previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(VehicleFactory).Name;
    }

}
