/*
 * Builds and updates the in-game HUD and some of its popups: the exit dialog, the HUD panels shown
 * or hidden at each tutorial step, the shield timer, the alliance and war-master layout of the
 * top-left corner, and localized labels. Several buttons end in ChangeStateTo, which switches
 * submenus. Three System.Timers timers run here: a no-action tip timer, an IAP veil timer and a
 * payment verification timer. Their Elapsed handlers run off Unity's main thread and only change
 * timer state or flags. Real UI work is left to main-thread code, such as the WaitForIAPTimer
 * coroutine. Several methods store the last clicked building in a field so that a confirmation
 * callback can act on it later.
 */
using UnityEngine;
using System;
using System.Timers;
using System.Text;
using System.Collections;

public partial class InGameGUIController : MonoBehaviour {
	
	private void SetupQuitDialog() {
		// The labels and button targets are set only on the first call; isQuitDialogSetupDone
		// makes every later call do nothing, so reopening the dialog costs no Find or GetComponent
		// lookups.
		if (!isQuitDialogSetupDone) {
			UILabel topic = androidExitDialog.transform.Find("Label - Topic").GetComponent<UILabel>();
			GUIHelper.ChangeToAsianFontIfNeeded(topic, asianFontLoader.LoadCorrectAsianFont());
			topic.text = TextManager.GetText("CONFIRM_EXIT_TOPIC").ToUpper();
			
			UILabel body = androidExitDialog.transform.Find("Label - Body").GetComponent<UILabel>();
			GUIHelper.ChangeToAsianFontIfNeeded(body, asianFontLoader.LoadCorrectAsianFont());
			body.text = TextManager.GetText("CONFIRM_EXIT_DESCRIPTION");
			
			UILabel yesButtonLabel = androidExitDialog.transform.Find("Button - Claim/Label").GetComponent<UILabel>();
			GUIHelper.ChangeToAsianFontIfNeeded(yesButtonLabel, asianFontLoader.LoadCorrectAsianFont());
			yesButtonLabel.text = TextManager.GetText("BUTTON_EXIT");
			
			// functionName is the method name the UIButtonMessage calls by message, so the private
			// CloseExitDialog and RealGameExit are reached by these strings and must keep their
			// names.
			androidExitDialog.transform.Find("Button - X").GetComponent<UIButtonMessage>().functionName = "CloseExitDialog";
			androidExitDialog.transform.Find("Button - Claim").GetComponent<UIButtonMessage>().functionName = "RealGameExit";
			
			isQuitDialogSetupDone = true;
		}
	}
	
	private void CloseExitDialog() {
		androidExitDialog.SetActive(false);
	}
	
	private void RealGameExit() {
		// OnEnd is called before Application.Quit, while the application is still running.
		TalkingDataGA.OnEnd();
		Application.Quit();
	}
	
	private void StartLevelLoadAfterBlackClouds() {
		FadeInBlackClouds(true);
		// The load waits 0.1 s longer than the cloud fade, so the scene change begins only after
		// the screen is fully covered.
		StartCoroutine(LoadLevelAfterDelay(SceneHelper.GetNameOfNextSceneToLoad(), blackCloudFadeDuration + 0.1f));
	}
	
