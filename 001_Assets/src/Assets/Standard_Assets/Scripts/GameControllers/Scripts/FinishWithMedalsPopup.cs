/*
 * Runs a popup that offers to pay medals for what is missing, or asks the player to confirm
 * something, and then carries out a remembered action. The Set* methods store up to two action
 * kinds, actionType and additionalAction, together with the targets, costs or callback they act
 * on. Several of them only remember the action, without showing the popup or setting its texts. On
 * OK, the first action runs, then the second one, unless the first turned the popup into the shop
 * offer. Most actions first pay medals for the missing resource, and when the medals run short the
 * popup switches to GoToShop and stays open.
 */
using System;
using UnityEngine;

/// <summary>
/// What a confirmation popup calls when its positive button is pressed: true when it showed another popup instead
/// (for example the shop when the medals run short), so the popup stays open.
/// </summary>
public delegate bool CallAfterPositiveButton();

/// <summary>
/// The in-game popup that offers to pay with medals for what is missing (resources, busy engineers, time left) and
/// then does the action that was refused, or asks to confirm an action. The Set*Action methods remember the action;
/// an action set "after previous" runs once the first one (completing the previous construction) is done.
/// </summary>
public class FinishWithMedalsPopup : SubMenuBase
{
	public enum ActionType
	{
		NONE,
		GoToShop,
		Upgrade,
		NewBuilding,
		ArmourLevelIncrease,
		Destroyable,
		CompletePrevious,
		CompletePreviousDestroyable,
		CancelBuilding,
		CancelBuildingUpgrade,
		CancelDestroyable,
		SellDecoration,
		Boost,
		RearmMine,
		RearmAllMines,
		ReloadTesla,
		ReloadAllTeslas,
		BuildTroops,
		UpgradeTroops,
		BuildCard,
		UpgradeCard,
		UpgradeBlueprint,
		RemoveUnitWarning,
		RemoveCardWarning,
		BuyMedalsForCreatingAlliance,
		LeaveAlliance,
		LosingShieldRevengeWarning,
		Confirmation,
		Information
	}
	
	public UILabel topicTextLabel;
	public UILabel bodyTextLabel;
	public UILabel buttonTextLabel;
	
	/// <summary>
	/// The action run first on OK. It is replaced by every SetAction call made without
	/// afterPrevious, including SetGoToShopAction.
	/// </summary>
	public ActionType actionType = ActionType.NONE;
	/// <summary>
	/// Runs after actionType, and only when that action left the popup closing. It is set only
	/// through afterPrevious.
	/// </summary>
	private ActionType additionalAction = ActionType.NONE;
	
	// What the remembered actions work on
	private BuildingBase targetBuilding;
	private BuildingBase previousBuilding;
	private DestroyableBase targetDestroyable;
	private DestroyableBase previousDestroyable;
	/// <summary>
	/// The shortfall that medals pay for. When it is null or has no positive amount, MedalsFor
	/// gives 0 and nothing is paid.
	/// </summary>
	private GameResource resourceToBuy;
	private UnitBase.UnitType unitType = UnitBase.UnitType.NONE;
	private byte trainAmount;
	private ResearchType researchType;
	private BattleCardBase.CardType cardType;
	private TechCenterSubMenu.CardSlotContents cardSlotContents;
	private int slotNumber;
	private int medalsMissing;
	private com.ootii.Messages.EventHandler blueprintUpgradeAction;
	private CallAfterPositiveButton positiveAction;
	
	/// <summary>
	/// Passed by ref to GUIHelper.IsGoodClickTimeFor on each OK press. When that call returns
	/// false, the press does nothing.
	/// </summary>
	private float finishWithMedalsLastClickTime;
	
	#region Texts
	public void SetNewTopicText(string newText)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(topicTextLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		topicTextLabel.text = newText.ToUpper();
	}
	
	public void SetNewBodyText(string newText)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(bodyTextLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		bodyTextLabel.text = newText;
	}
	
