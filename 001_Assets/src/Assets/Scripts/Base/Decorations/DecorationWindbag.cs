/*
 * A serializable decoration building of type DecorationWindbag: only the constructor taking an id
 * and build time sets isDecoration, and the copy constructor hands copying to BuildingBase.
 */
using System;

[Serializable]
public class DecorationWindbag : BuildingBase
{
    private DecorationWindbag()
        : base()
    {
    }

    public DecorationWindbag(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationWindbag, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationWindbag(DecorationWindbag previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationWindbag).Name;
    }

}
