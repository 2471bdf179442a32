/*
 * Skeleton decoration: only the id and build-time constructor sets isDecoration true itself, after
 * passing the DecorationSkeleton type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationSkeleton : BuildingBase
{
    private DecorationSkeleton()
        : base()
    {
    }

    public DecorationSkeleton(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationSkeleton, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationSkeleton(DecorationSkeleton previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationSkeleton).Name;
    }

}
