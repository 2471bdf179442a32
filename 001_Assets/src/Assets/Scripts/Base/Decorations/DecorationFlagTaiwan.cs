/*
 * Taiwan flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagTaiwan type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagTaiwan : BuildingBase
{
    private DecorationFlagTaiwan()
        : base()
    {
    }

    public DecorationFlagTaiwan(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagTaiwan, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagTaiwan(DecorationFlagTaiwan previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagTaiwan).Name;
    }

}
