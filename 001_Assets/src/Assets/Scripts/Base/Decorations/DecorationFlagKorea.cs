/*
 * Korea flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagKorea type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagKorea : BuildingBase
{
    private DecorationFlagKorea()
        : base()
    {
    }

    public DecorationFlagKorea(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagKorea, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagKorea(DecorationFlagKorea previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagKorea).Name;
    }

}
