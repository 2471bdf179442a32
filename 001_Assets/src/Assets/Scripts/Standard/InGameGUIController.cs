/*
 * Drives the in-game HUD every frame: Update compares cached fields with the user and base values
 * in GVar.Instance and redraws a counter only when its cached value differs. Server callbacks only
 * set flags, and Update later acts on each flag and clears it, so the UI work happens on the frame
 * loop. Update also keeps the world-anchored OK/Cancel and video buttons on their targets, and
 * opens queued popups once the HUD has stayed in Basic state for over a second. It retries stored
 * purchase records from PlayerPrefs and sends the Escape key to the close action of the current
 * submenu. ChangeStateTo and its push/pop wrappers swap the visible element sets and start or stop
 * the no-action timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Base;
using UnityEngine;

public partial class InGameGUIController : MonoBehaviour 
{
    /// <summary>
    /// The name label is always overwritten, but a banner or frame of 0 leaves that sprite as it
    /// was. For example, ("X", 0, 5) changes only the name and the frame.
    /// </summary>
    public void UpdatePlayerAllianceInfo(string allianceName,short banner=0, short frame=0)
    {
        this.allianceName.text = allianceName;
        if (banner!=0)
        {
            allianceBanner.spriteName = SpriteNameHelper.GetAllianceBannerSpriteName(banner); 
        }

        if (frame!=0)
        {
            allianceFrame.spriteName = SpriteNameHelper.GetAllianceFrameSmallSpriteName(frame);
        }
    }

	public void UpdatePlayerName()
	{
		// An empty or whitespace-only name leaves the label's previous text in place. Other names
		// are shown untrimmed.
		if(GVar.Instance.user.name.Trim().Length > 0)
		{
			this.playerName.text = GVar.Instance.user.name;		
		}
	
	}

	void Update() {
        // Nothing below runs until the player base exists and the delayed start has finished,
        // because most blocks read GVar.Instance.playerBase.
        if (GVar.Instance.playerBase == null || !this.isDelayedStartDone)
        {
            return;
        }

		// iapShowStarted latches, so startIAPTimer runs once when a purchase begins and
		// stopIAPTimer runs once when it ends. Meanwhile the spinner turns at 200 degrees per
		// second, clockwise around Z.
		if (IAPAgent.IsPurchaseHappening()) {
			if (!this.iapShowStarted) {
				this.iapShowStarted = true;
				startIAPTimer();
			}
			if (this.iapShowrotateCircle != null) {
				this.iapShowrotateCircle.Rotate(0f, 0f, -200f * Time.deltaTime);
			}
		} else if (this.iapShowStarted) {
			this.iapShowStarted = false;
			stopIAPTimer();
		}

		// A change in the storage maximum also triggers a redraw, even when the coin count is
		// unchanged.
		if (this.coinAmount != GVar.Instance.user.coins || this.maxCoinAmount != GVar.Instance.playerBase.maxCoinsStorage) {
			// Only increases animate, and only when the cached value is above -1. Going from 100
			// to 150 animates; going from 150 to 100 does not.
			bool needAnimation = this.coinAmount > -1 && GVar.Instance.user.coins > this.coinAmount;

			// The cache is updated even when the labels are missing, so the same change is not
			// detected again on the next frame.
			this.coinAmount = GVar.Instance.user.coins;
			this.maxCoinAmount = GVar.Instance.playerBase.maxCoinsStorage;
			if(this.coinLabel != null && this.coinMaxLabel != null) {
				UpdateCoins(this.coinAmount, this.maxCoinAmount, needAnimation);
			}

            // After a resource change, buildingController re-checks the building markers, but only
            // on the player's own HQ map.
            if ((int)GVar.Instance.playerMap.GetCurrentMapMode() == (int)PlayerMap.MapMode.OurHq)
            {
                ControllerHelper.buildingController.CheckBuildingsSingUpgradeAndArmor();
            }
		}
		
		// Same pattern as coins: the supply count or its maximum changed, so the cache is
		// refreshed, the label updated and the buildings re-checked on the HQ map.
		if (this.supplyAmount != GVar.Instance.user.supplies || this.maxSupplyAmount != GVar.Instance.playerBase.maxSupplyStorage) {
			bool needAnimation = this.supplyAmount > -1 && GVar.Instance.user.supplies > this.supplyAmount;

			this.supplyAmount = GVar.Instance.user.supplies;
			this.maxSupplyAmount = GVar.Instance.playerBase.maxSupplyStorage;
			if(this.supplyLabel != null && this.supplyMaxLabel != null) {
				UpdateSupply(this.supplyAmount, this.maxSupplyAmount, needAnimation);
			}
			
            if ((int)GVar.Instance.playerMap.GetCurrentMapMode() == (int)PlayerMap.MapMode.OurHq)
            {
                ControllerHelper.buildingController.CheckBuildingsSingUpgradeAndArmor();
			}
		}
		
		// Medals have no maximum, so only the count itself is compared.
		if (this.medalAmount != GVar.Instance.user.medals) {
            var needAnimation = this.medalAmount > -1 && GVar.Instance.user.medals > this.medalAmount;
            
			this.medalAmount = GVar.Instance.user.medals;
			if(this.medalLabel != null) {
				UpdateMedals(this.medalAmount,needAnimation);
			}


		}
		
		// Alliance money follows the coin pattern but does not trigger a building re-check.
		if (this.allianceMoneyAmount != GVar.Instance.user.allianceMoney || this.maxAllianceMoneyAmount != GVar.Instance.playerBase.maxAllianceMoneyStorage) {
			bool needAnimation = this.allianceMoneyAmount > -1 && GVar.Instance.user.allianceMoney > this.allianceMoneyAmount;

			this.allianceMoneyAmount = GVar.Instance.user.allianceMoney;
			this.maxAllianceMoneyAmount = GVar.Instance.playerBase.maxAllianceMoneyStorage;
			if(this.allianceMoneyLabel != null && this.allianceMoneyMaxLabel != null) {
				UpdateAllianceMoney(this.allianceMoneyAmount, this.maxAllianceMoneyAmount, needAnimation);
			}
		}
		
		// Free engineers are shown against the number of construction yards as the maximum, for
		// example 1 of 2. These values have no animation.
		if (this.engineerAmount != GVar.Instance.playerBase.GetFreeEngineers() || this.maxEngineerAmount != GVar.Instance.playerBase.CountConstructionYards()) {
			this.engineerAmount = GVar.Instance.playerBase.GetFreeEngineers();
			this.maxEngineerAmount = GVar.Instance.playerBase.CountConstructionYards();
			if(this.engineersLabel != null) {
				UpdateEngineers(this.engineerAmount, this.maxEngineerAmount);
			}

            if ((int)GVar.Instance.playerMap.GetCurrentMapMode() == (int)PlayerMap.MapMode.OurHq) 
            {
                ControllerHelper.buildingController.CheckBuildingsSingUpgradeAndArmor();
            }
		}
		
		if (this.levelNumberAmount != GVar.Instance.user.level) {
			this.levelNumberAmount = GVar.Instance.user.level;
			// Passes true when the new level is not a decoration-unlock level. The level-up
			// notification check then runs for every level change.
			UpdateExperienceLevel(!GVar.Instance.IsDecorationUnlockLevel(GVar.Instance.user.level));
			CheckIfWeShouldShowLevelUpNotifications();
		}
		
		if (this.experienceAmount != GVar.Instance.user.xp) {
			this.experienceAmount = GVar.Instance.user.xp;
			UpdateExperience();
		}

		// Refreshes the building text while it is visible and the tracked building's level differs
		// from the level last shown.
		if (this.buildingTextVisible && this.buildingTextBuilding != null && this.buildingTextlastLevelNumber != this.buildingTextBuilding.level) {
			SetBuildingText(this.buildingTextBuilding);
		}
		
		// updatePlayerAndAlliance is set by the two player/alliance callbacks below, so this block
		// runs once per received update.
		if (this.updatePlayerAndAlliance) {
			if (this.allianceName !=null && (int)GVar.Instance.playerMap.GetCurrentMapMode() == (int)PlayerMap.MapMode.OurHq) {
				UpdatePlayerAllianceInfo(GVar.Instance.user.allianceName,GVar.Instance.user.allianceBannerNumber,GVar.Instance.user.allianceFrameNumber );
			}
			
			if (ServerGUIBridge.playerAndAllianceInfo != null && (int)GVar.Instance.playerMap.GetCurrentMapMode() == (int)PlayerMap.MapMode.OurHq) {
				// The shield is updated only when the received info belongs to this user.
				if(ServerGUIBridge.playerAndAllianceInfo.id == GVar.Instance.user.userID) {
					// Init is called on the first LabelTimeUpdater found on the label. It counts
					// down to the shield end built from the server's tick value, and the same time
					// is stored on the user.
					this.shieldDuration.gameObject.AddComponent<LabelTimeUpdater>();
					this.shieldDuration.gameObject.GetComponent<LabelTimeUpdater>().Init(new DateTime(ServerGUIBridge.playerAndAllianceInfo.shieldEndTimeTicks), true);
					GVar.Instance.user.shieldEndTime = new DateTime(ServerGUIBridge.playerAndAllianceInfo.shieldEndTimeTicks);

					if (shieldIcon != null)
					{
						// The active sprite is shown while the shield end is later than the game
						// timestamp.
						if (ServerGUIBridge.playerAndAllianceInfo.shieldEndTimeTicks > GVar.Instance.timestamp.Ticks)
						{
							shieldIcon.spriteName = "HD_hud_shield_icon_active";
						}
						else
						{
							shieldIcon.spriteName = "HD_hud_shield_icon";
						}
					}
				}
			}

			// The flag is cleared here, but the alliance HUD and warmaster checks below still run
			// in this frame.
			this.updatePlayerAndAlliance = false;
			
			if ((int)GVar.Instance.playerMap.GetCurrentMapMode() == (int)PlayerMap.MapMode.OurHq && GVar.Instance.user.allianceId > 0) {
				SetHudForAlliance(true);
			}
			
			if ((int)GVar.Instance.playerMap.GetCurrentMapMode() == (int)PlayerMap.MapMode.OurHq && 
			    ServerGUIBridge.playerAndAllianceInfo != null && 
			    ServerGUIBridge.playerAndAllianceInfo.isWarMaster
			    )
			 {
				ChangeTopLeftCornerToWarmasterMode(this.playerName.transform.parent);
			 }
			
		}
		
		// Set by the WarStarted or WarEnded callbacks. One refresh covers any number of war events
		// since the last frame.
		if (warSituationChanged) {
			ShowOrHideWarButton();		
			warSituationChanged = false;
		}
		
		// This block runs while a new building is being placed. The OK button turns grey whenever
		// the spot is not valid.
		if (this.okCancelVisible) {
			// check if placement is possible and change okButton sprite accordingly
			
			bool canBePlaceHere = ControllerHelper.touchClicker.CanNewBuildingBePlacedHere(this.newBuildingType);
			
			if (canBePlaceHere) {
				// isOkButtonGrey means the atlas is swapped only when the state changes. The
				// normal atlas is restored by copying the Cancel button's atlas.
				if (this.isOkButtonGrey) {
					this.okCancelParent.transform.Find("Button - Ok/Background").GetComponent<UISprite>().atlas = okCancelParent.transform.Find("Button - Cancel/Background").GetComponent<UISprite>().atlas;
					this.isOkButtonGrey = false;
				}
			} else {
				if (!this.isOkButtonGrey) {
                    okCancelParent.transform.Find("Button - Ok/Background").GetComponent<UISprite>().atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(okCancelParent.transform.Find("Button - Ok/Background").GetComponent<UISprite>().atlas);
					this.isOkButtonGrey = true;
				}
			}
			
			// The buttons are lifted 1.75 units along the camera's up vector, so they sit in front
			// of the target.
			if (useAdditionalOkCancelOffset) {
				// move yourself in "front" of the target with some offset
				float offsetInCm = 1.75f;
				
				// The buttons are moved and rotated to face the camera only when their position
				// does not match the target plus the offset.
				if (this.okCancelTarget != null && this.okCancelTarget.position != this.okCancelParent.transform.position + offsetInCm * worldCam.transform.up) {
					
					this.okCancelParent.transform.rotation = this.worldCamRotation;
					this.okCancelParent.transform.position = this.okCancelTarget.position + offsetInCm * worldCam.transform.up;
				}
			} else {
				if (this.okCancelTarget != null && this.okCancelTarget.position != this.okCancelParent.transform.position) {
					this.okCancelParent.transform.rotation = this.worldCamRotation;
					this.okCancelParent.transform.position = this.okCancelTarget.position;
				}
			}
			
			if (this.forceRefreshOkCancelPosition) {
				// ReSharper disable once Unity.InefficientPropertyAccess
				this.okCancelTarget.position *= 1.001f;  // refresh position of OK/Cancel
				this.forceRefreshOkCancelPosition = false;
			}
			
			
			if (this.forceRefreshShowVideoPosition) {
				// ReSharper disable once Unity.InefficientPropertyAccess
				this.showVideoTarget.position *= 1.001f;  // refresh position of show video
				this.forceRefreshShowVideoPosition = false;
			}
		}

		// The video button is kept 1.5 units above its target and faces the camera.
		if (this.showVideoVisible && this.showVideoTarget != null && this.showVideoTarget.position != this.showVideoParent.transform.position) {
			this.showVideoParent.transform.rotation = this.worldCamRotation;
			this.showVideoParent.transform.position = this.showVideoTarget.position + new Vector3(0, 1.5f, 0);
		}
		
		// Popups open only on the player's own HQ, in Basic state, with no message or finish
		// dialog open, and at least one second after the last return to Basic.
		if ((int)GVar.Instance.playerMap.GetCurrentMapMode() == (int)PlayerMap.MapMode.OurHq && 
		    this.currentState == InGameGUIState.Basic && 
		    !this.messageDialogVisible &&
		    !this.finishWithMedalsVisible &&
		    this.lastBasicUiStateTimeStamp+1f < Time.realtimeSinceStartup 
		    ){
			
			// The popups are checked in priority order: announcements, war ended, war started, HQ
			// level up, level up, warmaster, discount. Only the first match opens. ChangeStateTo
			// leaves Basic, so the next popup waits until Basic is back and another second has
			// passed.
			if (ServerGUIBridge.announcementsMessage !=null && 
			    ServerGUIBridge.announcementsMessage.mainTopics!=null && 
			    ServerGUIBridge.announcementsMessage.mainTopics.Length>0) {
				
				ChangeStateTo(InGameGUIState.Announcement);
			} else if (ServerGUIBridge.warEndedInfo != null && GVar.Instance.user.allianceId > 0) {
				// SetMode(false) selects the ended view and SetMode(true) the started view. The
				// mode is set before the state change shows the submenu.
				warStartedEndedSubMenu.SetMode(false);
				ChangeStateTo(InGameGUIState.WarStartedEnded);
				
				// do an additional update to refresh player info in most cases
				NetClient.SendRequestUserInfo();
				
			} else if (ServerGUIBridge.warStartedInfo != null && GVar.Instance.user.allianceId > 0) {
				warStartedEndedSubMenu.SetMode(true);
				ChangeStateTo(InGameGUIState.WarStartedEnded);
			} else if (this.showHqLevelUpSubMenu) {
				levelUpSubMenu.SetLevelUpMode(LevelUpSubMenu.LevelUpMode.Hq);
				ChangeStateTo(InGameGUIState.LevelUp);
				// The one-shot flags are cleared as they are shown, so each queued level-up popup
				// appears once.
				this.showHqLevelUpSubMenu = false;
			} else if (this.showLevelUpSubMenu) {
				levelUpSubMenu.SetLevelUpMode(LevelUpSubMenu.LevelUpMode.Level);
				ChangeStateTo(InGameGUIState.LevelUp);
				this.showLevelUpSubMenu = false;
			} else if (this.showWarmasterSubMenu) {
				levelUpSubMenu.SetLevelUpMode(LevelUpSubMenu.LevelUpMode.Warmaster);
				ChangeStateTo(InGameGUIState.LevelUp);
				this.showWarmasterSubMenu = false;
			} else if (ServerGUIBridge.showDiscountPopup) {
				ChangeStateTo(InGameGUIState.DiscountInfo);
				ServerGUIBridge.showDiscountPopup = false;
			}
		}

        // A harvest button that needs a timed update is refreshed once the game timestamp passes
        // nextHarvestButtonUpdate, and then the need is cleared.
        if(this.doesHarvestButtonNeedTimedUpdate && GVar.Instance.timestamp > this.nextHarvestButtonUpdate)
        {
            this.doesHarvestButtonNeedTimedUpdate = false;
            UpdateHarvestButtonInContextMenu();
        }
		
		// A one-shot server flag: the red notice is shown once and the flag is reset.
		if (ServerGUIBridge.allianceJoinFailedBecauseAllianceInWar) {
			ShowRedNotificationText(TextManager.GetText("CANNOT_JOIN_ALLIANCE_WAR"), typeof(InGameGUIController).ToString());
			ServerGUIBridge.allianceJoinFailedBecauseAllianceInWar = false;
		}
		
		if (this.newDailyMissionsReceived) {
			CheckAndUpdateDailyMissionsBadge();
			this.newDailyMissionsReceived = false;
		}
		
		// Escape reports the Android back button, which ProcessAndroidBackButton then handles.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			ProcessAndroidBackButton();
		}
		
		if(IAPAgent.shouldWeUpdateVip)
		{
			IAPAgent.shouldWeUpdateVip=false;
			updateVipIcon();
		}

        // Entries in PaySDK.list are read from last to first. Each entry's orderId is removed from
        // the PayList JSON in PlayerPrefs, and the JSON is written back. If PayList is missing or
        // does not decode, Update returns and skips every block below for this frame.
        if (PaySDK.list.Count > 0)
        {
            for (int i = PaySDK.list.Count - 1; i >= 0; i--)
            {
                Hashtable tableSource = JsonParser.jsonDecode(PlayerPrefs.GetString("PayList")) as Hashtable;
                Hashtable tableList = JsonParser.jsonDecode((string)PaySDK.list[i]) as Hashtable;
                if (tableSource == null)
                    return;
                if (tableSource.ContainsKey(tableList["orderId"]))
                {
                    tableSource.Remove(tableList["orderId"]);
                }
                PlayerPrefs.SetString("PayList", JsonParser.jsonEncode(tableSource));
            }
        }
        // isHandlerTimer triggers one retry pass over the stored purchases. An empty or
        // undecodable PayList stops the verification timer and ends this Update.
        if (this.isHandlerTimer)
        {
            this.isHandlerTimer = false;
            string Str = PlayerPrefs.GetString("PayList", string.Empty);
            Hashtable Tower2 = JsonParser.jsonDecode(Str) as Hashtable;
            if (Tower2 == null || Tower2.Count <= 0)
            {
                stopPayVerificationTimer();
                return;
            }
            // Iterating over a copy allows entries to be removed from Tower2 inside the loop.
            foreach (DictionaryEntry item in new Hashtable(Tower2))
            {
                Hashtable Tower1 = JsonParser.jsonDecode(item.Value.ToString()) as Hashtable;
                long olderTimeStamp = Convert.ToInt64(Tower1["time"]);
                long currentTimeStamp;
                DateTime epochDateTime = DateTime.Now;
                DateTime myTime = epochDateTime.ToUniversalTime();
                // A tick is 100 ns, so dividing by 10,000,000 gives the current UTC time in whole
                // seconds on the same scale as the stored "time" field.
                currentTimeStamp = (myTime.Ticks - 621355968000000000L) / 10000000L;
                // Records older than two days (172800 seconds) are dropped without a retry. For
                // example, a record stored at 1000 is dropped once the current time exceeds
                // 173800.
                if ((olderTimeStamp + 2 * 24 * 60 * 60) < currentTimeStamp)
                {
                    Tower2.Remove(item.Key);
                    continue;
                }
                try
                {
                    // Resends the purchase using the stored JSON text as its payload.
                    // SpecialOfferPurchase counts as true only when it equals the string "True".
                    NetClient.InAppPurchaseAndroid(Convert.ToString(Tower1["itemName"]), item.Value.ToString(), Convert.ToString(Tower1["price"]), DateTime.Now, Tower1["SpecialOfferPurchase"].Equals("True"), Convert.ToInt32(Tower1["channel"]));
                }
                catch
                {
                    // On any exception, a failed pay event is sent to Statistics with the price
                    // times 100, so a price of 4.99 is sent as about 499.
                    string MainId = Statistics.MainID_PayInfo;
                    string orderId = Convert.ToString((Tower1["orderId"]));
                    float payGetMoney = PaySDK.GetProductPrice(Convert.ToString(Tower1["itemName"])) * 100f;
                    Statistics.sendMessage(MainId, orderId, payGetMoney.ToString(), Statistics.Failed, Tower1.ToString());
                }
                finally
                {

                }
            }
        }
        // A one-shot flag from the resource GUI. The VIP yard removal runs once and the flag is
        // cleared.
        if (ControllerHelper.resourceGUI.VipYardNeedRemove == true)
        {
            this.showRemoveVipYard();
            ControllerHelper.resourceGUI.VipYardNeedRemove = false;
        }

		// When NetClient sets this flag, the access ID and then the token are sent to the server
		// once.
		if(NetClient.bSetAccessID)
		{
			NetClient.bSetAccessID = false;

			PaySDK.sendMsgToSvr(PaySDK.MSG_ID_SetAccessID,
			                    PaySDK.AccessID);
			PaySDK.sendMsgToSvr(PaySDK.MSG_ID_SetToken,
			                    PaySDK.Token);
		}
	}
	
	private void LateUpdate () {
		
	}
	
	/// <summary>
	/// Unregisters every ServerGUIBridge callback, so the shared bridge does not call into this
	/// destroyed component.
	/// </summary>
	void OnDestroy() {
		ServerGUIBridge.RemoveListenerFromPlayerAndAllianceInfoReceived(PlayerAndAllianceInfoReceived);
		ServerGUIBridge.RemoveListenerFromWarStarted(WarStarted);
		ServerGUIBridge.RemoveListenerFromWarEnded(WarEnded);
		ServerGUIBridge.RemoveListenerFromPlayerAllianceDataReceived(PlayerAllianceInfoUpdated);
		ServerGUIBridge.RemoveListenerFromDailyMissionsReceived(NewDailyMissionsReceived);

		// The achievement handler is removed only when its registration earlier reported success.
		if (wasAchievementCompletedHandlerAddedSuccesfully) {
			GVar.Instance.achievementAgent.RemoveCompletedLister(this.AchievementCompletedHandler);
		}

		// Game event listeners are cleared only while the base and its event system still exist.
		if (GVar.Instance.playerBase != null && GVar.Instance.playerBase.gameEventSystem != null) {
			GVar.Instance.playerBase.gameEventSystem.ClearListenersOnInGameGUIDestroy();
		}
	}

    private void ProcessAndroidBackButton() {
        // Presses within 0.5 seconds of the last handled press are ignored, so a held or double
        // press closes one level at a time.
        if (this.lastBackButtonClickTime + 0.5f > Time.realtimeSinceStartup) {
            return;
        }
        this.lastBackButtonClickTime = Time.realtimeSinceStartup;
		
		// An active tutorial step or finish-with-medals popup takes the back press before any
		// state-specific handling.
		if(tutorialSubMenu.tutorialStepInfoObject.activeSelf) {
			tutorialSubMenu.HandleAndroidBackButton();
			return;
		}
        if (this.finishWithMedalsPopup.actionType != FinishWithMedalsPopup.ActionType.NONE)
        {
            this.finishWithMedalsPopup.FinishWithMedalsCloseButtonClicked();
            return;
        }
		switch (this.currentState) {
			case InGameGUIState.Achievements:
                achievementsSubMenu.CloseAchievementsButtonClicked();
				break;
			case InGameGUIState.Alliance:
				allianceSubMenu.CloseAlliance();
				break;
			case InGameGUIState.AllianceWar:
				allianceWarSubMenu.HandleAndroidBackButton();
				break;
			case InGameGUIState.AllianceInfo:
				allianceInfoSubMenu.CloseAllianceInfo();
				break;
			case InGameGUIState.Announcement:
				announcementSubMenu.CloseAndClaimIfNeeded();
				break;
			case InGameGUIState.Basic:
                // In Basic state, back closes an open exit dialog. Otherwise PaySDK.showExit is
                // asked first, and the game's own quit dialog opens only while bShowSpExit is
                // false.
                if (androidExitDialog.activeSelf)
                {
                    this.androidExitDialog.SetActive(false);
                }
                else
                {
                    if (PaySDK.showExit())
                        bShowSpExit = true;
                    if (!bShowSpExit)
                    {
                        this.SetupQuitDialog();
                        this.androidExitDialog.SetActive(true);
                    }
                }

				break;
			// Battle, Editor and Nothing states ignore the back button.
			case InGameGUIState.Battle:
				break;
			case InGameGUIState.BattleLog:
				attackDefenceLogSubMenu.CloseAttackLogButtonClicked();
				break;
			case InGameGUIState.BuildingInfo:
                infoBuildingSubMenu.CloseBuildingInfo();
				break;
		    case InGameGUIState.BuildingUpgrade:
				buildingUpgradeSubmenu.CloseBuildingUpgrade();
				break;
			case InGameGUIState.Credits:
				creditsSubMenu.CloseCreditsButtonClicked();
				break;
			case InGameGUIState.DailyTasks:
				dailyTasksSubMenu.CloseDailyTasksButtonClicked();
				break;
			case InGameGUIState.Develop:
				techCenterSubMenu.TechCenterCloseButtonClicked();
				break;
			case InGameGUIState.DiscountInfo:
				discountSubMenu.CloseDiscountClicked();
				break;
			case InGameGUIState.Editor:
				break;
			case InGameGUIState.FindMatch:
				findMatchSubMenu.FindMatchCloseButtonClicked();
				break;
			case InGameGUIState.LevelUp:
				levelUpSubMenu.CloseLevelUpButtonClicked();
				break;
			case InGameGUIState.Nothing:
				break;
			case InGameGUIState.RankTimer:
				rankTimerSubMenu.CloseRankTimerButtonClicked();
				break;
			case InGameGUIState.Reinforce:
				buildingReinforcementSubMenu.CloseBuildingReinforceButtonClicked();
				break;
			case InGameGUIState.Replay:
				replaySubMenu.ReturnToBaseButtonClicked();
				break;
			case InGameGUIState.Research:
				researchCenterSubMenu.CloseResearchCenterButtonClicked();
				break;
			case InGameGUIState.SelectDefenceUnit:
				selectDefenceUnitSubMenu.SelectDefenceUnitCloseButtonClicked();
				break;
			case InGameGUIState.Settings:
				settingsSubMenu.CloseSettingsButtonClicked();
				break;
			case InGameGUIState.Shop:
				shopSubMenu.HandleAndroidBackButton();
				break;
			case InGameGUIState.TopList:
				topListSubmenu.HandleAndroidBackButton();
				break;
			case InGameGUIState.TrainInfantry:
				trainSubMenu.TrainCloseButtonClicked();
				break;
			case InGameGUIState.WarStartedEnded:
				warStartedEndedSubMenu.CloseWarStartedEnded();
				break;
			case InGameGUIState.VisitOtherBase:
				BackToBaseButtonClicked();
				break;
		    case InGameGUIState.BagMenu:
		        BagMenu.BackButton();
		        break;
		    case InGameGUIState.SpItemUse:
		        SpItemMenu.SpItemCloseButtonClicked();
		        break;
		    case InGameGUIState.EventMenu:
		        EventMenu.EventCloseButtonClicked();
		        break;
			case InGameGUIState.VipTimeout:
				VipTimeoutMenu.closeVipTimeout();
				break;
		}
	}
	
	
	/// <summary>
	/// Only sets flags for Update. A pending warmaster popup request is turned into
	/// showWarmasterSubMenu and cleared on the bridge.
	/// </summary>
	private void PlayerAndAllianceInfoReceived() {
		this.updatePlayerAndAlliance = true;
		
		if (ServerGUIBridge.showWarMasterPopup) {
			this.showWarmasterSubMenu = true;
			ServerGUIBridge.showWarMasterPopup = false;
		}
	}
	
	/// <summary>
	/// Does the same work as PlayerAndAllianceInfoReceived for the player-alliance data callback.
	/// </summary>
	private void PlayerAllianceInfoUpdated() {
		this.updatePlayerAndAlliance = true;
		
		if (ServerGUIBridge.showWarMasterPopup) {
			this.showWarmasterSubMenu = true;
			ServerGUIBridge.showWarMasterPopup = false;
		}
	}
	
	private void WarStarted() {
		Debug.Log("War started!");
		// Update refreshes the war button on its next frame and then clears this flag.
		this.warSituationChanged = true;
	}
	
	private void WarEnded() {
		Debug.Log("War ended!");
		this.warSituationChanged = true;
	}
	
	private void NewDailyMissionsReceived() {
		// Update refreshes the daily missions badge later and then clears this flag.
		this.newDailyMissionsReceived = true;
	}
	
	/// <summary>
	/// Called with a building id when a game event happens. It refreshes the context menu and, if
	/// the building is in the user's one-time bubble list, places a bubble at its GUI target child.
	/// </summary>
	private void GameEventHappened(int itemId) {
		UpdateContextMenuItems();
        
		if (GVar.Instance.user.DoesOneTimeBubbleListContain(itemId)) {
			SetupBubbleToBuilding(ControllerHelper.touchClicker.GetBuildingWithId(itemId).transform.FindChild(GVar.Instance.GUITarget).position, GVar.Instance.playerBase.GetBuildingWithId(itemId));
		}
		
		// From HQ level 3 on the player's own HQ, the editor, daily tasks and, if PaySDK allows,
		// community buttons are switched on. Nothing here switches them off.
		if (GVar.Instance.playerBase.GetHQ().level >= 3 && this.editorButton != null && (int) GVar.Instance.playerMap.GetCurrentMapMode() == (int) PlayerMap.MapMode.OurHq) {
			this.editorButton.SetActive(true);
		}

		if (GVar.Instance.playerBase.GetHQ().level >= 3 && this.dailyTasksButton != null && (int) GVar.Instance.playerMap.GetCurrentMapMode() == (int) PlayerMap.MapMode.OurHq)
		{
			this.dailyTasksButton.SetActive(true);
		}

		if (GVar.Instance.playerBase.GetHQ().level >= 3 && this.communityButton != null && (int) GVar.Instance.playerMap.GetCurrentMapMode() == (int) PlayerMap.MapMode.OurHq && PaySDK.bShowCommunity())
		{
			this.communityButton.SetActive(true);
		}
		
		if ((int)GVar.Instance.playerMap.GetCurrentMapMode() == (int)PlayerMap.MapMode.OurHq) {
			CheckIfWeShouldShowLevelUpNotifications();
		}
	}
	
	private void GameEventDestruction(int destructableId) {
		// The context menu closes only if the last thing the player tapped was this same
		// destructable.
		if (ControllerHelper.touchClicker.GetLastHitType() == TouchClicker.SelectedType.Destructable && 
		    ControllerHelper.touchClicker.GetLastClickedDestroyable() != null && 
		    destructableId == ControllerHelper.touchClicker.GetLastClickedDestroyable().id
		   ) {
			// if last clicked was destructable and it was this id then close context menu
			HideContextMenu(true);
		}
	}
	
	void UnitTrainingCompleted(int buildingId) {
		// Unit training and card development both re-check the building text position for the
		// affected building.
		this.RecheckBuildingTextPositionIfNeeded(buildingId);
	}
	
	void CardDevelopCompleted(int buildingId) {
		this.RecheckBuildingTextPositionIfNeeded(buildingId);
	}
	
	// ------------------------------------------------------------------------------------- //
	// STATE HANDLING BELOW
	public void ChangeStateTo(InGameGUIState newState) {
		// Asking for the current state does nothing, so no hide and show animation replays.
		if (this.currentState == newState) {
			Debug.Log(name + " not changed, because newState is same!");
			return;
		}
		
		// Cancels any pending DelayedShowEditor invoke, so it cannot fire after the state has
		// changed.
		CancelInvoke("DelayedShowEditor");
		
		// Any state change closes the context menu. If the new state is Shop, Achievements or
		// LevelUp, that is remembered so the menu reopens on the next return to Basic.
		if (this.contextMenuVisible) {
			HideContextMenu(true);
			
			if (newState == InGameGUIState.Shop || 
			    newState == InGameGUIState.Achievements || 
			    newState == InGameGUIState.LevelUp
			    ) {
				this.didShopHideContextMenu = true;
			}
		}

		if (newState == InGameGUIState.Basic && this.didShopHideContextMenu) {
			this.didShopHideContextMenu = false;
			ShowContextMenu(true);
		}
		
		// The chat menu closes on every state change. The old state's elements are hidden and the
		// new ones shown, both with animation.
		HideChatMenu(true);
		
		HideElements(this.currentState, true);
		ShowElements(newState, true, false);
		
		// currentState changes only after the elements are swapped, because HideElements needs the
		// old state.
		this.currentState = newState;
		
		if (this.currentState == InGameGUIState.Basic) {
			// This timestamp gates the one-second popup delay in Update.
			this.lastBasicUiStateTimeStamp = Time.realtimeSinceStartup;
		}
		
        // Basic starts the no-action timer. The listed full-screen or remote states stop it, and
        // other states leave it as it is.
        switch (this.currentState) {
            case InGameGUIState.Basic:
                startNoActionTimer();
                break;
            case InGameGUIState.VisitOtherBase:
			case InGameGUIState.FindMatch:
			case InGameGUIState.SelectDefenceUnit:
			case InGameGUIState.Alliance:
			case InGameGUIState.AllianceWar:
			case InGameGUIState.TopList:
			case InGameGUIState.Replay:
			case InGameGUIState.Reinforce:
			case InGameGUIState.Editor:
                stopNoActionTimer();
                break;
        }
	}
	
	/// <summary>
	/// Only one previous state is kept, so a second push overwrites the first and popState returns
	/// to the most recent one.
	/// </summary>
	public void pushState(InGameGUIState newState) {
		this.oldState = GetCurrentState();
		ChangeStateTo(newState);
	}
	
	public void popState() {
		ChangeStateTo(this.oldState);
	}



	
	/// <summary>
	/// Swaps elements without animation and skips the same-state check, the context menu, the chat,
	/// the timers and the Basic timestamp that ChangeStateTo handles.
	/// </summary>
	public void ForceChangeStateToWithOutAnimation(InGameGUIState newState) {
		HideElements(this.currentState, false);
		ShowElements(newState, false, true);
		this.currentState = newState;
	}
	
	public InGameGUIState GetCurrentState() {
		return this.currentState;
	}
}
