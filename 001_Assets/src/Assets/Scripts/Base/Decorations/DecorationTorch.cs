/*
 * Torch decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationTorch type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationTorch : BuildingBase
{
    private DecorationTorch()
        : base()
    {
    }

    public DecorationTorch(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationTorch, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationTorch(DecorationTorch previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationTorch).Name;
    }

}
