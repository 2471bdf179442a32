/*
 * Russia flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagRussia type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagRussia : BuildingBase
{
    private DecorationFlagRussia()
        : base()
    {
    }

    public DecorationFlagRussia(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagRussia, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagRussia(DecorationFlagRussia previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagRussia).Name;
    }

}