	/// <summary>
	/// The step is checked against rising thresholds, and the first match wins: before Combat most
	/// of the HUD is hidden; up to ExplainBuildResources only the bottom-right corner shows; up to
	/// ExplainBuildBuilding topMid is added; up to UnlockedBuildMenu the top-left corner returns
	/// with its animations stopped; later steps turn the full HUD on.
	/// </summary>
	public void DoTutorialHUDHidings (TutorialStep currentStep) {
		if (currentStep < TutorialStep.Combat) {
			topLeftCorner.SetActive(false);
			topMid.SetActive(false);
			botRightCorner.SetActive(false);
			
			editorButton.gameObject.SetActive(false);
			if (dailyTasksButton != null) {
				dailyTasksButton.gameObject.SetActive(false);
			}
			leaderBoardButton.gameObject.SetActive(false);
			chatButton.gameObject.SetActive(false);
			bagButton.gameObject.SetActive(false);
			allianceMoneyParent.SetActive(false);
		} else if (currentStep < TutorialStep.ExplainBuildResources) {
			if (botRightCorner != null) { botRightCorner.SetActive(true); }
			if (topLeftCorner != null) { topLeftCorner.SetActive(false); }
			if (topMid != null) { topMid.SetActive(false); }
			
			if (editorButton != null) { editorButton.gameObject.SetActive(false); }
			if (leaderBoardButton != null) { leaderBoardButton.gameObject.SetActive(false); }
			if (chatButton != null) { chatButton.gameObject.SetActive(false); }
			if (bagButton != null) { bagButton.gameObject.SetActive(false); }
			if (allianceMoneyParent != null) { allianceMoneyParent.SetActive(false); }
			
			if (logsButton != null) { logsButton.SetActive(false); }
			if (settingsButton != null) { settingsButton.SetActive(false); }
			if (friendsButton != null) { friendsButton.SetActive(false); }
			if (dailyTasksButton != null) { dailyTasksButton.SetActive(false); }
            if (communityButton != null) { communityButton.SetActive(false); }
			if (eventButton != null) { eventButton.SetActive(false); }
			if (vipButton != null) { vipButton.SetActive(false); }
		} else if (currentStep < TutorialStep.ExplainBuildBuilding) {
			if (botRightCorner != null) { botRightCorner.SetActive(true); }
			if (topLeftCorner != null) { topLeftCorner.SetActive(false); }
			if (topMid != null) { topMid.SetActive(true); }
			
			if (editorButton != null) { editorButton.gameObject.SetActive(false); }
			if (leaderBoardButton != null) { leaderBoardButton.gameObject.SetActive(false); }
			if (chatButton != null) { chatButton.gameObject.SetActive(false); }
			if (bagButton != null) { bagButton.gameObject.SetActive(false); }
			if (allianceMoneyParent != null) { allianceMoneyParent.SetActive(false); }
			
			if (logsButton != null) { logsButton.SetActive(false); }
			if (settingsButton != null) { settingsButton.SetActive(false); }
			if (friendsButton != null) { friendsButton.SetActive(false); }
			if (dailyTasksButton != null) { dailyTasksButton.SetActive(false); }
			if (communityButton != null) { communityButton.SetActive(false); }
			
			if (nameLevelParent != null) { nameLevelParent.SetActive(false); }
			if (allianceParent != null) {
				// SetHudForAlliance shifts the rank rows only while allianceParent is still
				// active, so it must run before allianceParent is deactivated; in the other order
				// the rows would stay in place.
				SetHudForAlliance(false);
				allianceParent.SetActive(false);
			}
			
			if (eventButton != null) { eventButton.SetActive(false); }
			if (vipButton != null) { vipButton.SetActive(false); }
		} else if (currentStep < TutorialStep.UnlockedBuildMenu) {
			botRightCorner.SetActive(true);
			topMid.SetActive(true);
			
			editorButton.gameObject.SetActive(false);
			leaderBoardButton.gameObject.SetActive(false);
			chatButton.gameObject.SetActive(false);
			bagButton.gameObject.SetActive(false);
			allianceMoneyParent.SetActive(false);
			
			logsButton.SetActive(false);
			settingsButton.SetActive(false);
			if (friendsButton != null) { friendsButton.SetActive(false); }
			if (communityButton != null) { communityButton.SetActive(false); }
			if (dailyTasksButton != null) { dailyTasksButton.SetActive(false); }
			battleRankParent.SetActive(false);
			warButton.SetActive(false);
			
			nameLevelParent.SetActive(true);
			SetHudForAlliance(false);
			allianceParent.SetActive(false);
			
			if (eventButton != null) { eventButton.SetActive(false); }
			if (vipButton != null) { vipButton.SetActive(false); }
			
			// This block runs only on the first pass that reveals the corner. It stops its frame
			// animator and the slide animations, and pins both parents at local zero so they don't
			// animate in from elsewhere.
			if (!topLeftCorner.activeSelf) {
				topLeftCorner.SetActive(true);
				topLeftCorner.GetComponent<UIFrameAnimator>().ForceStop();
				nameLevelParent.GetComponent<Animation>().Stop();
				nameLevelParent.transform.localPosition = Vector3.zero;
				allianceParent.GetComponent<Animation>().Stop();
				allianceParent.transform.localPosition = Vector3.zero;
			}
		} else {
			botRightCorner.SetActive(true);
			topLeftCorner.SetActive(true);
			topMid.SetActive(true);
			
			leaderBoardButton.SetActive(true);
			chatButton.SetActive(true);
			bagButton.SetActive(true);
			battleRankParent.SetActive(true);
			nameLevelParent.SetActive(true);
			warParent.SetActive(true);
			medalsParent.SetActive(true);
			allianceMoneyParent.SetActive(true);
			settingsButton.SetActive(true);
			
			if (friendsButton != null) { friendsButton.SetActive(true); }
			battleButton.SetActive(true);
			// The community button is turned on only when PaySDK allows it. Nothing in this branch
			// turns it off, so a button that was already active stays that way.
			if (communityButton != null && PaySDK.bShowCommunity()) { communityButton.SetActive(true); }
			if (eventButton != null) {
				// With an event count of 0 or less, the event button is hidden even after the
				// tutorial.
				if (PaySDK.GetEventCount()>0) {
					eventButton.SetActive(true);
				}
				else {
					eventButton.SetActive(false);
				}
			}
			
			updateVipIcon();
		}
	}
	
