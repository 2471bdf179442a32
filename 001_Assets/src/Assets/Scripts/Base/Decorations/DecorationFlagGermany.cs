/*
 * Germany flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagGermany type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagGermany : BuildingBase
{
    private DecorationFlagGermany()
        : base()
    {
    }

    public DecorationFlagGermany(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagGermany, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagGermany(DecorationFlagGermany previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagGermany).Name;
    }

}
