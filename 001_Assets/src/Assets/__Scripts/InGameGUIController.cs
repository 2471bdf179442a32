/*
 * Shows and hides the in-game HUD pieces for each InGameGUIState, and refreshes the resource,
 * engineer and level readouts on it. HideElements and ShowElements each switch on one state. For
 * Basic they move the top and bottom HUD frames, for the visit state they swap in visitOtherHud,
 * and for most other states they open or close one submenu and raise or drop the black veil.
 * ShowWatchVideo and HideWatchVideo go through ChangeStateTo instead of calling these switches
 * directly. The Update methods write label text, set three-part bars from amount over maxAmount,
 * and may play a scale pulse whose iTween oncomplete callback, named by string, calls the matching
 * ScaleBack method.
 */
using System;
using UnityEngine;

public partial class InGameGUIController : MonoBehaviour
{
	/// <summary>
	/// Closes whatever belongs to stateToHide. Every submenu reference is null-checked here, so a
	/// state whose menu is not assigned is simply skipped. Nothing, Editor, TutorialFakeBattle and
	/// DebugButtons have nothing to close, and states with no case, such as WatchVideo, pass
	/// through the switch with no effect.
	/// </summary>
	private void HideElements(InGameGUIController.InGameGUIState stateToHide, bool withAnimation)
	{
		switch (stateToHide)
		{
		case InGameGUIController.InGameGUIState.Nothing:
			break;
		case InGameGUIController.InGameGUIState.Editor:
			break;
		case InGameGUIController.InGameGUIState.Basic:
			// Frames are animated away only when withAnimation is true. With it false, this case
			// leaves the top and bottom frames where they are, unlike ShowElements, which snaps
			// them to their show positions.
			if (withAnimation)
			{
				this.topMid.GetComponent<UIFrameAnimator>().StartAnimation(false, 1f, 0f);
				this.topRightCorner.GetComponent<UIFrameAnimator>().StartAnimation(false, 1f, 0f);
				this.topLeftCorner.GetComponent<UIFrameAnimator>().StartAnimation(false, 1f, 0f);
				this.DoBottomCorners(false);
			}
			// In visit mode the Basic state also owns visitOtherHud, so it is animated out
			// whatever withAnimation says.
			if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq && this.visitOtherHud != null)
			{
				this.visitOtherHud.GetComponent<UIFrameAnimator>().StartAnimation(false, 1f, 0f);
			}
			break;
		case InGameGUIController.InGameGUIState.Shop:
			if (this.shopSubMenu != null)
			{
				this.shopSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.TrainInfantry:
			if (this.trainSubMenu != null)
			{
				this.trainSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.Battle:
			if (this.battleSubMenu != null)
			{
				this.battleSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.BuildingInfo:
			if (this.infoBuildingSubMenu != null)
			{
				this.infoBuildingSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.VisitOtherBase:
			// In visit mode the hud animates out with the same call used for the frames; in any
			// other mode it is switched off at once, without animation.
			if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq)
			{
				if (this.visitOtherHud != null)
				{
					this.visitOtherHud.GetComponent<UIFrameAnimator>().StartAnimation(false, 1f, 0f);
				}
			}
			else if (this.visitOtherHud != null)
			{
				this.visitOtherHud.SetActive(false);
			}
			break;
		case InGameGUIController.InGameGUIState.BuildingUpgrade:
			if (this.buildingUpgradeSubmenu != null)
			{
				this.buildingUpgradeSubmenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.FindMatch:
			if (this.findMatchSubMenu != null)
			{
				// The offers UI is turned off and the main camera re-enabled only when the
				// find-match submenu reference exists; with it null, none of these three steps
				// run.
				this.findMatchSubMenu.HideSubMenu(withAnimation);
				Offers.deactivateOffersUI();
				ControllerHelper.mainCamera.enabled = true;
			}
			break;
		case InGameGUIController.InGameGUIState.SelectDefenceUnit:
			if (this.selectDefenceUnitSubMenu != null)
			{
				this.selectDefenceUnitSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.Develop:
			if (this.techCenterSubMenu != null)
			{
				this.techCenterSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.Alliance:
			if (this.allianceSubMenu != null)
			{
				this.allianceSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.AllianceWar:
			if (this.allianceWarSubMenu != null)
			{
				this.allianceWarSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.Achievements:
			if (this.achievementsSubMenu != null)
			{
				// The order here is clearDelegate then HideSubMenu, the reverse of EventMenu
				// below, which hides first and then calls removeAllTogBtn.
				this.achievementsSubMenu.clearDelegate();
				this.achievementsSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.TopList:
			if (this.topListSubmenu != null)
			{
				this.topListSubmenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.BattleLog:
			if (this.attackDefenceLogSubMenu != null)
			{
				this.attackDefenceLogSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.WarStartedEnded:
			if (this.warStartedEndedSubMenu != null)
			{
				this.warStartedEndedSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.Settings:
			if (this.settingsSubMenu != null)
			{
				this.settingsSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.Friends:
			if (this.friendsSubMenu != null)
			{
				this.friendsSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.FacebookLike:
			if (this.facebookLikeSubMenu != null)
			{
				this.facebookLikeSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.TutorialFakeBattle:
			break;
		case InGameGUIController.InGameGUIState.Replay:
			if (this.replaySubMenu != null)
			{
				this.replaySubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.Credits:
			if (this.creditsSubMenu != null)
			{
				this.creditsSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.RankTimer:
			if (this.rankTimerSubMenu != null)
			{
				this.rankTimerSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.AllianceInfo:
			if (this.allianceInfoSubMenu != null)
			{
				this.allianceInfoSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.LevelUp:
			if (this.levelUpSubMenu != null)
			{
				this.levelUpSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.DiscountInfo:
			if (this.discountSubMenu != null)
			{
				this.discountSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.Announcement:
			if (this.announcementSubMenu != null)
			{
				this.announcementSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.Reinforce:
			if (this.buildingReinforcementSubMenu != null)
			{
				this.buildingReinforcementSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.DailyTasks:
			if (this.dailyTasksSubMenu != null)
			{
				this.dailyTasksSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.Research:
			if (this.researchCenterSubMenu != null)
			{
				this.researchCenterSubMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.DebugButtons:
			break;
		case InGameGUIController.InGameGUIState.MothCardSell:
			if (dlgMonthCard != null)
			{
				dlgMonthCard.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.NoActionTips:
			if (NoActionTips != null)
			{
				NoActionTips.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.BagMenu:
			if (BagMenu != null)
			{
				BagMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.SpItemUse:
			if (SpItemMenu != null)
			{
				SpItemMenu.HideSubMenu(withAnimation);
			}
			break;
		case InGameGUIController.InGameGUIState.EventMenu:
			if (EventMenu != null)
			{
				EventMenu.HideSubMenu(withAnimation);
				EventMenu.removeAllTogBtn();
			}
			break;
		case InGameGUIController.InGameGUIState.VipTimeout:
			if (VipTimeoutMenu != null)
			{
				VipTimeoutMenu.HideSubMenu(withAnimation);
			}
			break;
		}
	}

	/// <summary>
	/// Runs the UIFrameAnimator on both bottom corners with the given flag. HideElements and the
	/// Battle and Replay show paths pass false, and the Basic show path passes true, so the bottom
	/// corners move in step with the three top frames.
	/// </summary>
	private void DoBottomCorners(bool reverse)
	{
		this.botRightCorner.GetComponent<UIFrameAnimator>().StartAnimation(reverse, 1f, 0f);
		this.botLeftCorner.GetComponent<UIFrameAnimator>().StartAnimation(reverse, 1f, 0f);
	}

	/// <summary>
	/// Opens the video state only while today's count is below the daily cap. For example, with
	/// maxVideosPerDay 3 and videosWatchedToday 3 nothing happens; the check is strict, so reaching
	/// the cap blocks it.
	/// </summary>
	public void ShowWatchVideo()
	{
		if (GVar.Instance.user.videosWatchedToday < GVar.Instance.maxVideosPerDay)
		{
			this.ChangeStateTo(InGameGUIController.InGameGUIState.WatchVideo);
		}
	}

	/// <summary>
	/// Returns to Basic only when the video state is current, so calling it while another menu is
	/// open leaves that menu alone.
	/// </summary>
	public void HideWatchVideo()
	{
		if (this.currentState == InGameGUIController.InGameGUIState.WatchVideo)
		{
			this.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
		}
	}

	/// <summary>
	/// Opens whatever belongs to stateToShow. Unlike HideElements, most cases call the submenu with
	/// no null check, so the matching reference must be assigned before that state is shown.
	/// forcePopulate is used only by TrainInfantry, Develop and AllianceInfo, each time after
	/// ShowSubMenu.
	/// </summary>
	private void ShowElements(InGameGUIController.InGameGUIState stateToShow, bool withAnimation, bool forcePopulate = false)
	{
		switch (stateToShow)
		{
		case InGameGUIController.InGameGUIState.Nothing:
			break;
		case InGameGUIController.InGameGUIState.Editor:
			break;
		case InGameGUIController.InGameGUIState.Basic:
			// Outside visit mode the five frames come back: animated with the flag true, or else
			// set straight to their stored show positions, so the non-animated path needs no
			// animator at all.
			if (GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.VisitHq)
			{
				if (withAnimation)
				{
					this.topMid.GetComponent<UIFrameAnimator>().StartAnimation(true, 1f, 0f);
					this.topRightCorner.GetComponent<UIFrameAnimator>().StartAnimation(true, 1f, 0f);
					this.topLeftCorner.GetComponent<UIFrameAnimator>().StartAnimation(true, 1f, 0f);
					this.DoBottomCorners(true);
				}
				else
				{
					this.topMid.transform.localPosition = this.topMidShowPosition;
					this.topRightCorner.transform.localPosition = this.topRightCornerShowPosition;
					this.topLeftCorner.transform.localPosition = this.topLeftCornerShowPosition;
					this.botRightCorner.transform.localPosition = this.botRightCornerShowPosition;
					this.botLeftCorner.transform.localPosition = this.botLeftCornerShowPosition;
				}
			}
			// In visit mode the home frames are not touched, and only visitOtherHud is animated
			// in.
			if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq && this.visitOtherHud != null)
			{
				this.visitOtherHud.GetComponent<UIFrameAnimator>().StartAnimation(true, 1f, 0f);
			}
			// Basic is the one state in this switch that lowers the black veil; the submenu states
			// raise it.
			this.HideBlackVeil(withAnimation);
			break;
		case InGameGUIController.InGameGUIState.Shop:
			this.shopSubMenu.ShowSubMenu(withAnimation);
			// default(Color) is the all-zero color; this false flag with that color is the veil
			// setting shared by the ordinary submenus.
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.TrainInfantry:
			this.trainSubMenu.ShowSubMenu(withAnimation);
			if (forcePopulate)
			{
				this.trainSubMenu.ForcePopulateSubMenu();
			}
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.Battle:
			this.battleSubMenu.ShowSubMenu(withAnimation);
			// Battle opens its submenu and then animates the HUD frames away with the same calls
			// HideElements uses for Basic; no veil is raised. Each frame is null-checked here, and
			// with withAnimation false the frames are left untouched.
			if (withAnimation && this.topMid != null && this.topRightCorner != null && this.topLeftCorner != null && this.botRightCorner != null && this.botLeftCorner != null)
			{
				this.topMid.GetComponent<UIFrameAnimator>().StartAnimation(false, 1f, 0f);
				this.topRightCorner.GetComponent<UIFrameAnimator>().StartAnimation(false, 1f, 0f);
				this.topLeftCorner.GetComponent<UIFrameAnimator>().StartAnimation(false, 1f, 0f);
				this.DoBottomCorners(false);
			}
			break;
		case InGameGUIController.InGameGUIState.BuildingInfo:
			this.infoBuildingSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.VisitOtherBase:
			// visitOtherHud is activated before its null check, so it must be assigned for this
			// state. The home frames are then set to their hide positions without animation, and
			// the visit hud animates in.
			this.visitOtherHud.SetActive(true);
			this.topMid.transform.localPosition = this.topMidHidePosition;
			this.topRightCorner.transform.localPosition = this.topRightCornerHidePosition;
			this.topLeftCorner.transform.localPosition = this.topLeftCornerHidePosition;
			this.botRightCorner.transform.localPosition = this.botRightCornerHidePosition;
			this.botLeftCorner.transform.localPosition = this.botLeftCornerHidePosition;
			if (this.visitOtherHud != null)
			{
				this.visitOtherHud.GetComponent<UIFrameAnimator>().StartAnimation(true, 1f, 0f);
			}
			break;
		case InGameGUIController.InGameGUIState.BuildingUpgrade:
			this.buildingUpgradeSubmenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.FindMatch:
			// FindMatch, like Credits below, opens without raising the veil.
			this.findMatchSubMenu.ShowSubMenu(withAnimation);
			break;
		case InGameGUIController.InGameGUIState.SelectDefenceUnit:
			this.selectDefenceUnitSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.Develop:
			this.techCenterSubMenu.ShowSubMenu(withAnimation);
			if (forcePopulate)
			{
				this.techCenterSubMenu.ForcePopulateSubMenu();
			}
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.Alliance:
			this.allianceSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.AllianceWar:
			this.allianceWarSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.Achievements:
			this.achievementsSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.TopList:
			this.topListSubmenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.BattleLog:
			this.attackDefenceLogSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.WarStartedEnded:
			this.warStartedEndedSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.Settings:
			this.settingsSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.Friends:
			this.friendsSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.FacebookLike:
			this.facebookLikeSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.TutorialFakeBattle:
			break;
		case InGameGUIController.InGameGUIState.Replay:
			this.replaySubMenu.ShowSubMenu(withAnimation);
			// Uses the same frame animation as Battle but without the null checks, so all five
			// frames must exist when Replay is shown with animation.
			if (withAnimation)
			{
				this.topMid.GetComponent<UIFrameAnimator>().StartAnimation(false, 1f, 0f);
				this.topRightCorner.GetComponent<UIFrameAnimator>().StartAnimation(false, 1f, 0f);
				this.topLeftCorner.GetComponent<UIFrameAnimator>().StartAnimation(false, 1f, 0f);
				this.DoBottomCorners(false);
			}
			break;
		case InGameGUIController.InGameGUIState.Credits:
			this.creditsSubMenu.ShowSubMenu(withAnimation);
			break;
		case InGameGUIController.InGameGUIState.RankTimer:
			this.rankTimerSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.AllianceInfo:
			this.allianceInfoSubMenu.ShowSubMenu(withAnimation);
			if (forcePopulate)
			{
				this.allianceInfoSubMenu.ForcePopulateSubMenu();
			}
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.LevelUp:
			this.levelUpSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			// When the level-up menu opens, this turns off the particle object spawned by
			// UpdateExperienceLevel; while that holder is null the step is skipped.
			if (this.levelUpParticleHolder != null)
			{
				this.levelUpParticleHolder.SetActive(false);
			}
			break;
		case InGameGUIController.InGameGUIState.DiscountInfo:
			this.discountSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.Announcement:
			this.announcementSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.Reinforce:
			this.buildingReinforcementSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.DailyTasks:
			this.dailyTasksSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.Research:
			this.researchCenterSubMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.DebugButtons:
			break;
		case InGameGUIController.InGameGUIState.MothCardSell:
			this.dlgMonthCard.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, false, default(Color));
			break;
		case InGameGUIController.InGameGUIState.NoActionTips:
			this.NoActionTips.ShowSubMenu(withAnimation);
			// The last five states pass true and a color with zero alpha to ShowBlackVeil, instead
			// of the false and default(Color) pair used above.
			this.ShowBlackVeil(withAnimation, true, new Color(255f, 255f, 255f, 0f));
			break;
		case InGameGUIController.InGameGUIState.BagMenu:
			// The bag contents are refreshed before the menu opens, so it shows the updated items
			// from the start.
			this.BagMenu.UpdateItemInfo();
			this.BagMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, true, new Color(255f, 255f, 255f, 0f));
			break;
		case InGameGUIController.InGameGUIState.SpItemUse:
			this.SpItemMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, true, new Color(255f, 255f, 255f, 0f));
			break;
		case InGameGUIController.InGameGUIState.EventMenu:
			this.EventMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, true, new Color(255f, 255f, 255f, 0f));
			break;
		case InGameGUIController.InGameGUIState.VipTimeout:
			this.VipTimeoutMenu.ShowSubMenu(withAnimation);
			this.ShowBlackVeil(withAnimation, true, new Color(255f, 255f, 255f, 0f));
			break;
		}
	}

	/// <summary>
	/// Looks up the three fill sprites of a bar by their exact child names and returns them in
	/// order 1, 2, 3. A renamed or missing child makes Find return null, and the GetComponent call
	/// then throws.
	/// </summary>
	private UISprite[] GetUISpritesOfThreePartBar(Transform barParent)
	{
		return new UISprite[]
		{
			barParent.Find("Foreground - 1").GetComponent<UISprite>(),
			barParent.Find("Foreground - 2").GetComponent<UISprite>(),
			barParent.Find("Foreground - 3").GetComponent<UISprite>()
		};
	}

	/// <summary>
	/// Writes the coin amount, the localized max line and the bar fill. The fill is amount /
	/// maxAmount in float, so 500 of 2000 gives 0.25. An amount above max gives a value over 1, and
	/// maxAmount 0 yields Infinity, or NaN when amount is also 0, rather than an exception.
	/// </summary>
	private void UpdateCoins(int amount, int maxAmount, bool showEffect)
	{
		this.coinLabel.text = StringHelper.GetSpaceToResourceAmount(amount.ToString());
		// The font is switched before the text is set, so the localized prefix and number are
		// drawn with whichever font the loader returns.
		GUIHelper.ChangeToAsianFontIfNeeded(this.coinMaxLabel, this.asianFontLoader.LoadCorrectAsianFont());
		this.coinMaxLabel.text = TextManager.GetText("MAX_COLON") + StringHelper.GetSpaceToResourceAmount(maxAmount.ToString());
		GUIHelper.SetValueForThreePartBar(this.GetUISpritesOfThreePartBar(this.coinSliderParent), (float)amount / (float)maxAmount);
		if (showEffect)
		{
			// iTween adds an iTween component to the object it tweens, so this check skips a new
			// pulse while one is still running. Without it, repeated updates would multiply the
			// scale, for example 1.3 × 1.3 = 1.69. The particle effect and sound below still fire
			// on every call.
			if (this.coinLabel.GetComponent<iTween>() == null)
			{
				// Grows the label to 1.3 times its current scale in 0.15 s. When done, iTween
				// calls ScaleBackCoins on this object by name, so renaming that method means
				// changing this string too. The icon grows alongside it but has no callback of its
				// own.
				iTween.ScaleTo(this.coinLabel.gameObject, iTween.Hash(
					"scale", 1.3f * this.coinLabel.transform.localScale, 
					"time", 0.15f, 
					"oncomplete", "ScaleBackCoins", 
					"oncompletetarget", this.gameObject));
				iTween.ScaleTo(this.coinIcon.gameObject, iTween.Hash(
					"scale", 1.3f * this.coinIcon.transform.localScale, 
					"time", 0.15f));
			}
			// A new copy of the effect is spawned at the template's position and rotation and then
			// activated; the template itself is not changed.
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.coinParticleEffect, this.coinParticleEffect.transform.position, this.coinParticleEffect.transform.rotation);
			gameObject.SetActive(true);
			// Without a sound manager the effect still plays, only silently.
			if (ControllerHelper.soundManager != null)
			{
				ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.CollectResources, -1);
			}
		}
	}

	/// <summary>
	/// Shrinks back over 0.15 s: the label to resourceLabelsOriginalScale and the icon to
	/// Vector3.one, not to whatever scale it had before growing, so icons are expected to rest at
	/// unit scale.
	/// </summary>
	public void ScaleBackCoins()
	{
		iTween.ScaleTo(this.coinLabel.gameObject, iTween.Hash(
			"scale", this.resourceLabelsOriginalScale, 
			"time", 0.15f));
		iTween.ScaleTo(this.coinIcon.gameObject, iTween.Hash(
			"scale", Vector3.one, 
			"time", 0.15f));
	}

	/// <summary>
	/// Same flow as UpdateCoins for the supply counter, with ScaleBackSupplies as the callback
	/// name.
	/// </summary>
	private void UpdateSupply(int amount, int maxAmount, bool showEffect)
	{
		this.supplyLabel.text = StringHelper.GetSpaceToResourceAmount(amount.ToString());
		GUIHelper.ChangeToAsianFontIfNeeded(this.supplyMaxLabel, this.asianFontLoader.LoadCorrectAsianFont());
		this.supplyMaxLabel.text = TextManager.GetText("MAX_COLON") + StringHelper.GetSpaceToResourceAmount(maxAmount.ToString());
		GUIHelper.SetValueForThreePartBar(this.GetUISpritesOfThreePartBar(this.supplySliderParent), (float)amount / (float)maxAmount);
		if (showEffect)
		{
			if (this.supplyLabel.GetComponent<iTween>() == null)
			{
				iTween.ScaleTo(this.supplyLabel.gameObject, iTween.Hash(
					"scale", 1.3f * this.supplyLabel.transform.localScale, 
					"time", 0.15f, 
					"oncomplete", "ScaleBackSupplies", 
					"oncompletetarget", this.gameObject));
				iTween.ScaleTo(this.supplyIcon.gameObject, iTween.Hash(
					"scale", 1.3f * this.supplyIcon.transform.localScale, 
					"time", 0.15f));
			}
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.supplyParticleEffect, this.supplyParticleEffect.transform.position, this.supplyParticleEffect.transform.rotation);
			gameObject.SetActive(true);
			if (ControllerHelper.soundManager != null)
			{
				ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.CollectResources, -1);
			}
		}
	}

	/// <summary>
	/// Mirror of ScaleBackCoins for the supply label and icon.
	/// </summary>
	public void ScaleBackSupplies()
	{
		iTween.ScaleTo(this.supplyLabel.gameObject, iTween.Hash(
			"scale", this.resourceLabelsOriginalScale, 
			"time", 0.15f));
		iTween.ScaleTo(this.supplyIcon.gameObject, iTween.Hash(
			"scale", Vector3.one, 
			"time", 0.15f));
	}

	/// <summary>
	/// Medals have no maximum and no bar, so only the label, the pulse, the particle and the sound
	/// are handled. The amount goes to the int overload of GetSpaceToResourceAmount rather than a
	/// string.
	/// </summary>
	private void UpdateMedals(int amount, bool showEffect)
	{
		this.medalLabel.text = StringHelper.GetSpaceToResourceAmount(amount);
		if (showEffect)
		{
			if (this.medalLabel.GetComponent<iTween>() == null)
			{
				iTween.ScaleTo(this.medalLabel.gameObject, iTween.Hash(
					"scale", 1.3f * this.medalLabel.transform.localScale, 
					"time", 0.15f, 
					"oncomplete", "ScaleBackMedals", 
					"oncompletetarget", this.gameObject));
				iTween.ScaleTo(this.medalIcon.gameObject, iTween.Hash(
					"scale", 1.3f * this.medalIcon.transform.localScale, 
					"time", 0.15f));
			}
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.medalParticleEffect, this.medalParticleEffect.transform.position, this.medalParticleEffect.transform.rotation);
			gameObject.SetActive(true);
			if (ControllerHelper.soundManager != null)
			{
				ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.CollectResources, -1);
			}
		}
	}

	/// <summary>
	/// Mirror of ScaleBackCoins for the medal label and icon.
	/// </summary>
	public void ScaleBackMedals()
	{
		iTween.ScaleTo(this.medalLabel.gameObject, iTween.Hash(
			"scale", this.resourceLabelsOriginalScale, 
			"time", 0.15f));
		iTween.ScaleTo(this.medalIcon.gameObject, iTween.Hash(
			"scale", Vector3.one, 
			"time", 0.15f));
	}

	/// <summary>
	/// Same flow as UpdateCoins. The amount is passed as an int, while maxAmount is turned into a
	/// string first, as in the coin version.
	/// </summary>
	private void UpdateAllianceMoney(int amount, int maxAmount, bool showEffect)
	{
		this.allianceMoneyLabel.text = StringHelper.GetSpaceToResourceAmount(amount);
		GUIHelper.ChangeToAsianFontIfNeeded(this.allianceMoneyMaxLabel, this.asianFontLoader.LoadCorrectAsianFont());
		this.allianceMoneyMaxLabel.text = TextManager.GetText("MAX_COLON") + StringHelper.GetSpaceToResourceAmount(maxAmount.ToString());
		GUIHelper.SetValueForThreePartBar(this.GetUISpritesOfThreePartBar(this.allianceMoneySliderParent), (float)amount / (float)maxAmount);
		if (showEffect)
		{
			if (this.allianceMoneyLabel.GetComponent<iTween>() == null)
			{
				iTween.ScaleTo(this.allianceMoneyLabel.gameObject, iTween.Hash(
					"scale", 1.3f * this.allianceMoneyLabel.transform.localScale, 
					"time", 0.15f, 
					"oncomplete", "ScaleBackAllianceMoney", 
					"oncompletetarget", this.gameObject));
				iTween.ScaleTo(this.allianceMoneyIcon.gameObject, iTween.Hash(
					"scale", 1.3f * this.allianceMoneyIcon.transform.localScale, 
					"time", 0.15f));
			}
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.allianceMoneyParticleEffect, this.allianceMoneyParticleEffect.transform.position, this.allianceMoneyParticleEffect.transform.rotation);
			gameObject.SetActive(true);
			if (ControllerHelper.soundManager != null)
			{
				ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.CollectResources, -1);
			}
		}
	}

	/// <summary>
	/// Mirror of ScaleBackCoins for the alliance money label and icon.
	/// </summary>
	public void ScaleBackAllianceMoney()
	{
		iTween.ScaleTo(this.allianceMoneyLabel.gameObject, iTween.Hash(
			"scale", this.resourceLabelsOriginalScale, 
			"time", 0.15f));
		iTween.ScaleTo(this.allianceMoneyIcon.gameObject, iTween.Hash(
			"scale", Vector3.one, 
			"time", 0.15f));
	}

	/// <summary>
	/// Clamps a negative count to 0 and shows "amount/max", so -2 and 5 give "0/5". The pulse runs
	/// on every call rather than on request, and there is no icon, particle or sound for this
	/// counter.
	/// </summary>
	private void UpdateEngineers(int amount, int maxAmount)
	{
		amount = ((amount >= 0) ? amount : 0);
		this.engineersLabel.text = amount + "/" + maxAmount;
		if (this.engineersLabel.GetComponent<iTween>() == null)
		{
			iTween.ScaleTo(this.engineersLabel.gameObject, iTween.Hash(
				"scale", 1.3f * this.engineersLabel.transform.localScale, 
				"time", 0.15f, 
				"oncomplete", "ScaleBackEngineers", 
				"oncompletetarget", this.gameObject));
		}
	}

	/// <summary>
	/// Returns to Vector3.one, not resourceLabelsOriginalScale, so the engineer label is expected
	/// to rest at unit scale.
	/// </summary>
	public void ScaleBackEngineers()
	{
		iTween.ScaleTo(this.engineersLabel.gameObject, iTween.Hash(
			"scale", Vector3.one, 
			"time", 0.15f));
	}

	/// <summary>
	/// Depends on children named "Button" and "Sprite". An enabled button tints the sprite white,
	/// and a disabled one copies the button's disabledColor, so the sprite matches the greyed
	/// button.
	/// </summary>
	private void UpdateScrollListItemButtonState(GameObject button, bool enableButton)
	{
		button.transform.FindChild("Button").GetComponent<UIButton>().isEnabled = enableButton;
		if (enableButton)
		{
			button.transform.FindChild("Sprite").GetComponent<UISprite>().color = Color.white;
		}
		else
		{
			button.transform.FindChild("Sprite").GetComponent<UISprite>().color = button.transform.FindChild("Button").GetComponent<UIButton>().disabledColor;
		}
	}

	/// <summary>
	/// Recomputes the level from the user's current xp on every call. With levelNumber null nothing
	/// happens at all, including the level-up effect and sound. On levelUp a particle copy is
	/// spawned at the label and kept in levelUpParticleHolder, replacing any earlier reference, so
	/// ShowElements can switch it off when the level-up menu opens.
	/// </summary>
	public void UpdateExperienceLevel(bool levelUp)
	{
		if (this.levelNumber != null)
		{
			this.levelNumber.text = GVar.Instance.GetExperienceLevel(GVar.Instance.user.xp).ToString();
			if (levelUp)
			{
				this.levelUpParticleHolder = (GameObject)UnityEngine.Object.Instantiate(this.levelUpParticleEffect, this.levelNumber.transform.position, this.levelUpParticleEffect.transform.rotation);
				this.levelUpParticleHolder.SetActive(true);
				if (ControllerHelper.soundManager != null)
				{
					ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.LevelUp, -1);
				}
			}
		}
	}
}
