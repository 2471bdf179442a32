/*
 * Finland flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagFinland type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagFinland : BuildingBase
{
    private DecorationFlagFinland()
        : base()
    {
    }

    public DecorationFlagFinland(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagFinland, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagFinland(DecorationFlagFinland previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagFinland).Name;
    }

}
