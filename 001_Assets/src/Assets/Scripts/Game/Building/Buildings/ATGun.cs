/*
 * ATGun building: new instances pass only id and build time with the type fixed, and copies defer
 * to BuildingBase.
 */
using UnityEngine;

[System.Serializable]
public class ATGun : BuildingBase
{
    private ATGun()
    {
    }

    public ATGun(int id, System.DateTime buildTime)
        : base(id, Base.BuildingType.ATGun, buildTime)
    {
    }

    public ATGun(ATGun previous)
        : base(previous)
    {
    }

    public override string GetClassName()
    {
        return typeof(ATGun).Name;
    }
}
