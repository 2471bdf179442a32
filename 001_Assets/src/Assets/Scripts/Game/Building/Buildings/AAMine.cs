/*
 * AAMine building: new instances pass only id and build time with the type fixed, and copies defer
 * to BuildingBase.
 */
using UnityEngine;

[System.Serializable]
public class AAMine : BuildingBase
{
    private AAMine()
    {
    }

    public AAMine(int id, System.DateTime buildTime)
        : base(id, Base.BuildingType.AAMine, buildTime)
    {
    }

    public AAMine(AAMine previous)
        : base(previous)
    {
    }

    public override string GetClassName()
    {
        return typeof(AAMine).Name;
    }
}
