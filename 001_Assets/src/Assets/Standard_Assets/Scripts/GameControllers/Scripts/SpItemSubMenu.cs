using System;
using UnityEngine;

/// <summary>
/// The special items popup opened from the context menu's finish-now and produce-up buttons: the player finishes or
/// boosts with medals (the controller's confirmation), or closes it.
/// </summary>
public class SpItemSubMenu : SubMenuBase
{
	public enum SpItemType
	{
		BuildTime,
		UpgradeTime,
		DestructTime,
		GoldUp,
		SteelUp
	}

	public UILabel topicLabel;

	private SpItemType itemType = SpItemType.BuildTime;

	public void setItemType(SpItemType type)
	{
		itemType = type;
	}

	public void Popup()
	{
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.SpItemUse);
	}

	protected override void PopulateSubMenu()
	{
		switch (itemType)
		{
		case SpItemType.GoldUp:
		case SpItemType.SteelUp:
			topicLabel.text = TextManager.GetText("CONTEXT_PRODUCEUP");
			break;
		default:
			topicLabel.text = TextManager.GetText("CONTEXT_FINISH_NOW");
			break;
		}
	}

	// finish or boost with medals: the controller asks for the confirmation
	public void UseMedalsButtonClicked()
	{
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
		switch (itemType)
		{
		case SpItemType.BuildTime:
			parentScript.FinishBuildNow();
			break;
		case SpItemType.UpgradeTime:
			parentScript.FinishUpgradeNow();
			break;
		case SpItemType.DestructTime:
			parentScript.FinishDestructNow();
			break;
		case SpItemType.GoldUp:
			parentScript.GoldBoost();
			break;
		case SpItemType.SteelUp:
			parentScript.SteelBoost();
			break;
		}
	}

	public void SpItemCloseButtonClicked()
	{
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}
}
