/*
 * USA flag decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationFlagUSA type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagUSA : BuildingBase
{
    private DecorationFlagUSA()
        : base()
    {
    }

    public DecorationFlagUSA(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagUSA, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagUSA(DecorationFlagUSA previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagUSA).Name;
    }

}
