/*
 * Switzerland flag decoration: only the id and build-time constructor sets isDecoration true
 * itself, after passing the DecorationFlagSwitzerland type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagSwitzerland : BuildingBase
{
    private DecorationFlagSwitzerland()
        : base()
    {
    }

    public DecorationFlagSwitzerland(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagSwitzerland, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagSwitzerland(DecorationFlagSwitzerland previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagSwitzerland).Name;
    }

}
