/*
 * Toilet decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationToilet type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationToilet : BuildingBase
{
    private DecorationToilet()
        : base()
    {
    }

    public DecorationToilet(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationToilet, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationToilet(DecorationToilet previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationToilet).Name;
    }

}
