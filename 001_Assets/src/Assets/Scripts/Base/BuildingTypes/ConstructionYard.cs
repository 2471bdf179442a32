/*
 * Construction yard building whose type is chosen by the caller, not fixed here. It adds two
 * working ids, a building id and a destroyable id, which are set and read through plain accessors
 * and carried across copies by its own copy constructor.
 */
using System;

[Serializable]
public class ConstructionYard : BuildingBase
{
    private ConstructionYard()
        : base()
    {
    }

    /// <summary>
    /// Unlike the other building classes, the BuildingType comes from the caller instead of being
    /// fixed in the constructor.
    /// </summary>
    public ConstructionYard(int id, Base.BuildingType type, DateTime buildTime)
        : base(id, type, buildTime)
    {
    }

    public ConstructionYard(ConstructionYard previous)
        : base(previous)
    {
        // These ids are fields of this class, so the copy constructor copies them itself after the
        // base copy runs.
        idOfWorkingBuilding = previous.idOfWorkingBuilding;
        idOfWorkingDestroyable = previous.idOfWorkingDestroyable;
    }

    public override String GetClassName()
    {
        return typeof(ConstructionYard).Name;
    }
    #region workingId

    /// <summary>
    /// Holds zero until SetIdOfWorkingBuilding is called, since int fields default to zero.
    /// </summary>
    private int idOfWorkingBuilding;
    public void SetIdOfWorkingBuilding(int id)
    {
        idOfWorkingBuilding = id;
    }
    public int GetIdOfWorkingBuilding()
    {
        return idOfWorkingBuilding;
    }

    private int idOfWorkingDestroyable;
    public void SetIdOfWorkingDestroyable(int id)
    {
        idOfWorkingDestroyable = id;
    }
    public int GetIdOfWorkingDestroyable()
    {
        return idOfWorkingDestroyable;
    }

    #endregion
}
