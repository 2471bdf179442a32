/*
 * Tesla building with a single-or-multiple flag and a loaded amount, both copied by its copy
 * constructor.
 */
using System;

[Serializable]
public class Tesla : BuildingBase
{
    public bool singleOrMultipleFlag;
    /// <summary>
    /// The initializer reads GVar.Instance on every construction, including copies, before the copy
    /// constructor overwrites it.
    /// </summary>
    public int loadedAmount = GVar.Instance.teslaLoadedAmountMax;

    private Tesla()
        : base()
    {
    }

    public Tesla(int id, DateTime buildTime)
        : base(id, Base.BuildingType.Tesla, buildTime)
    {
    }

    public Tesla(Tesla previous)
        : base(previous)
    {
        this.singleOrMultipleFlag = previous.singleOrMultipleFlag;
        this.loadedAmount = previous.loadedAmount;
    }

    public override String GetClassName()
    {
        return typeof(Tesla).Name;
    }

}
