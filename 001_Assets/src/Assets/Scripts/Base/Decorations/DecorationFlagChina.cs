/*
 * China flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagChina type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagChina : BuildingBase
{
    private DecorationFlagChina()
        : base()
    {
    }

    public DecorationFlagChina(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagChina, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagChina(DecorationFlagChina previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagChina).Name;
    }

}
