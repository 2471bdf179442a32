/*
 * Hong Kong flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagHongkong type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagHongkong : BuildingBase
{
    private DecorationFlagHongkong()
        : base()
    {
    }

    public DecorationFlagHongkong(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagHongkong, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagHongkong(DecorationFlagHongkong previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagHongkong).Name;
    }

}