	public void ShieldTimeUpdated() {
		// DestroyImmediate is used because Destroy is deferred to the end of the frame; the old
		// updater would still be attached, and the GetComponent after AddComponent could return it
		// instead of the new one.
		if (shieldDuration.gameObject.GetComponent<LabelTimeUpdater>() != null) {
			DestroyImmediate(shieldDuration.gameObject.GetComponent<LabelTimeUpdater>());
		}
		
		shieldDuration.gameObject.AddComponent<LabelTimeUpdater>();
		shieldDuration.gameObject.GetComponent<LabelTimeUpdater>().Init(GVar.Instance.user.shieldEndTime, true);
		
		if (shieldIcon != null) {
			// The icon shows as active only while the shield end time is strictly later than the
			// current game timestamp. With no player info loaded, the inactive sprite is used.
			if (ServerGUIBridge.playerAndAllianceInfo != null && ServerGUIBridge.playerAndAllianceInfo.shieldEndTimeTicks > GVar.Instance.timestamp.Ticks) {
				shieldIcon.spriteName = "HD_hud_shield_icon_active";
			} else {
				shieldIcon.spriteName = "HD_hud_shield_icon";
			}
		}
	}
	
	/// <summary>
	/// Each call moves every child of battleRankParent up to fill the gap when the alliance panel
	/// hides, or back down when it shows: 50 units at iPhone UI height, 115 otherwise. The
	/// activeSelf checks make each move happen once per real transition, so calling with false
	/// twice shifts the rows only once.
	/// </summary>
	public void SetHudForAlliance(bool isInAlliance) {
		if (!isInAlliance) {
			if (allianceParent.activeSelf) {
				for (int i = 0; i < battleRankParent.transform.childCount; i++) {
					if (AspectRatioHelper.IsUIRootIphoneHeight()) {
						battleRankParent.transform.GetChild(i).localPosition += new Vector3(0, 50, 0);
					} else {
						battleRankParent.transform.GetChild(i).localPosition += new Vector3(0, 115, 0);
					}
				}
				allianceParent.SetActive(false);
			}
		} else {
			if (!allianceParent.activeSelf) {
				for (int i = 0; i < battleRankParent.transform.childCount; i++) {
					if (AspectRatioHelper.IsUIRootIphoneHeight()) {
						battleRankParent.transform.GetChild(i).localPosition -= new Vector3(0, 50, 0);
					} else {
						battleRankParent.transform.GetChild(i).localPosition -= new Vector3(0, 115, 0);
					}
				}
				allianceParent.SetActive(true);
				// The panel's animation is stopped right after it is shown, so it appears at its
				// laid-out position.
				allianceParent.GetComponent<Animation>().Stop();
			}
		}
	}
	
	private void CheckIfWeShouldShowLevelUpNotifications() {
		// If the HQ has risen more than two levels past the last recorded one, the record jumps to
		// the current level and no HQ popup follows. For example, a last level of 3 and an HQ at 7
		// give a gap of 4, so the record becomes 7; a last level of 5 and an HQ at 6 give a gap of
		// 1, so the popup below can show.
		if (GVar.Instance.playerBase.GetHQ().level - GVar.Instance.user.lastHqLevelUpLevel > 2) {  // 修复BUG, HQ等级以后拿不到奖励，显示的是正确的奖励，但是拿的是玩家下次所到的等级的奖励
			GVar.Instance.user.lastHqLevelUpLevel = GVar.Instance.playerBase.GetHQ().level;
		}
		// HQ levels 1 and 2 never raise the HQ level-up popup.
		if (GVar.Instance.user.lastHqLevelUpLevel != GVar.Instance.playerBase.GetHQ().level && GVar.Instance.playerBase.GetHQ().level > 2) {
			showHqLevelUpSubMenu = true;
		}
		// A player level change only raises the popup on a level that IsDecorationUnlockLevel
		// accepts. This method only ever sets these flags to true; it never clears them.
		if (GVar.Instance.user.lastLevelUpLevel != GVar.Instance.user.level && GVar.Instance.IsDecorationUnlockLevel(GVar.Instance.user.level)) {
			showLevelUpSubMenu = true;
		}
		
		
		
		// The account level is sent only when the level-up popup is pending, not on every level
		// change.
		if (showLevelUpSubMenu) {
			Statistics.getTdAccount("").SetLevel(GVar.Instance.user.level);
		}
	}
	
