/*
 * Spain flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagSpain type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagSpain : BuildingBase
{
    private DecorationFlagSpain()
        : base()
    {
    }

    public DecorationFlagSpain(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagSpain, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagSpain(DecorationFlagSpain previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagSpain).Name;
    }

}
