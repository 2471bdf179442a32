/*
 * Skull decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationSkull type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationSkull : BuildingBase
{
    private DecorationSkull()
        : base()
    {
    }

    public DecorationSkull(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationSkull, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationSkull(DecorationSkull previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationSkull).Name;
    }

}
