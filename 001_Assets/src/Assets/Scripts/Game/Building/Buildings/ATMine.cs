/*
 * ATMine building: new instances pass only id and build time with the type fixed, and copies defer
 * to BuildingBase.
 */
using UnityEngine;

[System.Serializable]
public class ATMine : BuildingBase
{
    private ATMine()
    {
    }

    public ATMine(int id, System.DateTime buildTime)
        : base(id, Base.BuildingType.ATMine, buildTime)
    {
    }

    public ATMine(ATMine previous)
        : base(previous)
    {
    }

    public override string GetClassName()
    {
        return typeof(ATMine).Name;
    }
}
