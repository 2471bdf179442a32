/*
 * Shows a one-time discount offer popup. Each time it opens, it attaches a LabelTimeUpdater
 * counting to the offer's end time on the corner's TimeLeft label and then deactivates that label.
 * The "get some" button forwards to the shop's medal purchase, and the close button returns to the
 * basic GUI state, with both sharing one click throttle.
 */
using Assets._Scripts.Misc.Extensions;
using UnityEngine;


public class DiscountSubmenu : SubMenuBase
{
    public UILabel bodyText;
    public UILabel getSomeButtonText;

    public Transform doubleValueCorner;

    /// <summary>
    /// Last accepted click time, shared by both buttons, so a click on one throttles the other.
    /// </summary>
    private float discountSubMenuLastClickTime;

    public override void ShowSubMenu(bool withAnimation)
    {
        base.ShowSubMenu(withAnimation);

        GameObject TimeLeft = this.doubleValueCorner.Find("TimeLeft").gameObject;
        TimeLeft.AddComponent<LabelTimeUpdater>();
        TimeLeft.GetComponent<LabelTimeUpdater>().Init(GVar.Instance.user.GetOneTimeOfferEndTime());
        // The countdown label is hidden right after its timer is set up.
        TimeLeft.SetActive(false);
    }

    public void GetSomeButtonClicked()
    {
        if (GUIHelper.IsGoodClickTimeFor(ref discountSubMenuLastClickTime) == false) { return; }

        parentScript.shopSubMenu.BuyMedalsButtonClicked();
    }


    public void CloseDiscountClicked()
    {
        if (GUIHelper.IsGoodClickTimeFor(ref discountSubMenuLastClickTime) == false) { return; }

        parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
    }

    protected override void LocalizeNeededSubMenuElements()
    {
        GUIHelper.ChangeToAsianFontIfNeeded(this.bodyText, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
        // The one-time offer text and the description are joined by a newline into one body label.
        this.bodyText.text = TextManager.GetText("SHOP_OFFER_ONE_TIME") + '\n' + TextManager.GetText("SPECIAL_OFFER_DESCRIPTIONS");

        GUIHelper.ChangeToAsianFontIfNeeded(this.getSomeButtonText, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
        this.getSomeButtonText.text = TextManager.GetText("SPECIAL_OFFER_GET_SOME");

        UILabel doubleValueCornerText = this.doubleValueCorner.Find("OfferText").GetComponent<UILabel>();
        GUIHelper.ChangeToAsianFontIfNeeded(doubleValueCornerText, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
        doubleValueCornerText.text = TextManager.GetText("SPECIAL_OFFER_DOUBLE_VALUE").ToUpper();
    }
}
