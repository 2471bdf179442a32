/*
 * Chicken flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationChickenFlag type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationChickenFlag : BuildingBase
{
    private DecorationChickenFlag()
        : base()
    {
    }

    public DecorationChickenFlag(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationChickenFlag, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationChickenFlag(DecorationChickenFlag previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationChickenFlag).Name;
    }

}
