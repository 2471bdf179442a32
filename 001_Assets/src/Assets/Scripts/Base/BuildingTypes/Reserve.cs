/*
 * Reserve building that holds a chosen unit type, copied by its copy constructor and changed
 * through SetUnitType.
 */
using System;

[Serializable]
public class Reserve : BuildingBase
{
    public UnitBase.UnitType unitType;

    private Reserve()
        : base()
    {
    }

    public Reserve(int id, DateTime buildTime)
        : base(id, Base.BuildingType.Reserve, buildTime)
    {
    }

    public Reserve(Reserve previous)
        : base(previous)
    {
        unitType = previous.unitType;
    }

    public override String GetClassName()
    {
        return typeof(Reserve).Name;
    }

    public void SetUnitType(UnitBase.UnitType uType)
    {
        //check if we already have units of that type
        int amountInReserve = GVar.Instance.GetAmountOfUnitsOfTypeInReserveBuilding(uType, level);
        // The type only changes when the reserve already holds at least one unit of it at this
        // level; otherwise the previous unitType stays.
        if (amountInReserve > 0)
        {
            unitType = uType;
        }
        else
        {
        }
        // Sends the current unitType, which is the old value if the check above rejected uType.
        if (GVar.Instance.loadFromNet)
        {
            NetClient.SendReserveUnitCommand(id, (int)unitType);
        }
    }

}
