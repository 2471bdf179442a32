/*
 * Australia flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagAustralia type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagAustralia : BuildingBase
{
    private DecorationFlagAustralia()
        : base()
    {
    }

    public DecorationFlagAustralia(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagAustralia, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagAustralia(DecorationFlagAustralia previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagAustralia).Name;
    }

}
