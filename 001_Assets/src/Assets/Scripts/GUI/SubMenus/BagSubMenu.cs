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

    // Shows the player's bag: one "BagItem_<n>" object under targetParent for each item the player has, the rest hidden
    public void UpdateItemInfo()
    {
        int shown = 0;
        foreach (BagItem bagItem in GVar.Instance.user.bagItems)
        {
            if (bagItem.amount <= 0)
            {
                continue;
            }
            Transform slot = targetParent.transform.Find("BagItem_" + shown);
            if (slot == null)
            {
                break;
            }
            slot.gameObject.SetActive(true);
            setItemInfo(slot, bagItem.type, bagItem.amount);
            shown++;
        }
        for (Transform slot = targetParent.transform.Find("BagItem_" + shown); slot != null; slot = targetParent.transform.Find("BagItem_" + shown))
        {
            slot.gameObject.SetActive(false);
            shown++;
        }
    }

    public void BackButton()
    {
        parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
    }

    public static string GetItemName(BagManager.BagItemInfo info)
    {
        return TextManager.GetText(info.nameKey);
    }
}
