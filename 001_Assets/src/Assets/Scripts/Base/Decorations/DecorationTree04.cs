/*
 * A serializable decoration building of type DecorationTree04: only the constructor taking an id
 * and build time sets isDecoration, and the copy constructor hands copying to BuildingBase.
 */
using System;

[Serializable]
public class DecorationTree04 : BuildingBase
{
    private DecorationTree04()
        : base()
    {
    }

    public DecorationTree04(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationTree04, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationTree04(DecorationTree04 previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationTree04).Name;
    }

}
