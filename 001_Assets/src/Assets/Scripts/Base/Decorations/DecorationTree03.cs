/*
 * A serializable decoration building of type DecorationTree03: only the constructor taking an id
 * and build time sets isDecoration, and the copy constructor hands copying to BuildingBase.
 */
using System;

[Serializable]
public class DecorationTree03 : BuildingBase
{
    private DecorationTree03()
        : base()
    {
    }

    public DecorationTree03(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationTree03, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationTree03(DecorationTree03 previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationTree03).Name;
    }

}
