/*
 * Obelisk decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationObelisk type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationObelisk : BuildingBase
{
    private DecorationObelisk()
        : base()
    {
    }

    public DecorationObelisk(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationObelisk, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationObelisk(DecorationObelisk previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationObelisk).Name;
    }

}