	private void ChangeTopLeftCornerToWarmasterMode (Transform sectionParent) {
		// The flag is set before any layout work, so the sprites are cloned and shifted only once
		// for the life of this controller; a second call would stack more offsets.
		if (hasWarMasterCornerBeenSet) { return; }
		hasWarMasterCornerBeenSet = true;
		
		bool isIphoneResolution = AspectRatioHelper.IsUIRootIphoneHeight();
		
		GameObject playerNameGO = sectionParent.transform.Find("Label - PlayerName").gameObject;
		
		if (sectionParent.Find("Button - Achievements").GetComponent<UIButton>() != null) {
			sectionParent.Find("Button - Achievements").GetComponent<UIButton>().normalSprite = "warmaster_round";
		}
		sectionParent.Find("Button - Achievements/Sprite (HD_hud2_levelBall)").GetComponent<UISprite>().spriteName = "warmaster_round";
		
		/* 这里原本是HD_hud2_barPointy, 不知道为什么历代的界面制作都在这里出问题，有的版本是HD_hud2_barPointy 1 */
		Transform originalNameBarTransform = sectionParent.Find("Sprite (HD_hud2_barPointy)");
		// The name bar is looked up by either of two object names, because its name differs
		// between HUD layouts.
		if (originalNameBarTransform == null) { originalNameBarTransform = sectionParent.Find("Sprite (HD_hud2_barPointy) 1"); }
		UISprite newNameBarSprite = originalNameBarTransform.GetComponent<UISprite>();
		newNameBarSprite.type = UISprite.Type.Simple;
		newNameBarSprite.spriteName = "warmaster_namebar";
		newNameBarSprite.MakePixelPerfect();
		if (isIphoneResolution) {
			// At iPhone UI height, the pixel-perfect sprite is shrunk by the factor 0.41666, and
			// the same factor is used for the cloned title bar below.
			newNameBarSprite.transform.localScale *= 0.41666f;
		}
		
		Vector3 nameBarMovementUpVector = new Vector3(0f, 15f, 0f);
		if (isIphoneResolution) {
			nameBarMovementUpVector = new Vector3(0f, 6f, 0f);
		}
		// The bar and the player name move up together, 15 units or 6 on iPhone, which leaves room
		// below for the title bar.
		newNameBarSprite.transform.localPosition += nameBarMovementUpVector;
		playerNameGO.transform.localPosition += nameBarMovementUpVector;
		
		GameObject newTitleBarGO = NGUITools.AddChild(newNameBarSprite.transform.parent.gameObject, newNameBarSprite.gameObject);
		UISprite newTitleBarSprite = newTitleBarGO.GetComponent<UISprite>();
		newTitleBarSprite.type = UISprite.Type.Simple;
		newTitleBarSprite.spriteName = "warmaster_titlebar";
		// The title bar is a clone of the name bar, drawn one depth lower so it sits behind it. It
		// starts at the bar's position, which already includes the upward move.
		newTitleBarSprite.depth--;
		newTitleBarSprite.MakePixelPerfect();
		if (isIphoneResolution) {
			newTitleBarGO.transform.localScale *= 0.41666f;
		}
		newTitleBarGO.transform.localPosition = originalNameBarTransform.localPosition;
		
		// The title bar goes down by half of each bar's height plus a 4-unit gap. For example,
		// bars 40 and 30 high give 20 + 15 + 4 = 39. On iPhone the scaled heights are used with a
		// 2-unit gap instead. The x offset is subtracted, so -60 moves the bar 60 to the right.
		int pixelMoveDown = (newNameBarSprite.height / 2) + (newTitleBarSprite.height / 2) + 4;
		int pixelMoveRight = -60;
		if (isIphoneResolution) {
			pixelMoveDown = 
				Mathf.RoundToInt(newNameBarSprite.transform.localScale.y * newNameBarSprite.height / 2f +
					newTitleBarSprite.transform.localScale.y * newTitleBarSprite.height / 2f) + 2;
			pixelMoveRight = -10;
		}
		newTitleBarGO.transform.localPosition -= new Vector3(pixelMoveRight, pixelMoveDown, 0f);
		
		GameObject newPlayerNameGO = NGUITools.AddChild(playerNameGO.transform.parent.gameObject, playerNameGO);
		UILabel newPlayerNameLabel = newPlayerNameGO.GetComponent<UILabel>();
		newPlayerNameLabel.text = TextManager.GetText("WARMASTER");
		int lessTextPixels = 10;
		if (isIphoneResolution) {
			lessTextPixels = 5;
			// On iPhone the extra 3 units combine with the later minus 4, so the label sits 1 unit
			// above pixelMoveDown rather than 4.
			pixelMoveDown += 3;
		}
		newPlayerNameLabel.fontSize -= lessTextPixels; 
		// The cloned label shows the translated WARMASTER title in a smaller font: 10 points less,
		// or 5 on iPhone.
		newPlayerNameGO.transform.localPosition = playerNameGO.transform.localPosition - new Vector3(0f, pixelMoveDown - 4, 0f);
		
		Transform sliderExp = sectionParent.Find("Slider - Exp");
		// The experience slider is squashed to half height. For that reason only a quarter of the
		// background height, half of the half-height bar, goes into its offset below the title
		// bar.
		sliderExp.localScale = new Vector3(1f, 0.5f, 1f);
		sliderExp.localPosition = newTitleBarGO.transform.localPosition 
			- new Vector3(0f, (int)(newTitleBarSprite.height + experienceSliderParent.Find("Background").GetComponent<UISprite>().height * 0.25f- 2), 0f); // 因为sliderExp.localScale = new Vector3(1f, 0.5f, 1f);使用-= 计算后出现在部分分辨率有偏差
		if(isIphoneResolution) {
			Transform background = experienceSliderParent.Find("Background");
			// On iPhone the same offset is rebuilt from the scaled sprite heights, with 1
			// subtracted instead of 2 and no truncation to int.
			sliderExp.localPosition = newTitleBarGO.transform.localPosition - new Vector3(0f,
			                                                                              newTitleBarSprite.transform.localScale.y*newTitleBarSprite.height + background.localScale.y*background.GetComponent<UISprite>().height*0.25f - 1,
			                                                                              0f);
		}
	}
	
