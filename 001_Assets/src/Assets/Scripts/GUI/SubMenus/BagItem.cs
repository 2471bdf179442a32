using System;

/// <summary>
/// An item in the player's bag (or in a promotion's reward): what it is and how many
/// </summary>
[Serializable]
public class BagItem
{
    public BagManager.BagItemType type;
    public int amount;

    public BagItem()
    {
    }

    public BagItem(BagManager.BagItemType type, int amount)
    {
        this.type = type;
        this.amount = amount;
    }
}
