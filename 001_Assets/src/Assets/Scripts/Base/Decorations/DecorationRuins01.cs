/*
 * Ruins decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationRuins01 type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationRuins01 : BuildingBase
{
    private DecorationRuins01()
        : base()
    {
    }

    public DecorationRuins01(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationRuins01, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationRuins01(DecorationRuins01 previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationRuins01).Name;
    }

}
