/*
 * Sweden flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagSweden type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagSweden : BuildingBase
{
    private DecorationFlagSweden()
        : base()
    {
    }

    public DecorationFlagSweden(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagSweden, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagSweden(DecorationFlagSweden previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagSweden).Name;
    }

}
