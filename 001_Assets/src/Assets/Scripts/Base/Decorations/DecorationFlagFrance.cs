/*
 * France flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagFrance type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagFrance : BuildingBase
{
    private DecorationFlagFrance()
        : base()
    {
    }

    public DecorationFlagFrance(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagFrance, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagFrance(DecorationFlagFrance previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagFrance).Name;
    }

}
