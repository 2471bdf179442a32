/*
 * Prepares the in-game HUD once the scene is loaded, as a coroutine that spreads its work over
 * several frames. It records where each panel sits, runs Init on every submenu that is assigned
 * and hides all panels at once. Then it fills labels from the user data and picks the GUI state
 * for the current map mode, such as own base, visit, battle or replay. In the own base it also
 * hooks game events and badges. It then adjusts the visited player's HUD, the buttons shown at low
 * HQ levels and the payment promotions. CheckInGameTips runs later by timer, and
 * HideStuffForRelease removes debug buttons in release builds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class InGameGUIController : MonoBehaviour 
{
	public System.Collections.IEnumerator DelayedStart()
	{
		// release memory for Clone nor used resources
		GC.Collect();
		// Two frames pass after the collection before any scene object is read, and a third yield
		// further down delays listener registration by another frame.
		yield return null;
		yield return null;
		
		// The isometric camera component is looked up only when the main camera has a parent;
		// otherwise isometricCameraJalvovik keeps whatever value it had.
		if (ControllerHelper.mainCamera.transform.parent != null)
		{
			isometricCameraJalvovik = ControllerHelper.mainCamera.transform.parent.GetComponent<IsometricCameraJalvovik>();
		}
		
		// Show positions are captured here, before any Hide call below runs, so they hold the
		// layout position from the scene rather than wherever hiding leaves a panel.
		if (topMid != null)
		{
			topMidShowPosition = topMid.transform.localPosition;
		}
		if (topRightCorner != null)
		{
			topRightCornerShowPosition = topRightCorner.transform.localPosition;
		}
		if (topLeftCorner != null)
		{
			topLeftCornerShowPosition = topLeftCorner.transform.localPosition;
		}
		if (botRightCorner != null)
		{
			botRightCornerShowPosition = botRightCorner.transform.localPosition;
		}
		if (contextMenuParent != null)
		{
			contextMenuShowPosition = contextMenuParent.transform.localPosition;
		}
		if (okCancelParent != null)
		{
			okCancelShowPosition	= okCancelParent.transform.localPosition;
		}
		if (showVideoParent != null)
		{
			showVideoShowPosition = showVideoParent.transform.localPosition;
		}
		
		// Each submenu is initialised only if assigned, so a scene may leave any of these
		// references empty and the rest still start.
		if (shopSubMenu != null)
		{
			shopSubMenu.Init();
		}
		if (trainSubMenu != null)
		{
			trainSubMenu.Init();
		}
		if (messageDialog != null)
		{
			messageDialog.Init();
		}
		if (battleSubMenu != null)
		{
			battleSubMenu.Init();
		}
		if (infoBuildingSubMenu != null)
		{
			infoBuildingSubMenu.Init();
		}
		if (buildingUpgradeSubmenu != null)
		{
			buildingUpgradeSubmenu.Init();
		}
		if (findMatchSubMenu != null)
		{
			findMatchSubMenu.Init();
		}
		if (selectDefenceUnitSubMenu != null)
		{
			selectDefenceUnitSubMenu.Init();
		}
		if (techCenterSubMenu != null)
		{
			techCenterSubMenu.Init();
		}
		if (allianceSubMenu != null)
		{
			allianceSubMenu.Init();
		}
		if (allianceWarSubMenu != null)
		{
			allianceWarSubMenu.Init();
		}
		if (achievementsSubMenu != null)
		{
			achievementsSubMenu.Init();
		}
		if (tutorialSubMenu != null)
		{
			tutorialSubMenu.Init();
		}
		if (finishWithMedalsPopup != null)
		{
			finishWithMedalsPopup.Init();
		}
		if (chatSubMenu != null)
		{
			chatSubMenu.Init();
		}
		if (topListSubmenu != null)
		{
			topListSubmenu.Init();
		}
		if (attackDefenceLogSubMenu != null)
		{
			attackDefenceLogSubMenu.Init();
		}
		if (warStartedEndedSubMenu != null)
		{
			warStartedEndedSubMenu.Init();
		}
		if (settingsSubMenu != null)
		{
			settingsSubMenu.Init();
		}
		if (replaySubMenu != null)
		{
			replaySubMenu.Init();
		}
		if (creditsSubMenu != null)
		{
			creditsSubMenu.Init();
		}
		if (rankTimerSubMenu != null)
		{
			rankTimerSubMenu.Init();
		}
		if (allianceInfoSubMenu != null)
		{
			allianceInfoSubMenu.Init();
		}
		if (levelUpSubMenu != null)
		{
			levelUpSubMenu.Init();
		}
		if (buildingReinforcementSubMenu != null)
		{
			buildingReinforcementSubMenu.Init();
		}
		if (discountSubMenu != null)
		{
			discountSubMenu.Init();
		}
		if (announcementSubMenu != null)
		{
			announcementSubMenu.Init();
		}
		if (dailyTasksSubMenu != null)
		{
			dailyTasksSubMenu.Init();
		}
		if (NoActionTips != null)
		{
			NoActionTips.Init();
		}
		if (researchCenterSubMenu != null)
		{
			researchCenterSubMenu.Init();
		}
		if (friendsSubMenu != null)
		{
			friendsSubMenu.Init();
		}
		if (facebookLikeSubMenu != null)
		{
			facebookLikeSubMenu.Init();
		}
		
		if (blackVeilParent != null)
		{
			// The child is found by its exact name; if no child matches, Find returns null and the
			// GetComponent call throws. The sprite's starting colour is kept in
			// blackVeilStartColorOrg.
			blackVeilSprite = blackVeilParent.transform.Find("Sprite (white_16x16_transparency)").GetComponent<UISprite>();
			blackVeilStartColorOrg = blackVeilSprite.color;
		}
		
		if (cinematicBarsParent != null)
		{
			// Both bar sprites are looked up by child name, but the start colour is taken from the
			// top bar only, and only when that sprite exists.
			cinematicBarTopUISprite = cinematicBarsParent.transform.FindChild("Top").GetComponent<UISprite>() as UISprite;
			cinematicBarBottomUISprite = cinematicBarsParent.transform.FindChild("Bottom").GetComponent<UISprite>() as UISprite;
			if (cinematicBarTopUISprite != null)
			{
				cinematicBarsStartColor = cinematicBarTopUISprite.color;
			}
		}
		
		if (dlgMonthCard != null)
		{
			dlgMonthCard.Init();
		}
		
		if (BagMenu != null)
		{
			BagMenu.Init();
		}
		
		if (SpItemMenu != null)
		{
			SpItemMenu.Init();
		}
		
		if (EventMenu != null)
		{
			EventMenu.Init();
		}
		
		if (VipTimeoutMenu != null)
		{
			VipTimeoutMenu.Init();
		}
		
		// Texts are localised before the panels are hidden and before any state is shown.
		LocalizeAllElementsNeeded();
		
		// Every panel is hidden at start, so only the state chosen by ChangeStateTo further down
		// becomes visible.
		HideElements(InGameGUIState.Basic,false);
		HideElements(InGameGUIState.Shop,false);
		HideElements(InGameGUIState.TrainInfantry,false);
		HideElements(InGameGUIState.Battle,false);
		HideElements(InGameGUIState.BuildingInfo,false);
		HideElements(InGameGUIState.BuildingUpgrade,false);
		
		if (findMatchSubMenu != null && findMatchSubMenu.targetParent != null)
		{
			// The find-match target is hidden through its frame animator's fast hide, which needs
			// a UIFrameAnimator on targetParent.
			findMatchSubMenu.targetParent.GetComponent<UIFrameAnimator>().DoFastHide();
		}
		HideElements(InGameGUIState.SelectDefenceUnit,false);
		HideElements(InGameGUIState.Develop,false);
		HideElements(InGameGUIState.Alliance,false);
		HideElements(InGameGUIState.AllianceWar,false);
		HideElements(InGameGUIState.Achievements,false);
		HideElements(InGameGUIState.TopList,false);
		HideElements(InGameGUIState.WarStartedEnded,false);
		HideChatMenu(false);
		HideContextMenu(false);
		HideOkCancel(false);
		HideShowVideo();
		HideBuildingText(false);
		HideMessageDialog(false);
		HideFinishWithMedalsPopup(false);
		HideElements(InGameGUIState.VisitOtherBase,false);
		HideElements(InGameGUIState.BattleLog,false);
		HideElements(InGameGUIState.Settings,false);
		HideElements(InGameGUIState.Friends,false);
		HideElements(InGameGUIState.Replay,false);
		HideElements(InGameGUIState.Credits,false);
		HideElements(InGameGUIState.RankTimer,false);
		HideElements(InGameGUIState.AllianceInfo,false);
		HideElements(InGameGUIState.LevelUp,false);
		HideElements(InGameGUIState.DiscountInfo,false);
		HideElements(InGameGUIState.FacebookLike,false);
		HideElements(InGameGUIState.Announcement,false);
		HideElements(InGameGUIState.Reinforce,false);
		HideElements(InGameGUIState.Research,false);
		HideElements(InGameGUIState.DailyTasks,false);
		HideElements(InGameGUIState.WatchVideo,false);
		HideBlackVeil(false);
		// While the tutorial status is Started, the tutorial panel is left as it is.
		if (GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
		{
			HideTutorial(false);
		}
		if (netContentLoadAnimation != null)
		{
			netContentLoadAnimation.HideIfVisible();
		}
		HideElements(InGameGUIState.MothCardSell, false);
		
		if (topLeftCorner != null)
		{
			updateVipIcon();
		}
		
		// The level is copied from the user before the experience bar is refreshed.
		levelNumberAmount = GVar.Instance.user.level;
		UpdateExperienceLevel(false);
		UpdateExperience();
		// The handler is called once directly to reflect achievements already completed, then
		// registered for later completions, and the flag records that registration.
		AchievementCompletedHandler();
		GVar.Instance.achievementAgent.AddCompletedLister(AchievementCompletedHandler);
		wasAchievementCompletedHandlerAddedSuccesfully = true;
		
		// Rank label, shield timer, pay verification timer and the local-notification flag are set
		// up only in the player's own base.
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
		{
			rankLabel.text = StringHelper.GetSpaceToResourceAmount(GVar.Instance.user.battleRank);
			ShieldTimeUpdated();
			startPayVerificationTimer();
			LocalNotificationHandler.areWeReadyForLocalNotifications = true;
		}
		// With the old loading path, the user name comes from userToLoadFromServer, before it is
		// written to the playerName label.
		if (GVar.Instance.useNewUserIdLoading == false)
		{
			GVar.Instance.user.name = GVar.Instance.userToLoadFromServer;
		}
		
		if (playerName != null)
		{
			playerName.text = GVar.Instance.user.name;
		}
		
		yield return null;
		
		// Game event listeners are added only in the own base; visit, battle and replay modes get
		// none.
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
		{
			GVar.Instance.playerBase.gameEventSystem.AddListenerForBuildingBuilt(GameEventHappened);
			GVar.Instance.playerBase.gameEventSystem.AddListenerForBuildingLevelIncrease(GameEventHappened);
			GVar.Instance.playerBase.gameEventSystem.AddListenerForBoostEnded(GameEventHappened);
			GVar.Instance.playerBase.gameEventSystem.AddListenerForDestroyableRemoved(GameEventDestruction);
			GVar.Instance.playerBase.gameEventSystem.AddListenerForUnitTrainingCompleted(UnitTrainingCompleted);
			GVar.Instance.playerBase.gameEventSystem.AddListenerForCardDevelopCompletedHandler(CardDevelopCompleted);
		}
		
		ShowOrHideWarButton();
		
		switch (GVar.Instance.playerMap.GetCurrentMapMode())
		{
		case PlayerMap.MapMode.OurHq:
			
			// When coming back from a visit, the flag is cleared so this runs once. Basic is shown
			// first and then the saved state if it differs; otherwise the chat opens when
			// shouldDoSomethingInMenuAfterBackFromVisit is set.
			if (GVar.Instance.shouldOpenMenuAfterVisit)
			{
				GVar.Instance.shouldOpenMenuAfterVisit = false;
				ChangeStateTo(InGameGUIState.Basic);
				if (GVar.Instance.backFromVisitInGameGUIState != InGameGUIState.Basic)
				{
					ChangeStateTo(GVar.Instance.backFromVisitInGameGUIState);
				}
				else if (GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit)
				{
					ShowChatMenu(true);					
				}
			}
			else
			{
				ChangeStateTo(InGameGUIState.Basic);
			}
			CheckAndUpdateLogBadge();
			CheckAndUpdateRankBadge();
			SetEditorBadgeNumber(GVar.Instance.user.CountEditorBadgeNumber());
			SetNewBuildingsBadge(GVar.Instance.user.GetTotalNewBuildingsAvailable());
			
			// If unread message logs exist, their info is requested before the dialog is shown.
			if (GVar.Instance.user.DoesBattleLogContainUnreadMessageLogMessages())
			{
				messageDialog.RequestMessageLogUpdateInfoFromBattleLogs();
				ShowMessageDialog(true);
			}
			
			CheckIfWeShouldShowLevelUpNotifications();
			
			break;
		case PlayerMap.MapMode.VisitHq:
			ChangeStateTo(InGameGUIState.VisitOtherBase);
			break;
		case PlayerMap.MapMode.EnemyHq:
			ChangeStateTo(InGameGUIState.Battle);
			break;
		case PlayerMap.MapMode.ReplayHq:
			ChangeStateTo(InGameGUIState.Replay);
			break;
		}
		
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq)
		{
			visitPlayerName.text = GVar.Instance.enemyUser.name;
			visitAllianceName.text = GVar.Instance.enemyUser.allianceName;
			if ((ServerGUIBridge.enemyOrVisitPlayerInfo != null) && (ServerGUIBridge.enemyOrVisitPlayerInfo.isWarMaster))
			{
				ChangeTopLeftCornerToWarmasterMode(visitPlayerName.transform.parent);
			}
			visitRank.text = GVar.Instance.enemyUser.battleRank.ToString();
			visitLevel.text = GVar.Instance.enemyUser.level.ToString();
			// The bar fraction is progress inside the current level. With level L from
			// GetExperienceLevel, the value is (xp − amount(L)) / (amount(L+1) − amount(L)); for
			// amounts 100 and 300 and xp 150 this gives 50/200 = 0.25. The float cast on the
			// numerator makes this a float division.
			float xpSliderValue = ((float)(GVar.Instance.enemyUser.xp - GVar.Instance.GetExperienceLevelAmount(GVar.Instance.GetExperienceLevel(GVar.Instance.enemyUser.xp)))) / 
				(GVar.Instance.GetExperienceLevelAmount((GVar.Instance.GetExperienceLevel(GVar.Instance.enemyUser.xp)+1)) - GVar.Instance.GetExperienceLevelAmount(GVar.Instance.GetExperienceLevel(GVar.Instance.enemyUser.xp)));

			GUIHelper.SetValueForThreePartBar(GetUISpritesOfThreePartBarOfXpBar(visitXpSliderParent), xpSliderValue);

			// An alliance name shorter than 2 characters or an alliance id of 0 counts as no
			// alliance. The alliance block is then hidden and the rank elements move up by 50 on
			// iPhone-height UI roots, or 115 otherwise.
			if( GVar.Instance.enemyUser.allianceName.Length < 2 || GVar.Instance.enemyUser.allianceId == 0 )
			{
				visitOtherHud.transform.Find("TopLeft/AllianceParent").gameObject.SetActive(false);
				Vector3 rankOffset;
				if( AspectRatioHelper.IsUIRootIphoneHeight() )
				{
					rankOffset = new Vector3( 0, 50, 0);
				}
				else
				{
					rankOffset = new Vector3( 0, 115, 0); 
				}
				visitOtherHud.transform.Find("TopLeft/NameLevelParent/Label - RankTitle").localPosition += rankOffset; //on move "Battle rank" text
				visitOtherHud.transform.Find("TopLeft/NameLevelParent/Label - Rank").localPosition += rankOffset; // number of rank pos	
				visitOtherHud.transform.Find("TopLeft/NameLevelParent/Sprite (HD_hud2_barPointy) 2").localPosition += rankOffset; //on move medal 
				visitOtherHud.transform.Find("TopLeft/NameLevelParent/Sprite (HD_hud2_battleRank_icon)").localPosition += rankOffset; //on move medal 
			}
			else
			{
				// Otherwise the visited player's banner and frame numbers are applied to the
				// alliance sprites.
				UISprite enemyAllianceBannerUISprite = visitOtherHud.transform.Find("TopLeft/AllianceParent/Sprite - Banner").GetComponent<UISprite>();
				UISprite enemyAllianceFrameUISprite = visitOtherHud.transform.Find("TopLeft/AllianceParent/Sprite - Frame").GetComponent<UISprite>();
				GUIHelper.SetBannerAndFrame(enemyAllianceBannerUISprite, enemyAllianceFrameUISprite, GVar.Instance.enemyUser.allianceBannerNumber,
					GVar.Instance.enemyUser.allianceFrameNumber, false);
			}
		}
		else if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq)
		{
		}

		// In the own base an alliance id of 0 or below switches the HUD to its no-alliance form.
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq && GVar.Instance.user.allianceId <= 0)
		{
			SetHudForAlliance(false);
		}
		
		if (BuildHelper.isReleaseMode)
		{
			HideStuffForRelease();
		}
		
		// The logs button is hidden for a null or empty battle log, but only in the own base.
		if (GVar.Instance.user.battleLog == null || GVar.Instance.user.battleLog.Count < 1)
		{
			if (logsButton != null && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
			{
				logsButton.SetActive(false);
			}
		}

		// Below HQ level 3 the editor and daily-task buttons are hidden in the own base.
		if (GVar.Instance.playerBase.GetHQ().level < 3 && editorButton != null && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
		{
			editorButton.SetActive(false);
		}
		
		if (GVar.Instance.playerBase.GetHQ().level < 3 && dailyTasksButton != null && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
		{
			dailyTasksButton.SetActive(false);
		}
		
		if (communityButton != null)
		{
			// The community button is hidden in any map mode when the SDK disallows it or the HQ
			// is below level 3.
			if (!PaySDK.bShowCommunity() || GVar.Instance.playerBase.GetHQ().level < 3)
			{
				communityButton.SetActive(false);
			}
		}
		
		// The done flag is set before the daily-missions badge, the tips timer and the payment
		// calls that follow.
		isDelayedStartDone = true;
		
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
		{
			CheckAndUpdateDailyMissionsBadge();
		}
		
		// Invoke finds the method by its name string, so renaming CheckInGameTips needs this
		// string changed too.
		Invoke("CheckInGameTips", 1.2f);
        startPayVerificationTimer();
		if(PaySDK.isPromotionEnable(PaySDK.Promotion.RechargeDouble)){
			// The reply is expected as two parts split by '|': a start hour and a length in hours;
			// any other count of parts is ignored.
			string res = PaySDK.sendMsgToSvr(PaySDK.MSG_ID_RechargeDouble_Time,string.Empty);
			string[] timeParam = res.Split('|');
			if(timeParam.Length == 2){
				try{
					GVar.Instance.user.currentSpecialOfferId = 1;
					GVar.Instance.user.currentSpecialOfferLengthHours = int.Parse(timeParam[1]);
					// Start time is the date of the timestamp plus 8 hours, plus (start − 8)
					// hours. For a timestamp of 20:00 on day D and start 10: 20:00 + 8h is 04:00
					// on D+1, its date is D+1 00:00, and adding 2 hours gives D+1 02:00.
					GVar.Instance.user.currentSpecialOfferStartTime = GVar.Instance.timestamp.AddHours(8).Date.AddHours((double)(int.Parse(timeParam[0])-8));
				}catch(Exception){
					//do nothing
				}
			}
			
		}
        PaySDK.getUserID(GVar.Instance.user.userID.ToString());
        PaySDK.requestRecharge();
		
		if(eventButton != null){
			// The event button is shown only when the SDK reports at least one event.
			if(PaySDK.GetEventCount() > 0){
				eventButton.SetActive(true);
			}else{
				eventButton.SetActive(false);
			}
		}
	}
	
	void CheckInGameTips()
	{
		// The conditions are checked when the timer fires, 1.2 seconds after start, so a dialog or
		// state change in that time stops the tips.
		if (!messageDialogVisible && currentState == InGameGUIState.Basic && GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
		{
			GVar.Instance.user.CheckAdditionalIngameTipsAndShowIfNeeded();
		}
	}
	
	void HideStuffForRelease()
	{
		// GameObject.Find matches by name among active objects only; a button not found is
		// skipped.
		GameObject releaseDevCheatsGameObject = GameObject.Find("Button - Debug");
		if (releaseDevCheatsGameObject != null)
		{
			releaseDevCheatsGameObject.SetActive(false);
		}
		
		GameObject releaseSelectEnemyGameObject = GameObject.Find("Button - SelectEnemy");
		if (releaseSelectEnemyGameObject != null)
		{
			releaseSelectEnemyGameObject.SetActive(false);
		}
	}
}
