/*
 * Thailand flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagThailand type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagThailand : BuildingBase
{
    private DecorationFlagThailand()
        : base()
    {
    }

    public DecorationFlagThailand(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagThailand, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagThailand(DecorationFlagThailand previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagThailand).Name;
    }

}