	public void ShowNetLoadingIndicator() {
		// The indicator only appears when content is loaded from the network, while hiding it
		// below has no such condition.
		if (netContentLoadAnimation != null && GVar.Instance.loadFromNet) {
			netContentLoadAnimation.ShowIfHidden();
		}
	}
	
	public void HideNetLoadingIndicator() {
		if (netContentLoadAnimation != null) {
			netContentLoadAnimation.HideIfVisible();
		}
	}
	
	private void LocalizeAllElementsNeeded() {
		// French labels are scaled to 0.8 of their size before the Asian-font check and the text
		// change; this applies only to the attack and shop buttons.
		float frenchFontAdjustment = 0.8f;
		
		// Each HUD element is handled only if its reference is set, so a HUD that lacks some of
		// them still gets the rest localized.
		if (shieldDuration != null) {
			GUIHelper.ChangeToAsianFontIfNeeded(shieldDuration.transform.parent.Find("Label - ShieldText").GetComponent<UILabel>(), asianFontLoader.LoadCorrectAsianFont());
			shieldDuration.transform.parent.Find("Label - ShieldText").GetComponent<UILabel>().text = TextManager.GetText("HUD_SHIELD_COLON");
		}
		if (engineersLabel != null) {
			GUIHelper.ChangeToAsianFontIfNeeded(engineersLabel.transform.parent.Find("Label - EngineersText").GetComponent<UILabel>(), asianFontLoader.LoadCorrectAsianFont());
			engineersLabel.transform.parent.Find("Label - EngineersText").GetComponent<UILabel>().text = TextManager.GetText("HUD_ENGINEER_COLON");
		}
		
		if (rankLabel != null) {
			GUIHelper.ChangeToAsianFontIfNeeded(rankLabel.transform.parent.Find("Label - RankTitle").GetComponent<UILabel>(), asianFontLoader.LoadCorrectAsianFont());
			rankLabel.transform.parent.Find("Label - RankTitle").GetComponent<UILabel>().text = TextManager.GetText("HUD_BATTLERANK_COLON");
		}
		
		if (battleButton != null) {
			if (TextManager.currentLanguage == LocalizationLanguages.French) {
				GUIHelper.ScaleFontSize(battleButton.transform.Find("Label").GetComponent<UILabel>(), frenchFontAdjustment);
			}
			GUIHelper.ChangeToAsianFontIfNeeded(battleButton.transform.Find("Label").GetComponent<UILabel>(), asianFontLoader.LoadCorrectAsianFont());
			battleButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("HUD_ATTACK");
		}
		
		if (botLeftCorner != null) {
			if (TextManager.currentLanguage == LocalizationLanguages.French) {
				GUIHelper.ScaleFontSize(botLeftCorner.transform.Find("Button - Shop/Label").GetComponent<UILabel>(), frenchFontAdjustment);
			}
			GUIHelper.ChangeToAsianFontIfNeeded(botLeftCorner.transform.Find("Button - Shop/Label").GetComponent<UILabel>(), asianFontLoader.LoadCorrectAsianFont());
			botLeftCorner.transform.Find("Button - Shop/Label").GetComponent<UILabel>().text = TextManager.GetText("HUD_SHOP");
		}
		
		if (visitOtherHud != null) {
			GUIHelper.ChangeToAsianFontIfNeeded(visitOtherHud.transform.Find("BotLeft/Button - ReturnToBase/Label").GetComponent<UILabel>(), asianFontLoader.LoadCorrectAsianFont());
			visitOtherHud.transform.Find("BotLeft/Button - ReturnToBase/Label").GetComponent<UILabel>().text = TextManager.GetText("RETURN_TO_BASE");
			
			GUIHelper.ChangeToAsianFontIfNeeded(visitOtherHud.transform.Find("TopLeft/NameLevelParent/Label - RankTitle").GetComponent<UILabel>(), asianFontLoader.LoadCorrectAsianFont());
			visitOtherHud.transform.Find("TopLeft/NameLevelParent/Label - RankTitle").GetComponent<UILabel>().text = TextManager.GetText("HUD_BATTLERANK_COLON");
		}
	}

