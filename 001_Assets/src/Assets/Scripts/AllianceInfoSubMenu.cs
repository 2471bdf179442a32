/*
 * Shows one alliance's details and member list, lets the user ask to join it, and opens a context
 * menu on a member to visit that player. PopulateSubMenu resets state, registers two
 * ServerGUIBridge listeners and sends two network requests. The listener callbacks only raise
 * flags, and Update does the UI work on a later frame, reading ServerGUIBridge.allianceUsers and
 * ServerGUIBridge.allianceData. The panel stays transparent, with the tab hidden, until
 * countPartialPopulates passes 1. A visit stores return state in GVar, so that on returning to our
 * HQ the same alliance reopens and the list scrolls back.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using EventHandler = com.ootii.Messages.EventHandler;

public class AllianceInfoSubMenu : SubMenuBase 
{
	public GameObject infoTab;
	public UILabel tabText;
	
	public GameObject joinButton;
	public GameObject clonablePlayerListItem;
	
	public UILabel allianceName;
	public UILabel allianceInfoDescriptionHeaderLabel;
	public UILabel allianceInfoDescriptionLabel;
	public UILabel allianceInfoUserCountLabel;
	public UILabel allianceInfoTypeLabel;
	public UILabel allianceInfoMinRankLabel;
	public UILabel allianceInfoRankLabel;
	public UISprite allianceBannerSprite;
	public UISprite allianceFrameSprite;
	public UILabel allianceInfoBulletsEarned;

	public GameObject playerContextMenu;
	
	/// <summary>
	/// Works with lastPlayerContextMenuId so that a second click on the same member closes the menu
	/// instead of reopening it.
	/// </summary>
	private bool isPlayerContextMenuVisible;
	private long lastPlayerContextMenuId = 0;
	/// <summary>
	/// Screen position of the latest mouse or touch release, recorded every frame in Update.
	/// PositionPlayerContextMenu takes only its x.
	/// </summary>
	private Vector2 lastTouchPostion;

	private long currentlyViewedAllianceId;
	private AllianceJoinType currentAllianceJoinType;
	private int currentAllianceMinRank;
	private long currentlyViewedPlayerId;	
	
	/// <summary>
	/// These two flags are set by the server event callbacks and cleared in Update, so every UI
	/// change runs inside Unity's frame loop rather than in the callback.
	/// </summary>
	private bool doPlayerAllianceDataReceivedUpdate = false;
	private bool doPlayerListUpdate = false;
	private List<GameObject> playerListGOs = new List<GameObject>();

	/// <summary>
	/// Counts responses applied since PopulateSubMenu reset it to 0. CheckIfWeShowAllianceTab
	/// reveals the panel once it exceeds 1.
	/// </summary>
	private int countPartialPopulates = 0;
	private float allianceInfoSubMenuLastClickTime;
	private UIScrollView playerScroll;
	
	/// <summary>
	/// Set by a join click, so the next alliance data response also requests a fresh member list.
	/// </summary>
	private bool didPlayerClickJoinInHere = false;
		
	void Start()
	{
		// The scroll view is the template item's grandparent (item, then grid, then scroll panel).
		// PopulateSubMenu, PopulateAlliancePlayerList and CheckIfWeShowAllianceTab rely on the
		// same hierarchy.
		playerScroll = clonablePlayerListItem.transform.parent.parent.GetComponent<UIScrollView>();
	}

	void Update()
	{
		if(doPlayerListUpdate)
		{
			UpdatePlayerListWith(ServerGUIBridge.allianceUsers);
			doPlayerListUpdate = false;							
			// Each applied response counts once toward revealing the panel.
			countPartialPopulates++;
			
			CheckIfWeShowAllianceTab();
			
			parentScript.HideNetLoadingIndicator();
			// The original scroll position is captured only once, after the first list arrives.
			// VisitPlayerInAllianceInfoClicked measures scroll distance from it.
			if(!isScrollListOriginalLocalPositionSet)
			{
				isScrollListOriginalLocalPositionSet = true;
				StartCoroutine(WaitToSetScrollListOriginalLocalPosition(playerScroll));			
			}
			// Auto-scroll runs once per submenu instance, only when coming back from a visit to
			// our HQ. Clearing the GVar flag stops later list updates from scrolling again.
			if(!isAutoScrollDoneAfterReturnFromVisit && GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
			{
				isAutoScrollDoneAfterReturnFromVisit = true;
				GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = false;
				StartCoroutine(WaitToScrollToListItem(playerScroll));		
			}
		}

		if(doPlayerAllianceDataReceivedUpdate)
		{				
			doPlayerAllianceDataReceivedUpdate = false;
			
			SetAllianceInfo(ServerGUIBridge.allianceData);
			countPartialPopulates++;
			
			CheckIfWeShowAllianceTab();
			// A join may have changed the user's membership, so the parent alliance menu rechecks
			// it.
			parentScript.allianceSubMenu.CheckAndUpdateDoesPlayerBelongToAlliance();

			if(didPlayerClickJoinInHere)
			{
				didPlayerClickJoinInHere = false;
				// Re-requesting the member list after a join lets the new member appear in the
				// list.
				NetClient.SendRequestAllianceUserList(currentlyViewedAllianceId);
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			lastTouchPostion = Pointer.Position(0);
		}

		// The context menu closes while the list is dragged. It also closes on a release over any
		// object except a member info button, which toggles the menu itself, and the Visit button,
		// which must still get its click. A release over nothing leaves it open.
		if(isPlayerContextMenuVisible)
		{
			if(playerScroll != null)
			{
				if(playerScroll.isDragging)
				{	
					HidePlayerContextMenu();
				}
			}
			if(Input.GetMouseButtonUp(0))
			{ 
				if(UICamera.hoveredObject != null)
				{
					if(UICamera.hoveredObject.transform.GetComponent<UIButtonMessage>() == null || 
						(UICamera.hoveredObject.transform.GetComponent<UIButtonMessage>() != null && UICamera.hoveredObject.transform.GetComponent<UIButtonMessage>().functionName != "PlayerInfoInAllianceInfoButtonClicked"))						
					{
						if(UICamera.hoveredObject.transform.name != "ButtonVisit")
						{
							HidePlayerContextMenu();
						}
					}
				}
			}
		}
	}

	protected override void PopulateSubMenu ()
	{
		// Starting again from 0 means both fresh responses are needed before the panel shows.
		countPartialPopulates = 0;
		didPlayerClickJoinInHere = false;
	
		ClearAllianceInfoPlayerList();
		
		// On return from a visit to our HQ, this reopens the alliance that was open before. The
		// GVar flag stays set so Update can still auto-scroll.
		if(GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
		{
			SetAllianceIdToShow(GVar.Instance.backFromVisitId);
			GVar.Instance.backFromVisitId = 0;
		}
		
		// Both are hidden until CheckIfWeShowAllianceTab sees enough responses.
		infoTab.SetActive(false);
		clonablePlayerListItem.transform.parent.parent.GetComponent<UIPanel>().alpha = 0.0f;
		
		ServerGUIBridge.AddListenerToAlliancePlayersListUpdated(new EventHandler(PlayerListUpdateReceived));
		ServerGUIBridge.AddListenerToPlayerAllianceDataReceived(new EventHandler(PlayerAllianceDataReceived));
		
		// Both requests use currentlyViewedAllianceId, so SetAllianceIdToShow must run before
		// this.
		NetClient.SendGetAllianceData(currentlyViewedAllianceId);
		NetClient.SendRequestAllianceUserList(currentlyViewedAllianceId);
		
		parentScript.ShowNetLoadingIndicator();
		
		HidePlayerContextMenu();
		
		// The join button is offered only to a user whose allianceId is 0.
		if(GVar.Instance.user.allianceId != 0)
		{
			HideJoinButton();
		}
		else
		{
			ShowJoinButton();
		}
	}
	
	public void SetAllianceIdToShow(long allianceId)
	{
		currentlyViewedAllianceId = allianceId;
	}
	
	/// <summary>
	/// AllianceSubMenu.GetAlliancePlayers converts the raw update into PlayerInfo entries, and the
	/// list is rebuilt from them.
	/// </summary>
	public void UpdatePlayerListWith(AllianceUsersUpdate7 au)
	{	
		PopulateAlliancePlayerList(AllianceSubMenu.GetAlliancePlayers(au));
	}

	private void PlayerListUpdateReceived()
	{
		doPlayerListUpdate = true;
	}
	
	private void PlayerAllianceDataReceived()
	{
		doPlayerAllianceDataReceivedUpdate = true;
	}

	/// <summary>
	/// The first space-separated token of the caller's name must parse as a long player id, for
	/// example "12345 Name" gives 12345. long.Parse throws on anything else. Clicking the open
	/// member again closes the menu; otherwise the menu opens and moves.
	/// </summary>
	public void PlayerInfoInAllianceInfoButtonClicked(GameObject caller)
	{
		// All buttons here share allianceInfoSubMenuLastClickTime, so a click on one also
		// debounces the others.
		if(!GUIHelper.IsGoodClickTimeFor(ref allianceInfoSubMenuLastClickTime))
		{
			return;	
		}
		
		string[] nameSplit = caller.name.Split(new char[]{' '});
		
		long parsedName = long.Parse(nameSplit[0]);

		if(isPlayerContextMenuVisible && parsedName == lastPlayerContextMenuId)
		{
			HidePlayerContextMenu();
			return;
		}
		else
		{
			lastPlayerContextMenuId = parsedName;
			ShowPlayerContextMenu();
			PositionPlayerContextMenu(lastPlayerContextMenuId, caller.transform.position);
		}
	}
	
	public void JoinAllianceInAllianceInfoButtonClicked()
	{
		if(!GUIHelper.IsGoodClickTimeFor(ref allianceInfoSubMenuLastClickTime))
		{
			return;	
		}
		
		
		// The join request is sent only when GVar.Instance.loadFromNet is set.
		if(GVar.Instance.loadFromNet)
		{
			NetClient.SendRequestJoinAlliance(currentlyViewedAllianceId);
		}
		
		// Example: with a minimum rank of 10 and a battleRank of 8, a red notification shows and
		// the method returns, leaving the join button visible.
		if(currentAllianceMinRank > GVar.Instance.user.battleRank)
		{
			parentScript.ShowRedNotificationText(TextManager.GetText("RANK_NOT_HIGH_ENOUGH"), typeof(InGameGUIController).Name);
			return;
		}
		
		// For invitation-only alliances the pending request is also recorded on the local user
		// with the current timestamp. Other join types just hide the button and wait for the data
		// refresh.
		if(currentAllianceJoinType == AllianceJoinType.InvitationOnly)
		{
			parentScript.ShowPositiveNotificationText(TextManager.GetText("JOIN_REQUEST_SENT"), typeof(InGameGUIController).Name, ColorHelper.AlliancePopupText);	
			GVar.Instance.user.allianceJoinRequestTime = GVar.Instance.timestamp;
			GVar.Instance.user.allianceJoinRequestAlliance = currentlyViewedAllianceId;
			GVar.Instance.user.hasActiveAllianceJoinRequest = true;
		}
		didPlayerClickJoinInHere = true;
		HideJoinButton();
	}
	
	
	public void VisitPlayerInAllianceInfoClicked()
	{		
		if(!GUIHelper.IsGoodClickTimeFor(ref allianceInfoSubMenuLastClickTime))
		{
			return;	
		}
		
		// Stores what PopulateSubMenu and Update need after the visit. Example: an original y of
		// 100 and a current y of 340 store (340 - 100) * -1 = -240.
		GVar.Instance.shouldOpenMenuAfterVisit = true;
		GVar.Instance.backFromVisitInGameGUIState = InGameGUIController.InGameGUIState.AllianceInfo;
		GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = true;
		GVar.Instance.backFromVisitId = currentlyViewedAllianceId;
		GVar.Instance.scrollListPositionDistance = ((playerScroll.transform.localPosition.y - scrollListOriginalLocalPosition.y) * -1);

		parentScript.FadeInBlackClouds(true);	
		// currentlyViewedPlayerId was set by PositionPlayerContextMenu when the member's menu
		// opened.
		StartCoroutine(parentScript.LoadVisitLevelAfterDelay(parentScript.GetSceneChangeFadeInTime(), currentlyViewedPlayerId));
	}
	
	/// <summary>
	/// Removes the listeners and returns to the Basic state. If the last clicked building is an
	/// alliance building, its context menu and text are shown again.
	/// </summary>
	public void CloseAllianceInfo()
	{	
		if(!GUIHelper.IsGoodClickTimeFor(ref allianceInfoSubMenuLastClickTime))
		{
			return;	
		}
		
		HidePlayerContextMenu();
		
		parentScript.HideNetLoadingIndicator();
		ServerGUIBridge.RemoveListenerFromAlliancePlayersListUpdated(new EventHandler(PlayerListUpdateReceived));
		ServerGUIBridge.RemoveListenerFromPlayerAllianceDataReceived(new EventHandler(PlayerAllianceDataReceived));
		
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
		
		if(ControllerHelper.touchClicker.GetLastClickedBuilding() != null)
		{
			if(ControllerHelper.touchClicker.GetLastClickedBuildingType() == Base.BuildingType.AllianceBuilding)
			{
				parentScript.ShowContextMenu(true);
				parentScript.ShowBuildingText(true);
			}
		}
	}
	
	private void ShowJoinButton()
	{
		joinButton.SetActive(true);
	}
	private void HideJoinButton()
	{
		joinButton.SetActive(false);
	}

	private void SetAllianceInfo(GetAllianceData allianceData)
	{
		// Null data leaves the previous labels as they were.
		if(allianceData == null) 
		{ 
			return; 
		}
		
		allianceName.text = allianceData.name;
		allianceInfoDescriptionLabel.text = allianceData.description;

		allianceInfoMinRankLabel.text = allianceData.minRank.ToString();
		allianceInfoRankLabel.text = allianceData.battleRank.ToString();
		// The member count is shown against a fixed 50, the same limit PopulateAlliancePlayerList
		// uses to hide the join button.
		allianceInfoUserCountLabel.text = allianceData.memberCount + "/50";
		allianceInfoBulletsEarned.text = allianceData.totalWarBullets.ToString();
	
		if(allianceFrameSprite != null && allianceBannerSprite != null)
		{
			allianceBannerSprite.spriteName = SpriteNameHelper.GetAllianceBannerSpriteName(allianceData.flagBanner);
			allianceFrameSprite.spriteName = SpriteNameHelper.GetAllianceFrameBigSpriteName(allianceData.flagFrame);		
		}
		
    	GUIHelper.ChangeToAsianFontIfNeeded(allianceInfoTypeLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		allianceInfoTypeLabel.text = LocalizationHelper.GetJoinTypeAsString((AllianceJoinType)allianceData.type);
		
		// Join type and minimum rank are cached for the checks in
		// JoinAllianceInAllianceInfoButtonClicked.
		currentAllianceJoinType = (AllianceJoinType)allianceData.type;
		
		Debug.Log("Minrank: " + allianceData.minRank);
		currentAllianceMinRank = allianceData.minRank;
		
		// Only when the user belongs to no alliance does the parent's alliance info take this
		// alliance's name and flags.
		if(GVar.Instance.user.allianceId <= 0)
		{
			parentScript.UpdatePlayerAllianceInfo(allianceData.name, allianceData.flagBanner, allianceData.flagFrame);		
		}
	}

	private void PopulateAlliancePlayerList(AllianceSubMenu.PlayerInfo[] playerArray)
	{
		ClearAllianceInfoPlayerList();
		
		// The template is active while it is cloned so the copies start active, then it is hidden
		// so only the clones show in the grid.
		clonablePlayerListItem.SetActive(true);
		
		for(int i = 0; i < playerArray.Length; i++)
		{
			GameObject currentPlayerGO = NGUITools.AddChild(clonablePlayerListItem.transform.parent.gameObject, clonablePlayerListItem);
			// D2 pads to two digits: i = 0 gives "Player 01" and i = 9 gives "Player 10".
			currentPlayerGO.name = "Player " + (i + 1).ToString("D2");
			playerListGOs.Add(currentPlayerGO);			
			AllianceSubMenu.ModifyAlliancelistPlayer(currentPlayerGO.transform, playerArray[i], i, false);
			AllianceSubMenu.AdjustPlayerListItemLadderDelta(currentPlayerGO.transform, playerArray[i].playerAllianceLadderDelta);
		}
		
		clonablePlayerListItem.SetActive(false);
		// Repositioning the grid and resetting the scroll view lay out the new items from the top.
		clonablePlayerListItem.transform.parent.GetComponent<UIGrid>().Reposition();
		clonablePlayerListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();	
		clonablePlayerListItem.transform.parent.parent.GetComponent<UIScrollView>().firstPress = true;
		
		// A list of 50 or more members hides the join button.
		if(playerArray.Length >= 50)
		{
			HideJoinButton();
		}
	}
	
	private void ShowPlayerContextMenu()
	{
		isPlayerContextMenuVisible = true;
		playerContextMenu.SetActive(true);
	}
	
	private void HidePlayerContextMenu()
	{
		playerContextMenu.SetActive(false);
		isPlayerContextMenuVisible = false;
	}
	
	/// <summary>
	/// The menu takes its y and z from the clicked item, and its x from the last release converted
	/// to world space. It is then offset, its background height is set, and its left edge is
	/// clamped.
	/// </summary>
	private void PositionPlayerContextMenu(long playerId, Vector3 targetPos) 
	{
		currentlyViewedPlayerId = playerId;
		
		playerContextMenu.transform.position = targetPos;
		Vector3 newScreenPos = UICamera.currentCamera.ScreenToWorldPoint(lastTouchPostion);
		playerContextMenu.transform.position = new Vector3(newScreenPos.x, playerContextMenu.transform.position.y, playerContextMenu.transform.position.z);
		playerContextMenu.transform.localPosition += contextMenuOffset;

		playerContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight1;

		GUIHelper.ChangeToAsianFontIfNeeded(playerContextMenu.transform.Find("ButtonVisit/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		playerContextMenu.transform.Find("ButtonVisit/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_VISIT");
		
		if(AspectRatioHelper.IsUIRootIphoneHeight())
		{
			// The clamp depends on the UI root height. Example: on a non-iPhone root, a local x of
			// -950 becomes -860.
			if (playerContextMenu.transform.localPosition.x < -400)
			{
				playerContextMenu.transform.localPosition = new Vector3(-400, playerContextMenu.transform.localPosition.y, playerContextMenu.transform.localPosition.z);
			}
		}
		else
		{
			if (playerContextMenu.transform.localPosition.x < -860)
			{
				playerContextMenu.transform.localPosition = new Vector3(-860, playerContextMenu.transform.localPosition.y, playerContextMenu.transform.localPosition.z);
			}
		}
	}
	
	/// <summary>
	/// A count above 1 means two responses have been applied since PopulateSubMenu.
	/// </summary>
	private void CheckIfWeShowAllianceTab()
	{
		if(countPartialPopulates > 1)
		{
			infoTab.SetActive(true);
			clonablePlayerListItem.transform.parent.parent.GetComponent<UIPanel>().alpha = 1.0f;
		}
	}
	
	private void ClearAllianceInfoPlayerList()
	{
		// Only the clones are in playerListGOs, so the template itself is never destroyed.
		for(int i = 0; i < playerListGOs.Count; i++)
		{
		    NGUITools.Destroy(playerListGOs[i]);		
		}	
		playerListGOs.Clear();
	}
	
	protected override void LocalizeNeededSubMenuElements()
	{		
    	GUIHelper.ChangeToAsianFontIfNeeded(joinButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		joinButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_JOIN");

	    GUIHelper.ChangeToAsianFontIfNeeded(tabText, parentScript.asianFontLoader.LoadCorrectAsianFont());
		tabText.text = TextManager.GetText("ALLIANCE_INFO");
		
		GUIHelper.ChangeToAsianFontIfNeeded(allianceName.transform.parent.Find("JoinTypeText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());		
		allianceName.transform.parent.Find("JoinTypeText").GetComponent<UILabel>().text = TextManager.GetText("TYPE_COLON");	

		GUIHelper.ChangeToAsianFontIfNeeded(allianceName.transform.parent.Find("MembersCountText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());		
		allianceName.transform.parent.Find("MembersCountText").GetComponent<UILabel>().text = TextManager.GetText("MEMBERS_CAPITAL_COLON");	

		GUIHelper.ChangeToAsianFontIfNeeded(allianceName.transform.parent.Find("RequiredRankText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());		
		allianceName.transform.parent.Find("RequiredRankText").GetComponent<UILabel>().text = TextManager.GetText("REQUIRED_BATTLE_RANK_COLON");	

		GUIHelper.ChangeToAsianFontIfNeeded(allianceName.transform.parent.Find("WarsWonText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());		
		allianceName.transform.parent.Find("WarsWonText").GetComponent<UILabel>().text = TextManager.GetText("WAR_BULLETS_EARNED_COLON");	

		GUIHelper.ChangeToAsianFontIfNeeded(allianceName.transform.parent.Find("DescriptionHeaderText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());		
		allianceName.transform.parent.Find("DescriptionHeaderText").GetComponent<UILabel>().text = TextManager.GetText("DESCRIPTION_COLON");
		
		// These set text on the template item "Item 0", so clones made later copy the localized
		// text.
		targetParent.transform.Find("UIPanel - AlliancePlayerList/UIGrid/Item 0/UnitsDonatedText").GetComponent<UILabel>().text = TextManager.GetText("UNITS_DONATED_COLON");
		targetParent.transform.Find("UIPanel - AlliancePlayerList/UIGrid/Item 0/UnitsReceivedText").GetComponent<UILabel>().text = TextManager.GetText("UNITS_RECEIVED_COLON");
	}
}
