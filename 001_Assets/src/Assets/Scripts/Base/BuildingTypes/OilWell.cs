/*
 * Oil well building: its id and build-time constructor passes the OilWell type, the Coins resource
 * type, the build time and a true flag to BuildingBase.
 */
using System;

[Serializable]
public class OilWell : BuildingBase
{
    private OilWell()
        : base()
    {
    }

    public OilWell(int id, DateTime buildTime)
        : base(id, Base.BuildingType.OilWell, GameResource.ResourceType.Coins, buildTime, true)
    {
    }

    public OilWell(OilWell previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(OilWell).Name;
    }

}
