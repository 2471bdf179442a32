/*
 * Tree decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationTree01 type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationTree01 : BuildingBase
{
    private DecorationTree01()
        : base()
    {
    }

    public DecorationTree01(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationTree01, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationTree01(DecorationTree01 previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationTree01).Name;
    }

}
