/*
 * Canada flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagCanada type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagCanada : BuildingBase
{
    private DecorationFlagCanada()
        : base()
    {
    }

    public DecorationFlagCanada(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagCanada, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagCanada(DecorationFlagCanada previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagCanada).Name;
    }

}
