/*
 * Sniper tower building: its id and build-time constructor passes the SniperTower type and build
 * time to BuildingBase, and copies defer to the base.
 */
using System;

[Serializable]
public class SniperTower : BuildingBase
{
    private SniperTower()
        : base()
    {
    }

    public SniperTower(int id, DateTime buildTime)
        : base(id, Base.BuildingType.SniperTower, buildTime)
    {
    }

    public SniperTower(SniperTower previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(SniperTower).Name;
    }

}
