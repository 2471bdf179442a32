/*
 * Fountain decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationFountain type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFountain : BuildingBase
{
    private DecorationFountain()
        : base()
    {
    }

    public DecorationFountain(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFountain, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFountain(DecorationFountain previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFountain).Name;
    }

}
