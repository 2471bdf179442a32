/*
 * Builds and drives the technology center menu, where the player develops battle cards into a
 * fixed set of card slots and upgrades card levels. PopulateSubMenu clones one flip card per
 * buildable card type and names it "Tech <card type number>", and every click handler recovers the
 * card type by parsing that name. It then rebuilds the slot row and the finish-now controls.
 * Develop, remove, upgrade and finish actions change the player base through GVar. After each one,
 * the slot GUI, level markers, prices and upgrade arrows are refreshed from that state rather than
 * patched in place. Update keeps the finish-now medal price current and destroys list items
 * removed on the previous populate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TechCenterSubMenu : SubMenuBase
{
	/// <summary>
	/// Template for the per-card flip items; PopulateSubMenu activates it only while cloning and
	/// hides it again afterwards.
	/// </summary>
	public GameObject clonableTechListItem;
	public GameObject clonableCardSlotItem;
	public GameObject clonableEmptyCardSlotItem;
	/// <summary>
	/// Local positions for the slot row; SetupCardSlots always reads the first three entries, so at
	/// least three are needed.
	/// </summary>
	public Transform[] cardSlotPositions;
	public GameObject techFinishNowButton;
	public UILabel techTotalTimeLabel;
	public UILabel techTotalTimeValueLabel;
	public UILabel techFinishNowLabel;
	public UILabel techFinishPriceLabel;
	public GameObject upgradeParticleEffectGameObject;

	/// <summary>
	/// Card types buildable at the player's current technology center level; any card not in here
	/// is shown greyed and cannot be bought or upgraded.
	/// </summary>
	private BattleCardBase.CardType[] techCenterSupportedCards;
	/// <summary>
	/// Card types buildable at the technology center's maximum level, i.e. every card the menu
	/// lists; a card's index here plus one is shown as the center level it needs.
	/// </summary>
	private BattleCardBase.CardType[] techCenterAllCards;
	/// <summary>
	/// One entry per listed card, in list order; several methods index it by the card type's
	/// integer value, so that order must match the enum values.
	/// </summary>
	private List<CardSlotContents> cardSlotContents;
	/// <summary>
	/// List items from a previous populate, hidden at once and destroyed on the next Update.
	/// </summary>
	private List<GameObject> removeThese = new List<GameObject>();
	/// <summary>
	/// FIFO queues of card indices waiting for the second half of a flip; each finished first-half
	/// tween pops the oldest entry.
	/// </summary>
	private List<int> cardsFlippingToBack = new List<int>();
	private List<int> cardsFlippingToFront = new List<int>();

	/// <summary>
	/// HQ level captured at populate time; upgrade caps and HQ requirement texts are computed from
	/// this copy.
	/// </summary>
	private byte hqLevel = 0;
	/// <summary>
	/// Set at the end of PopulateSubMenu and cleared on close; while set, Update recomputes the
	/// finish-now price every frame.
	/// </summary>
	private bool isMenuOpen;
	/// <summary>
	/// Shared by the click guards of the handlers so that rapid repeated clicks are ignored.
	/// </summary>
	private float techCenterSubMenuLastClickTime;
	private bool doDelayedRemoval;
	
	/// <summary>
	/// One-shot flag: the remove handlers clear it just before cancelling a slot, and the next call
	/// to ShouldWePlayCompletionSound consumes it.
	/// </summary>
	private static bool completionSoundPlay = true;
	/// <summary>
	/// (When remove from a slot button is clicked) Don't play completion sound
	/// </summary>
	public static bool ShouldWePlayCompletionSound()
	{
		// Returns the current value and resets it to true, so only the first query after a
		// cancellation gets false.
		bool shouldWePlayIt = completionSoundPlay;
		completionSoundPlay = true;
		return shouldWePlayIt;
	}
	
	#region Helper Classes
	
	/// <summary>
	/// Holds references to one card's front and back faces. It also keeps the level marker objects
	/// collected by InitializeBattleCardLevel, which UpdateLevelsInfo shows or hides.
	/// </summary>
	public class CardSlotContents
	{
		public BattleCardBase.CardType cardType;
		public GameObject back;
		public GameObject front;
		public GameObject alreadyBuiltLabel;
		public GameObject buyButton;
		/// <summary>
		/// Markers named by the level number ("1", "2", ...); those at or below the current level
		/// are shown.
		/// </summary>
		public List<GameObject> frontLevels = new List<GameObject>();	
		/// <summary>
		/// Markers named "&lt;level&gt;_lock"; those above the last level the current HQ unlocks
		/// are shown.
		/// </summary>
		public List<GameObject> frontLockLevels = new List<GameObject>();	
		public List<GameObject> backLevels = new List<GameObject>();	
		public List<GameObject> backLockLevels = new List<GameObject>();	
	}
	
	#endregion
	
	protected override void PopulateSubMenu()
	{
		// Takes the HQ level once here; later HQ changes are only picked up on the next populate.
		hqLevel = GVar.Instance.playerBase.GetHQ().level;
		// The buildable-items table is indexed by technology center level, so the current level
		// gives the supported cards and the maximum level gives the full list.
		techCenterSupportedCards = GVar.Instance.techCenterBuildableItems[GVar.Instance.playerBase.GetTechnologyCenter().level];
		techCenterAllCards = GVar.Instance.techCenterBuildableItems[GVar.Instance.GetBuildingMaxLevel(Base.BuildingType.TechnologyCenter)];
		// The template must be active while cloning so that the copies come out active.
		clonableTechListItem.SetActive(true);
		
		// Remove previously created training sections
		AddElementsForDelayedRemoval(clonableTechListItem.transform.parent.gameObject, "Tech");
		
		// Recreated on each populate so that its order matches the clones created below.
		cardSlotContents = new List<CardSlotContents>();

		for (int i = 0; i < techCenterAllCards.Length; ++i)
		{
			BattleCardBase.CardType ct = techCenterAllCards[i];
			// NONE entries in the table are placeholders and get no list item.
			if (ct == BattleCardBase.CardType.NONE)
				continue;

			GameObject techListItemGO = NGUITools.AddChild(clonableTechListItem.transform.parent.gameObject, clonableTechListItem);
			// This name is what every click handler parses, e.g. card type 4 gives "Tech 4" and
			// the handlers read back 4.
			techListItemGO.name = "Tech " + (int)ct;
			
			CardSlotContents cContent = new CardSlotContents();
			cContent.cardType = ct;
			
			cContent.back = techListItemGO.transform.FindChild("Back").gameObject;
			cContent.front = techListItemGO.transform.FindChild("Front").gameObject;
			cContent.buyButton = cContent.front.transform.FindChild("Buy").gameObject;
			cContent.alreadyBuiltLabel = cContent.front.transform.FindChild("CardAlreadyBuilt").gameObject;
			
			// Level markers must be collected before UpdateLevelsInfo can show or hide them.
			InitializeBattleCardLevel(techListItemGO, ct, cContent);
			int cardLevel = GVar.Instance.playerBase.GetBattleCardLevel(ct);
			UpdateLevelsInfo(cContent, cardLevel, GVar.Instance.GetBattleCardUpgradeLevelsAvailable(ct, hqLevel), ct);
			
			GUIHelper.ChangeToAsianFontIfNeeded(cContent.front.transform.FindChild("Name").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			cContent.front.transform.FindChild("Name").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedCardString(ct).ToUpper();
			GUIHelper.ChangeToAsianFontIfNeeded(cContent.back.transform.FindChild("Name").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			cContent.back.transform.FindChild("Name").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedCardString(ct).ToUpper();
			
			cardSlotContents.Add(cContent);
			// Cards start with the front face showing; the back is revealed only by the upgrade
			// flip.
			cContent.back.SetActive(false);
			
			techListItemGO.transform.FindChild("Front/Sprite").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetBigIconNameWithBattleCardType(ct);

			// Price of building the card at its current level, shown in red when the user cannot
			// afford it.
			GameResource price = GVar.Instance.GetBattleCardPrice(ct, GVar.Instance.playerBase.GetBattleCardLevel(ct));
			string priceColor = string.Empty;
			if (!GVar.Instance.user.CanAfford(price))
			{
				priceColor = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
			}
			
			techListItemGO.transform.FindChild("Front/Buy/Label").GetComponent<UILabel>().text = priceColor + StringHelper.GetSpaceToResourceAmount(price.amount) + price.GetTypeNguiIcon();
			
			GUIHelper.ChangeToAsianFontIfNeeded(techListItemGO.transform.Find("Front/Upgrade/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			techListItemGO.transform.Find("Front/Upgrade/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_UPGRADE");

			GUIHelper.ChangeToAsianFontIfNeeded(techListItemGO.transform.Find("Front/CardAlreadyBuilt").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			techListItemGO.transform.Find("Front/CardAlreadyBuilt").GetComponent<UILabel>().text = TextManager.GetText("CARD_ALREADY_BUILT");
			
			// Upgrade arrows appear only when the next level is unlocked and affordable and the
			// card is buildable at the current center level.
			if (CheckIfCanAffordCardUpgrade(ct, cardLevel) && DoesTechCenterSupportedCardsContain(ct))
			{
				techListItemGO.transform.Find("Front/UpgradeButtonArrows").gameObject.SetActive(true);
			}
			else
			{
				techListItemGO.transform.Find("Front/UpgradeButtonArrows").gameObject.SetActive(false);
			}


			// Runs after the Buy label text is set, because disabling strips that label's color
			// prefix and swaps its resource icons to grey versions.
			if (!DoesTechCenterSupportedCardsContain(ct))
			{
				SetDevelopmentCardToDisabled(techListItemGO.transform.FindChild("Front")); // When disabled, card will not be able to be bought!			
			
				// Show needed technology center level
				int requiredTechLevel = (int) System.Array.FindIndex(techCenterAllCards, item => item == ct) + 1;
				GUIHelper.ChangeToAsianFontIfNeeded(techListItemGO.transform.FindChild("Front").Find("Level").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
				techListItemGO.transform.FindChild("Front").Find("Level").GetComponent<UILabel>().text = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed) + LocalizationHelper.GetLocalizedBuildingType(Base.BuildingType.TechnologyCenter) + TextManager.GetText("WHITESPACE_LVL_SMALL") + requiredTechLevel + TextManager.GetText("WHITESPACE_REQUIRED");
	
				// German name is a bit bigger so decrease fontsize
				if (TextManager.currentLanguage == LocalizationLanguages.German)
				{
					techListItemGO.transform.FindChild("Front").Find("Level").GetComponent<UILabel>().fontSize -= 2;
				}
			}
		}
		
		// Hidden again so the template itself is not shown or laid out with the clones.
		clonableTechListItem.SetActive(false);
		// The grid re-lays out the new items, and the scroll view is reset to its start position.
		clonableTechListItem.transform.parent.GetComponent<UIGrid>().Reposition();
		clonableTechListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();

		SetupCardSlots();
		
		ShowFinishNowButtonIfNeeded();
		
		LocalizeElementsNeeded();
		
		isMenuOpen = true;
	}
	
	void Update()
	{
		if(isMenuOpen)
		{
			// Remaining time is taken as the latest slot completion minus now, and converted to
			// medals every frame so the price falls as time passes.
			techFinishPriceLabel.text = GVar.Instance.ConvertTimeToMedals(GVar.Instance.playerBase.FindHighestDevelopmentTime() - GVar.Instance.timestamp).ToString() + StringHelper.medalsTag;
		}
		
		// Items marked in PopulateSubMenu are destroyed here, one frame after they were hidden.
		if(doDelayedRemoval)
		{
			DoDelayedRemoval();
			doDelayedRemoval = false;
		}
	}
	
	public void TechCenterCloseButtonClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref techCenterSubMenuLastClickTime))
			return;

		// Stops the per-frame price updates before the menu state changes.
		isMenuOpen = false;
		
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
		parentScript.ShowContextMenu(true);
		parentScript.ShowBuildingText(true);
	}
	
	/// <summary>
	/// Buy and Upgrade buttons on disabled cards are rerouted here by SetDevelopmentCardToDisabled.
	/// The card item is the button's grandparent, and its "Tech &lt;type&gt;" name gives the card
	/// whose required center level is shown.
	/// </summary>
	public void CannotDevelopBattleCard(GameObject caller)
	{
		string buttonName = caller.transform.parent.parent.name;
		
		if(buttonName.Contains("Tech"))
		{
			string[] splittedName = buttonName.Split(new char[]{' '});
			// The second space-separated token is the card type number; a name without a numeric
			// second token makes int.Parse throw.
			int number = int.Parse(splittedName[1]);
			
			BattleCardBase.CardType ct = (BattleCardBase.CardType)number;
			
			int requiredTechLevel = (int) System.Array.FindIndex(techCenterAllCards, item => item == ct) + 1;
			parentScript.ShowRedNotificationText(TextManager.GetText("LEVEL_CAPITAL") + requiredTechLevel + " " + LocalizationHelper.GetLocalizedBuildingType(Base.BuildingType.TechnologyCenter) + TextManager.GetText("WHITESPACE_REQUIRED") + "!", typeof(TrainSubMenu).Name);
		}
	}
	
	/// <summary>
	/// Reads the card type from the "Tech &lt;type&gt;" grandparent name and starts a development
	/// through DoDevelopmentButtonAction.
	/// </summary>
	public void DevelopBattleCard(GameObject caller)
	{
		string buttonName = caller.transform.parent.parent.name;
		
		if(buttonName.Contains("Tech"))
		{
			string[] splittedName = buttonName.Split(new char[]{' '});
			int number = int.Parse(splittedName[1]);
			
			BattleCardBase.CardType ct = (BattleCardBase.CardType)number;
			
			DoDevelopmentButtonAction(ct);
		}
	}

	/// <summary>
	/// Finishes all developments at once if the player base accepts it, then rebuilds the slots and
	/// finish-now controls. Otherwise it points the medals popup at the shop with the shortfall,
	/// which is the medals needed minus the medals held.
	/// </summary>
	public void FinishDevelopmentButtonClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref techCenterSubMenuLastClickTime))
			return;
		
		if(GVar.Instance.playerBase.FinishDevelopments())
		{
			SetupCardSlots();
			ShowFinishNowButtonIfNeeded();
		}
		else
		{
			parentScript.finishWithMedalsPopup.SetGoToShopAction(GVar.Instance.playerBase.GetFinishDevelopmentsMedalsNeed() - GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals)); 
		}
	}
	
	/// <summary>
	/// Handles the slot Remove button. The slot number is parsed from the parent name "CardSlot
	/// &lt;n&gt;", which is 1-based, so the cardSlots list is read at n - 1.
	/// </summary>
	public void RemoveCardFromSlot(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref techCenterSubMenuLastClickTime))
			return;

		string removeButtonName = caller.transform.parent.name;
		
		if(removeButtonName.Contains("CardSlot"))
		{
			string[] splittedName = removeButtonName.Split(new char[]{' '});
			int slotNumber = int.Parse(splittedName[1]);
			
			// So when we cancel a card in a slot, event thrown by cancelling won't play a sound (it's just cancelling)
			completionSoundPlay = false;
			
			// First check if card is completed
			// If it is then show popup
			if(GVar.Instance.playerBase.cardSlots[slotNumber - 1].isCardCompleted)
			{
				parentScript.finishWithMedalsPopup.SetRemoveCardWarning(slotNumber);
			}
			else // If not then everything is ok, just remove it and show animated gaining of resources
			{
				// The scheduled completion event is found by the slot's completion time, which is
				// looked up while the slot still holds the card.
				GVar.Instance.playerBase.gameEventSystem.RemoveEvent(GameEventType.Development, GVar.Instance.playerBase.GetDevelopmentCompletedTimeOfSlot(slotNumber));
				
				BattleCardBase.CardType removedCT = GVar.Instance.playerBase.CancelDevelopmentOfCardSlot(slotNumber);
				parentScript.RecheckBuildingTextPositionIfNeeded(GVar.Instance.playerBase.GetTechnologyCenter().id); // Check again if needed to show develop continue text
				SetupCardSlots();
				ShowFinishNowButtonIfNeeded();
				
				// The removed card's buy button and levels are refreshed so that it can be
				// developed again.
				UpdateLevelsInfo(cardSlotContents[(int)removedCT], GVar.Instance.playerBase.GetBattleCardLevel(removedCT), GVar.Instance.GetBattleCardUpgradeLevelsAvailable(removedCT, hqLevel), removedCT);
				RecheckColoringOrEffectsAfterPurchaseOrUpgrade();
			}
		}
	}
	
	/// <summary>
	/// Remove card from slot as admin (Free remove)
	/// </summary>
	public void RemoveCardFromSlot(int slotNumber)
	{
		GVar.Instance.playerBase.gameEventSystem.RemoveEvent(GameEventType.Development, GVar.Instance.playerBase.GetDevelopmentCompletedTimeOfSlot(slotNumber));
		// So when we cancel a card in a slot, event thrown by cancelling won't play a sound (it's just cancelling)
		completionSoundPlay = false;
		BattleCardBase.CardType removedCT = GVar.Instance.playerBase.CancelDevelopmentOfCardSlot(slotNumber);
		parentScript.RecheckBuildingTextPositionIfNeeded(GVar.Instance.playerBase.GetTechnologyCenter().id); // Check again if needed to show develop continue text
		SetupCardSlots();
		ShowFinishNowButtonIfNeeded();
		UpdateLevelsInfo(cardSlotContents[(int)removedCT], GVar.Instance.playerBase.GetBattleCardLevel(removedCT), GVar.Instance.GetBattleCardUpgradeLevelsAvailable(removedCT, hqLevel), removedCT);
		RecheckColoringOrEffectsAfterPurchaseOrUpgrade();
	}
			
	/// <summary>
	/// Starts the first half of the flip from front to back. The front turns from -0.1 to -90
	/// degrees in 0.1 seconds, and the finished callback FlipAndShowBack completes the turn.
	/// </summary>
	public void UpgradeBattleCardClicked(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref techCenterSubMenuLastClickTime))
			return;

		string buttonName = caller.transform.parent.parent.name;
		
		if(buttonName.Contains("Tech"))
		{
			string[] splittedName = buttonName.Split(new char[]{' '});
			int number = int.Parse(splittedName[1]);
			
			// Actually number is cardType
			if(number < cardSlotContents.Count)
			{
				cardSlotContents[number].front.transform.localEulerAngles = new Vector3(0f, -0.1f, 0f);
				
				TweenRotation progress = TweenRotation.Begin(cardSlotContents[number].front, 0.1f, Quaternion.Euler(0, -90, 0));
				EventDelegate.Add(progress.onFinished, FlipAndShowBack);
				cardsFlippingToBack.Add(number);
			}
		}
	}
	
	/// <summary>
	/// Second half of the flip for the oldest queued card. It swaps the faces and starts the back
	/// at 90 degrees, then tweens it to 0, so the card seems to keep turning.
	/// </summary>
	public void FlipAndShowBack()
	{
		// An empty queue means no flip is pending, so the call does nothing.
		if(cardsFlippingToBack.Count < 1)
			return;
		
		int number = cardsFlippingToBack[0];
		cardSlotContents[number].front.SetActive(false);
		cardSlotContents[number].back.SetActive(true);
		cardSlotContents[number].back.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		TweenRotation.Begin(cardSlotContents[number].back, 0.1f, Quaternion.Euler(0, 0, 0));
		
		cardsFlippingToBack.RemoveAt(0);
	}
	
	/// <summary>
	/// Mirror of UpgradeBattleCardClicked that turns the back away and queues the card for
	/// FlipAndShowFront.
	/// </summary>
	public void CardBackButtonClicked(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref techCenterSubMenuLastClickTime))
			return;

		string buttonName = caller.transform.parent.parent.name;
		
		if(buttonName.Contains("Tech"))
		{
			string[] splittedName = buttonName.Split(new char[]{' '});
			int number = int.Parse(splittedName[1]);
			
			// Actually number is cardType
			if(number < cardSlotContents.Count)
			{
				cardSlotContents[number].back.transform.localEulerAngles = new Vector3(0f, -0.1f, 0f);
				
				TweenRotation progress = TweenRotation.Begin(cardSlotContents[number].back, 0.1f, Quaternion.Euler(0, -90, 0));
				EventDelegate.Add(progress.onFinished, FlipAndShowFront);
				cardsFlippingToFront.Add(number);
			}
		}
	}
	
	/// <summary>
	/// Completes the back-to-front flip for the oldest queued card, in the same way as
	/// FlipAndShowBack.
	/// </summary>
	public void FlipAndShowFront()
	{
		if(cardsFlippingToFront.Count < 1)
			return;
		
		int number = cardsFlippingToFront[0];
		cardSlotContents[number].front.SetActive(true);
		cardSlotContents[number].back.SetActive(false);
		cardSlotContents[number].front.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		TweenRotation.Begin(cardSlotContents[number].front, 0.1f, Quaternion.Euler(0, 0, 0));
		
		cardsFlippingToFront.RemoveAt(0);
	}
	
	/// <summary>
	/// Tries to upgrade the card whose type is parsed from the grandparent name. Failures open the
	/// medals popup, and in every case the card's levels and the coloring of all cards are
	/// refreshed afterwards.
	/// </summary>
	public void BuyBattleCardUpgradeClicked(GameObject caller)
	{
		string buttonName = caller.transform.parent.parent.name;
		string[] splittedName = buttonName.Split(new char[]{' '});
		int number = int.Parse(splittedName[1]);
		
		BattleCardBase.CardType ct = (BattleCardBase.CardType)number;
		ActionResult result = GVar.Instance.playerBase.UpgradeBattleCard(ct);
		
		if(result == ActionResult.NotEnoughAllianceMoney)
		{
			// The shortfall is the next level's cost minus the balance, e.g. a cost of 500 with
			// 320 alliance money gives 180, which is then converted to a medal price.
			byte cardLevel = GVar.Instance.playerBase.GetBattleCardLevel(ct);
			GameResource resourceNeeded = GVar.Instance.GetBattleCardUpgradeCost(ct, (byte)(cardLevel+1));
			int amountShort = resourceNeeded.amount - GVar.Instance.user.allianceMoney;
			int medalsPrice = Functions.CalculateAllianceMoneyToMedals(amountShort);
			parentScript.ShowFinishWithMedalsPopup(true);
			parentScript.finishWithMedalsPopup.SetNotEnoughAllianceTokens(amountShort, medalsPrice);
			// The popup also gets the card's contents and level so that it can carry out the
			// upgrade itself if the player pays with medals.
			parentScript.finishWithMedalsPopup.SetUpgradeCardAction(ct, new GameResource(amountShort, GameResource.ResourceType.AllianceMoney), cardSlotContents[number], GVar.Instance.playerBase.GetBattleCardLevel(ct));
		}
		else if(result == ActionResult.NotEnoughCoins)
		{
			byte cardLevel = GVar.Instance.playerBase.GetBattleCardLevel(ct);
			GameResource resourceNeeded = GVar.Instance.GetBattleCardUpgradeCost(ct, (byte)(cardLevel+1));
			int amountShort = resourceNeeded.amount - GVar.Instance.user.coins;
			int medalsPrice = Functions.CalculateResourcesToMedals(amountShort);
			parentScript.ShowFinishWithMedalsPopup(true);
			parentScript.finishWithMedalsPopup.SetNotEnoughCoins(amountShort, medalsPrice);
			parentScript.finishWithMedalsPopup.SetUpgradeCardAction(ct, new GameResource(amountShort, GameResource.ResourceType.Coins), cardSlotContents[number], GVar.Instance.playerBase.GetBattleCardLevel(ct));
		}
		else if(result == ActionResult.OK)
		{
			// After a successful upgrade the level has already risen, so the particle plays at the
			// back marker for the new level.
			ShowUpgradeParticle(GetFromListWhichHasNumberXInName(cardSlotContents[number].backLevels, GVar.Instance.playerBase.GetBattleCardLevel(ct)).transform.position);
		}
		UpdateLevelsInfo(cardSlotContents[number], GVar.Instance.playerBase.GetBattleCardLevel(ct), GVar.Instance.GetBattleCardUpgradeLevelsAvailable(ct, hqLevel), ct);
		RecheckColoringOrEffectsAfterPurchaseOrUpgrade();
	}

	/// <summary>
	/// Moves to the next building that trains or develops, but switches only if that building
	/// supports training; it then opens the training menu for it.
	/// </summary>
	public void NextDevelopBuilding()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref techCenterSubMenuLastClickTime))
			return;

		BuildingBase nextTC = GVar.Instance.playerBase.GetNextTrainOrDevelopBuilding(GVar.Instance.playerBase.GetTechnologyCenter().id);
		if(nextTC != null && nextTC.DoesSupport(BuildingBase.BuildingActions.Train))
		{
			parentScript.ForceChangeStateToWithOutAnimation(InGameGUIController.InGameGUIState.TrainInfantry);
			parentScript.trainSubMenu.UpdateTrainingMenuItems(nextTC, true);
		}
	} 

	/// <summary>
	/// Moves to the previous building, following the same rules as NextDevelopBuilding.
	/// </summary>
	public void PreviousDevelopBuilding()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref techCenterSubMenuLastClickTime))
			return;

		BuildingBase previousTC = GVar.Instance.playerBase.GetPreviousTrainOrDevelopBuilding(GVar.Instance.playerBase.GetTechnologyCenter().id);
		if(previousTC != null && previousTC.DoesSupport(BuildingBase.BuildingActions.Train))
		{
			parentScript.ForceChangeStateToWithOutAnimation(InGameGUIController.InGameGUIState.TrainInfantry);
			parentScript.trainSubMenu.UpdateTrainingMenuItems(previousTC, true);
		}
	}
	
	#region PRIVAT METHODS

	/// <summary>
	/// Checks happen in order: a free slot, no slot already holding this card type, then
	/// affordability. Each failure shows a message or the medals popup and returns before anything
	/// changes.
	/// </summary>
	public void DoDevelopmentButtonAction(BattleCardBase.CardType ct)
	{		
		if(GVar.Instance.playerBase.GetAmountOfEmptyBattleCardSlots() == 0)
		{
			parentScript.ShowRedNotificationText(LocalizationHelper.GetActionResultText(ActionResult.NoSpaceInCardSlots), typeof(TechCenterSubMenu).Name);
			return;
		}
		
		for(int i = 0; i < GVar.Instance.playerBase.cardSlots.Count; ++i)
		{
			if(GVar.Instance.playerBase.cardSlots[i].cardType == ct)
			{
				parentScript.ShowRedNotificationText(TextManager.GetText("ONLY_ONE_CARD_ALLOWED"), typeof(TechCenterSubMenu).Name);
				return;
			}
		}
		
		byte ctLevel = GVar.Instance.playerBase.GetBattleCardLevel(ct);
		GameResource resPrice = GVar.Instance.GetBattleCardPrice(ct, ctLevel);
		
		if(GVar.Instance.user.CanAfford(resPrice))
		{
			// Resources are spent before the net command is sent and before the slot is filled.
			GVar.Instance.user.UseResource(resPrice);
			Statistics.sendSuc(Statistics.MainID_UseRes, Statistics.SubID_GetBattleCard, ct.ToString() + ctLevel + "|" + resPrice.type.ToString() + "|" + resPrice.amount);
			TDGAItem.OnUse(resPrice.type.ToString() + "-" + Statistics.SubID_GetBattleCard, resPrice.amount);
		}
		else
		{
			if(resPrice.type == GameResource.ResourceType.AllianceMoney)
			{
				// Shortfall is the price minus the balance, e.g. a price of 300 with 120 alliance
				// money gives 180, and the popup can build the card for the medal equivalent.
				int amountShort = resPrice.amount - GVar.Instance.user.allianceMoney;
				GameResource shortAllianceMoney = new GameResource(amountShort, GameResource.ResourceType.AllianceMoney);
				int medalsPrice = Functions.CalculateAllianceMoneyToMedals(amountShort);
				parentScript.ShowFinishWithMedalsPopup(true);
				parentScript.finishWithMedalsPopup.SetNotEnoughAllianceTokens(amountShort, medalsPrice);
				parentScript.finishWithMedalsPopup.SetBuildCardAction(ct, shortAllianceMoney);
			}
			else
			{
				int amountShort = resPrice.amount - GVar.Instance.user.coins;
				GameResource shortResource = new GameResource(amountShort, GameResource.ResourceType.Coins);
				int medalsPrice = Functions.CalculateResourcesToMedals(amountShort);
				parentScript.ShowFinishWithMedalsPopup(true);
				parentScript.finishWithMedalsPopup.SetNotEnoughCoins(amountShort, medalsPrice);
				parentScript.finishWithMedalsPopup.SetBuildCardAction(ct, shortResource);
			}
			return;
		}
			
		// Send net command
		if(GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("BuyBattleCard", (int)ct);
		}

		// The card goes into the first empty slot, whose 1-based number also names its GUI object
		// "CardSlot <n>".
		int slotNumber = GVar.Instance.playerBase.FindFirstEmptyCardSlot();
		GVar.Instance.playerBase.SetDevelopmentOfCardSlot(slotNumber, ct, GVar.Instance.GetBattleCardDevelopmentTimeInSeconds(ct), resPrice);
		SetCardSlotGuiToCard(clonableCardSlotItem.transform.parent.Find("CardSlot " + slotNumber), ct, false, GVar.Instance.playerBase.GetDevelopmentStartTimeOfSlot(slotNumber), GVar.Instance.playerBase.GetDevelopmentCompletedTimeOfSlot(slotNumber), GVar.Instance.playerBase.IsThisSlotCurrentDevelopmentItem(slotNumber));
		

		int tcId = GVar.Instance.playerBase.GetTechnologyCenter().id;
		// Schedules a Development event at the slot's completion time, tagged with the center's
		// id; the remove paths look it up again by that time.
		GVar.Instance.playerBase.gameEventSystem.AddEvent(new GameEvent(GameEventType.Development, GVar.Instance.playerBase.GetDevelopmentCompletedTimeOfSlot(slotNumber), tcId));
		parentScript.SetupTimerToDevelop(ControllerHelper.touchClicker.GetBuildingGuiTargetWithId(tcId), GVar.Instance.playerBase.GetBuildingWithId(tcId), false); // Also inform the parentScript that we have modify the main text which shows time to complete the operations

		parentScript.RecheckBuildingTextPositionIfNeeded(tcId); // Check again if needed to show develop continue text

		ShowFinishNowButtonIfNeeded();
		// Hides this card's buy button now that a slot holds its type, and refreshes prices for
		// all cards because the balance changed.
		UpdateLevelsInfo(cardSlotContents[(int)ct], GVar.Instance.playerBase.GetBattleCardLevel(ct), GVar.Instance.GetBattleCardUpgradeLevelsAvailable(ct, hqLevel), ct);
		RecheckColoringOrEffectsAfterPurchaseOrUpgrade();
	}

	/// <summary>
	/// Shows or hides the total time label, total time value, finish label and finish button
	/// together.
	/// </summary>
	private void  SetStateOfFinishNow(bool isActive)
	{
		techTotalTimeLabel.gameObject.SetActive(isActive);
		techTotalTimeValueLabel.gameObject.SetActive(isActive);
		techFinishNowLabel.gameObject.SetActive(isActive);
		techFinishNowButton.SetActive(isActive);
	}
	
	/// <summary>
	/// Rebuilds the slot row from scratch. The templates are activated so their clones come out
	/// active, old slot objects are destroyed, and three slots are always created.
	/// </summary>
	private void SetupCardSlots()
	{		
		clonableCardSlotItem.SetActive(true);
		clonableEmptyCardSlotItem.SetActive(true);
		
		RemoveGuiCardSlots();
		
		// Example: if the player base allows 2 slots, slots 1 and 2 are real slots and slot 3 is a
		// locked placeholder that shows its HQ requirement.
		int maxSlots = 3;
		int maximumBattleCardSlotsForPlayer = GVar.Instance.playerBase.GetMaxBattleCardSlots();

		for (int i = 0; i < maxSlots; ++i) 
		{
			GameObject cardSlotGO = null;
			
			if(i < maximumBattleCardSlotsForPlayer)
			{				
				// Card - Slot available
				cardSlotGO = NGUITools.AddChild(clonableCardSlotItem.transform.parent.gameObject, clonableCardSlotItem);
				cardSlotGO.name = "CardSlot " + (i + 1);
				
				cardSlotGO.transform.localPosition = cardSlotPositions[i].transform.localPosition;
				
				// Slot queries on the player base take 1-based slot numbers, hence i + 1.
				if(GVar.Instance.playerBase.GetBattleCardTypeInSlot(i+1) != BattleCardBase.CardType.NONE)
				{
					SetCardSlotGuiToCard(cardSlotGO.transform, GVar.Instance.playerBase.GetBattleCardTypeInSlot(i+1), GVar.Instance.playerBase.IsBattleCardOfSlotCompleted(i+1), GVar.Instance.playerBase.GetDevelopmentStartTimeOfSlot(i+1), GVar.Instance.playerBase.GetDevelopmentCompletedTimeOfSlot(i+1), GVar.Instance.playerBase.IsThisSlotCurrentDevelopmentItem(i+1));
				}
				else
				{
					SetCardSlotGuiToEmpty(cardSlotGO.transform);
				}
			}
			else
			{
				// Card - No Slot
				cardSlotGO = NGUITools.AddChild(clonableEmptyCardSlotItem.transform.parent.gameObject, clonableEmptyCardSlotItem);
				cardSlotGO.name = "CardSlotEmpty " + (i + 1);
				
				cardSlotGO.transform.localPosition = cardSlotPositions[i].transform.localPosition;
				
				GUIHelper.ChangeToAsianFontIfNeeded(cardSlotGO.transform.FindChild("Label - Requirement").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
				// Shows the first HQ level whose slot count reaches this slot number.
				cardSlotGO.transform.FindChild("Label - Requirement").GetComponent<UILabel>().text = TextManager.GetText("LVL") + GetFirstHqLevelWhichOpensSlotNumber(i+1) + TextManager.GetText("NEW_LINE_REQUIRED");
			}
		}
		
		clonableCardSlotItem.SetActive(false);
		clonableEmptyCardSlotItem.SetActive(false);
	}
	
	/// <summary>
	/// When card is normal (in one of three card slots) show gui for that card
	/// </summary>
	/// <param name='cardSlotTransform'>
	/// Card slot transform.
	/// </param>
	/// <param name='ct'>
	/// Type of the card in the slot
	/// </param>
	/// <param name='isCurrent'>
	/// Is this currently upgrading
	/// </param>
	private void SetCardSlotGuiToCard(Transform cardSlotTransform, BattleCardBase.CardType ct, bool isDevelopmentCompleted, DateTime startTime, DateTime completionTime, bool isCurrent)
	{
		GUIHelper.EnableBasicButtonIfNeeded(cardSlotTransform.Find("Button - Remove").gameObject);
		cardSlotTransform.Find("Button - Remove/Remove").GetComponent<UILabel>().color = Color.white;
		GUIHelper.ChangeToAsianFontIfNeeded(cardSlotTransform.Find("Button - Remove/Remove").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		cardSlotTransform.Find("Button - Remove/Remove").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_REMOVE");
		cardSlotTransform.Find("Sprite").GetComponent<UISprite>().color = Color.white;
		cardSlotTransform.Find("Sprite").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetSmallIconNameWithBattleCardType(ct);
		
		if(!isDevelopmentCompleted)
		{
			DateTime boostTime = GVar.Instance.playerBase.GetTechnologyCenter().boostCompletedTime;
			GUIHelper.ChangeToAsianFontIfNeeded(cardSlotTransform.Find("Time").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			cardSlotTransform.Find("Time").GetComponent<UILabel>().text = TimerHandler.GetStringFromTimeSpan(completionTime - GVar.Instance.timestamp);
			// A timer component is added to each newly cloned slot; the boost time and factor let
			// the countdown allow for a center boost.
			cardSlotTransform.Find("Time").gameObject.AddComponent<SimpleTimer>();
			cardSlotTransform.Find("Time").GetComponent<SimpleTimer>().InitToLifeTime(startTime, completionTime, boostTime, GVar.Instance.developBuildingBoostFactor, string.Empty, TextManager.GetText("WAITING"));
			
			cardSlotTransform.Find("Progress Bar").gameObject.SetActive(true);
			cardSlotTransform.Find("Progress Bar").gameObject.AddComponent<SimpleProgress>();
			cardSlotTransform.Find("Progress Bar").GetComponent<SimpleProgress>().InitToLifeTime(startTime, completionTime);
		}
		else
		{
			cardSlotTransform.Find("Progress Bar").gameObject.SetActive(false);
			cardSlotTransform.Find("Time").GetComponent<UILabel>().text = string.Empty;
		}
	}
	
	/// <summary>
	/// When card is added as available, but is not bought
	/// </summary>
	/// <param name='cardSlotTransform'>
	/// Card slot transform.
	/// </param>
	private void SetCardSlotGuiToEmpty(Transform cardSlotTransform)
	{
		GUIHelper.DisableBasicButtonIfNeeded(cardSlotTransform.Find("Button - Remove").gameObject);
		cardSlotTransform.Find("Button - Remove/Remove").GetComponent<UILabel>().color = Color.clear;
		cardSlotTransform.Find("Sprite").GetComponent<UISprite>().color = Color.clear;
		
		cardSlotTransform.Find("Progress Bar").gameObject.SetActive(false);
		cardSlotTransform.Find("Time").GetComponent<UILabel>().text = string.Empty;
	}
	
	/// <summary>
	/// Removes all empty and full card slots which are in GUI
	/// </summary>
	private void RemoveGuiCardSlots()
	{
		// Matches both real and placeholder slots by name prefix, including slot objects nested
		// anywhere under the template's parent.
		foreach(Transform child in clonableCardSlotItem.transform.parent.GetComponentsInChildren<Transform>())
		{
			if(child.name.StartsWith("CardSlotEmpty ") || child.name.StartsWith("CardSlot "))
				NGUITools.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// Check if there is developments
	/// If there is then show finish now button and set timers
	/// If not then hide button.
	/// </summary>
	private void ShowFinishNowButtonIfNeeded()
	{
		// The latest completion time across all slots; if it is later than now, at least one
		// development is still running.
		DateTime lastFinishTime = GVar.Instance.playerBase.FindHighestDevelopmentTime();
		
		if(lastFinishTime > GVar.Instance.timestamp)
		{
			SetStateOfFinishNow(true);
			
			DateTime boostTime = GVar.Instance.playerBase.GetTechnologyCenter().boostCompletedTime;
			
			// The existing timer is reused and re-aimed at the new end time; one is only added
			// when the label has none.
			if(techTotalTimeValueLabel.GetComponent<SimpleTimer>() == null)
			{
				techTotalTimeValueLabel.gameObject.AddComponent<SimpleTimer>().InitToLifeTime(GVar.Instance.timestamp, lastFinishTime, boostTime, GVar.Instance.developBuildingBoostFactor, string.Empty, string.Empty);
			}
			else
			{
				techTotalTimeValueLabel.GetComponent<SimpleTimer>().ReinitTime(lastFinishTime, boostTime, GVar.Instance.developBuildingBoostFactor);
			}		
		}
		else
		{
			SetStateOfFinishNow(false);
			
			// Remove timers
			if(techTotalTimeValueLabel.GetComponent<SimpleTimer>() != null)
			{
				// The timer is removed so that it stops updating the hidden label.
				UnityEngine.Object.Destroy(techTotalTimeValueLabel.GetComponent<SimpleTimer>());
			}
		}
	}
	
	/// <summary>
	/// Linear search of the cards the current center level supports.
	/// </summary>
	private bool DoesTechCenterSupportedCardsContain(BattleCardBase.CardType ct)
	{
		for(int i = 0; i < techCenterSupportedCards.Length; ++i)
		{
			if(ct == techCenterSupportedCards[i])
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Greys out a card front recursively. It skips the child named "Back", shows
	/// "DisableBackground" and swaps sprites to greyscale atlases. It also rewrites the Buy price
	/// label and reroutes the Buy and Upgrade buttons to CannotDevelopBattleCard. Sprites and
	/// labels are not searched further; other children are handled recursively.
	/// </summary>
	private void SetDevelopmentCardToDisabled(Transform cardToDisable)
	{
		foreach(Transform child in cardToDisable)
		{
			if(child.name == "Back")
				continue;
			if(child.name == "DisableBackground")
			{
				child.gameObject.SetActive(true);
				continue;
			}
			
			if(child.GetComponent<UISprite>() != null)
			{
				child.GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(child.GetComponent<UISprite>().atlas);
			}
			else if(child.GetComponent<UILabel>() != null)
			{
				if(child.name == "Label" && child.parent != null && child.parent.name == "Buy")
				{
					// Keeps only the text after the first ']', which drops a leading NGUI color
					// tag such as the red used for unaffordable prices.
					if(child.GetComponent<UILabel>().text.Contains("]"))
					{
						child.GetComponent<UILabel>().text = child.GetComponent<UILabel>().text.Split(new char[]{']'})[1];
					}
					
					// Also remember to change all types
					child.GetComponent<UILabel>().text = child.GetComponent<UILabel>().text.Replace(StringHelper.coinsTag, StringHelper.coinsTagGrey);
					child.GetComponent<UILabel>().text = child.GetComponent<UILabel>().text.Replace(StringHelper.allianceTag, StringHelper.allianceTagGrey);
				}
			}
			else if(child.GetComponent<UIButton>() != null)
			{				
				if(child.name == "Buy" || child.name == "Upgrade")
					child.GetComponent<UIButtonMessage>().functionName = "CannotDevelopBattleCard";

				SetDevelopmentCardToDisabled(child);
			}
			else
			{
				SetDevelopmentCardToDisabled(child);
			}
		}
	}

	/// <summary>
	/// Sorts the children of the front and back UpgradeLevels objects into level markers, whose
	/// names are under 3 characters such as "1" to "10", and lock markers, whose names contain
	/// "lock". Children with other names are ignored.
	/// </summary>
	private void InitializeBattleCardLevel(GameObject battleCardObject, BattleCardBase.CardType unitType, CardSlotContents stats)
	{
		GameObject go = battleCardObject.transform.FindChild("Front").FindChild("UpgradeLevels").gameObject;
		if (go != null)
		{
			for (int i = 0; i < go.transform.childCount; i++)
			{
				GameObject child = go.transform.GetChild(i).gameObject;
				if (child.name.Length < 3)
				{
					stats.frontLevels.Add(child);
				}
				else if (child.name.Contains("lock"))
				{
					stats.frontLockLevels.Add(child);
				}
			}
		}
		go = battleCardObject.transform.FindChild("Back").FindChild("UpgradeLevels").gameObject;
		if (go != null)
		{
			for (int i = 0; i < go.transform.childCount; i++)
			{
				GameObject child = go.transform.GetChild(i).gameObject;
				if (child.name.Length < 3)
				{
					stats.backLevels.Add(child);
				}
				else if (child.name.Contains("lock"))
				{
					stats.backLockLevels.Add(child);
				}
			}
		}
	}

	/// <summary>
	/// Refreshes one card's displayed state for its level. lastUnlocked is the highest level
	/// allowed by the HQ; markers and lock markers are named by level number.
	/// </summary>
	public void UpdateLevelsInfo(CardSlotContents cardSlotContents, int level, int lastUnlocked, BattleCardBase.CardType type)
	{
		foreach (GameObject go in cardSlotContents.frontLevels)
		{
			// Level markers must have numeric names, or int.Parse throws. Example: at level 3,
			// markers 1 to 3 are shown and the rest hidden.
			int l = int.Parse(go.name);
			if (l <= level)
			{
				go.SetActive(true);
			}
			else
			{
				go.SetActive(false);
			}
		}
		for (int i = 0; i < cardSlotContents.backLevels.Count; i++)
		{
			int l = int.Parse(cardSlotContents.backLevels[i].name);
			if (l <= level)
			{
				cardSlotContents.backLevels[i].SetActive(true);
			}
			else
			{
				cardSlotContents.backLevels[i].SetActive(false);
			}
		}
		for (int i = 0; i < cardSlotContents.frontLockLevels.Count; i++)
		{
			// Example: with lastUnlocked 5, locks "1_lock" to "5_lock" are hidden and "6_lock" and
			// above are shown.
			int l = int.Parse(cardSlotContents.frontLockLevels[i].name.Replace("_lock", string.Empty));
			if (l <= lastUnlocked)
			{
				cardSlotContents.frontLockLevels[i].SetActive(false);
			}
			else
			{
				cardSlotContents.frontLockLevels[i].SetActive(true);
			}
		}
		for (int i = 0; i < cardSlotContents.backLockLevels.Count; i++)
		{
			int l = int.Parse(cardSlotContents.backLockLevels[i].name.Replace("_lock", string.Empty));
			if (l <= lastUnlocked)
			{
				cardSlotContents.backLockLevels[i].SetActive(false);
			}
			else
			{
				cardSlotContents.backLockLevels[i].SetActive(true);
			}
		}
		
		GUIHelper.ChangeToAsianFontIfNeeded(cardSlotContents.front.transform.FindChild("Level").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		cardSlotContents.front.transform.FindChild("Level").GetComponent<UILabel>().text = TextManager.GetText("LEVEL_CAPITAL") + level;

		GUIHelper.ChangeToAsianFontIfNeeded(cardSlotContents.back.transform.FindChild("Level").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());		
		cardSlotContents.back.transform.FindChild("Level").GetComponent<UILabel>().text = TextManager.GetText("LEVEL_CAPITAL") + level;
		
		GameResource price = GVar.Instance.GetBattleCardPrice(type, (byte)level);
		string priceColor = string.Empty;
		if (!GVar.Instance.user.CanAfford(price))
		{
			priceColor = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
		}
		cardSlotContents.buyButton.transform.FindChild("Label").GetComponent<UILabel>().text = priceColor + StringHelper.GetSpaceToResourceAmount(price.amount) + price.GetTypeNguiIcon();
		// At or above the HQ cap, the upgrade button is hidden. A card at level 10 shows no
		// requirement; any other card shows the next HQ level that raises its cap.
		if(level >= GVar.Instance.GetBattleCardUpgradeLevelsAvailable(type, hqLevel)) // Max level reached
		{
			cardSlotContents.back.transform.FindChild("BuyUpgrade").gameObject.SetActive(false);
			if(level == 10)
			{
				cardSlotContents.back.transform.FindChild("Label - HqRequirement").GetComponent<UILabel>().text = string.Empty; 
			}
			else
			{
				GUIHelper.ChangeToAsianFontIfNeeded(cardSlotContents.back.transform.FindChild("Label - HqRequirement").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());	
				cardSlotContents.back.transform.FindChild("Label - HqRequirement").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedBuildingType(Base.BuildingType.HQ) + TextManager.GetText("WHITESPACE_LVL_SMALL") + GVar.Instance.GetBattleCardUpgradeNextHqLevel(type, hqLevel) + TextManager.GetText("WHITESPACE_REQUIRED");
			}
		}
		else
		{
			cardSlotContents.back.transform.FindChild("BuyUpgrade").gameObject.SetActive(true);
			cardSlotContents.back.transform.FindChild("Label - HqRequirement").GetComponent<UILabel>().text = string.Empty;

			// The upgrade price is the cost of reaching level + 1, shown in red when it cannot be
			// afforded.
			GameResource resource = GVar.Instance.GetBattleCardUpgradeCost(type, (byte)(level + 1));
			string color = string.Empty;
			if (!GVar.Instance.user.CanAfford(resource))
			{
				color = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
			}
			cardSlotContents.back.transform.FindChild("BuyUpgrade").FindChild("Label").GetComponent<UILabel>().text = color + StringHelper.GetSpaceToResourceAmount(resource.amount) + resource.GetTypeNguiIcon();
		}
			
		GameResource basicCost = GVar.Instance.GetBattleCardPrice(type, (byte)(level));
		GUIHelper.ChangeToAsianFontIfNeeded(cardSlotContents.back.transform.FindChild("CostLabel").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		// Level 10 is treated as the top level: only the current build price is shown, without an
		// increase.
		if(level >= 10) // Max battle card Level
		{
			cardSlotContents.back.transform.FindChild("CostLabel").GetComponent<UILabel>().text = TextManager.GetText("COST_COLON") + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + StringHelper.GetSpaceToResourceAmount(basicCost.amount) + basicCost.GetTypeNguiIcon();
		}
		else
		{			
			GameResource upgradeCost = GVar.Instance.GetBattleCardPrice(type, (byte)(level+1));
			// Example: a build price of 200 at this level and 260 at the next is shown as "200
			// +60".
			int costIncrease = upgradeCost.amount - basicCost.amount;
			cardSlotContents.back.transform.FindChild("CostLabel").GetComponent<UILabel>().text = TextManager.GetText("COST_COLON") + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + StringHelper.GetSpaceToResourceAmount(basicCost.amount) + ColorHelper.ColorToNguiHex(ColorHelper.upgradeAddColor) + " +" + costIncrease + basicCost.GetTypeNguiIcon();
		}
		
		GUIHelper.ChangeToAsianFontIfNeeded(cardSlotContents.back.transform.FindChild("TimeToCreateLabel").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		cardSlotContents.back.transform.FindChild("TimeToCreateLabel").GetComponent<UILabel>().text =
			TextManager.GetText("TIME_TO_CREATE_COLON") + " " + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + TimerHandler.GetLongTimeWithoutSeconds(GVar.Instance.GetBattleCardDevelopmentTimeInSeconds(type));
		
		
		GUIHelper.ChangeToAsianFontIfNeeded(cardSlotContents.back.transform.FindChild("EffectLabel").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		if(level >= 10) // Max battle card Level
		{
			// Speed effect values are fractions shown as whole percent, e.g. 0.15 becomes 15%; the
			// int casts drop any further fraction.
			if(type == BattleCardBase.CardType.Speed)
			{					
				int value = (int)(GVar.Instance.GetBattleCardEffectValue(type, (byte)level)*100);
				
				cardSlotContents.back.transform.FindChild("EffectLabel").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedCardUpgradeableFeatureString(type) + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + value + "%";
			}
			else if(type == BattleCardBase.CardType.ArtilleryStrike || type == BattleCardBase.CardType.Nuke)
			{
				float value = GVar.Instance.GetBattleCardEffectValue(type, (byte)level);
				
				cardSlotContents.back.transform.FindChild("EffectLabel").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedCardUpgradeableFeatureString(type) + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + StringHelper.GetSpaceToResourceAmount(Mathf.RoundToInt(value));
			}
			else if(type == BattleCardBase.CardType.EMP || type == BattleCardBase.CardType.Armour || type == BattleCardBase.CardType.Assault || type == BattleCardBase.CardType.Medic)
			{
				int value = GVar.Instance.GetBattleCardDurationInSeconds(type, (byte)level);
				
				cardSlotContents.back.transform.FindChild("EffectLabel").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedCardUpgradeableFeatureString(type) + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + TimerHandler.GetStrippedStringFromSecondsInt(value);
			}
		}
		else
		{
			if(type == BattleCardBase.CardType.Speed)
			{					
				int value = (int)(GVar.Instance.GetBattleCardEffectValue(type, (byte)(level))*100);
				int valueIncrease = (int)(GVar.Instance.GetBattleCardEffectValue(type, (byte)(level+1))*100) - value;
				
				cardSlotContents.back.transform.FindChild("EffectLabel").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedCardUpgradeableFeatureString(type) + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + value + ColorHelper.ColorToNguiHex(ColorHelper.upgradeAddColor) + " +" + valueIncrease + "%";
			}
			else if(type == BattleCardBase.CardType.ArtilleryStrike || type == BattleCardBase.CardType.Nuke)
			{
				float value = GVar.Instance.GetBattleCardEffectValue(type, (byte)(level));
				// The increase is the next level's value minus the current one, shown unrounded
				// after the rounded current value.
				float valueIncrease = GVar.Instance.GetBattleCardEffectValue(type, (byte)(level+1)) - value;
				
				cardSlotContents.back.transform.FindChild("EffectLabel").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedCardUpgradeableFeatureString(type) + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + StringHelper.GetSpaceToResourceAmount(Mathf.RoundToInt(value)) + ColorHelper.ColorToNguiHex(ColorHelper.upgradeAddColor) + " +" + valueIncrease;
			}
			else if(type == BattleCardBase.CardType.EMP || type == BattleCardBase.CardType.Armour || type == BattleCardBase.CardType.Assault || type == BattleCardBase.CardType.Medic)
			{
				int value = GVar.Instance.GetBattleCardDurationInSeconds(type, (byte)(level));
				int valueIncrease = GVar.Instance.GetBattleCardDurationInSeconds(type, (byte)(level+1)) - value;
				
				cardSlotContents.back.transform.FindChild("EffectLabel").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedCardUpgradeableFeatureString(type) + ColorHelper.ColorToNguiHex(ColorHelper.upgradeOrange) + TimerHandler.GetStrippedStringFromSecondsInt(value) + ColorHelper.ColorToNguiHex(ColorHelper.upgradeAddColor) + " +" + TimerHandler.GetStrippedStringFromSecondsInt(valueIncrease);
			}
		}
		
		GUIHelper.ChangeToAsianFontIfNeeded(cardSlotContents.back.transform.FindChild("DescriptionLabel").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());	
		cardSlotContents.back.transform.FindChild("DescriptionLabel").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedCardDescriptionString(type);
		
		// The buy button is reset to visible first, then hidden again if any slot already holds
		// this card type, since only one card of each type is allowed.
		cardSlotContents.buyButton.SetActive(true);
		cardSlotContents.alreadyBuiltLabel.SetActive(false);
		
		// If card of this type is already used disable buy/develop button
		for(int i = 0; i < GVar.Instance.playerBase.cardSlots.Count; ++i)
		{
			if(GVar.Instance.playerBase.cardSlots[i].cardType == type)
			{
				cardSlotContents.buyButton.SetActive(false);
				cardSlotContents.alreadyBuiltLabel.SetActive(true);				
			}
		}
	}

	/// <summary>
	/// Spawns a copy of the upgrade particle template at the given position with the template's
	/// rotation, and plays the upgrade sound when a sound manager exists.
	/// </summary>
	private void ShowUpgradeParticle(Vector3 pos)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(upgradeParticleEffectGameObject, pos, upgradeParticleEffectGameObject.transform.rotation);
		go.SetActive(true);		
		if(ControllerHelper.soundManager != null)
			ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.UnitUpgrade);
	}
	
	/// <summary>
	/// Returns the first object whose name ends with the number's digits, or null if none does.
	/// </summary>
	private GameObject GetFromListWhichHasNumberXInName(List<GameObject> levels, int numberX)
	{
		GameObject go = null;
		for (int i = 0; i < levels.Count; i++)
		{
			if(levels[i].name.EndsWith(numberX.ToString()))
			{
				go = levels[i];
				break;
			}
		}
		return go;
	}
	
	// Gets first hq level which enables card slot of a picked number (where first is 1)
	private int GetFirstHqLevelWhichOpensSlotNumber(int number)
	{
		// The slot amounts table is indexed by HQ level minus one. Example: amounts {1, 1, 2, 3}
		// and slot 3 give index 3, i.e. HQ level 4. If no level opens the slot, 0 is returned.
		int ret = 0;
		for (int i = 0; i < GVar.Instance.battleCardSlotsAmount.Length; i++)
		{
			if(GVar.Instance.battleCardSlotsAmount[i] >= number)
			{
				ret = i + 1;
				break;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Hides every direct child whose name starts with seek and queues it; Update destroys the
	/// queue on the next frame.
	/// </summary>
	private void AddElementsForDelayedRemoval(GameObject parentGO, string seek)
	{
		foreach (Transform child in parentGO.transform)
		{
			if (child.name.StartsWith(seek))
			{
				removeThese.Add(child.gameObject);
				child.gameObject.SetActive(false);
			}
		}

		doDelayedRemoval = true;
	}
	
	/// <summary>
	/// Destroys the queued objects and empties the list so that they are not destroyed again.
	/// </summary>
	private void DoDelayedRemoval()
	{
		if (removeThese != null && removeThese.Count > 0)
		{
			for (int i = 0; i < removeThese.Count; i++)
			{
				UnityEngine.Object.Destroy(removeThese[i]);
			}

			removeThese.Clear();
		}
	}
	
	/// <summary>
	/// After any spend or refund, recomputes the upgrade arrows and the red coloring of Buy prices
	/// for every card the current center supports; unsupported cards keep their greyed state.
	/// </summary>
	private void RecheckColoringOrEffectsAfterPurchaseOrUpgrade()
	{
		for(int i = 0; i < cardSlotContents.Count; ++i)
		{
			if(DoesTechCenterSupportedCardsContain(cardSlotContents[i].cardType))
			{
				int cardLevel = GVar.Instance.playerBase.GetBattleCardLevel(cardSlotContents[i].cardType);
				if(CheckIfCanAffordCardUpgrade(cardSlotContents[i].cardType, cardLevel))
				{
					cardSlotContents[i].front.transform.Find("UpgradeButtonArrows").gameObject.SetActive(true);
				}
				else
				{
					cardSlotContents[i].front.transform.Find("UpgradeButtonArrows").gameObject.SetActive(false);
				}
				
				
				GameResource price = GVar.Instance.GetBattleCardPrice(cardSlotContents[i].cardType, GVar.Instance.playerBase.GetBattleCardLevel(cardSlotContents[i].cardType));
				string priceColor = string.Empty;
				if (!GVar.Instance.user.CanAfford(price))
				{
					priceColor = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
				}
			
				cardSlotContents[i].front.transform.Find("Buy/Label").GetComponent<UILabel>().text = priceColor + StringHelper.GetSpaceToResourceAmount(price.amount) + price.GetTypeNguiIcon();
			}
		}
	}
	
	/// <summary>
	/// True only when the next level is within the HQ cap and its upgrade cost is affordable; at
	/// the cap it is always false.
	/// </summary>
	private bool CheckIfCanAffordCardUpgrade(BattleCardBase.CardType ct, int level)
	{
		if(level < GVar.Instance.GetBattleCardUpgradeLevelsAvailable(ct, hqLevel))
		{
			GameResource resource = GVar.Instance.GetBattleCardUpgradeCost(ct, (byte)(level+1));
			if (GVar.Instance.user.CanAfford(resource))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Sets the finish-now texts and the title, which shows the center name with the current center
	/// level at populate time.
	/// </summary>
	private void LocalizeElementsNeeded()
	{
		GUIHelper.ChangeToAsianFontIfNeeded(techFinishNowLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		techFinishNowLabel.text = TextManager.GetText("FINISH_NOW");
		GUIHelper.ChangeToAsianFontIfNeeded(techTotalTimeLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		techTotalTimeLabel.text = TextManager.GetText("TOTAL_TIME_COLON");
		GUIHelper.ChangeToAsianFontIfNeeded(techTotalTimeValueLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		GUIHelper.ChangeToAsianFontIfNeeded(techTotalTimeLabel.transform.parent.Find("Label - Tech center").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		techTotalTimeLabel.transform.parent.Find("Label - Tech center").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedBuildingType(Base.BuildingType.TechnologyCenter).ToUpper() + " " + TextManager.GetText("LEVEL") + " " + GVar.Instance.playerBase.GetTechnologyCenter().level;
	}
	#endregion
}
