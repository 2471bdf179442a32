/*
 * Black flag decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationBlackFlag type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationBlackFlag : BuildingBase
{
    private DecorationBlackFlag()
        : base()
    {
    }

    public DecorationBlackFlag(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationBlackFlag, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationBlackFlag(DecorationBlackFlag previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationBlackFlag).Name;
    }

}
