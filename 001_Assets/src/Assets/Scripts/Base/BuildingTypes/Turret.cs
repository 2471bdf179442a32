/*
 * Turret building: its id and build-time constructor passes the Turret type and build time to
 * BuildingBase, and copies defer to the base.
 */
using System;

[Serializable]
public class Turret : BuildingBase
{
    private Turret()
        : base()
    {
    }

    public Turret(int id, DateTime buildTime)
        : base(id, Base.BuildingType.Turret, buildTime)
    {
    }

    public Turret(Turret previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(Turret).Name;
    }

}
