/*
 * Bunker building: its id and build-time constructor hands BuildingBase the Bunker type and build
 * time, and the copy constructor defers entirely to BuildingBase's copy constructor.
 */
using System;

[Serializable]
public class Bunker : BuildingBase
{
    private Bunker()
        : base()
    {
    }

    public Bunker(int id, DateTime buildTime)
        : base(id, Base.BuildingType.Bunker, buildTime)
    {
    }

    public Bunker(Bunker previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(Bunker).Name;
    }

}
