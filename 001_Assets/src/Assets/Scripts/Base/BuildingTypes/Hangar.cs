/*
 * Hangar building: its id and build-time constructor passes the Hangar type and build time to
 * BuildingBase, and copies defer to the base.
 */
using System;

[Serializable]
public class Hangar : BuildingBase
{
    private Hangar()
        : base()
    {
    }

    public Hangar(int id, DateTime buildTime)
        : base(id, Base.BuildingType.Hangar, buildTime)
    {
    }

    public Hangar(Hangar previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(Hangar).Name;
    }

}