	public void onOneDayAcievement() {
		// If a VIP reward is available, it is sent and a positive notice is shown; otherwise the
		// tap starts a VIP purchase instead.
		if (GVar.Instance.user.avalableVip()) {
			GVar.Instance.user.SendReward();
			ShowPositiveNotificationText(TextManager.GetText("VIP_TIPS"), typeof(SettingsSubMenu).ToString(), ColorHelper.positivePopupText);
		}
		else {
			IAPAgent.PurchaseVip();
		}
	}

	public void updateVipIcon() {
		if (vipButton != null) {
			// The button is always made visible first. The shine child shows when a VIP reward or
			// VIP medal is available, and the disabled child shows otherwise; the two are always
			// opposite.
			vipButton.SetActive(true);
			if (GVar.Instance.user.avalableVip() || GVar.Instance.user.avalableVipMedal()) {
				vipButton.transform.Find("BtnDis").gameObject.SetActive(false);
				vipButton.transform.Find("BtnShine").gameObject.SetActive(true);
			}
			else {
				vipButton.transform.Find("BtnDis").gameObject.SetActive(true);
				vipButton.transform.Find("BtnShine").gameObject.SetActive(false);
			}
		}
	}

	public void UpgradeBuilding(BuildingBase building) {
		if (buildingUpgradeSubmenu != null) {
			// The state is switched before DoUpgradeButtonAction fills the upgrade submenu with
			// this building's type and level. The context menu is closed last.
			HideBuildingText(false);
			ChangeStateTo(InGameGUIController.InGameGUIState.BuildingUpgrade);
			buildingUpgradeSubmenu.DoUpgradeButtonAction(building, building.buildingType, building.level);
			HideContextMenu(true);
		}
	}

	public void GotoTrain() {
		// Training can be opened any time the tutorial isn't running; while it runs, only the
		// BuildTroops3 step allows it.
		if ((GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started) ||
			((GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started) && (GVar.Instance.user.tutorial.currentStep == TutorialStep.BuildTroops3))) {
			HideBuildingText(false);
			ChangeStateTo(InGameGUIController.InGameGUIState.TrainInfantry);
			trainSubMenu.UpdateTrainingMenuItems(ControllerHelper.touchClicker.GetLastClickedBuilding(), true);
			HideContextMenu(true);
		}
	}

	public void startNoActionTimer() {
		// The tip timer only starts when the tip widget exists, the ShowNoActionTip preference is
		// 0, the tutorial has reached UnlockedBuildMenu, and building areas are not shown.
		if ((NoActionTips != null)
			&& (PlayerPrefs.GetInt(PlayerPrefsKeys.ShowNoActionTip, 0) == 0)
			&& (GVar.Instance.user.tutorial.currentStep >= TutorialStep.UnlockedBuildMenu)
			&& (!ControllerHelper.touchClicker.isBuildingAreasShown)) {
			// Any running timer is closed before a new one is made, so restarting resets the 60
			// 000 ms (one minute) wait and leaves at most one live timer here.
			if ((NoActionTimer != null) && NoActionTimer.Enabled) {
				NoActionTimer.Enabled = false;
				NoActionTimer.Close();
			}
			NoActionTimer = new System.Timers.Timer(60000);
			NoActionTimer.Elapsed += new ElapsedEventHandler(OnTimedNoAction);
			NoActionTimer.Enabled = true;
		}
	}

