/*
 * Tree stump decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationTreeStump01 type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationTreeStump01 : BuildingBase
{
    private DecorationTreeStump01()
        : base()
    {
    }

    public DecorationTreeStump01(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationTreeStump01, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationTreeStump01(DecorationTreeStump01 previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationTreeStump01).Name;
    }

}
