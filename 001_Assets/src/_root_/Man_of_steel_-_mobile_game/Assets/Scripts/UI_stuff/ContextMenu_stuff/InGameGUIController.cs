/*
 * Runs part of the in-game HUD: visiting an enemy's alliance info, the black-cloud and circle
 * scene transition, delayed level loading, context menu button layout and timers, the war button,
 * and the red notification badges on HUD buttons. Each badge updater except SetNewBuildingsBadge
 * takes a count from GVar.Instance or its caller and passes it to SetBadgeNumberTo, which hides
 * the badge, shows a number or shows an exclamation. The fade-out is chained: the right-side
 * cloud's tween calls DisableBlackClouds when it ends, and that starts the circle fade-out.
 * Several methods find children by fixed names, so those names must match the scene hierarchy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;



public partial class InGameGUIController : MonoBehaviour 
{
	public void VisitAllianceInfoClicked()
	{
		// The last-click time is passed by ref so the helper can update the shared value; a
		// rejected click returns here with no effect.
		if(!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime)) return;
		
		// An allianceId of zero or less ignores the click. The id is set before the state changes,
		// so the submenu already holds it when it is shown.
		if(GVar.Instance.enemyUser.allianceId > 0) {
			allianceInfoSubMenu.SetAllianceIdToShow(GVar.Instance.enemyUser.allianceId);
			ChangeStateTo(InGameGUIController.InGameGUIState.AllianceInfo);
		}
	}
	
	public void UpdateGUIDebugText(string text)
	{
		OnGuiDebugText = text;
	}
	
	
	
	
	
	
	private void FadeOutBlackCloud(GameObject go, bool isRightSide)
	{
		if(isRightSide) {
			// Scaling localPosition by 2.5 pushes the cloud outward from the parent's origin, e.g.
			// (100,0,0) moves to (250,0,0). Only the right-side branch registers the oncomplete
			// callback, so one right-side cloud per transition makes DisableBlackClouds run once.
			iTween.MoveTo(go,iTween.Hash(
				"position",2.5f * go.transform.localPosition,
				"time", blackCloudFadeDuration,
				"islocal", true,
				"oncomplete","DisableBlackClouds",
				"oncompletetarget", gameObject,
				"easeType", "easeInOutQuad"
			));
		}
		else {
			iTween.MoveTo(go,iTween.Hash(
				"position",2.5f * go.transform.localPosition,
				"time", blackCloudFadeDuration,
				"islocal", true,
				"easeType", "easeInOutQuad"
			));
		}
	}
	
	private void DisableBlackClouds()
	{
		// iTween calls this by its string name, so renaming the method quietly breaks the fade
		// chain.
		looneyToonsParent.SetActive(false);
		
		FindLooneyToonsCircle().GetComponent<SceneChangeCircleAnimation>().StartFadeOut();
	}
	
	
	public void FadeInBlackClouds(bool fadeAudio = true)
	{
		looneyToonsParent.SetActive(true);
		
		FindLooneyToonsCircle().GetComponent<SceneChangeCircleAnimation>().StartFadeIn(fadeAudio);
	}
	
	public float GetSceneChangeFadeInTime()
	{
		return FindLooneyToonsCircle().GetComponent<SceneChangeCircleAnimation>().GetFadeInTime();
	}
	
	private Transform FindLooneyToonsCircle()
	{
		// The path is relative to looneyToonsParent. If the hierarchy changes this returns null,
		// and the GetComponent calls in the callers then throw.
		return looneyToonsParent.transform.FindChild("LooneyToonsEnd/circle");
	}
	
	
	
	
	private IEnumerator LoadLevelAfterDelay(string sceneName, float waitTime)
	{
		// This is a coroutine and has no effect unless it is started with StartCoroutine.
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevel(sceneName);
	}
	
	
	
	
	
	
	
	
	private void AdjustContextMenuButtonPositions(int amountOfButtons)
	{
		if(amountOfButtons == 0) return;
		
		// The first button's collider width is used as the width of every button.
		float bsX = contextButtons[0].GetComponent<BoxCollider>().size.x;
		float gapX = 6.0f;
		
		// Example with bsX 40 and three buttons: (1.5 - 0.5) * -46 = -46, minus 2 gives -48, so
		// the buttons sit at -48, -2 and 44, centred on -2. Note that the loop below places every
		// button in contextButtons, not just amountOfButtons of them.
		int leftMost = (int)((amountOfButtons/2f - 0.5f) * -(bsX + gapX)) - 2;
		
		
		for(int i = 0; i < contextButtons.Length; i++) {
			contextButtons[i].transform.localPosition	= new Vector3(leftMost + i*(bsX + gapX), contextButtons[i].transform.localPosition.y, contextButtons[i].transform.localPosition.z);
		}
	}
	
	
	public void AchievementCompletedHandler()
	{
		SetBadgeNumberTo(levelBadge, levelBadgeNumber, GVar.Instance.achievementAgent.CountUnclaimedAchievements());
	}
	

	
	public void CheckAndUpdateLogBadge()
	{
		SetBadgeNumberTo(logBadge, logBadgeNumber, GVar.Instance.user.CountUnreadBattleLogMessages());
	}
	
	
	public void SetEditorBadgeNumber(int amount)
	{
		SetBadgeNumberTo(editorBadge, editorBadgeNumber, amount);
	}
	
	/**
	 * Send amount = 0 to hide badge
	 */
	public void SetNewBuildingsBadge(int amount)
	{
		// Zero or a negative amount hides both the icon and the number.
		if(amount < 1) {
			newBuildingsBadge.gameObject.SetActive(false);
			newBuildingsBadgeNumber.gameObject.SetActive(false);
		}
		else {
			newBuildingsBadge.gameObject.SetActive(true);
			newBuildingsBadgeNumber.gameObject.SetActive(true);
			newBuildingsBadgeNumber.text	= amount.ToString();
		}
	}

    public void CheckAndUpdateDailyMissionsBadge()
    {
		if(GVar.Instance.user != null && GVar.Instance.user.currentDailyMissionTasks != null){
			if(GVar.Instance.user.currentDailyMissionState == DailyMissionsState.MissionsGenerated){
				// 1000 is 10 or more, so SetBadgeNumberTo shows the exclamation badge with no
				// number.
				SetBadgeNumberTo(dailyMissionsBadge, dailyMissionsBadgeNumber, 1000);
			}
			// started or time ended but still claimable
			else if(GVar.Instance.user.currentDailyMissionState == DailyMissionsState.MissionsStarted ||
				GVar.Instance.user.currentDailyMissionState == DailyMissionsState.MissionsTimeEndedButClaimable){
				// Counts tasks that are completed but not yet claimed.
				int completeNotClaimedMissions = 0;
				for(int i = 0; i < GVar.Instance.user.currentDailyMissionTasks.Count; i++){
					if(GVar.Instance.user.currentDailyMissionTasks[i].IsTaskCompleted() && 
						!GVar.Instance.user.currentDailyMissionTasks[i].isClaimed) 
							completeNotClaimedMissions++;
				}
				SetBadgeNumberTo(dailyMissionsBadge, dailyMissionsBadgeNumber, completeNotClaimedMissions);
			}
			else{
				// Any other mission state clears the badge.
				SetBadgeNumberTo(dailyMissionsBadge, dailyMissionsBadgeNumber, 0);
			}
		}
		else{
			SetBadgeNumberTo(dailyMissionsBadge, dailyMissionsBadgeNumber, 0);
		}
    }
	
	
	public void SetChatBadgeNumber(int amount)
	{
		SetBadgeNumberTo(chatBadge, chatBadgeNumber, amount);
	}
	
	
	public void CheckAndUpdateRankBadge()
	{
		// 999 forces the exclamation badge, while 0 hides it.
		int number = 0;
		
		// Scenario:  View rank 40, but already got 50 when closing battle result. Rank set again to 50 on start.
		//            Then view the battlerank that was seen last time (40), and then "show" the new rank (50) again.
		//            The timer then stops, and the number remains incorrect on the rank badge.
		//            GetBattleTime on both to know if the number should be changed or not.
		if(GVar.Instance.GetBattleTimeOnRank(GVar.Instance.user.battleRank) != GVar.Instance.GetBattleTimeOnRank(GVar.Instance.user.lastSeenBattleRankViewRank))
			number = 999;
		
		SetBadgeNumberTo(rankBadge, rankBadgeNumber, number);
	}
	
	
	/**
	 * If number is below 10,  the normal red badge is used and the number is displayed in it
	 * If number is over or equal to 10,  the exclamation red badge is used without a number
	 * If number is below 1,  the icon is made invisible and the text is cleared
	 */
	private void SetBadgeNumberTo(UISprite badgeIcon, UILabel badgeText, int number)
	{
		// Does nothing if either widget is missing. A hidden badge is only made transparent; its
		// sprite name is not changed.
		if(badgeIcon == null || badgeText == null) return;
		
		if(number < 1) {
			badgeIcon.color		= Color.clear;
			badgeText.text		= string.Empty;
		}
		else if(number < 10) {
			badgeIcon.color			= Color.white;
			badgeIcon.spriteName	= SpriteNameHelper.GetNormalRedBadgeSpriteName();
			badgeText.text			= number.ToString();
		}
		else {
			badgeIcon.color			= Color.white;
			badgeIcon.spriteName	= SpriteNameHelper.GetExclamationRedBadgeSpriteName();
			badgeText.text			= string.Empty;
		}
	}

	
	
	
	private void CreateOrReinitContextMenuButtonTimerText(GameObject but, TimeSpan ts, string textPos)
	{
		// The label used is the child named "Label - " plus textPos. "Top" gets the medal variant.
		// If the label already has a timer, it is re-inited instead of a second one being added.
		SimpleTimer st	= but.transform.FindChild("Label - " + textPos).GetComponent<SimpleTimer>();
		
		if(st == null) {
			st	= but.transform.FindChild("Label - " + textPos).gameObject.AddComponent<SimpleTimer>();
			if(textPos == "Top") st.InitToFinishNowDurationWithMedals(ts);
			else				 st.InitToDuration(ts);
		}
		else {
			if(textPos == "Top") st.ReinitToFinishNowDurationWithMedals(ts);
			else				 st.ReinitToDuration(ts);
		}
	}
	
	
	
	private void RemoveContextMenuButtonTimerIfItExists(GameObject but, string textPos)
	{
		SimpleTimer st	= but.transform.FindChild("Label - " + textPos).GetComponent<SimpleTimer>();
		
		if(st != null) {
			// DestroyImmediate removes the timer at once, so a later CreateOrReinit call in the
			// same frame finds none and creates a new one.
			DestroyImmediate(st);
		}
	}
	
	
	
	
	private UISprite[] GetUISpritesOfThreePartBarOfXpBar(Transform barParent)
	{
		UISprite[] temp	= new UISprite[3];
		
		// Foreground children 1 to 3 map to indices 0 to 2.
		temp[0] = barParent.Find("Foreground - 1").GetComponent<UISprite>();
		temp[1] = barParent.Find("Foreground - 2").GetComponent<UISprite>();
		temp[2] = barParent.Find("Foreground - 3").GetComponent<UISprite>();
		
		return temp;
	}
	
	
	
	public void ShowOrHideWarButton()
	{
		// The button shows only when the user is in an alliance, has a positive war id and the
		// current timestamp is before the war's end time.
		if(GVar.Instance.user.allianceId != 0 && GVar.Instance.user.allianceWarId > 0 && 
				GVar.Instance.timestamp < GVar.Instance.user.GetCurrentWarEndTime()) {
			if(warButton != null) {
				warButton.SetActive(true);
				GameObject t = warButton.transform.Find("Label - WarTimeLeft").gameObject;
				if(t != null){
					GUIHelper.ChangeToAsianFontIfNeeded(t.GetComponent<UILabel>(), asianFontLoader.LoadCorrectAsianFont());
					if(TextManager.IsAsianLanguage()){
						// Asian fonts get tighter letter spacing.
						t.GetComponent<UILabel>().spacingX = -5;
					}
					// The updater is added once; later calls only move its end time.
					if(t.GetComponent<LabelTimeUpdater>() == null){
						t.AddComponent<LabelTimeUpdater>();
						t.GetComponent<LabelTimeUpdater>().Init(GVar.Instance.user.GetCurrentWarEndTime(), false);
					}
					else{
						t.GetComponent<LabelTimeUpdater>().SetNewEndTime(GVar.Instance.user.GetCurrentWarEndTime(), false);
					}
				}
			}
		}
		else {
			if(warButton != null) warButton.SetActive(false);
		}
	}
	
	
	public void ForceDidShopHideContextMenu(bool newValue)
	{
		didShopHideContextMenu	= newValue;
	}
	
	
	
	
	public int GetCurrentlySelectedBuildingId()
	{
		// Returns 0 when no touch clicker exists.
		if(ControllerHelper.touchClicker != null) {
			return ControllerHelper.touchClicker.GetSelectedBuildingId();
		}
		
		return 0;
	}
}
