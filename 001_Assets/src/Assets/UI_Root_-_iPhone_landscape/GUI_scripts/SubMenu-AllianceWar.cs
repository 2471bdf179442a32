/*
 * Runs a three-tab alliance war menu: war overview, player scores and league standing. Showing a
 * tab sends network requests, and the replies come back through five ServerGUIBridge listeners.
 * Those listeners are registered in PopulateSubMenu and removed in CloseAllianceWar. Each listener
 * only raises a flag, and Update consumes the flags, rebuilding the visible tab from
 * ServerGUIBridge's static data and hiding the loading indicator. The scores tab waits for two
 * replies (member list and war info) and builds its list only when both have arrived. Pop-up
 * context menus for alliances and players open at the last touch and are dismissed by Update when
 * the user taps elsewhere.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AllianceWarSubMenu : SubMenuBase
{
	/// <summary>
	/// Tab roots. HideTab deactivates them. overviewTab is activated in ShowTab, while scoresTab
	/// and leaguesTab are activated by PopulatePlayerScores and PopulateLeagues once data has
	/// arrived.
	/// </summary>
	public GameObject overviewTab;
	public GameObject scoresTab;
	public GameObject leaguesTab;
	
	/// <summary>
	/// Tab buttons whose sprite, height and depth SetTabSelection swaps. When the user has no
	/// alliance or no war history, leaguesButton is hidden and scoresButton is relabelled as the
	/// leagues tab.
	/// </summary>
	public GameObject overViewButton;
	public GameObject scoresButton;
	public GameObject leaguesButton;
	
	public GameObject backButton;
	
	/// <summary>
	/// Overview rows in sorted standing order. Both overview populate methods index this array by
	/// the alliance's rank, so it needs at least as many entries as the war has alliances.
	/// </summary>
	public GameObject[] warAlliances;
	
	public GameObject overviewOnGoingWarHeader;
	public UILabel warTimeLeftLabel;
	public UILabel casualtiesLabel;
	public UISprite leagueIcon;
	public UILabel leagueLabel;
	public UILabel rewardsLabel;
	/// <summary>
	/// First, second and third place rewards, indexed 0 to 2 to match the reward table entries of
	/// the same index.
	/// </summary>
	public UILabel[] rewardAllianceMoney;
	public UILabel[] rewardMedals;
	
	public GameObject overviewWarEndedHeader;
	public UILabel warHasEndedLabel;
	public UISprite warEndPos;
	public UILabel warEndPosLabel;
	public UILabel nextWarStartsLabel;
	public UILabel nextWarStartsValueLabel;
	
	public GameObject overviewNoInfoHeader;
	
	/// <summary>
	/// Inactive template row for the scores list. Clones are named "Score NNN", and
	/// ClearPlayerScores finds them by that prefix. Its parent holds the UIGrid and its grandparent
	/// the UIScrollView.
	/// </summary>
	public GameObject clonablePlayerScoreListItem;
	public UISprite scoresLeagueIcon;
	public UILabel scoresLeagueLabel;
	public UILabel scoresRewardsLabel;
	
	public GameObject scoresOnGoingWarHeader;
	public UILabel scoresWarTimeLeftLabel;
	public UILabel scoresCasualtiesLabel;
	public UILabel[] scoresRewardAllianceMoney;
	public UILabel[] scoresRewardMedals;
	
	public GameObject scoresWarEndedHeader;
	public UILabel scoresWarHasEndedLabel;
	public UISprite scoresWarEndPos;
	public UILabel scoresWarEndPosLabel;
	public UILabel scoresNextWarStartsLabel;
	public UILabel scoresNextWarStartsValueLabel;
	public UISprite scoresWarEndRewardPos;
	public UILabel scoresEndRewardAllianceMoney;
	public UILabel scoresEndRewardMedals;
	public UILabel rewardsDescriptionLabel;
	
	public UILabel yourAlliancePointsText;
	public UILabel yourAlliancePointsValue;
	
	public UILabel currentLeagueText;
	public UILabel currentLeagueValue;
	
	public UILabel nextLevelText;
	public UILabel nextLevelValue;
	
	public UILabel leagueRewardPoolText;
	public UILabel leagueRewardAllianceValue;
	public UILabel leagueRewardMedalsValue;
	
	/// <summary>
	/// One object per top-level league. Pedal i shows the rank requirement of league level i * 3,
	/// the first division of that league.
	/// </summary>
	public GameObject[] pedals;
	
	public GameObject allianceContextMenu;
	public GameObject clonableAllianceContextMenuButton;
	/// <summary>
	/// Tracks whether the alliance pop-up is open, so Update knows to close it on an outside tap
	/// and a second tap on the same alliance toggles it off.
	/// </summary>
	private bool isAllianceContextMenuVisible = false;
	
	public GameObject playerContextMenu;
	private bool isPlayerContextMenuVisible = false;
	/// <summary>
	/// Player id of the last opened player pop-up. Tapping the same row's info button while the
	/// pop-up is open closes it instead of reopening it.
	/// </summary>
	private long lastPlayerContextMenuId = 0;
	/// <summary>
	/// Screen position of the last mouse or touch release, recorded every Update. The context menus
	/// take their horizontal position from it.
	/// </summary>
	private Vector2 lastTouchPostion;
	
	/// <summary>
	/// Visible tab. CloseAllianceWar resets it to OverView, so the next open starts on the overview
	/// unless PopulateSubMenu forces Scores after a visit.
	/// </summary>
	private AllianceWarMenuState currentState;
	/// <summary>
	/// When true, CloseAllianceWar re-shows the parent's context menu and building text.
	/// OpenedFromHudButton, joining an alliance and returning from a visit clear it. It is set back
	/// to true after every close.
	/// </summary>
	private bool shouldWeShowContextMenuAfterClose = true;
	/// <summary>
	/// ShowTab clears this for the overview cases that send no request (no alliance, or under five
	/// members), so no loading indicator appears when nothing is awaited.
	/// </summary>
	private bool shouldWeShowNetLoadingOnMenuShow = true;
	private bool isWarOn = false;
	
	/// <summary>
	/// Raised by the server callbacks and consumed in Update. doPlayerAllianceChangeUpdate is only
	/// cleared there and triggers no refresh.
	/// </summary>
	private bool doPlayerAllianceChangeUpdate = false;
	private bool doWarStatusChangeUpdate = false;
	private bool doWarInfoChangeUpdate = false;
	private bool doPlayerAllianceInfoUpdate = false;
	private bool doPlayerListUpdate = false;
	/// <summary>
	/// Two-reply handshake for the scores tab. Whichever of the war info reply and the member list
	/// reply arrives first sets this. The second reply builds the list and clears it. ShowTab
	/// resets it before sending both requests.
	/// </summary>
	private bool isOtherReceivedFakeLock = false;
	/// <summary>
	/// Stops ShowTab from resending the score requests while a previous pair is still unanswered.
	/// Cleared when a war info reply is handled or when the list is built.
	/// </summary>
	private bool isScoreRequestStillGoing = false;
	
	/// <summary>
	/// Shared by every guarded click handler, so a click too soon after any other guarded click is
	/// ignored.
	/// </summary>
	private float allianceWarSubMenuLastClickTime = 0;
	public GameObject warInfoPanel;
	public UILabel warInfoHeaderLabel;
	public UILabel warInfoLabel;
	public UILabel warInfoPageLabel;
	public GameObject[] scrollDotsSelected;
	/// <summary>
	/// Zero-based help page, wrapping within 0 to 3.
	/// </summary>
	private int currentWarInfoPage = 0;
	/// <summary>
	/// Zero-based index into warAllianceIds, taken from the "Alliance N" parent name of the tapped
	/// info button.
	/// </summary>
	private int selectedAllianceIndex;
	/// <summary>
	/// Alliance ids in displayed row order, rebuilt each time an overview with alliances is
	/// populated. It is null until then, which WarViewAllianceAlliance checks.
	/// </summary>
	private List<long> warAllianceIds = null;
	private bool shouldWeJumpToJoinAlliance = false;
	
	/// <summary>
	/// Set after rows are cloned. Update then repositions the grid and resets the scroll view later
	/// in the same pass.
	/// </summary>
	private bool doWeNeedPlayerScoreListReposition = false;
	private UIScrollView playerScroll;
	private long currentlyViewedPlayerId;
	
	private GameObject overviewInfoButton;
	/// <summary>
	/// False until the first reply is handled. Until then ShowTab does not show the loading
	/// indicator itself and leaves it to DoAdditionalStepsAfterShowAnimationIsDone. Reset on close.
	/// </summary>
	private bool hasFirstNetLoadCompleted = false;
	
	void Start()
	{
		// The scroll view is the template row's grandparent: row, then grid, then scroll view.
		playerScroll = clonablePlayerScoreListItem.transform.parent.parent.GetComponent<UIScrollView>();
		// The overview's info button. The populate methods move it to the "pos left" or "pos
		// right" anchor depending on the layout.
		overviewInfoButton = overviewTab.transform.Find("Button - Info").gameObject;
	}
	
	void Update()
	{
		if (doPlayerAllianceChangeUpdate)
		{
			doPlayerAllianceChangeUpdate = false;
		}
		
		// A war status change can start or end a war. isWarOn is recomputed, and the current tab
		// is hidden and shown again so its requests are resent.
		if (doWarStatusChangeUpdate)
		{
			hasFirstNetLoadCompleted = true;
			doWarStatusChangeUpdate = false;
			CheckAndUpdateIsWarOn();
			ForceUpdateCurrentTab();
			parentScript.HideNetLoadingIndicator();
		}
		
		if (doWarInfoChangeUpdate)
		{
			hasFirstNetLoadCompleted = true;
			isScoreRequestStillGoing = false;
			// Chooses the overview layout from the fresh war state: running war, previous war, or
			// none yet.
			if (currentState == AllianceWarMenuState.OverView)
			{
				CheckAndUpdateIsWarOn();
				if (isWarOn)
				{
					PopulateWarOverviewCurrent(ServerGUIBridge.warInfo);
				}
				else
				{
					// past war
					if (GVar.Instance.user.previousAllianceWarId > 0)
					{
						PopulateWarOverviewEnded(ServerGUIBridge.warInfo);	
					}
					// never war
					else
					{
						PopulateNoWarYet(ServerGUIBridge.warInfo);	
					}
				}
				
				parentScript.HideNetLoadingIndicator();
			}
			// WAR SCORES
			else if (currentState == AllianceWarMenuState.Scores)
			{
				// A war info reply without alliances draws nothing and does not count as one of
				// the two scores replies, because isOtherReceivedFakeLock is left unchanged.
				if (ServerGUIBridge.warInfo == null || ServerGUIBridge.warInfo.allianceIds == null || ServerGUIBridge.warInfo.allianceIds.Length <= 0)
				{
					doWarInfoChangeUpdate = false;
					return;
				}
				CheckAndUpdateIsWarOn();
				// First reply of the pair only arms the lock. The second reply, here or in the
				// member list branch below, builds the list.
				if (isOtherReceivedFakeLock)
				{
					PopulatePlayerScores(ServerGUIBridge.warInfo, ServerGUIBridge.allianceUsers, isWarOn);
					isOtherReceivedFakeLock = false;
					isScoreRequestStillGoing = false;
				}
				else
				{
					isOtherReceivedFakeLock = true;
				}
				
				parentScript.HideNetLoadingIndicator();
			}
			
			doWarInfoChangeUpdate = false;
		}
		
		// League data is applied only if the Leagues tab is still the current one. Otherwise the
		// flag is just dropped.
		if (doPlayerAllianceInfoUpdate)
		{
			// LEAGUE STANDING
			if (currentState == AllianceWarMenuState.Leagues)
			{
				hasFirstNetLoadCompleted = true;
				PopulateLeagues(ServerGUIBridge.allianceData.battleRank);
				parentScript.HideNetLoadingIndicator();
			}
			
			doPlayerAllianceInfoUpdate = false;
		}
		
		if (doPlayerListUpdate)
		{
			// WAR SCORES
			if (currentState == AllianceWarMenuState.Scores)
			{
				// Second-arriving member list completes the handshake. The scroll origin is
				// captured once, for the distance saved before a visit. After a return from a
				// visit, the list is scrolled back once and the context menu is not reshown on
				// close.
				if (isOtherReceivedFakeLock)
				{
					PopulatePlayerScores(ServerGUIBridge.warInfo, ServerGUIBridge.allianceUsers, isWarOn);
					isOtherReceivedFakeLock = false;
					isScoreRequestStillGoing = false;
					if (isScrollListOriginalLocalPositionSet == false)
					{
						isScrollListOriginalLocalPositionSet = true;
						StartCoroutine(WaitToSetScrollListOriginalLocalPosition(playerScroll));
					}
					if (isAutoScrollDoneAfterReturnFromVisit == false)
					{				
						if (GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit == true)
						{
							isAutoScrollDoneAfterReturnFromVisit = true;
							GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = false;
							shouldWeShowContextMenuAfterClose = false;
							StartCoroutine(WaitToScrollToListItem(playerScroll));
						}
					}
				}
				else
				{
					isOtherReceivedFakeLock = true;
				}
			}
			doPlayerListUpdate = false;
		}
		
		if (doWeNeedPlayerScoreListReposition)
		{
			// Runs after any population done above in this same Update, so newly cloned rows are
			// laid out and the scroll view starts from its reset position.
			clonablePlayerScoreListItem.transform.parent.GetComponent<UIGrid>().Reposition();
			clonablePlayerScoreListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
			
			doWeNeedPlayerScoreListReposition = false;
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			lastTouchPostion = Pointer.Position(0);
		}

		if (isPlayerContextMenuVisible)
		{
			// Dragging the scores list closes the player pop-up, since it would no longer sit
			// beside its row.
			if (scrollDotsSelected != null && playerScroll.isDragging)
			{
				HidePlayerContextMenu();
			}
			
			if (Input.GetMouseButtonUp(0) && UICamera.hoveredObject != null)
			{
				// A release on another player info button is left to
				// PlayerScoresInfoButtonClicked, which toggles or moves the pop-up. A release on
				// the Visit button keeps the pop-up so the visit can start. Any other release
				// closes it.
				if (UICamera.hoveredObject.transform.GetComponent<UIButtonMessage>() == null 
					|| (UICamera.hoveredObject.transform.GetComponent<UIButtonMessage>() != null 
					&& UICamera.hoveredObject.transform.GetComponent<UIButtonMessage>().functionName != "PlayerScoresInfoButtonClicked"))
				{
					if (UICamera.hoveredObject.transform.name != "ButtonVisit")
					{
						HidePlayerContextMenu();	
					}	
				}
			}
		}
		else if (isAllianceContextMenuVisible)
		{
			// The alliance pop-up stays open only for releases on an info button or on its own
			// View Alliance button.
			if (Input.GetMouseButtonUp(0) && UICamera.hoveredObject != null 
				&& UICamera.hoveredObject.transform.name != "Button - Info" 
				&& UICamera.hoveredObject.transform.name != "ViewAlliance")
			{
				HideAllianceContextMenu();	
			}
		}
	}
	
	protected override void PopulateSubMenu()
	{
		// Both SetTabSelection calls mark Scores and Leagues unselected and Overview selected,
		// resetting the buttons whatever was highlighted before.
		shouldWeShowNetLoadingOnMenuShow = true;
		SetTabSelection(AllianceWarMenuState.Scores, AllianceWarMenuState.OverView);
		SetTabSelection(AllianceWarMenuState.Leagues, AllianceWarMenuState.OverView);

		GUIHelper.ChangeToAsianFontIfNeeded(overViewButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		overViewButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("WAR_OVERVIEW");

		GUIHelper.ChangeToAsianFontIfNeeded(playerContextMenu.transform.Find("ButtonVisit/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		playerContextMenu.transform.Find("ButtonVisit/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_VISIT");

		// Jos ei ole IN aliansseja tai ei ole IN sotia niin pistetäänkin tilalle "leagues":
		if (GVar.Instance.user.allianceId <= 0 || (GVar.Instance.user.previousAllianceWarId < 0 && GVar.Instance.user.allianceWarId < 0))
		{
			leaguesButton.SetActive(false);
			GUIHelper.ChangeToAsianFontIfNeeded(scoresButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			scoresButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("WAR_LEAGUES");
		}
		else
		{
			leaguesButton.SetActive(true);
			GUIHelper.ChangeToAsianFontIfNeeded(leaguesButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			leaguesButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("WAR_LEAGUES");
			GUIHelper.ChangeToAsianFontIfNeeded(scoresButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			scoresButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("PLAYER_SCORES");
		}
		
		// Registered on each show and removed in CloseAllianceWar. Replies only set flags, so they
		// are applied in Update.
		ServerGUIBridge.AddListenerToPlayerAllianceChanged(PlayerAllianceChangedReceived);
		ServerGUIBridge.AddListenerToWarStatusChangeReceived(AllianceWarStatusChangedReceived);
		ServerGUIBridge.AddListenerToGetWarInfoReceived(WarInfoUpdatedReceived);
		ServerGUIBridge.AddListenerToPlayerAllianceDataReceived(PlayerAllianceInfoUpdated);
		ServerGUIBridge.AddListenerToAlliancePlayersListUpdated(PlayerListUpdateReceived);
		
		CheckAndUpdateIsWarOn();
		
		HideBackButton();
		
		clonablePlayerScoreListItem.SetActive(false);

		// Do this check so that default things show always when opening up the menu early than playerScore menu is fully populated
		if (GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit == true)
		{
			// Highlights the Scores button before currentState is overwritten, so the previously
			// highlighted button is deselected.
			SetTabSelection(currentState, AllianceWarMenuState.Scores);
			currentState = AllianceWarMenuState.Scores;
		}
		
		// Shows the current tab without animation and hides the other two. Showing sends that
		// tab's requests.
		switch (currentState)
		{
			case AllianceWarMenuState.OverView:
				HideTab(AllianceWarMenuState.Leagues, false);
				HideTab(AllianceWarMenuState.Scores, false);
				ShowTab(AllianceWarMenuState.OverView, false);
				break;
			case AllianceWarMenuState.Scores:
				HideTab(AllianceWarMenuState.OverView, false);
				HideTab(AllianceWarMenuState.Leagues, false);
				ShowTab(AllianceWarMenuState.Scores, false);
				break;
			case AllianceWarMenuState.Leagues:
				HideTab(AllianceWarMenuState.OverView, false);
				HideTab(AllianceWarMenuState.Scores, false);
				ShowTab(AllianceWarMenuState.Leagues, false);
				break;
		}
		
		if (warInfoLabel != null)
		{
			warInfoPanel.SetActive(false);
		}	
		
		HideAllianceContextMenu();
		HidePlayerContextMenu();
	}
	
	protected override void DoAdditionalStepsAfterShowAnimationIsDone()
	{
		// Shows the indicator after the opening animation only for the first load, and only when
		// the shown tab actually sent a request.
		if (!hasFirstNetLoadCompleted && shouldWeShowNetLoadingOnMenuShow == true)
		{
			parentScript.ShowNetLoadingIndicator();
		}
	}
	
	public void OpenedFromHudButton()
	{
		// The HUD entry point suppresses re-showing the parent's context menu when this menu
		// closes.
		shouldWeShowContextMenuAfterClose = false;
	}
	
	/// <summary>
	/// These five callbacks only set flags. The UI changes for each reply happen in the next
	/// Update.
	/// </summary>
	private void PlayerAllianceChangedReceived()
	{
		doPlayerAllianceChangeUpdate = true;
	}
	
	private void AllianceWarStatusChangedReceived()
	{
		doWarStatusChangeUpdate = true;
	}
	
	private void WarInfoUpdatedReceived()
	{
		doWarInfoChangeUpdate = true;
	}
	
	private void PlayerAllianceInfoUpdated()
	{
		doPlayerAllianceInfoUpdate = true;
	}
	
	private void PlayerListUpdateReceived()
	{
		doPlayerListUpdate = true;
	}
	
	// --------------------------
	//  CLICK HANDLERS
	// --------------------------
	
	public void AllianceWarTabButtonClicked(GameObject caller)
	{
		// Pop-ups close before the click-time guard, so even a rejected tab click dismisses them.
		HideAllianceContextMenu();
		HidePlayerContextMenu();
	
		if (GUIHelper.IsGoodClickTimeFor(ref allianceWarSubMenuLastClickTime) == false)
		{
			return;
		}	
	
		// The tab is chosen by the digit in the caller's name: "1" is overview, "2" is scores (or
		// leagues without war history), and "3" is leagues.
		if (caller.name.Contains("1"))
		{
			ChangeTo(AllianceWarMenuState.OverView);
			// Without war history, the Leagues state is shown under the Scores button. Going back
			// to Overview therefore also deselects the Scores button and hides the scores tab
			// explicitly.
			if (GVar.Instance.user.allianceId <= 0 || (GVar.Instance.user.previousAllianceWarId < 0 && GVar.Instance.user.allianceWarId < 0))
			{
				SetTabSelection(AllianceWarMenuState.Scores, AllianceWarMenuState.OverView);	
				HideTab(AllianceWarMenuState.Scores, true);
			}
		}
		else if (caller.name.Contains("2"))
		{
			if (GVar.Instance.user.allianceId <= 0 || (GVar.Instance.user.previousAllianceWarId < 0 && GVar.Instance.user.allianceWarId < 0))
			{
				// ChangeTo highlights the hidden Leagues button, so the highlight is then moved to
				// the Scores button, which stands for leagues in this mode.
				ChangeTo(AllianceWarMenuState.Leagues);
				SetTabSelection(currentState, AllianceWarMenuState.Scores);
				ShowTab(AllianceWarMenuState.Scores, true);
			}
			else
			{
				ChangeTo(AllianceWarMenuState.Scores);
			}
		}
		else if (caller.name.Contains("3"))
		{
			ChangeTo(AllianceWarMenuState.Leagues);
		}	
	}
	
	public void AllianceWarBackButtonClicked()
	{
		if (GUIHelper.IsGoodClickTimeFor(ref allianceWarSubMenuLastClickTime) == false)
		{
			return;
		}	
	}
	
	public void HandleAndroidBackButton()
	{
		// The Android back key closes the help panel first if it is open, and only otherwise
		// closes the whole menu.
		if (warInfoPanel.activeSelf)
		{
			CloseWarInfoClicked();
		}
		else
		{
			CloseAllianceWar();
		}
	}
	
	public void CloseAllianceWar()
	{
		// Closing is also subject to the click-time guard, so a close right after another click is
		// ignored and the listeners stay registered.
		if (GUIHelper.IsGoodClickTimeFor(ref allianceWarSubMenuLastClickTime) == false)
		{
			return;
		}
		// Reset so the next open shows the loading indicator again after its animation.
		hasFirstNetLoadCompleted = false;
		parentScript.HideNetLoadingIndicator();
		
		ServerGUIBridge.RemoveListenerFromPlayerAllianceChanged(PlayerAllianceChangedReceived);
		ServerGUIBridge.RemoveListenerFromWarStatusChangeReceived(AllianceWarStatusChangedReceived);
		ServerGUIBridge.RemoveListenerFromGetWarInfoReceived(WarInfoUpdatedReceived);
		ServerGUIBridge.RemoveListenerFromPlayerAllianceDataReceived(PlayerAllianceInfoUpdated);
		ServerGUIBridge.RemoveListenerFromAlliancePlayersListUpdated(PlayerListUpdateReceived);
		
		currentState = AllianceWarMenuState.OverView;
		
		// JoinAllianceInWarSubMenuClicked sets this flag to send the player to the alliance screen
		// instead of the basic game view.
		if (shouldWeJumpToJoinAlliance == true)
		{
			shouldWeJumpToJoinAlliance = false;
			
			parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Alliance);	
		}
		else
		{
			parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
		}
		
		if (shouldWeShowContextMenuAfterClose == true)
		{
			parentScript.ShowContextMenu(true);
			parentScript.ShowBuildingText(true);	
		}
		
		// Restores the default for the next open, undoing any suppression from the HUD, join or
		// visit paths.
		shouldWeShowContextMenuAfterClose = true;
	}
	
	public void OpenWarInfoClicked()
	{
		HideAllianceContextMenu();
		HidePlayerContextMenu();
		// The help panel always opens on the first page.
		currentWarInfoPage = 0;
		warInfoPanel.SetActive(true);
		UpdateWarInfo();
	}
	
	public void CloseWarInfoClicked()
	{
		warInfoPanel.SetActive(false);
	}
	
	public void NextWarInfoText()
	{
		Debug.Log("Next war info");
		// Pages wrap: next from page 3 returns to 0, and previous from 0 goes to 3. The label
		// shows them as 1/4 to 4/4.
		currentWarInfoPage++;
		if (currentWarInfoPage > 3)
		{
			currentWarInfoPage = 0;
		}

		UpdateWarInfo ();
	}

	public void PreviousWarInfoText()
	{
		Debug.Log("Previous war info");
		currentWarInfoPage--;
		if (currentWarInfoPage < 0)
		{
			currentWarInfoPage = 3;
		}

		UpdateWarInfo();
	}
	
	private void UpdateWarInfo()
	{
		warInfoPageLabel.text = (currentWarInfoPage + 1) + "/4";

		GUIHelper.ChangeToAsianFontIfNeeded(warInfoLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		warInfoLabel.text = LocalizationHelper.GetWarInfoText(currentWarInfoPage);

		GUIHelper.ChangeToAsianFontIfNeeded(warInfoHeaderLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		warInfoHeaderLabel.text = LocalizationHelper.GetWarInfoHeader(currentWarInfoPage);
		
		// Exactly one dot, the one matching the current page, is active. Indices beyond the dot
		// count get no dot.
		for (int i = 0; i < scrollDotsSelected.Length; i++)
		{
			if (i == currentWarInfoPage)
			{
				scrollDotsSelected[i].SetActive(true);
			}
			else
			{
				scrollDotsSelected[i].SetActive(false);	
			}
		}
	}
	
	public void JoinAllianceInWarSubMenuClicked()
	{
		// Both flags must be set before CloseAllianceWar reads them, so the close goes to the
		// alliance screen without re-showing the context menu.
		shouldWeJumpToJoinAlliance = true;
		shouldWeShowContextMenuAfterClose = false;
		CloseAllianceWar();
		
		ControllerHelper.inGameGUIController.tutorialSubMenu.HideAdditionalInfoPopupIfTypewriterIsOn();
	}
	
	/// <summary>
	/// Called by name from the context menu button created in ShowAllianceContextMenu. It maps the
	/// selected row back to its alliance id and ignores an id of zero.
	/// </summary>
	public void WarViewAllianceAlliance()
	{
		if (GUIHelper.IsGoodClickTimeFor(ref allianceWarSubMenuLastClickTime) == false)
		{
			return;
		}
		
		if (warAllianceIds != null && selectedAllianceIndex < warAllianceIds.Count)
		{
			long id = warAllianceIds[selectedAllianceIndex];
			if (id != 0)
			{
				parentScript.allianceInfoSubMenu.SetAllianceIdToShow(id);
				parentScript.ForceChangeStateToWithOutAnimation(InGameGUIController.InGameGUIState.AllianceInfo);
			}
		}
	}
	
	public void VisitPlayerInWarPlayerScoresClicked()
	{
		if (GUIHelper.IsGoodClickTimeFor(ref allianceWarSubMenuLastClickTime) == false)
		{
			return;
		}
		
		// These GVar values let the visit scene reopen this menu. PopulateSubMenu then forces the
		// Scores tab, and the stored distance lets the list scroll back. Example: original y 100
		// and current y 340 give a distance of -240.
		GVar.Instance.shouldOpenMenuAfterVisit = true;
		GVar.Instance.backFromVisitInGameGUIState = InGameGUIController.InGameGUIState.AllianceWar;
		GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = true;
		GVar.Instance.scrollListPositionDistance = (playerScroll.transform.localPosition.y - scrollListOriginalLocalPosition.y) * -1;
		
		parentScript.FadeInBlackClouds(true);
		// The visit level loads only after the cloud fade-in time, for currentlyViewedPlayerId set
		// when the player pop-up opened.
		StartCoroutine(parentScript.LoadVisitLevelAfterDelay(parentScript.GetSceneChangeFadeInTime(), currentlyViewedPlayerId));
	}
	
	public void AllianceWarInfoButtonClicked(GameObject caller)
	{
		if (GUIHelper.IsGoodClickTimeFor(ref allianceWarSubMenuLastClickTime) == false)
		{
			return;
		}

		string tempName = caller.transform.parent.name;
		if (tempName.StartsWith("Alliance"))
		{
			// Clicked: Alliance 1/2/3 - Info
			int oldAllianceIndex = selectedAllianceIndex;
			// Takes the token after the first space in the parent name and subtracts one. For
			// example, "Alliance 2" gives index 1.
			selectedAllianceIndex = int.Parse((caller.transform.parent.name.Split(new char[]{' '}))[1]) - 1;
			
			Debug.Log("Selected alliance: " + selectedAllianceIndex);
			
			// Tapping the same alliance while its pop-up is open closes it. A different alliance
			// moves the pop-up.
			if (isAllianceContextMenuVisible == true && oldAllianceIndex == selectedAllianceIndex)
			{
				HideAllianceContextMenu();	
			}
			else
			{
				ShowAllianceContextMenu(caller.transform.position);
			}
		}
	}
	
	public void PlayerScoresInfoButtonClicked(GameObject caller)
	{
		if (GUIHelper.IsGoodClickTimeFor(ref allianceWarSubMenuLastClickTime) == false)
		{
			return;
		}
		
		// Gets caller playerId (playerName)
		string[] tempNames = caller.name.Split(new char[]{' '});
		// Info button names are "<playerId> <playerName>", set in PopulatePlayerScores, so the
		// first token is the id. The own row's button is hidden and never reaches here.
		long playerId = long.Parse(tempNames[0]);
		
		if (isPlayerContextMenuVisible && playerId == lastPlayerContextMenuId)
		{
			HidePlayerContextMenu();	
		}
		else
		{
			lastPlayerContextMenuId = playerId;
			ShowPlayerContextMenu(lastPlayerContextMenuId, caller.transform.position);
		}
	}
	
	// --------------------------
	
	private void ChangeTo(AllianceWarMenuState newState)
	{
		// Selecting the active tab again does nothing. This avoids resending requests and, for
		// Scores, clearing the list.
		if (newState == currentState)
		{
			Debug.Log("Alliance WAR menu state NOT changed because new state is same as the old one");
			return;
		}
		
		SetTabSelection(currentState, newState);
		
		HideTab(currentState, true);
		ShowTab(newState, true);
		
		// Assigned after ShowTab. Replies are applied only in Update, so they still see the new
		// state.
		currentState = newState;
	}
	
	private void ForceUpdateCurrentTab()
	{
		// Hiding then showing the same tab clears the scores rows if present and sends that tab's
		// requests again.
		HideTab(currentState, false);
		ShowTab(currentState, false);
	}
	
	private void CheckAndUpdateIsWarOn()
	{
		// The war counts as on only with a positive war id and an end time still later than GVar's
		// timestamp.
		isWarOn = GVar.Instance.user.allianceWarId > 0 && GVar.Instance.user.GetCurrentWarEndTime() > GVar.Instance.timestamp;
	}
	
	private void ShowTab(AllianceWarMenuState stateToShow, bool withAnimation)
	{
		HideAllianceContextMenu();
		HidePlayerContextMenu();
		
		// OVERVIEW
		if (stateToShow == AllianceWarMenuState.OverView)
		{
			// Not in an alliance
			if (GVar.Instance.user.allianceId <= 0)
			{
				PopulateWarOverviewNotInAlliance();
				shouldWeShowNetLoadingOnMenuShow = false;
			}
			// Under 5 members in alliance
			else if (GVar.Instance.user.allianceMemberCount < 5)
			{
				Debug.Log("Under 5 members");
				PopulateWarOverviewNotEnoughMembers();
				shouldWeShowNetLoadingOnMenuShow = false;
			}
			// In an Alliance and IN WAR
			else if (GVar.Instance.user.allianceWarId > 0 && GVar.Instance.user.GetCurrentWarEndTime() > GVar.Instance.timestamp)
			{
				NetClient.SendGetWarInfoCommand(GVar.Instance.user.allianceWarId);
				// Before the first load completes, DoAdditionalStepsAfterShowAnimationIsDone shows
				// the indicator instead.
				if (hasFirstNetLoadCompleted)
				{
					parentScript.ShowNetLoadingIndicator();	
				}
			}
			// past war
			else if (GVar.Instance.user.previousAllianceWarId > 0)
			{
				NetClient.SendGetPreviousWarInfoCommand(GVar.Instance.user.previousAllianceWarId);
				if (hasFirstNetLoadCompleted)
				{
					parentScript.ShowNetLoadingIndicator();	
				}
			}
			// never war or war/info failed previous at alliance
			else
			{
				Debug.Log("Not fought war in this alliance yet");
				NetClient.SendGetWarInfoCommand(-1);
				if (hasFirstNetLoadCompleted)
				{
					parentScript.ShowNetLoadingIndicator();	
				}
			}
			
			overviewTab.SetActive(true);
			
			// Set false just before the async request is handled
			overviewOnGoingWarHeader.SetActive(false);
			overviewWarEndedHeader.SetActive(false);
			
			// Rows from an earlier population are hidden until the reply re-activates the ones the
			// new war needs.
			for (int i = 0; i < warAlliances.Length; i++)
			{
				warAlliances[i].SetActive(false);
			}
			
			overviewInfoButton.SetActive(false);
		}
		// WAR SCORES
		else if (stateToShow == AllianceWarMenuState.Scores)
		{
			if (isScoreRequestStillGoing == false)
			{
				// Both requests are sent as a new pair, so the handshake restarts. War info is
				// requested for the current war if the id is positive, otherwise for the previous
				// war.
				isOtherReceivedFakeLock = false;
				NetClient.SendRequestAllianceUserList(GVar.Instance.user.allianceId);
				if (GVar.Instance.user.allianceWarId > 0)
				{
					NetClient.SendGetWarInfoCommand(GVar.Instance.user.allianceWarId);
				}
				else
				{
					NetClient.SendGetPreviousWarInfoCommand(GVar.Instance.user.previousAllianceWarId);
				}

				if (hasFirstNetLoadCompleted)
				{
					parentScript.ShowNetLoadingIndicator();
				}
				
				isScoreRequestStillGoing = true;
			}
		}
		// LEAGUE STANDING
		else if (stateToShow == AllianceWarMenuState.Leagues)
		{
			// League data arrives in ServerGUIBridge.allianceData, which Update passes to
			// PopulateLeagues as battleRank.
			NetClient.SendGetAllianceData(GVar.Instance.user.allianceId);
			if (hasFirstNetLoadCompleted)
			{
				parentScript.ShowNetLoadingIndicator();
			}
			
			parentScript.ShowNetLoadingIndicator();
		}
	}
	
	private void HideTab(AllianceWarMenuState stateToHide, bool withAnimation)
	{
		// OVERVIEW
		if (stateToHide == AllianceWarMenuState.OverView)
		{
			overviewTab.SetActive(false);
		}
		// WAR SCORES
		else if (stateToHide == AllianceWarMenuState.Scores)
		{
			// Destroys the cloned score rows, so the next population starts with an empty list.
			ClearPlayerScores();
			scoresTab.SetActive(false);
		}
		// LEAGUE STANDING
		else if (stateToHide == AllianceWarMenuState.Leagues)
		{
			leaguesTab.SetActive(false);
		}
	}
	
	private void PopulateWarOverviewEnded(GetWarInfo warInfo)
	{
		// Rebuilt in row order so WarViewAllianceAlliance can map a row index back to an alliance
		// id.
		warAllianceIds = new List<long>();
		
		overviewOnGoingWarHeader.SetActive(false);
		overviewWarEndedHeader.SetActive(true);
		overviewNoInfoHeader.SetActive(false);
		overviewInfoButton.SetActive(true);
		overviewInfoButton.transform.localPosition = overviewTab.transform.Find("Button - Info pos right").localPosition;
		
		WarLeagueRewards warReward = GVar.Instance.GetWarLeagueRewards(warInfo.league);
		
		GUIHelper.ChangeToAsianFontIfNeeded(warHasEndedLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		warHasEndedLabel.text = TextManager.GetText("WAR_HAS_ENDED");
		
		GUIHelper.ChangeToAsianFontIfNeeded(warEndPosLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		warEndPosLabel.text = TextManager.GetText("YOUR_ALLIANCE_WAS");
		
		GUIHelper.ChangeToAsianFontIfNeeded(nextWarStartsLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		nextWarStartsLabel.text = TextManager.GetText("NEXT_WAR_STARTS");
		
		GUIHelper.ChangeToAsianFontIfNeeded(nextWarStartsValueLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		nextWarStartsValueLabel.text = TimerHandler.GetStringFromTimeSpan(warInfo.nextWarStartTime - GVar.Instance.timestamp, 2);
		
		// Rank 1 is shown as a default until the real position is known. It stays if the reply
		// lists no alliances.
		warEndPos.spriteName = SpriteNameHelper.GetAllianceRankSmallSpriteName(1);
		
		if (warInfo.allianceIds == null)
		{
			return;
		}
		
		int ourPosition = CalculateOurAlliancePositionInWar(warInfo, GVar.Instance.user.allianceId);
		warEndPos.spriteName = SpriteNameHelper.GetAllianceRankSmallSpriteName(ourPosition);
		warEndPosLabel.text = TextManager.GetText("YOUR_ALLIANCE_WAS") + LocalizationHelper.GetAlliancePosition(ourPosition);
		
		// Lists possible insufficient data exception is here
		WarAllianceWithScoreAndLastAttackTime[] tempSortedAllianceScores = GVar.Instance.GenerateWarAllianceWithScoreAndLastAttackTimeFromWarInfo(warInfo);
		GVar.Instance.SortWarAllianceWithScoreAndLastAttackTime(ref tempSortedAllianceScores);
		
		List<WarAttackDefenseData> allianceUsageDatas = new List<WarAttackDefenseData>();
		if (warInfo.allianceAttackDefenseData != null)
		{
			for (int j = 0; j < warInfo.allianceAttackDefenseData.Length; j++)
			{
				Debug.Log(warInfo.allianceAttackDefenseData[j]);
				string rew = warInfo.allianceAttackDefenseData[j];
				
				// Each entry holds five comma-separated numbers in WarAttackDefenseData's
				// constructor order. Example: "17,3,5,2,4" means alliance 17, 3 of 5 attacks won,
				// 2 of 4 defences won. A missing comma gives a position of -1, and Substring then
				// throws.
				int pos = rew.IndexOf(',');
				long a1 = long.Parse(rew.Substring(0, pos));
				rew = rew.Substring(pos+1);
				
				pos = rew.IndexOf(',');
				int a2 = int.Parse(rew.Substring(0, pos));
				rew = rew.Substring(pos+1);
				
				pos = rew.IndexOf(',');
				int a3 = int.Parse(rew.Substring(0, pos));
				rew = rew.Substring(pos+1);
				
				pos = rew.IndexOf(',');
				int a4 = int.Parse(rew.Substring(0, pos));
				rew = rew.Substring(pos+1);
				
				int a5 = int.Parse(rew);
				
				WarAttackDefenseData d = new WarAttackDefenseData(a1, a2, a3, a4, a5);
				allianceUsageDatas.Add(d);
			}
		}
		
		// warInfo holds parallel arrays in server order. Each sorted entry's index in allianceIds
		// is found first, then used for name, score and flag. Example: ids [10,20,30] sorted as
		// 20,10,30 put index 1 on row 0.
		for (int i = 0; i < tempSortedAllianceScores.Length; i++)
		{
			int myTempIndex = 0;
			for (myTempIndex = 0; myTempIndex < warInfo.allianceIds.Length; myTempIndex++)
			{
				if (tempSortedAllianceScores[i].id == warInfo.allianceIds[myTempIndex])
				{
					break;
				}
			}
			
			bool isOurAlliance = tempSortedAllianceScores[i].id == GVar.Instance.user.allianceId;
			
			warAllianceIds.Add(tempSortedAllianceScores[i].id);
			
			warAlliances[i].SetActive(true);
			
			if (isOurAlliance == true)
			{
				warAlliances[i].transform.Find("Label - AllianceName").GetComponent<UILabel>().text = ColorHelper.ColorToNguiHex(ColorHelper.ownAllianceColor) + warInfo.allianceNames[myTempIndex];	
			}
			else
			{
				warAlliances[i].transform.Find("Label - AllianceName").GetComponent<UILabel>().text = ColorHelper.ColorToNguiHex(ColorHelper.enemyAllianceColor) + warInfo.allianceNames[myTempIndex];	
			}
			
			warAlliances[i].transform.Find("Label - Bullets").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(warInfo.allianceScores[myTempIndex]);
			GUIHelper.ChangeToAsianFontIfNeeded(warAlliances[i].transform.Find("Label - AllianceAdditionalText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			// Defaults to zero attacks. The loop below replaces it with the total from a matching
			// attack and defence entry.
			warAlliances[i].transform.Find("Label - AllianceAdditionalText").GetComponent<UILabel>().text = TextManager.GetText("AMOUNT_OF_ATTACKS") + " 0";
			
			for (int j = 0; j < allianceUsageDatas.Count; j++)
			{
				if (allianceUsageDatas[j].allianceId == tempSortedAllianceScores[i].id)
				{
					warAlliances[i].transform.Find("Label - AllianceAdditionalText").GetComponent<UILabel>().text = TextManager.GetText("AMOUNT_OF_ATTACKS") + " " + allianceUsageDatas[j].attacksTotal;
				}
			}
			
			GUIHelper.SetBannerAndFrame(warAlliances[i].transform.Find("Sprite - Banner").GetComponent<UISprite>(), warAlliances[i].transform.Find("Sprite - Frame").GetComponent<UISprite>(), warInfo.allianceFlagBanners[myTempIndex], warInfo.allianceFlagFrames[myTempIndex], false);
	
			// lets set war rewards here 
			if (i < warReward.allianceMedals.Length)
			{
				GUIHelper.ChangeToAsianFontIfNeeded(warAlliances[i].transform.Find("Label - Rewards").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
				warAlliances[i].transform.Find("Label - Rewards").GetComponent<UILabel>().text = TextManager.GetText("REWARDS_COLON");
				
				warAlliances[i].transform.Find("Label - Medals").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(warReward.allianceMedals[i]) + StringHelper.medalsTag;
				warAlliances[i].transform.Find("Label - AllianceMoney").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(warReward.allianceTokens[i]) + StringHelper.allianceTag;
			}
			else
			{
				// out of index, not sure why it would be, but...
				warAlliances[i].transform.Find("Label - Rewards").GetComponent<UILabel>().text = string.Empty;
				warAlliances[i].transform.Find("Label - Medals").GetComponent<UILabel>().text = string.Empty;
				warAlliances[i].transform.Find("Label - AllianceMoney").GetComponent<UILabel>().text = string.Empty;
			}
			
			// The won and value labels are used only while a war is running, so they are blanked
			// here.
			warAlliances[i].transform.Find("Label - AttacksWon").GetComponent<UILabel>().text = string.Empty;
			warAlliances[i].transform.Find("Label - DefencesWon").GetComponent<UILabel>().text = string.Empty;
			warAlliances[i].transform.Find("Label - AttacksValue").GetComponent<UILabel>().text = string.Empty;
			warAlliances[i].transform.Find("Label - DefencesValue").GetComponent<UILabel>().text = string.Empty;
		}
	}
	
	private void PopulateWarOverviewCurrent(GetWarInfo warInfo)
	{
		warAllianceIds = new List<long>();
		
		overviewWarEndedHeader.SetActive(false);
		overviewOnGoingWarHeader.SetActive(true);
		overviewNoInfoHeader.SetActive(false);
		overviewInfoButton.SetActive(true);
		// The info button sits at the left anchor for a running war and at the right anchor for an
		// ended one.
		overviewInfoButton.transform.localPosition = overviewTab.transform.Find("Button - Info pos left").localPosition;
		
		WarLeagueRewards warReward = GVar.Instance.GetWarLeagueRewards(warInfo.league);
		
		GUIHelper.ChangeToAsianFontIfNeeded(warTimeLeftLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		
		// 5 min lockdown at end of the war:
		warTimeLeftLabel.text = TextManager.GetText("WAR_ENDS_IN_COLON") + TimerHandler.GetStringFromTimeSpan(warInfo.currentWarEndTime - new TimeSpan(0, 5, 0) - GVar.Instance.timestamp, 2);
		casualtiesLabel.text = string.Empty;
		 
		GUIHelper.ChangeToAsianFontIfNeeded(leagueLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		leagueLabel.text = LocalizationHelper.GetLocalizedLeagueName(warInfo.league);
		
		GUIHelper.ChangeToAsianFontIfNeeded(rewardsLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		rewardsLabel.text = TextManager.GetText("REWARDS_SMALL_COLON");
		
		// Exactly three reward places are read. The league's reward table needs at least three
		// entries.
		rewardAllianceMoney[0].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceTokens[0]) + StringHelper.allianceTag;
		rewardAllianceMoney[1].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceTokens[1]) + StringHelper.allianceTag;
		rewardAllianceMoney[2].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceTokens[2]) + StringHelper.allianceTag;
		
		rewardMedals[0].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceMedals[0]) + StringHelper.medalsTag;
		rewardMedals[1].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceMedals[1]) + StringHelper.medalsTag;
		rewardMedals[2].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceMedals[2]) + StringHelper.medalsTag;
		
		leagueIcon.gameObject.SetActive(true);
		// Every three league levels share one top-level league icon. Example: league 7 gives 7 / 3
		// + 1 = 3.
		leagueIcon.spriteName = SpriteNameHelper.GetLeagueSmallSpriteName((warInfo.league / 3) + 1);
		
		// ----------------------------
		// Lets do the alliance info now
		// ----------------------------
		
		// Lists possible insufficient data exception is here
		WarAllianceWithScoreAndLastAttackTime[] tempSortedAllianceScores = GVar.Instance.GenerateWarAllianceWithScoreAndLastAttackTimeFromWarInfo(warInfo);
		GVar.Instance.SortWarAllianceWithScoreAndLastAttackTime(ref tempSortedAllianceScores);
		
		List<WarAttackDefenseData> allianceUsageDatas = new List<WarAttackDefenseData>();
		if (warInfo.allianceAttackDefenseData != null)
		{
			for (int j = 0; j < warInfo.allianceAttackDefenseData.Length; j++)
			{
				string rew = warInfo.allianceAttackDefenseData[j];
				
				int pos = rew.IndexOf(',');
				long a1 = long.Parse(rew.Substring(0, pos));
				rew = rew.Substring(pos+1);
				
				pos = rew.IndexOf(',');
				int a2 = int.Parse(rew.Substring(0, pos));
				rew = rew.Substring(pos+1);
				
				pos = rew.IndexOf(',');
				int a3 = int.Parse(rew.Substring(0, pos));
				rew = rew.Substring(pos+1);
				
				pos = rew.IndexOf(',');
				int a4 = int.Parse(rew.Substring(0, pos));
				rew = rew.Substring(pos+1);
				
				int a5 = int.Parse(rew);
				
				WarAttackDefenseData d = new WarAttackDefenseData(a1, a2, a3, a4, a5);
				allianceUsageDatas.Add(d);
			}
		}
		
		for (int i = 0; i < tempSortedAllianceScores.Length; i++)
		{
			int myTempIndex = 0;
			for (myTempIndex = 0; myTempIndex < warInfo.allianceIds.Length; myTempIndex++)
			{
				if (tempSortedAllianceScores[i].id == warInfo.allianceIds[myTempIndex])
				{
					break;
				}
			}
			
			bool isOurAlliance = (tempSortedAllianceScores[i].id == GVar.Instance.user.allianceId);
			
			warAllianceIds.Add(tempSortedAllianceScores[i].id);
			
			warAlliances[i].SetActive(true);
			// Lets set flag banners on the warstatus screen
			GUIHelper.SetBannerAndFrame(warAlliances[i].transform.Find("Sprite - Banner").GetComponent<UISprite>(), warAlliances[i].transform.Find("Sprite - Frame").GetComponent<UISprite>(), warInfo.allianceFlagBanners[myTempIndex], warInfo.allianceFlagFrames[myTempIndex], false);

			if (isOurAlliance == true)
			{
				warAlliances[i].transform.Find("Label - AllianceName").GetComponent<UILabel>().text = ColorHelper.ColorToNguiHex(ColorHelper.ownAllianceColor) + warInfo.allianceNames[myTempIndex];	
			}
			else
			{
				warAlliances[i].transform.Find("Label - AllianceName").GetComponent<UILabel>().text = ColorHelper.ColorToNguiHex(ColorHelper.enemyAllianceColor) + warInfo.allianceNames[myTempIndex];	
			}
			// info for last attack
			DateTime hackedATime = GetHackishLastAttackTimeOfAllianceFromCsvString(warInfo.lastAttacks, warInfo.allianceIds[myTempIndex]);
			
			if (hackedATime != DateTime.MinValue)
			{
				TimeSpan diff = GVar.Instance.timestamp - hackedATime;
				GUIHelper.ChangeToAsianFontIfNeeded(warAlliances[i].transform.Find("Label - AllianceAdditionalText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
				warAlliances[i].transform.Find("Label - AllianceAdditionalText").GetComponent<UILabel>().text = TextManager.GetText("LAST_ATTACK_COLON") + TimerHandler.GetStringFromTimeSpan(diff, 2);		
			}
			//Has no attacks
			else
			{
				GUIHelper.ChangeToAsianFontIfNeeded(warAlliances[i].transform.Find("Label - AllianceAdditionalText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
				warAlliances[i].transform.Find("Label - AllianceAdditionalText").GetComponent<UILabel>().text = string.Empty;
			}
			
			warAlliances[i].transform.Find("Label - Bullets").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(warInfo.allianceScores[myTempIndex]);

			GUIHelper.ChangeToAsianFontIfNeeded(warAlliances[i].transform.Find("Label - AttacksWon").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			warAlliances[i].transform.Find("Label - AttacksWon").GetComponent<UILabel>().text = TextManager.GetText("ATTACKS_WON_COLON");
			GUIHelper.ChangeToAsianFontIfNeeded(warAlliances[i].transform.Find("Label - DefencesWon").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			warAlliances[i].transform.Find("Label - DefencesWon").GetComponent<UILabel>().text = TextManager.GetText("DEFENCES_WON_COLON");
			
			// Defaults to "0/0" and is then replaced by won/total for attacks and defences from a
			// matching entry.
			warAlliances[i].transform.Find("Label - AttacksValue").GetComponent<UILabel>().text = "0/0";
			warAlliances[i].transform.Find("Label - DefencesValue").GetComponent<UILabel>().text = "0/0";
			for (int j = 0; j < allianceUsageDatas.Count; j++)
			{
				if (allianceUsageDatas[j].allianceId == tempSortedAllianceScores[i].id)
				{
					warAlliances[i].transform.Find("Label - AttacksValue").GetComponent<UILabel>().text = allianceUsageDatas[j].attacksWon + "/" + allianceUsageDatas[j].attacksTotal;
					warAlliances[i].transform.Find("Label - DefencesValue").GetComponent<UILabel>().text = allianceUsageDatas[j].defensesWon + "/" + allianceUsageDatas[j].defensesTotal;
				}
			}

			// Don't show rewards in the WAR AT ALL!
			warAlliances[i].transform.Find("Label - Rewards").GetComponent<UILabel>().text = string.Empty;
			warAlliances[i].transform.Find("Label - Medals").GetComponent<UILabel>().text = string.Empty;
			warAlliances[i].transform.Find("Label - AllianceMoney").GetComponent<UILabel>().text = string.Empty;
		}
	}
	
	private void PopulateWarOverviewNotEnoughMembers()
	{
		overviewWarEndedHeader.SetActive(false);
		overviewOnGoingWarHeader.SetActive(false);
		overviewNoInfoHeader.SetActive(true);
		
		// No request is sent for this case. Only the no-info header and a tip appear.
		ControllerHelper.inGameGUIController.tutorialSubMenu.ShowAdditionalIngameTip(AdditionalInGameTip.UnderFiveMembersInAlliance, true, 0.5f);
	}
	
	private void PopulateWarOverviewNotInAlliance()
	{
		overviewWarEndedHeader.SetActive(false);
		overviewOnGoingWarHeader.SetActive(false);
		overviewNoInfoHeader.SetActive(true);
		
		ControllerHelper.inGameGUIController.tutorialSubMenu.ShowJoinAnAllianceTipInAllianceWarSubmenu();
	}
	
	private void PopulateNoWarYet(GetWarInfo warInfo)
	{
		overviewWarEndedHeader.SetActive(false);
		// Reuses the running-war header, with a countdown to the next war start in place of the
		// war end.
		overviewOnGoingWarHeader.SetActive(true);
		overviewNoInfoHeader.SetActive(false);
		
		WarLeagueRewards warReward = GVar.Instance.GetWarLeagueRewards(warInfo.league);
		
		GUIHelper.ChangeToAsianFontIfNeeded(warTimeLeftLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		warTimeLeftLabel.text = TextManager.GetText("NEXT_WAR_STARTS_IN") + TimerHandler.GetStringFromTimeSpan(warInfo.nextWarStartTime - GVar.Instance.timestamp, 2);
		casualtiesLabel.text = string.Empty;

		// The shown league name and icon come from the alliance's battle rank, while the reward
		// amounts above come from warInfo.league.
		int ourWarLeague = GVar.Instance.CalculateLeagueLevelFromAllianceRank(ServerGUIBridge.allianceData.battleRank);

		GUIHelper.ChangeToAsianFontIfNeeded(leagueLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		leagueLabel.text = LocalizationHelper.GetLocalizedLeagueName(ourWarLeague);
		
		GUIHelper.ChangeToAsianFontIfNeeded(rewardsLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		rewardsLabel.text = TextManager.GetText("REWARDS_SMALL_COLON");
		
		rewardAllianceMoney[0].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceTokens[0]) + StringHelper.allianceTag;
		rewardAllianceMoney[1].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceTokens[1]) + StringHelper.allianceTag;
		rewardAllianceMoney[2].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceTokens[2]) + StringHelper.allianceTag;
		
		rewardMedals[0].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceMedals[0]) + StringHelper.medalsTag;
		rewardMedals[1].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceMedals[1]) + StringHelper.medalsTag;
		rewardMedals[2].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceMedals[2]) + StringHelper.medalsTag;
		
		leagueIcon.gameObject.SetActive(true);
		leagueIcon.spriteName = SpriteNameHelper.GetLeagueSmallSpriteName((ourWarLeague / 3) + 1);
		
		ControllerHelper.inGameGUIController.tutorialSubMenu.ShowAdditionalIngameTip(AdditionalInGameTip.NotFoughtInWarYet, true, 0.5f);
	}
	
	private DateTime GetHackishLastAttackTimeOfAllianceFromCsvString(string[] csvStrings, long allianceId)
	{
		// Searches linearly by the alliance id that StringHelper parses from each entry. It
		// returns DateTime.MinValue when none matches, and otherwise the time parsed from that
		// entry's ticks.
		int i = 0;
		for (; i < csvStrings.Length; i++)
		{
			if (StringHelper.ParseAllianceIdFromString(csvStrings[i]) == allianceId)
			{
				break;
			}
		}
		
		if (i >= csvStrings.Length)
		{
			return DateTime.MinValue;
		}
		
		return StringHelper.ParseTicksString(csvStrings[i]);
	}
	
	// WAR SCORE
	
	private void PopulatePlayerScores(GetWarInfo warInfo, AllianceUsersUpdate7 allianceUsers, bool isWarOn)
	{
		scoresTab.SetActive(true);
		
		WarLeagueRewards warReward = GVar.Instance.GetWarLeagueRewards(warInfo.league);
		
		scoresLeagueIcon.spriteName = SpriteNameHelper.GetLeagueSmallSpriteName((warInfo.league / 3) + 1);
		GUIHelper.ChangeToAsianFontIfNeeded(scoresLeagueLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		scoresLeagueLabel.text = LocalizationHelper.GetLocalizedLeagueName(warInfo.league);
		GUIHelper.ChangeToAsianFontIfNeeded(scoresRewardsLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		scoresRewardsLabel.text = TextManager.GetText("REWARDS_SMALL_COLON");
		
		// Stays zero while the war runs and is only read in the ended-war branches.
		int tempPosition = 0;
		
		if (isWarOn == true)
		{
			scoresWarEndedHeader.SetActive(false);
			scoresOnGoingWarHeader.SetActive(true);
			
			GUIHelper.ChangeToAsianFontIfNeeded(scoresWarTimeLeftLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			scoresWarTimeLeftLabel.text = TextManager.GetText("WAR_ENDS_IN_COLON") + TimerHandler.GetStringFromTimeSpan(warInfo.currentWarEndTime - GVar.Instance.timestamp, 2);
			scoresCasualtiesLabel.text = string.Empty;
			
			scoresRewardAllianceMoney[0].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceTokens[0]) + StringHelper.allianceTag;
			scoresRewardAllianceMoney[1].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceTokens[1]) + StringHelper.allianceTag;
			scoresRewardAllianceMoney[2].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceTokens[2]) + StringHelper.allianceTag;
			
			scoresRewardMedals[0].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceMedals[0]) + StringHelper.medalsTag;
			scoresRewardMedals[1].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceMedals[1]) + StringHelper.medalsTag;
			scoresRewardMedals[2].text = StringHelper.GetSpaceToResourceAmount(warReward.allianceMedals[2]) + StringHelper.medalsTag;
		}
		else
		{
			scoresOnGoingWarHeader.SetActive(false);
			scoresWarEndedHeader.SetActive(true);
			
			tempPosition = CalculateOurAlliancePositionInWar(warInfo, GVar.Instance.user.allianceId);
			
			GUIHelper.ChangeToAsianFontIfNeeded(scoresWarHasEndedLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			scoresWarHasEndedLabel.text = TextManager.GetText("WAR_HAS_ENDED");
			
			scoresWarEndPos.spriteName = SpriteNameHelper.GetAllianceRankSmallSpriteName(tempPosition);
			GUIHelper.ChangeToAsianFontIfNeeded(scoresWarEndPosLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			scoresWarEndPosLabel.text = TextManager.GetText("YOUR_ALLIANCE_WAS") + LocalizationHelper.GetAlliancePosition(tempPosition);
			
			GUIHelper.ChangeToAsianFontIfNeeded(scoresNextWarStartsLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			scoresNextWarStartsLabel.text = TextManager.GetText("NEXT_WAR_STARTS");
			
			GUIHelper.ChangeToAsianFontIfNeeded(scoresNextWarStartsValueLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			scoresNextWarStartsValueLabel.text = TimerHandler.GetStringFromTimeSpan(warInfo.nextWarStartTime - GVar.Instance.timestamp, 2);
			
			scoresWarEndRewardPos.spriteName = SpriteNameHelper.GetAllianceRankSmallSpriteName(tempPosition);
			GUIHelper.ChangeToAsianFontIfNeeded(rewardsDescriptionLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			rewardsDescriptionLabel.text = TextManager.GetText("REWARD_DESCRIPTION");
			
			// Only places 1 to 3 have rewards, at table index place minus one. Example: place 2
			// uses index 1, and place 4 or worse shows nothing.
			if (tempPosition < 4)
			{
				scoresEndRewardAllianceMoney.text = StringHelper.GetSpaceToResourceAmount(warReward.allianceTokens[tempPosition - 1]) + StringHelper.allianceTag;
				scoresEndRewardMedals.text = StringHelper.GetSpaceToResourceAmount(warReward.allianceMedals[tempPosition - 1]) + StringHelper.medalsTag;
			}
			else
			{
				scoresEndRewardAllianceMoney.text = string.Empty;
				scoresEndRewardMedals.text = string.Empty;
			}
		}
		
		clonablePlayerScoreListItem.SetActive(true);
		
		// The alliance's total war score, or 0 if it is missing. It is passed with each player's
		// own score to CalculatePlayerShareFromAllianceReward.
		int tempMyAllianceWarScore = 0;
		for (int i = 0; i < warInfo.allianceIds.Length; i++)
		{
			if (warInfo.allianceIds[i] == GVar.Instance.user.allianceId)
			{
				tempMyAllianceWarScore = warInfo.allianceScores[i];
				break;
			}
		}
		
		PlayerScore[] parsedPlayerScores = ParseAllianceScoresFromWarAndAllianceUsers(warInfo, allianceUsers, GVar.Instance.user.allianceId);
		
		for (int i = 0; i < parsedPlayerScores.Length; i++)
		{
			// Clones are named with a three-digit counter, for example the fifth row is "Score
			// 005". ClearPlayerScores removes them by that prefix.
			GameObject clone = NGUITools.AddChild(clonablePlayerScoreListItem.transform.parent.gameObject, clonablePlayerScoreListItem);
			clone.name = "Score " + (i + 1).ToString("D3");
			clone.transform.Find("PlayerPosition").GetComponent<UILabel>().text = (i + 1).ToString();
			
			if (parsedPlayerScores[i].playerId == GVar.Instance.user.userID)
			{
				clone.transform.Find("PlayerPosition").GetComponent<UILabel>().color = Color.green;
			}
			
			clone.transform.Find("PlayerLevel").GetComponent<UILabel>().text = parsedPlayerScores[i].xpLevel.ToString();
			clone.transform.Find("PlayerName").GetComponent<UILabel>().text = parsedPlayerScores[i].playerName;
			
			// The list holds only the user's own alliance members, so every row shows the user's
			// own alliance name and flag.
			clone.transform.Find("PlayerAlliance").GetComponent<UILabel>().text = GVar.Instance.user.allianceName;
			GUIHelper.SetBannerAndFrame(clone.transform.Find("Sprite - Banner").GetComponent<UISprite>(), clone.transform.Find("Sprite - AllianceFrame").GetComponent<UISprite>(), GVar.Instance.user.allianceBannerNumber, GVar.Instance.user.allianceFrameNumber, false);
			
			if (isWarOn == true)
			{
				clone.transform.Find("Label - AllianceMoney").GetComponent<UILabel>().text = string.Empty;
				clone.transform.Find("Label - Medals").GetComponent<UILabel>().text = string.Empty;
			}
			else
			{
				if (tempPosition < 4)
				{
					clone.transform.Find("Label - AllianceMoney").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(GVar.Instance.CalculatePlayerShareFromAllianceReward(parsedPlayerScores[i].warScore, tempMyAllianceWarScore, warReward.allianceTokens[tempPosition - 1])) + StringHelper.allianceTag;
					clone.transform.Find("Label - Medals").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(GVar.Instance.CalculatePlayerShareFromAllianceReward(parsedPlayerScores[i].warScore, tempMyAllianceWarScore, warReward.allianceMedals[tempPosition - 1])) + StringHelper.medalsTag;
				}
				else
				{
					clone.transform.Find("Label - AllianceMoney").GetComponent<UILabel>().text = string.Empty;
					clone.transform.Find("Label - Medals").GetComponent<UILabel>().text = string.Empty;
				}
			}
			
			clone.transform.Find("PlayerWarScore").GetComponent<UILabel>().text = "+" + parsedPlayerScores[i].warScore;
			
			if (GVar.Instance.user.userID == parsedPlayerScores[i].playerId)
			{
				// The user cannot open a pop-up on their own row. Other rows' buttons are renamed
				// "<id> <name>" for PlayerScoresInfoButtonClicked.
				clone.transform.Find("Button - Info").gameObject.SetActive(false);
			}
			else
			{
				clone.transform.Find("Button - Info").name = parsedPlayerScores[i].playerId + " " + parsedPlayerScores[i].playerName;	
			}
			
			// Row backgrounds alternate: even indices dark, odd indices light, so the first row is
			// dark.
			ChangeBgSprite(clone.transform.Find("Sprite - BG"), (i % 2 == 1) ? true : false);
		}
		
		doWeNeedPlayerScoreListReposition = true;
		
		// The template is active only while cloning, so the clones start active.
		clonablePlayerScoreListItem.SetActive(false);
	}
	
	private void ClearPlayerScores()
	{
		clonablePlayerScoreListItem.SetActive(true);
		
		// GetComponentsInChildren without includeInactive skips inactive objects. Only rows
		// carrying the "Score " prefix are destroyed.
		foreach(Transform child in clonablePlayerScoreListItem.transform.parent.GetComponentsInChildren<Transform>())
		{
			if (child.name.StartsWith("Score "))
			{
				NGUITools.Destroy(child.gameObject);	
			}
		}
		
		clonablePlayerScoreListItem.SetActive(false);
	}
	
	public void PopulateLeagues(int allianceRank)
	{
		leaguesTab.SetActive(true);
		
		// With no alliance, every child of the info panel except the header image and info items
		// is hidden, along with the reward pool. Only the pedal labels below are filled.
		if (GVar.Instance.user.allianceId == 0)
		{
			for (int i = 0; i < nextLevelValue.transform.parent.childCount; i++)
			{
				if (nextLevelValue.transform.parent.GetChild(i).name.Contains("HeaderImage") == false && nextLevelValue.transform.parent.GetChild(i).name.Contains("Info") == false)
				{
					nextLevelValue.transform.parent.GetChild(i).gameObject.SetActive(false);
				}
			}
			
			leagueRewardPoolText.gameObject.SetActive(false);
			leagueRewardAllianceValue.gameObject.SetActive(false);
			leagueRewardMedalsValue.gameObject.SetActive(false);
			
			leagueRewardPoolText.transform.parent.FindChild("Sprite - Shop header").gameObject.SetActive(false);
		}
		else
		{
			for (int i = 0; i < nextLevelValue.transform.parent.childCount; i++)
			{
				nextLevelValue.transform.parent.GetChild(i).gameObject.SetActive(true);
			}
			
			int leagueLevel = GVar.Instance.CalculateLeagueLevelFromAllianceRank(allianceRank);
			
			WarLeagueRewards warReward = GVar.Instance.GetWarLeagueRewards(leagueLevel);
			// League levels are zero-based, so the top level is the count minus one.
			int maxLeagueLevel = GVar.Instance.CountLeagueLevels() - 1;
			bool isOnTop = false;
			
			if (leagueLevel == maxLeagueLevel)
			{
				isOnTop = true;
			}
			
			if (isOnTop == true)
			{
				Transform glow = leaguesTab.transform.Find("BotInfo/PedalGlow");
				if (glow != null)
				{
					// next level is level 5
					Transform target = leaguesTab.transform.FindChild("BotInfo/Pedal 5");
					if (target != null)
					{
						glow.position = target.position;
						glow.gameObject.SetActive(true);
					}
				}
			}
			else
			{
				// Level i maps to Pedal (i / 3) + 1, Division (i % 3) + 1. Example: level 4 is
				// Pedal 2, Division 2. The current division gets the current sprite, and the glow
				// moves to its pedal.
				for (int i = 0; i < maxLeagueLevel; i++)
				{
					Transform division = leaguesTab.transform.FindChild("BotInfo/Pedal " + ((i / 3) + 1) + "/Divisions/Sprite - Division " + ((i % 3) + 1));
					if (division != null)
					{
						UISprite tempDivision = division.GetComponent<UISprite>();
						if (tempDivision != null)
						{
							if (i == leagueLevel)
							{
								tempDivision.spriteName = "league_stand_division_current";
								
								Transform glow = leaguesTab.transform.Find("BotInfo/PedalGlow");
								if (glow != null)
								{
									Transform tempPedal = leaguesTab.transform.FindChild("BotInfo/Pedal " + ((i / 3) + 1));
									if (tempPedal != null)
									{
										glow.position = tempPedal.position;
										glow.gameObject.SetActive(true);
									}
								}
							}
							else
							{
								tempDivision.spriteName = "league_stand_division";
							}
						}
					}
				}
			}
			
			yourAlliancePointsValue.text = StringHelper.GetSpaceToResourceAmount(allianceRank);
			GUIHelper.ChangeToAsianFontIfNeeded(currentLeagueValue, parentScript.asianFontLoader.LoadCorrectAsianFont());
			currentLeagueValue.text = LocalizationHelper.GetLocalizedLeagueName(leagueLevel);
			
			if (isOnTop)
			{
				nextLevelValue.text = string.Empty;
			}
			else
			{
				// Shows the battle rank needed to reach the next level.
				nextLevelValue.text = StringHelper.GetSpaceToResourceAmount((GVar.Instance.GetWarLeagueRewards(leagueLevel + 1)).battleRankRequirement);
			}
			
			int tempLeagueRewardsSum = 0;
			int tempLeagueRewardsSum2 = 0;
			
			// The pool is the sum over all reward places. Example: tokens 500, 300 and 100 give
			// 900. The medal array is read at the same indices.
			for (int j = 0; j < warReward.allianceTokens.Length; j++) 
			{
				tempLeagueRewardsSum += warReward.allianceTokens[j];
				tempLeagueRewardsSum2 += warReward.allianceMedals[j];
			}
			
			leagueRewardAllianceValue.gameObject.SetActive(true);
			leagueRewardAllianceValue.text = StringHelper.GetSpaceToResourceAmount(tempLeagueRewardsSum) + StringHelper.allianceTag;
			
			leagueRewardMedalsValue.gameObject.SetActive(true);
			leagueRewardMedalsValue.text = StringHelper.GetSpaceToResourceAmount(tempLeagueRewardsSum2) + StringHelper.medalsTag;
			
			// Translations
			GUIHelper.ChangeToAsianFontIfNeeded(yourAlliancePointsText, parentScript.asianFontLoader.LoadCorrectAsianFont());
			yourAlliancePointsText.text = TextManager.GetText("YOUR_ALLIANCE_POINTS_COLON");
			
			GUIHelper.ChangeToAsianFontIfNeeded(currentLeagueText, parentScript.asianFontLoader.LoadCorrectAsianFont());
			currentLeagueText.text = TextManager.GetText("CURRENT_LEAGUE_COLON");
			
			if (isOnTop)
			{
				nextLevelText.text = string.Empty;
			}
			else
			{
				GUIHelper.ChangeToAsianFontIfNeeded(nextLevelText, parentScript.asianFontLoader.LoadCorrectAsianFont());
				nextLevelText.text = TextManager.GetText("NEXT_LEVEL_AT_COLON");
			}
			
			leagueRewardPoolText.gameObject.SetActive(true);
			GUIHelper.ChangeToAsianFontIfNeeded(leagueRewardPoolText, parentScript.asianFontLoader.LoadCorrectAsianFont());
			leagueRewardPoolText.text = TextManager.GetText("LEAGUE_LEVEL_POOL_COLON");
			
			leagueRewardPoolText.transform.parent.FindChild("Sprite - Shop header").gameObject.SetActive(true);
		}
		
		for (int i = 0; i < pedals.Length; i++)
		{
			if (i == 0)
			{
				// The first pedal shows a range from 0 up to level 3's requirement. Every other
				// pedal shows its first division's requirement followed by "+". Example: pedal 2
				// reads level 6.
				pedals[i].transform.Find("Label - Required Rank").GetComponent<UILabel>().text = "0 - " + StringHelper.GetSpaceToResourceAmount(GVar.Instance.GetWarLeagueRewards(3).battleRankRequirement); 
			}
			else
			{
				pedals[i].transform.Find("Label - Required Rank").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(GVar.Instance.GetWarLeagueRewards(i * 3).battleRankRequirement) + "+";
			}
			
			// Translations
			GUIHelper.ChangeToAsianFontIfNeeded(pedals[i].transform.Find("Label - League name").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			pedals[i].transform.Find("Label - League name").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedLeagueTopLevelName(i);
			
			// Pedals without a divisions label are skipped.
			if (pedals[i].transform.Find("Label - Divisons") != null)
			{
				GUIHelper.ChangeToAsianFontIfNeeded(pedals[i].transform.Find("Label - Divisons").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
				pedals[i].transform.Find("Label - Divisons").GetComponent<UILabel>().text = TextManager.GetText("DIVISONS_COLON");	
			}
		}
	}
	
	private void SetTabSelection(AllianceWarMenuState oldState, AllianceWarMenuState newState)
	{
		// With equal states nothing changes, so the active tab never unhighlights itself.
		if (oldState == newState)
		{
			return;
		}
		
		UISprite background = null;
		UIButton tempUIButton = null;
		int tempDepth = 13;
		
		// The deselected button drops to a fixed depth per tab (overview 13, scores 12, leagues
		// 11), keeping the inactive tabs layered in that order.
		if (oldState == AllianceWarMenuState.OverView)
		{
			background = overViewButton.transform.Find("Background").GetComponent<UISprite>();
			tempUIButton = overViewButton.GetComponent<UIButton>();
			tempDepth = 13;
		}
		else if (oldState == AllianceWarMenuState.Scores)
		{
			background = scoresButton.transform.Find("Background").GetComponent<UISprite>();
			tempUIButton = scoresButton.GetComponent<UIButton>();
			tempDepth = 12;
		}
		else if (oldState == AllianceWarMenuState.Leagues)
		{
			background = leaguesButton.transform.Find("Background").GetComponent<UISprite>();
			tempUIButton = leaguesButton.GetComponent<UIButton>();
			tempDepth = 11;
		}
		
		if (background != null)
		{
			tempUIButton.normalSprite = GUIHelper.transparentTabSpriteName;
			background.spriteName = GUIHelper.transparentTabSpriteName;
			background.height = GUIHelper.nonActiveTabSpriteHeight;
			background.depth = tempDepth;
		}
		
		if (newState == AllianceWarMenuState.OverView)
		{
			background = overViewButton.transform.Find("Background").GetComponent<UISprite>();
			tempUIButton = overViewButton.GetComponent<UIButton>();
		}
		else if (newState == AllianceWarMenuState.Scores)
		{
			background = scoresButton.transform.Find("Background").GetComponent<UISprite>();
			tempUIButton = scoresButton.GetComponent<UIButton>();
		}
		else if (newState == AllianceWarMenuState.Leagues)
		{
			background = leaguesButton.transform.Find("Background").GetComponent<UISprite>();
			tempUIButton = leaguesButton.GetComponent<UIButton>();
		}
		
		// The selected button gets the visible sprite, the active height and depth 14, above every
		// inactive tab.
		if (background != null)
		{
			tempUIButton.normalSprite = GUIHelper.visibleTabSpriteName;
			
			background.spriteName = GUIHelper.visibleTabSpriteName;
			background.height = GUIHelper.activeTabSpriteHeight;
			background.depth = 14;
		}
	}

	private void ShowBackButton()
	{
		backButton.SetActive(true);
	}
	
	private void HideBackButton()
	{
		backButton.SetActive(false);
	}
	
	private void ChangeBgSprite(Transform bg, bool isLightOne)
	{
		if (isLightOne)
		{
			bg.GetComponent<UISprite>().spriteName = "HD_alliance_row_BG_light";
		}
		else
		{
			bg.GetComponent<UISprite>().spriteName = "HD_alliance_row_BG_dark";	
		}
	}
	
	/// <summary>
	/// Returns the 1-based rank in the same sort order the overview rows use. Example: the alliance
	/// at sorted index 2 ranks 3. If the alliance is absent, it returns 1.
	/// </summary>
	private int CalculateOurAlliancePositionInWar(GetWarInfo warInfo, long ourAllianceId)
	{
		WarAllianceWithScoreAndLastAttackTime[] tempSortedAllianceScores = GVar.Instance.GenerateWarAllianceWithScoreAndLastAttackTimeFromWarInfo(warInfo);
		GVar.Instance.SortWarAllianceWithScoreAndLastAttackTime(ref tempSortedAllianceScores);
		
		for (int i = 0; i < tempSortedAllianceScores.Length; i++)
		{
			if (tempSortedAllianceScores[i].id == ourAllianceId)
			{
				return (i + 1);
			}
		}
		
		return 1;
	}
	
	private PlayerScore[] ParseAllianceScoresFromWarAndAllianceUsers(GetWarInfo warInfo, AllianceUsersUpdate7 allianceUsers, long allianceId)
	{
		List<PlayerScore> players = new List<PlayerScore>();
		
		// Each entry reads "playerId,second field,allianceId,warScore,name". The name is the whole
		// remainder and may contain commas. The second field is stored in xpLevel, which the list
		// shows as the level. Only entries for the given alliance are kept.
		if (warInfo.playerScores != null)
		{
			for (int i = 0; i < warInfo.playerScores.Length; i++)
			{
				string tempString = warInfo.playerScores[i];
			
				int pos = tempString.IndexOf(',');
				long playerId = long.Parse(tempString.Substring(0, pos));
				tempString = tempString.Substring(pos+1);
				
				pos = tempString.IndexOf(',');
				int playerNameLength = int.Parse(tempString.Substring(0, pos));
				tempString = tempString.Substring(pos+1);
				
				pos = tempString.IndexOf(',');
				long playerAllianceId = long.Parse(tempString.Substring(0, pos));
				tempString = tempString.Substring(pos+1);
				
				pos = tempString.IndexOf(',');
				int playerWarScore = int.Parse(tempString.Substring(0, pos));
				tempString = tempString.Substring(pos+1);
				
				string playerName = tempString;
				
				if (playerAllianceId == allianceId)
				{
					players.Add(new PlayerScore(playerId, playerName, playerNameLength, 0, 0, playerWarScore));
				}
			}
		}
		
		// Members without a score entry are appended with score 0, using the parallel ids, names
		// and levels arrays. Each member therefore appears once, with a scored entry taking
		// precedence.
		for (int i = 0; i < allianceUsers.ids.Length; i++)
		{
			bool foundInScores = false;
			for (int j = 0; j < players.Count; j++)
			{
				if (players[j].playerId == allianceUsers.ids[i])
				{
					foundInScores = true;
					break;
				}
			}
			
			if (foundInScores == false)
			{
				players.Add(new PlayerScore(allianceUsers.ids[i], allianceUsers.names[i], allianceUsers.levels[i], 0, 0, 0));
			}
		}
		
		// Sorted by war score, highest first. List.Sort is not stable, so players with equal
		// scores may appear in any order.
		players.Sort(
			delegate(PlayerScore x, PlayerScore y)
			{
				return y.warScore.CompareTo(x.warScore);
			}
		);
		
		return players.ToArray();
	}
	
	private void ShowAllianceContextMenu(Vector3 pos)
	{
		isAllianceContextMenuVisible = true;
		
		allianceContextMenu.SetActive(true);
		// The pop-up starts at the button's position. Its horizontal position then follows the
		// last touch, converted with the UI camera, before the shared offset is applied.
		allianceContextMenu.transform.position = pos;
		
		Vector3 hah = UICamera.currentCamera.ScreenToWorldPoint(lastTouchPostion);
		allianceContextMenu.transform.position = new Vector3(hah.x, allianceContextMenu.transform.position.y, allianceContextMenu.transform.position.z);
		
		allianceContextMenu.transform.localPosition += contextMenuOffset;
		
		// The left edge is clamped at -400 in the iPhone-height layout and at -860 otherwise,
		// which keeps the pop-up from extending past the left side.
		if (AspectRatioHelper.IsUIRootIphoneHeight())
		{
			if (allianceContextMenu.transform.localPosition.x < -400f) 
			{
				allianceContextMenu.transform.localPosition = new Vector3(-400f, allianceContextMenu.transform.localPosition.y, allianceContextMenu.transform.localPosition.z);
			}
		}
		else
		{
			if (allianceContextMenu.transform.localPosition.x < -860f) 
			{
				allianceContextMenu.transform.localPosition = new Vector3(-860f, allianceContextMenu.transform.localPosition.y, allianceContextMenu.transform.localPosition.z);
			}
		}
		
		// The View Alliance button is created on first use only and calls WarViewAllianceAlliance
		// by name.
		if (allianceContextMenu.transform.Find(GUIHelper.viewAllianceButtonName) == null)
		{
			GUIHelper.CreateButtonForContextMenu(clonableAllianceContextMenuButton, GUIHelper.viewAllianceButtonName, "WarViewAllianceAlliance", TextManager.GetText("BUTTON_ALLIANCE_INFO"), parentScript.asianFontLoader.LoadCorrectAsianFont());
		}
		
		allianceContextMenu.transform.Find(GUIHelper.viewAllianceButtonName).localPosition = Vector3.zero;
		
		allianceContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight1;
	}
	
	private void HideAllianceContextMenu()
	{
		allianceContextMenu.SetActive(false);
		isAllianceContextMenuVisible = false;
	}
	
	private void ShowPlayerContextMenu(long playerId, Vector3 pos)
	{
		isPlayerContextMenuVisible = true;
		
		// Stored for VisitPlayerInWarPlayerScoresClicked, which visits this player.
		currentlyViewedPlayerId = playerId;
		playerContextMenu.SetActive(true);
		playerContextMenu.transform.position = pos;
		
		Vector3 hah = UICamera.currentCamera.ScreenToWorldPoint(lastTouchPostion);
		playerContextMenu.transform.position = new Vector3(hah.x, playerContextMenu.transform.position.y, playerContextMenu.transform.position.z);
		
		playerContextMenu.transform.localPosition += contextMenuOffset;
		
		// Uses the same left-edge clamp as the alliance pop-up.
		if (AspectRatioHelper.IsUIRootIphoneHeight())
		{
			if (playerContextMenu.transform.localPosition.x < -400f) 
			{
				playerContextMenu.transform.localPosition = new Vector3(-400f, playerContextMenu.transform.localPosition.y, playerContextMenu.transform.localPosition.z);	
			}
		}
		else
		{
			if (playerContextMenu.transform.localPosition.x < -860f) 
			{
				playerContextMenu.transform.localPosition = new Vector3(-860f, playerContextMenu.transform.localPosition.y, playerContextMenu.transform.localPosition.z);	
			}
		}
		
		playerContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight1;
	}
	
	private void HidePlayerContextMenu()
	{
		playerContextMenu.SetActive(false);
		isPlayerContextMenuVisible = false;
	}
	
	// --------------------------
	// Auxiliary classes:
	// --------------------------
	
	public enum AllianceWarMenuState
	{
		/// <summary>
		/// Leagues is also the state shown under the Scores button when the user has no alliance or
		/// no war history.
		/// </summary>
		OverView,
		Scores,
		Leagues
	}
	
	/// <summary>
	/// ParseAllianceScoresFromWarAndAllianceUsers fills this with rank and allianceIcon always
	/// zero. warScore is the sort key.
	/// </summary>
	public struct PlayerScore
   	{
      	public long playerId;
      	public string playerName;
      	public int xpLevel;
		public int rank;
		public int allianceIcon;
      	public int warScore;
      
      	public PlayerScore(long id, string name, int xp, int rank, int icon, int score)
      	{
      		playerId = id;
      		playerName = name;
      		xpLevel = xp;
			this.rank = rank;
			allianceIcon = icon;
      		warScore = score;
      	}
   	}
	
	/// <summary>
	/// Fields follow the order of each comma-separated attack and defence entry.
	/// </summary>
	public struct WarAttackDefenseData
	{
		public long allianceId;
		public int attacksWon;
		public int attacksTotal;
		public int defensesWon;
		public int defensesTotal;
	 	
		public WarAttackDefenseData(long allianceId, int attacksWon, int attacksTotal, int defensesWon, int defensesTotal)
		{
	      	this.allianceId = allianceId;
			this.attacksWon = attacksWon;
			this.attacksTotal = attacksTotal;
			this.defensesWon = defensesWon;
			this.defensesTotal = defensesTotal;
		}
	}
}
