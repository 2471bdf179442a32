/*
 * Rock decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationRock01 type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationRock01 : BuildingBase
{
    private DecorationRock01()
        : base()
    {
    }

    public DecorationRock01(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationRock01, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationRock01(DecorationRock01 previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationRock01).Name;
    }

}
