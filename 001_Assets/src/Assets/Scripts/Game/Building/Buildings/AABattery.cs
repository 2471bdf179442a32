/*
 * AABattery building: new instances pass only id and build time with the type fixed, and copies
 * defer to BuildingBase's copy constructor.
 */
using UnityEngine;

[System.Serializable]
public class AABattery : BuildingBase
{
    private AABattery()
    {
    }

    public AABattery(int id, System.DateTime buildTime)
        : base(id, Base.BuildingType.AABattery, buildTime)
    {
    }

    public AABattery(AABattery previous)
        : base(previous)
    {
    }

    public override string GetClassName()
    {
        return typeof(AABattery).Name;
    }
}
