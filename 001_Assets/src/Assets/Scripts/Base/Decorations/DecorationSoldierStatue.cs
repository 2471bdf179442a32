/*
 * Soldier statue decoration: only the id and build-time constructor sets isDecoration true itself,
 * after passing the DecorationSoldierStatue type and build time to BuildingBase.
 */
using System;

[Serializable]
public class DecorationSoldierStatue : BuildingBase
{
    private DecorationSoldierStatue()
        : base()
    {
    }

    public DecorationSoldierStatue(int id, DateTime buildTime)
        : base(id, Base.BuildingType.DecorationSoldierStatue, buildTime)
    {
        this.isDecoration = true;
    }

    public DecorationSoldierStatue(DecorationSoldierStatue previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(DecorationSoldierStatue).Name;
    }

}
