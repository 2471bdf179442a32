/*
 * A serializable decoration building of type DecorationTree02: only the constructor taking an id
 * and build time sets isDecoration, and the copy constructor hands copying to BuildingBase.
 */
using System;

[Serializable]
public class DecorationTree02 : BuildingBase
{
    private DecorationTree02()
        : base()
    {
    }

    public DecorationTree02(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationTree02, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationTree02(DecorationTree02 previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationTree02).Name;
    }

}