	public void SetNewButtonText(string newText)
	{
		GUIHelper.ChangeToAsianFontIfNeeded(buttonTextLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		buttonTextLabel.text = newText;
	}
	
	/// <summary>
	/// Only the topic is looked up as a key, while the body and the button are shown as given.
	/// </summary>
	private void SetTexts(string topicKey, string body, string button)
	{
		SetNewTopicText(TextManager.GetText(topicKey));
		SetNewBodyText(body);
		SetNewButtonText(button);
	}
	
	/// <summary>
	/// The amount is formatted by GetSpaceToResourceAmount and followed by the medals tag, and the
	/// result is used as the button text of the shortfall popups.
	/// </summary>
	private static string MedalsText(int medals)
	{
		return StringHelper.GetSpaceToResourceAmount(medals) + StringHelper.medalsTag;
	}
	#endregion Texts
	
	#region Not enough texts
	public void SetNotEnoughCoins(int coinsMissing, int medalsToComplete)
	{
		// The description's format placeholder gets the missing amount, while the button shows the
		// medal price.
		SetTexts("NOT_ENOUGH_COINS", string.Format(TextManager.GetText("NOT_ENOUGH_COINS_DESCRIPTION"), StringHelper.GetSpaceToResourceAmount(coinsMissing)), MedalsText(medalsToComplete));
	}
	
	public void SetNotEnoughSupplies(int suppliesMissing, int medalsToComplete)
	{
		SetTexts("NOT_ENOUGH_STEEL", string.Format(TextManager.GetText("NOT_ENOUGH_STEEL_DESCRIPTION"), StringHelper.GetSpaceToResourceAmount(suppliesMissing)), MedalsText(medalsToComplete));
	}
	
	public void SetNotEnoughAllianceTokens(int tokensMissing, int medalsToComplete)
	{
		SetTexts("NOT_ENOUGH_ALLIANCE_TOKENS", string.Format(TextManager.GetText("NOT_ENOUGH_ALLIANCE_TOKENS_DESCRIPTION"), StringHelper.GetSpaceToResourceAmount(tokensMissing)), MedalsText(medalsToComplete));
	}
	
	public void SetNotEnoughResources(int resourcesMissing, int medalsToComplete)
	{
		SetTexts("NOT_ENOUGH_RESOURCES", string.Format(TextManager.GetText("NOT_ENOUGH_RESOURCES_DESCRIPTION"), StringHelper.GetSpaceToResourceAmount(resourcesMissing)), MedalsText(medalsToComplete));
	}
	
	public void SetNotEnoughResources(GameResource missing)
	{
		// The medal price is computed once from the whole resource, and the text is then chosen by
		// its type. Medals and any other types fall to the generic text. The type is read after
		// MedalsFor, so missing must be non-null here.
		int medals = MedalsFor(missing);
		switch (missing.type)
		{
			case GameResource.ResourceType.Coins:
				SetNotEnoughCoins(missing.amount, medals);
				break;
			case GameResource.ResourceType.Supplies:
				SetNotEnoughSupplies(missing.amount, medals);
				break;
			case GameResource.ResourceType.AllianceMoney:
				SetNotEnoughAllianceTokens(missing.amount, medals);
				break;
			default:
				SetNotEnoughResources(missing.amount, medals);
				break;
		}
	}
	#endregion Not enough texts
	
	#region Actions
	/// <summary>
	/// With afterPrevious set, the first action, usually CompletePrevious, is kept and this action
	/// is queued behind it. Otherwise this action becomes the only one. So
	/// SetCompletePreviousAction(b) and then SetUpgradeAction(c, missing, true) finishes b and then
	/// upgrades c. Doing it the other way round would clear the upgrade.
	/// </summary>
	private void SetAction(ActionType action, bool afterPrevious)
	{
		if (afterPrevious)
		{
			additionalAction = action;
		}
		else
		{
			actionType = action;
			additionalAction = ActionType.NONE;
		}
	}
	
	/// <summary>
	/// Shows the popup itself and replaces both actions. This is how HandleAction turns a refused
	/// action into the shop offer, with medalsNeeded being the shortfall still to buy.
	/// </summary>
	public void SetGoToShopAction(int medalsNeeded)
	{
		parentScript.ShowFinishWithMedalsPopup(true);
		medalsMissing = medalsNeeded;
		SetTexts("NOT_ENOUGH_MEDALS", string.Format(TextManager.GetText("NOT_ENOUGH_MEDALS_DESCRIPTION"), StringHelper.GetSpaceToResourceAmount(medalsNeeded)), TextManager.GetText("BUTTON_GO_TO_SHOP"));
		SetAction(ActionType.GoToShop, false);
	}
	
	public void SetUpgradeAction(BuildingBase building, GameResource missing, bool afterPrevious)
	{
		targetBuilding = building;
		resourceToBuy = missing;
		SetAction(ActionType.Upgrade, afterPrevious);
	}
	
	public void SetNewBuildingAction(GameResource missing, bool afterPrevious)
	{
		resourceToBuy = missing;
		SetAction(ActionType.NewBuilding, afterPrevious);
	}
	
	public void SetArmourLevelIncreaseAction(BuildingBase building, GameResource missing, bool afterPrevious)
	{
		targetBuilding = building;
		resourceToBuy = missing;
		SetAction(ActionType.ArmourLevelIncrease, afterPrevious);
	}
	
	public void SetDestroyableAction(DestroyableBase destroyable, GameResource missing, bool afterPrevious)
	{
		targetDestroyable = destroyable;
		resourceToBuy = missing;
		SetAction(ActionType.Destroyable, afterPrevious);
	}
	
	/// <summary>
	/// This must be set before the action queued with afterPrevious, because it clears
	/// additionalAction.
	/// </summary>
	public void SetCompletePreviousAction(BuildingBase building)
	{
		previousBuilding = building;
		SetAction(ActionType.CompletePrevious, false);
	}
	
	public void SetCompletePreviousDestroyable(DestroyableBase destroyable)
	{
		previousDestroyable = destroyable;
		SetAction(ActionType.CompletePreviousDestroyable, false);
	}
	
	public void SetCancelBuildingAction(BuildingBase building)
	{
		targetBuilding = building;
		SetTexts("CANCEL_BUILDING", TextManager.GetText("CANCEL_BUILDING_DESCRIPTION"), TextManager.GetText("BUTTON_OK"));
		SetAction(ActionType.CancelBuilding, false);
	}
	
	public void SetCancelBuildingUpgradeAction(BuildingBase building)
	{
		targetBuilding = building;
		SetTexts("CANCEL_UPGRADE", TextManager.GetText("CANCEL_UPGRADE_DESCRIPTION"), TextManager.GetText("BUTTON_OK"));
		SetAction(ActionType.CancelBuildingUpgrade, false);
	}
	
	public void SetCancelDestroyable(DestroyableBase destroyable)
	{
		targetDestroyable = destroyable;
		SetTexts("CANCEL_REMOVAL", TextManager.GetText("CANCEL_REMOVAL_DESCRIPTION"), TextManager.GetText("BUTTON_OK"));
		SetAction(ActionType.CancelDestroyable, false);
	}
	
	public void SetSellDecoration(BuildingBase decoration)
	{
		targetBuilding = decoration;
		SetTexts("SELL_DECORATION", TextManager.GetText("SELL_DECORATION_DESCRIPTION"), TextManager.GetText("BUTTON_OK"));
		SetAction(ActionType.SellDecoration, false);
	}
	
	public void SetBoostAction(BuildingBase building, GameResource missing)
	{
		targetBuilding = building;
		resourceToBuy = missing;
		SetNotEnoughResources(missing);
		SetAction(ActionType.Boost, false);
	}
	
	public void SetRearmMineAction(BuildingBase mine, GameResource missing)
	{
		targetBuilding = mine;
		resourceToBuy = missing;
		SetNotEnoughResources(missing);
		SetAction(ActionType.RearmMine, false);
	}
	
	public void SetRearmAllMinesAction(GameResource missing)
	{
		resourceToBuy = missing;
		SetNotEnoughResources(missing);
		SetAction(ActionType.RearmAllMines, false);
	}
	
	public void SetReloadTeslaAction(BuildingBase tesla, GameResource reloadCost)
	{
		targetBuilding = tesla;
		// Unlike most setters, this one gets the full cost and keeps only what the user still
		// lacks.
		resourceToBuy = GVar.Instance.user.HowMuchMoreIsNeededFor(reloadCost);
		SetNotEnoughResources(resourceToBuy);
		SetAction(ActionType.ReloadTesla, false);
	}
	
	public void SetReloadAllTeslasAction(GameResource reloadCost)
	{
		resourceToBuy = GVar.Instance.user.HowMuchMoreIsNeededFor(reloadCost);
		SetNotEnoughResources(resourceToBuy);
		SetAction(ActionType.ReloadAllTeslas, false);
	}
	
	public void SetBuildTroopsAction(UnitBase.UnitType unitToTrain, byte amount, GameResource cost)
	{
		unitType = unitToTrain;
		trainAmount = amount;
		// It takes the full cost here too, and keeps only the part the user cannot pay.
		resourceToBuy = GVar.Instance.user.HowMuchMoreIsNeededFor(cost);
		SetAction(ActionType.BuildTroops, false);
	}
	
	public void SetUpgradeTroopsAction(UnitBase.UnitType unitToUpgrade, GameResource missing, ResearchType research)
	{
		unitType = unitToUpgrade;
		resourceToBuy = missing;
		researchType = research;
		SetAction(ActionType.UpgradeTroops, false);
	}
	
	public void SetBuildCardAction(BattleCardBase.CardType card, GameResource missing)
	{
		cardType = card;
		resourceToBuy = missing;
		SetAction(ActionType.BuildCard, false);
	}
	
	public void SetUpgradeCardAction(BattleCardBase.CardType card, GameResource missing, TechCenterSubMenu.CardSlotContents contents, byte currentLevel)
	{
		cardType = card;
		resourceToBuy = missing;
		cardSlotContents = contents;
		SetAction(ActionType.UpgradeCard, false);
	}
	
	public void SetUpgradeBlueprintAction(GameResource missing, com.ootii.Messages.EventHandler upgradeAction)
	{
		resourceToBuy = missing;
		blueprintUpgradeAction = upgradeAction;
		SetAction(ActionType.UpgradeBlueprint, false);
	}
	
	public void SetRemoveUnitWarning(int slot)
	{
		parentScript.ShowFinishWithMedalsPopup(true);
		slotNumber = slot;
		SetTexts("REMOVE_UNITS", TextManager.GetText("REMOVE_UNITS_DESCRIPTION"), TextManager.GetText("BUTTON_REMOVE"));
		SetAction(ActionType.RemoveUnitWarning, false);
	}
	
	public void SetRemoveCardWarning(int slot)
	{
		parentScript.ShowFinishWithMedalsPopup(true);
		slotNumber = slot;
		SetTexts("REMOVE_CARD", TextManager.GetText("REMOVE_CARD_DESCRIPTION"), TextManager.GetText("BUTTON_REMOVE"));
		SetAction(ActionType.RemoveCardWarning, false);
	}
	
	public void SetNewBuyMedalsForCreatingAllianceAction(GameResource missing)
	{
		resourceToBuy = missing;
		SetNotEnoughResources(missing);
		SetAction(ActionType.BuyMedalsForCreatingAlliance, false);
	}
	
	public void SetLeaveAlliance()
	{
		parentScript.ShowFinishWithMedalsPopup(true);
		SetTexts("LEAVE_ALLIANCE", TextManager.GetText("LEAVE_ALLIANCE_DESCRIPTION"), TextManager.GetText("BUTTON_OK"));
		SetAction(ActionType.LeaveAlliance, false);
	}
	
	public void SetLosingShieldRevengeWarning()
	{
		parentScript.ShowFinishWithMedalsPopup(true);
		SetTexts("LOSING_SHIELD", TextManager.GetText("LOSING_SHIELD_DESCRIPTION"), TextManager.GetText("BUTTON_OK"));
		SetAction(ActionType.LosingShieldRevengeWarning, false);
	}
	
	// A confirmation: the button runs the caller's action
	private void ShowConfirmation(string topic, string body, string button, CallAfterPositiveButton action)
	{
		parentScript.ShowFinishWithMedalsPopup(true);
		SetNewTopicText(topic);
		SetNewBodyText(body);
		SetNewButtonText(button);
		positiveAction = action;
		SetAction(ActionType.Confirmation, false);
	}
	
	public void ShowBoostConfirmationPopup(string boostText, int price, CallAfterPositiveButton action)
	{
		ShowConfirmation(TextManager.GetText("BOOST"), boostText, StringHelper.GetSpaceToResourceAmount(price) + StringHelper.medalsTag, action);
	}
	
	public void ShowFinishBuildConfirmationPopup(Base.BuildingType buildingType, int medals, CallAfterPositiveButton action)
	{
		ShowConfirmation(TextManager.GetText("FINISH_NOW"), string.Format(TextManager.GetText("FINISH_BUILD_DESCRIPTION"), LocalizationHelper.GetLocalizedBuildingType(buildingType)), MedalsText(medals), action);
	}
	
	public void ShowFinishUpgradeConfirmationPopup(Base.BuildingType buildingType, int medals, CallAfterPositiveButton action)
	{
		ShowConfirmation(TextManager.GetText("FINISH_NOW"), string.Format(TextManager.GetText("FINISH_UPGRADE_DESCRIPTION"), LocalizationHelper.GetLocalizedBuildingType(buildingType)), MedalsText(medals), action);
	}
	
	public void ShowRequestResetConfirmationPopup(int medals, CallAfterPositiveButton action)
	{
		ShowConfirmation(TextManager.GetText("REQUEST"), TextManager.GetText("REQUEST_RESET_DESCRIPTION"), MedalsText(medals), action);
	}
	
	public void ShowKickAlliancePlayer(string playerName, CallAfterPositiveButton action)
	{
		ShowConfirmation(TextManager.GetText("KICK_PLAYER"), string.Format(TextManager.GetText("KICK_PLAYER_DESCRIPTION"), playerName), TextManager.GetText("BUTTON_OK"), action);
	}
	
	public void ShowDeleteBoardMessage(CallAfterPositiveButton action)
	{
		ShowConfirmation(TextManager.GetText("DELETE_MESSAGE"), TextManager.GetText("DELETE_MESSAGE_DESCRIPTION"), TextManager.GetText("BUTTON_OK"), action);
	}
	
	public void ShowDiscardBoardMessage(CallAfterPositiveButton action)
	{
		ShowConfirmation(TextManager.GetText("DISCARD_MESSAGE"), TextManager.GetText("DISCARD_MESSAGE_DESCRIPTION"), TextManager.GetText("BUTTON_OK"), action);
	}
	
	public void ExternalLinkWarningPopup(CallAfterPositiveButton action)
	{
		ShowConfirmation(TextManager.GetText("EXTERNAL_LINK"), TextManager.GetText("EXTERNAL_LINK_DESCRIPTION"), TextManager.GetText("BUTTON_OK"), action);
	}
	
	public void ShowMaxBoardMessagesComplain()
	{
		parentScript.ShowFinishWithMedalsPopup(true);
		SetTexts("MAX_BOARD_MESSAGES", TextManager.GetText("MAX_BOARD_MESSAGES_DESCRIPTION"), TextManager.GetText("BUTTON_OK"));
		// Information has no case in HandleAction, so OK just closes the popup.
		SetAction(ActionType.Information, false);
	}
	#endregion Actions
	
	#region Buttons
	public void FinishWithMedalsCloseButtonClicked()
	{
		// Closing drops the remembered actions without running them.
		ResetActionValues();
		parentScript.HideFinishWithMedalsPopup(true);
	}
	
	public void FinishWithMedalsOkClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref finishWithMedalsLastClickTime))
		{
			return;
		}
		
		// Both actions are copied first, because HandleAction may call SetGoToShopAction, which
		// overwrites actionType and clears additionalAction.
		ActionType first = actionType;
		ActionType second = additionalAction;
		bool staysOpen = HandleAction(first);
		// For example, when CompletePrevious is refused for want of medals, the popup becomes the
		// shop offer and the queued upgrade is not attempted.
		if (!staysOpen && second != ActionType.NONE)
		{
			staysOpen = HandleAction(second);
		}
		// When the popup stays open, its new state, such as GoToShop, must survive, so it is reset
		// and hidden only when it closes.
		if (!staysOpen)
		{
			ResetActionValues();
			parentScript.HideFinishWithMedalsPopup(true);
		}
	}
	
	// Does one remembered action; true when it turned the popup into another one (the shop offer)
	private bool HandleAction(ActionType action)
	{
		switch (action)
		{
			case ActionType.GoToShop:
				// It returns false so the popup closes once the shop is opened.
				parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Shop);
				return false;
			
			case ActionType.CompletePrevious:
				// An unfinished build is checked before an upgrade in progress. When neither is
				// running, nothing is done and the popup closes.
				if (previousBuilding.IsBuildingUnderWork())
				{
					return Refused(previousBuilding.FinishBuildingNow(), previousBuilding.GetFinishBuildingNowMedalsNeed());
				}
				if (previousBuilding.IsUpgradeUnderWork())
				{
					return Refused(previousBuilding.FinishUpgradeNow(), previousBuilding.GetUpgradeNowMedalsNeed());
				}
				return false;
			
			case ActionType.CompletePreviousDestroyable:
				// Any result other than OK or Success is taken as want of medals.
				return Refused(previousDestroyable.FinishDestructNow(), previousDestroyable.GetFinishDestructNowMedalsNeed());
			
			case ActionType.Upgrade:
				if (BuyMissingResource())
				{
					return true;
				}
				// Only an OK result sets up the upgrade timer and the building's text position,
				// and every other result is shown in red.
				ActionResult upgradeResult = targetBuilding.Upgrade();
				if (upgradeResult == ActionResult.OK)
				{
					parentScript.SetupTimerToBuilding(ControllerHelper.touchClicker.GetBuildingGuiTargetWithId(targetBuilding.id), targetBuilding, TimerHandler.TimerMode.Upgrade, false);
					parentScript.RecheckBuildingTextPositionIfNeeded(targetBuilding.id);
				}
				else
				{
					parentScript.ShowRedNotificationText(upgradeResult);
				}
				return false;
			
			case ActionType.ArmourLevelIncrease:
				if (BuyMissingResource())
				{
					return true;
				}
				ShowIfRefused(targetBuilding.DoOneLevelArmourUpgrade());
				return false;
			
			case ActionType.Destroyable:
				if (BuyMissingResource())
				{
					return true;
				}
				ShowIfRefused(targetDestroyable.Destruct());
				return false;
			
			case ActionType.NewBuilding:
			case ActionType.BuyMedalsForCreatingAlliance:
				// The resources are bought; the player places the building or creates the alliance again
				return BuyMissingResource();
			
			case ActionType.CancelBuilding:
				// The cancel and sell cases let the parent act on its current selection, and
				// targetBuilding and targetDestroyable are not passed along.
				parentScript.CancelCurrentBuild();
				return false;
			
			case ActionType.CancelBuildingUpgrade:
				parentScript.CancelCurrentUpgrade();
				return false;
			
			case ActionType.CancelDestroyable:
				parentScript.CancelCurrentDestroyable();
				return false;
			
			case ActionType.SellDecoration:
				parentScript.SellCurrentDecoration();
				return false;
			
			case ActionType.Boost:
				if (BuyMissingResource())
				{
					return true;
				}
				ShowIfRefused(targetBuilding.StartBoostNow());
				return false;
			
			case ActionType.RearmMine:
				if (BuyMissingResource())
				{
					return true;
				}
				ShowIfRefused(targetBuilding.RearmMine());
				return false;
			
			case ActionType.RearmAllMines:
				if (BuyMissingResource())
				{
					return true;
				}
				ShowIfRefused(GVar.Instance.playerBase.RearmAllMines());
				return false;
			
			case ActionType.ReloadTesla:
				if (BuyMissingResource())
				{
					return true;
				}
				ShowIfRefused(targetBuilding.ReloadTesla());
				return false;
			
			case ActionType.ReloadAllTeslas:
				if (BuyMissingResource())
				{
					return true;
				}
				ShowIfRefused(GVar.Instance.playerBase.ReloadAllTeslas());
				return false;
			
			case ActionType.BuildTroops:
				if (BuyMissingResource())
				{
					return true;
				}
				parentScript.trainSubMenu.DoTrainingButtonAction(unitType, trainAmount);
				return false;
			
			case ActionType.UpgradeTroops:
				if (BuyMissingResource())
				{
					return true;
				}
				// Damage and Health have their own upgrades, and any other research type upgrades
				// the unit size.
				if (researchType == ResearchType.Damage)
				{
					ShowIfRefused(GVar.Instance.playerBase.UpgradeUnitDamage(unitType));
				}
				else if (researchType == ResearchType.Health)
				{
					ShowIfRefused(GVar.Instance.playerBase.UpgradeUnitHealth(unitType));
				}
				else
				{
					ShowIfRefused(GVar.Instance.playerBase.UpgradeUnitSize(unitType));
				}
				// The upgrade menu is refreshed whatever the result.
				parentScript.trainSubMenu.UpdateUpgradeMenuItem();
				return false;
			
			case ActionType.BuildCard:
				if (BuyMissingResource())
				{
					return true;
				}
				parentScript.techCenterSubMenu.DoDevelopmentButtonAction(cardType);
				return false;
			
			case ActionType.UpgradeCard:
				if (BuyMissingResource())
				{
					return true;
				}
				ShowIfRefused(GVar.Instance.playerBase.UpgradeBattleCard(cardType));
				parentScript.techCenterSubMenu.UpdateLevelsInfo(cardSlotContents, GVar.Instance.playerBase.GetBattleCardLevel(cardType),
					GVar.Instance.GetBattleCardUpgradeLevelsAvailable(cardType, GVar.Instance.playerBase.GetHQ().level), cardType);
				return false;
			
			case ActionType.UpgradeBlueprint:
				if (BuyMissingResource())
				{
					return true;
				}
				blueprintUpgradeAction();
				return false;
			
			case ActionType.RemoveUnitWarning:
				// The trained units of the slot are let go
				UnitBase.UnitType removedType = GVar.Instance.playerBase.GetUnitTypeInSlot(slotNumber);
				int removedAmount = GVar.Instance.playerBase.UnitAmountInSlot(slotNumber);
				int trainingBuildingId = GVar.Instance.playerBase.GetTrainingBuildingIdOfSlot(slotNumber);
				GVar.Instance.playerBase.unitSlots[slotNumber - 1].Empty();
				// The server is told only when the game is loaded from the net.
				if (GVar.Instance.loadFromNet)
				{
					NetClient.SendAddUnitCommand(removedType, (byte)removedAmount, trainingBuildingId, false);
				}
				parentScript.trainSubMenu.SetupUnitSlots();
				parentScript.trainSubMenu.UpdateUnitPrices();
				return false;
			
			case ActionType.RemoveCardWarning:
				parentScript.techCenterSubMenu.RemoveCardFromSlot(slotNumber);
				return false;
			
			case ActionType.LeaveAlliance:
				NetClient.SendRequestLeaveFromAlliance();
				return false;
			
			case ActionType.LosingShieldRevengeWarning:
				// the player takes the loss of the shield: on to the revenge battle
				parentScript.attackDefenceLogSubMenu.FadeInBlackCloudsAndWaitForRevengeBattleLoad();
				// The battle log entry matched by the revenge enemy's id and attack ticks is
				// marked as revenged.
				GVar.Instance.user.FindNonWarBattleLogEntryWithUserId(GVar.Instance.revengeEnemyId, GVar.Instance.revengeEnemyAttackTicks).hasBeenRevenged = true;
				return false;
			
			case ActionType.Confirmation:
				// the action may also turn the popup into another offer (the boost's medals for missing alliance money)
				return (positiveAction != null && positiveAction()) || actionType != ActionType.Confirmation;
			
			default:
				return false;
		}
	}
	
	// The medals a missing resource costs
	private static int MedalsFor(GameResource missing)
	{
		// Medals count one to one, alliance money has its own conversion, and every other resource
		// uses the general resource-to-medals conversion. A missing 30 medals costs exactly 30.
		if (missing == null || missing.amount <= 0)
		{
			return 0;
		}
		if (missing.type == GameResource.ResourceType.AllianceMoney)
		{
			return Functions.CalculateAllianceMoneyToMedals(missing.amount);
		}
		if (missing.type == GameResource.ResourceType.Medals)
		{
			return missing.amount;
		}
		return Functions.CalculateResourcesToMedals(missing.amount);
	}
	
	// Pays medals for the missing resource; true when the medals run short and the shop offer is shown instead
	private bool BuyMissingResource()
	{
		// When the price is 0, nothing is paid and the action goes ahead as if the resource were
		// already there.
		int medals = MedalsFor(resourceToBuy);
		if (medals <= 0)
		{
			return false;
		}
		GameResource medalsCost = new GameResource(medals, GameResource.ResourceType.Medals);
		if (!GVar.Instance.user.CanAfford(medalsCost))
		{
			// The offer asks only for the difference, so a price of 120 with 45 medals held asks
			// for 75.
			SetGoToShopAction(medals - GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals));
			return true;
		}
		// The medals are spent and the missing amount is given to the user, so the action that
		// follows can pay its full cost.
		GVar.Instance.user.UseResource(medalsCost);
		GVar.Instance.user.GiveResource(resourceToBuy);
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("UseMedal", medals);
		}
		return false;
	}
	
	// A finish-now that was refused for want of medals turns the popup into the shop offer
	private bool Refused(ActionResult result, int medalsNeeded)
	{
		// OK and Success both count as done. Otherwise, with medalsNeeded at 200 and 50 medals
		// held, the shop offer asks for 150.
		if (result == ActionResult.OK || result == ActionResult.Success)
		{
			return false;
		}
		SetGoToShopAction(medalsNeeded - GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals));
		return true;
	}
	
	private void ShowIfRefused(ActionResult result)
	{
		if (result != ActionResult.OK && result != ActionResult.Success)
		{
			parentScript.ShowRedNotificationText(result);
		}
	}
	
	private void ResetActionValues()
	{
		// Only the action kinds, the callbacks and the resource are cleared. Targets such as the
		// buildings, unitType and slotNumber stay until the next Set* call overwrites them.
		actionType = ActionType.NONE;
		additionalAction = ActionType.NONE;
		positiveAction = null;
		blueprintUpgradeAction = null;
		resourceToBuy = null;
	}
	#endregion Buttons
}
