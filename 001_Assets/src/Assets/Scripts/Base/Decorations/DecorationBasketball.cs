/*
 * Basketball decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationBasketball type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationBasketball : BuildingBase
{
    private DecorationBasketball()
        : base()
    {
    }

    public DecorationBasketball(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationBasketball, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationBasketball(DecorationBasketball previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationBasketball).Name;
    }

}
