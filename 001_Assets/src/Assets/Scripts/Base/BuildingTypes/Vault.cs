/*
 * Vault built with the Coins resource type and a false flag, whose storage capacity comes from a
 * per-level table.
 */
using System;

[Serializable]
public class Vault : BuildingBase
{
    public Vault(int id, DateTime buildTime)
        : base(id, Base.BuildingType.Vault, GameResource.ResourceType.Coins, buildTime, false)
    {
    }

    public Vault()
        : base()
    {
    }

    public Vault(Vault previous)
        : base(previous)
    {
    }

    public override String GetClassName()
    {
        return typeof(Vault).Name;
    }

    public override int GetStoreAmount()
    {
        // A vault under work stores nothing, so callers get 0 rather than the table value.
        if ( IsBuildingUnderWork())
        {
            return 0;
        }
        // Level 1 reads index 0; a level of 0 throws IndexOutOfRangeException.
        return GVar.Instance.vaultStoreAmount[level - 1];
    }

    public override int GetStoreAmountAtLevel(byte levelToCheck)
    {
        // No under-work check here, unlike GetStoreAmount; levelToCheck 0 throws.
        return GVar.Instance.vaultStoreAmount[levelToCheck - 1];
    }

}