	public void stopNoActionTimer() {
		if ((NoActionTimer != null) && NoActionTimer.Enabled) {
			NoActionTimer.Enabled = false;
			NoActionTimer.Close();
		}
	}

	/// <summary>
	/// This handler runs on a thread-pool thread. It shuts the timer down so it fires only once,
	/// and only sets setToShow for NoActionTips to act on.
	/// </summary>
	private void OnTimedNoAction(object source, ElapsedEventArgs e) {
		NoActionTimer.Enabled = false;
		NoActionTimer.Close();
		if (NoActionTips != null) {
			NoActionTips.setToShow = true;
		}
	}

	public void startIAPTimer() {
		// As with the tip timer, an earlier IAP timer is closed first. This makes any
		// WaitForIAPTimer coroutine still tied to it end on its next check.
		if ((IAPTimer != null) && IAPTimer.Enabled) {
			IAPTimer.Enabled = false;
			IAPTimer.Close();
		}
		
		// After 6000 ms (six seconds), the Elapsed handler disables the timer. The coroutine sees
		// that on the main thread and hides the veil.
		IAPTimer = new System.Timers.Timer(6000);
		IAPTimer.Elapsed += new ElapsedEventHandler(OnTimedIAPTimer);
		IAPTimer.Enabled = true;
		StartCoroutine(WaitForIAPTimer(IAPTimer));

		if (looneyToonsParent != null) {
			if (iapShowrotateCircle == null) {
				iapShowrotateCircle = looneyToonsParent.transform.Find("IAPblack/rotatingEdge");
			}
			looneyToonsParent.transform.Find("IAPblack").gameObject.SetActive(true);
			
			int manualHeight = GameObject.FindGameObjectWithTag("SecondCamera").transform.parent.GetComponent<UIRoot>().manualHeight;
			// The veil is sized to cover the whole UI root, 2 units larger each way. For example,
			// a manual height of 640 at aspect 1.5 gives ceil(960) = 960, so the veil is 962 ×
			// 642.
			int width = Mathf.CeilToInt(AspectRatioHelper.GetAr() * manualHeight);
			
			looneyToonsParent.transform.Find("IAPblack/Sprite veil").GetComponent<UISprite>().width = width + 2;
			looneyToonsParent.transform.Find("IAPblack/Sprite veil").GetComponent<UISprite>().height = manualHeight + 2;
		}
	}

	public void stopIAPTimer() {
		if ((IAPTimer != null) && IAPTimer.Enabled) {
			IAPTimer.Enabled = false;
			IAPTimer.Close();
		}
		
		if (looneyToonsParent != null) {
			looneyToonsParent.transform.Find("IAPblack").gameObject.SetActive(false);
		}
	}

	private void OnTimedIAPTimer(object source, ElapsedEventArgs e) {
		((System.Timers.Timer)source).Enabled = false;
	}

	private IEnumerator WaitForIAPTimer(System.Timers.Timer timer) {
		// The coroutine polls once per frame. It stops waiting when the timer fires or when a
		// newer call has replaced IAPTimer. Only in the first case does it call stopIAPTimer, so a
		// replaced coroutine never hides the veil that belongs to a newer timer.
		while (IAPTimer == timer && timer.Enabled) { yield return null; }
		if (IAPTimer == timer) { stopIAPTimer(); }
	}


	public void startPayVerificationTimer() {
		string payList = PlayerPrefs.GetString("PayList", string.Empty);
		// Without a stored PayList no timer is created, and isHandlerTimer is left unchanged.
		if (string.Empty.Equals(payList)) {
			return;
		}
		
		// 2 × 60 × 1000 = 120 000 ms, which is two minutes. isHandlerTimer is also set right away,
		// so the first handling need not wait for the first tick.
		PayVerificationTimer = new System.Timers.Timer(2*60*1000);
		
		// Hook up the Elapsed event for the timer. 
		PayVerificationTimer.Elapsed += new ElapsedEventHandler(onPayVerificationTimer);
		PayVerificationTimer.Enabled = true;
		isHandlerTimer = true;
	}

	public void stopPayVerificationTimer() {
		// Expects PayVerificationTimer to have been created by startPayVerificationTimer, which
		// creates none when PayList is empty.
		PayVerificationTimer.Enabled = false;
		PayVerificationTimer.Close();
	}

	private void onPayVerificationTimer(object source, ElapsedEventArgs e) {
		// Runs on a thread-pool thread and only raises the isHandlerTimer flag, so the actual
		// verification happens elsewhere.
		isHandlerTimer = true;
	}
	
