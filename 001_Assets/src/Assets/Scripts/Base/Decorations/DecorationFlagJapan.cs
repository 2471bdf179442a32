/*
 * Japan flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagJapan type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagJapan : BuildingBase
{
    private DecorationFlagJapan()
        : base()
    {
    }

    public DecorationFlagJapan(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagJapan, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagJapan(DecorationFlagJapan previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagJapan).Name;
    }

}
