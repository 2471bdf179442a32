/*
 * APMine building: new instances pass only id and build time with the type fixed, and copies defer
 * to BuildingBase.
 */
using UnityEngine;

[System.Serializable]
public class APMine : BuildingBase
{
    private APMine()
    {
    }

    public APMine(int id, System.DateTime buildTime)
        : base(id, Base.BuildingType.APMine, buildTime)
    {
    }

    public APMine(APMine previous)
        : base(previous)
    {
    }

    public override string GetClassName()
    {
        return typeof(APMine).Name;
    }
}
