/*
 * Mortar building: its id and build-time constructor passes the Mortar type and build time to
 * BuildingBase, and copies defer to the base.
 */
using System;

[Serializable]
public class Mortar : BuildingBase
{
    private Mortar()
        : base()
    {
    }

    public Mortar(int id, DateTime buildTime)
        : base(id, Base.BuildingType.Mortar, buildTime)
    {

    }

    public Mortar(Mortar previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(Mortar).Name;
    }

}
