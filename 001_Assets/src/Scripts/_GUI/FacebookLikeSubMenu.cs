/// <summary>
/// Fills a sub-menu's text labels with localized strings, putting the medal reward count into the
/// description, and counts each time it is shown, telling the server when data comes from the
/// network. Closing returns the in-game GUI to its basic state, ignoring clicks that come too soon
/// after the previous one.
/// </summary>
public class FacebookLikeSubMenu : SubMenuBase
{
	private bool isLocalized;

	private float facebookLikeSubMenuLastClickTime;

	public FacebookLikeSubMenu()
	{
	}

	protected override void PopulateSubMenu()
	{
		// Labels are set only on the first showing of this instance; later showings reuse them.
		if (!this.isLocalized)
		{
			UILabel component = this.targetParent.transform.Find("DudeAndBubble/TextWrapper/FacebookLikeText").GetComponent<UILabel>();
			GUIHelper.ChangeToAsianFontIfNeeded(component, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
			component.text = string.Format(TextManager.GetText("FACEBOOK_LIKE_DESCRIPTION"), GVar.Instance.likeUsInFacebookRewardMedals);
			UILabel component2 = this.targetParent.transform.Find("Button - Like/Label").GetComponent<UILabel>();
			GUIHelper.ChangeToAsianFontIfNeeded(component2, this.parentScript.asianFontLoader.LoadCorrectAsianFont());
			component2.text = TextManager.GetText("FACEBOOK_LIKE_BUTTON");
			this.isLocalized = true;
		}
		// Counted on every showing, including repeats.
		GVar.Instance.user.howManyTimesFacebookLikeHasBeenShown++;
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("FacebookLikePopupShown", 0);
		}
	}

	public void CloseFacebookLikeDialog()
	{
		// The helper tracks the last click time through the field passed by reference.
		if (!GUIHelper.IsGoodClickTimeFor(ref this.facebookLikeSubMenuLastClickTime))
		{
			return;
		}
		this.parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}
}
