/*
 * Sign decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationSign01 type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationSign01 : BuildingBase
{
    private DecorationSign01()
        : base()
    {
    }

    public DecorationSign01(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationSign01, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationSign01(DecorationSign01 previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationSign01).Name;
    }

}
