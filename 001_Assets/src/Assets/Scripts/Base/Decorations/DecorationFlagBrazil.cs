/*
 * Brazil flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagBrazil type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagBrazil : BuildingBase
{
    private DecorationFlagBrazil()
        : base()
    {
    }

    public DecorationFlagBrazil(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagBrazil, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagBrazil(DecorationFlagBrazil previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagBrazil).Name;
    }

}
