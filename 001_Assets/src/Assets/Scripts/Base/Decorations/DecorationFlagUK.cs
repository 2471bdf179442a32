/*
 * UK flag decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationFlagUK type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagUK : BuildingBase
{
    private DecorationFlagUK()
        : base()
    {
    }

    public DecorationFlagUK(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagUK, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagUK(DecorationFlagUK previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagUK).Name;
    }

}
