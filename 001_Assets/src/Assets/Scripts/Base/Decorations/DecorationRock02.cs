/*
 * Rock decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationRock02 type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationRock02 : BuildingBase
{
    private DecorationRock02()
        : base()
    {
    }

    public DecorationRock02(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationRock02, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationRock02(DecorationRock02 previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationRock02).Name;
    }

}
