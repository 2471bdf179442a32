/*
 * Italy flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagItaly type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagItaly : BuildingBase
{
    private DecorationFlagItaly()
        : base()
    {
    }

    public DecorationFlagItaly(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagItaly, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagItaly(DecorationFlagItaly previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagItaly).Name;
    }

}
