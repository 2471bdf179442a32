/*
 * Singapore flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationFlagSingapore type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationFlagSingapore : BuildingBase
{
    private DecorationFlagSingapore()
        : base()
    {
    }

    public DecorationFlagSingapore(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationFlagSingapore, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationFlagSingapore(DecorationFlagSingapore previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationFlagSingapore).Name;
    }

}