	public void OpenBag() {
		// IsGoodClickTimeFor takes mainHudLastClickTime by reference. OpenBag, OpenSpItemMenu and
		// OpenEventMenu share that one field, so a quick tap on one of them can swallow a tap on
		// another.
		if (!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime)) {
			return;
		}
	
		if (BagMenu != null) {
			ChangeStateTo(InGameGUIController.InGameGUIState.BagMenu);
		}
	}
	
	private void setBagNewItem(bool newItem) {
		if (bagButton != null) {
			// The ParentNew child acts as the bag's new-item marker and is shown or hidden to
			// match the flag.
			bagButton.transform.Find("ParentNew").gameObject.SetActive(newItem);
		}
	}

	public void OpenSpItemMenu(SpItemSubMenu.SpItemType type) {
		if (!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime)) {
			return;
		}

		if (SpItemMenu != null) {
			SpItemMenu.setItemType(type);
			SpItemMenu.Popup();
		}
	}

	public void FinishDestructNow() {
		ActionResult result = ControllerHelper.touchClicker.GetLastClickedDestroyable().FinishDestructNow();
		if (result == ActionResult.OK) {
			HideContextMenu(true);
		} else {
			// On failure, the popup gets the medal shortfall: the medals needed minus the medals
			// owned. For example, 50 needed and 20 owned gives 30.
			finishWithMedalsPopup.SetGoToShopAction(ControllerHelper.touchClicker.GetLastClickedDestroyable().GetFinishDestructNowMedalsNeed() - GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals));
		}
	}
	
	public void FinishUpgradeNow() {
		// The building is saved in a field because ActualFinishUpgradeAction runs later, from the
		// popup's confirmation, when the last clicked building may have changed.
		lastFinishUpgradeBuilding = ControllerHelper.touchClicker.GetLastClickedBuilding();
		if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Finished) {
			TimeSpan tsRemaining = lastFinishUpgradeBuilding.GetUpgradeTimeRemaining();
			finishWithMedalsPopup.ShowFinishUpgradeConfirmationPopup(lastFinishUpgradeBuilding.buildingType, GVar.Instance.ConvertTimeToMedals(tsRemaining), ActualFinishUpgradeAction);
		} else {
			// Outside a finished tutorial the upgrade completes at once, with no confirmation
			// popup.
			ActualFinishUpgradeAction();
		}
	}
	
	public void FinishBuildNow() {
		// As with upgrades, the building is kept for ActualFinishBuildAction, and the confirmation
		// is skipped until the tutorial is finished.
		lastFinishBuildBuilding = ControllerHelper.touchClicker.GetLastClickedBuilding();
		if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Finished) {
			TimeSpan tsRemaining = lastFinishBuildBuilding.GetBuildTimeRemaining();
			finishWithMedalsPopup.ShowFinishBuildConfirmationPopup(lastFinishBuildBuilding.buildingType, GVar.Instance.ConvertTimeToMedals(tsRemaining), ActualFinishBuildAction);
		} else {
			ActualFinishBuildAction();
		}
	}
	
	public void GoldBoost() {
		// The target is stored for ActualBoostAction, which runs only if the popup is confirmed.
		// SteelBoost below does exactly the same, because the text and price come from the
		// building itself.
		lastBoostTargetBuilding = ControllerHelper.touchClicker.GetLastClickedBuilding();
		finishWithMedalsPopup.ShowBoostConfirmationPopup(GetBoostTextOfBuilding(lastBoostTargetBuilding), lastBoostTargetBuilding.GetBoostPrice(), ActualBoostAction);
	}
	
	public void SteelBoost() {
		lastBoostTargetBuilding = ControllerHelper.touchClicker.GetLastClickedBuilding();
		finishWithMedalsPopup.ShowBoostConfirmationPopup(GetBoostTextOfBuilding(lastBoostTargetBuilding), lastBoostTargetBuilding.GetBoostPrice(), ActualBoostAction);
	}
	
	public void OpenEventMenu() {
		// The event menu is blocked while the tutorial is running, and also by the shared click
		// debounce.
		if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started) {
			return;
		}
		if (!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime)) {
			return;
		}
		if ((ControllerHelper.touchClicker!=null)) {
			// A building the player is moving is put back in place, and any open OK/Cancel prompt
			// is cancelled, before the event menu state takes over.
			ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
		}
		PressCancelIfOkAndCancelIsOpen();
		
		if (EventMenu != null) {
			ChangeStateTo(InGameGUIController.InGameGUIState.EventMenu);
		}
	}
}
