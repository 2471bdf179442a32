using UnityEngine;

/// <summary>
/// The bag: shows an item's icon, name and amount on an item object ("Sprite", "Label(amount)" children)
/// </summary>
public class BagSubMenu : SubMenuBase
{
    public static void setItemInfo(Transform item, BagManager.BagItemType type, int amount)
    {
        BagManager.BagItemInfo info = BagManager.GetItemInfoByType(type);

        Transform icon = item.Find("Sprite");
        if (icon != null && icon.GetComponent<UISprite>() != null)
        {
            icon.GetComponent<UISprite>().spriteName = info.spriteName;
        }
        Transform amountLabel = item.Find("Label(amount)");
        if (amountLabel != null && amountLabel.GetComponent<UILabel>() != null)
        {
            amountLabel.GetComponent<UILabel>().text = "x" + amount;
        }
    }

    public static string GetItemName(BagManager.BagItemInfo info)
    {
        return TextManager.GetText(info.nameKey);
    }
}
