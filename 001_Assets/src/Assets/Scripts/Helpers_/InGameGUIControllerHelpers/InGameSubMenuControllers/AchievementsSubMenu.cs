/*
 * Builds and maintains a scrolling list of achievement rows cloned from a template, one for each
 * AchievementType except three skipped types. The first PopulateSubMenu creates rows named
 * "Achievement NN" with the two-digit type number, and later populates, update callbacks and claim
 * buttons find rows by that name and redraw them from the achievement agent. After a claim, the
 * row, the overall bar and the bullet sprites are redrawn, and the list centers on the next
 * claimable row one frame later. HandleAchievementUpdate is registered as a change listener on
 * each populate and removed when the menu closes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Responsible for customizing the Achievements SubMenu.
/// </summary>
public class AchievementsSubMenu : SubMenuBase 
{
	/// <summary>
	/// Row template. Clones are added beside it, its parent holds the UIGrid and UICenterOnChild,
	/// and its grandparent holds the UIScrollView. It is active only while rows are being cloned.
	/// </summary>
	public GameObject clonableAchievementListItem;
	
	public UILabel subMenuTitle;
	
	public UILabel overalProgressTitle;
	public UILabel overalProgressValue;	
	public Transform overallProgressBarParent;
	
	public GameObject claimParticleEffectGameObject;
	
	/// <summary>
	/// Rows are built only on the first populate; later populates refresh the existing rows in
	/// place.
	/// </summary>
	private bool isFirstPopulateDone = false;
	
	/// <summary>
	/// Click-throttle timestamp for this submenu's own buttons, updated through ref by
	/// GUIHelper.IsGoodClickTimeFor.
	/// </summary>
	private float achievementSubMenuLastClickTime = 0.0f;
	
	/// <summary>
	/// Reset at the start of every populate so that only the first claimable row met in that pass
	/// can start an automatic scroll.
	/// </summary>
	private bool claimScrollTargetAlreadyFound = false;
	
	/// <summary>
	/// Position of the row being added or refreshed. Odd positions get the light background, and
	/// the scroll thresholds compare against this value.
	/// </summary>
	private int achievementAddIndexHelper = 0;
	
	private readonly int descriptionWrapLimit = 40;
	
	protected override void PopulateSubMenu()
	{
        // The overall count and bar are refreshed on every populate, not only the first.
        UpdateOverallProgress(GVar.Instance.achievementAgent.CountOverallProgress(), GVar.Instance.achievementAgent.CountAllLevels()); 
		
		if (!isFirstPopulateDone)
		{
			claimScrollTargetAlreadyFound = false;
			
			achievementAddIndexHelper = 0;
			
			// The template is switched on so its clones start active, and switched off again once
			// all rows exist.
			clonableAchievementListItem.SetActive(true); 
			foreach(AchievementType at in System.Enum.GetValues(typeof(AchievementType)))
			{
				// These three types get no row, so claims and update callbacks never reach them
				// from this menu.
				if (at == AchievementType.Democracy || at == AchievementType.JointOperations || at == AchievementType.TokenRaider)
				{
					continue;
				}
				
				AchievementItem ai = GVar.Instance.achievementAgent.GetAchievementItem(at);
				
				// Rows at index 1, 3, 5 and so on get the light background sprite.
				AddAchievementToScrollList(at, ai, ((achievementAddIndexHelper % 2) == 1));				
				
				++achievementAddIndexHelper;
			}
			clonableAchievementListItem.SetActive(false);


            // After cloning, the grid lays out the rows and the scroll view, which is the
            // template's grandparent, is reset to its start position.
            clonableAchievementListItem.transform.parent.GetComponent<UIGrid>().Reposition();
            clonableAchievementListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();

			GUIHelper.ChangeToAsianFontIfNeeded(subMenuTitle, parentScript.asianFontLoader.LoadCorrectAsianFont());
			subMenuTitle.text = TextManager.GetText("ACHIEVEMENTS_TOPIC");
			
			GUIHelper.ChangeToAsianFontIfNeeded(overalProgressTitle, parentScript.asianFontLoader.LoadCorrectAsianFont());
			overalProgressTitle.text = TextManager.GetText("OVERALL_PROGRESS_COLON");
				
			isFirstPopulateDone = true;			
		}
		else
		{
			claimScrollTargetAlreadyFound = false;
			
			achievementAddIndexHelper = 0;
			
			// Children whose names start with Achievement are treated as rows and redrawn from
			// current agent data. The counter follows their order for the scroll thresholds.
			foreach(Transform child in clonableAchievementListItem.transform.parent.transform)
			{
				if (child.name.StartsWith("Achievement"))
				{
					UpdateAchievementInScrollList(child);	

					++achievementAddIndexHelper;
				}
			}
		}
		
		// Registered on every populate. The close paths and clearDelegate remove it with a new
		// delegate for the same method and instance, which C# delegate equality treats as equal.
		GVar.Instance.achievementAgent.AddChangeLister(new AchievementIncreaseHandler(HandleAchievementUpdate));
	}


    /// <summary>
    /// Finds the row by its name prefix (for example, type 7 matches "Achievement 07") and redraws
    /// it. Types without a row are ignored.
    /// </summary>
    public void HandleAchievementUpdate(AchievementType at)
    {
        foreach (Transform child in clonableAchievementListItem.transform.parent.transform)
        {
			if (child.name.StartsWith("Achievement " + ((int)at).ToString("D2")))
			{
            	UpdateAchievementInScrollList(child);		
			}
        }
    }
	
	public void clearDelegate(){		
		GVar.Instance.achievementAgent.RemoveChangeLister(new AchievementIncreaseHandler(HandleAchievementUpdate));
	}
	
	/// <summary>
	/// Opens this submenu from the HUD. It is ignored while the tutorial is running and throttled
	/// with the parent's HUD timestamp, and it first resets a selected building and cancels an open
	/// OK/Cancel prompt.
	/// </summary>
	public void AchievementButtonClicked()
	{
			if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started) 
			{
				return;
			}
		
		if (!GUIHelper.IsGoodClickTimeFor(ref parentScript.mainHudLastClickTime))
			return;
		
        if (ControllerHelper.touchClicker != null)
        {
            ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
        }

		parentScript.PressCancelIfOkAndCancelIsOpen();

		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Achievements);	
	}
	
	/// <summary>
	/// The caller is the claim button, so its parent is the row whose name carries the type.
	/// </summary>
	public void ClaimButtonClicked(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref achievementSubMenuLastClickTime))
			return;

		string name = caller.transform.parent.name;
		if (name.Contains("Achievement"))
		{
			// "Achievement 07" splits into "Achievement" and "07", and int.Parse then gives type
			// 7.
			string[] achievementCategory = name.Split(' ');
			AchievementType at = (AchievementType)(int.Parse(achievementCategory[1]));
			ClaimButtonAction(at, caller.transform.parent);

			// Jump to next affordable item
			foreach(Transform child in clonableAchievementListItem.transform.parent.transform)
			{
				if (child.name.StartsWith("Achievement"))
				{
					achievementCategory = child.name.Split(' ');
					at = (AchievementType)(int.Parse(achievementCategory[1]));
					AchievementItem achievementItem = GVar.Instance.achievementAgent.GetAchievementItem(at);
					// Scrolls to the first claimable row in child order, which can be the row just
					// claimed if it still has a claimable level. If no row is claimable, no scroll
					// happens.
					if (achievementItem.IsPossibleToClaim())
					{
						StartCoroutine(ScrollToItemAfterWait(child));
						break;
					}
				}
			}			
		}
		
	}	
	
	public void GameCenterButtonClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref achievementSubMenuLastClickTime))
			return;
	}
	
	/// <summary>
	/// Closes the submenu: calls the parent's AchievementCompletedHandler, stops listening for
	/// changes and returns to the Basic HUD state.
	/// </summary>
	public void CloseAchievementsButtonClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref achievementSubMenuLastClickTime))
			return;

		parentScript.AchievementCompletedHandler();
		GVar.Instance.achievementAgent.RemoveChangeLister(new AchievementIncreaseHandler(HandleAchievementUpdate));

		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);	
	}	

	#region Private functions
	
	/// <summary>
	/// Clones the template for one type, names it for later lookup, fills the localized labels and
	/// picks one of four layouts based on whether max level is reached and whether a claim is
	/// possible.
	/// </summary>
	private void AddAchievementToScrollList(AchievementType at, AchievementItem ai, bool differentBG)
	{		
		GameObject achievementParent = NGUITools.AddChild(clonableAchievementListItem.transform.parent.gameObject, clonableAchievementListItem);
		achievementParent.name = "Achievement " + ((int)at).ToString("D2");
		
		GUIHelper.ChangeToAsianFontIfNeeded(achievementParent.transform.Find("Label - Title").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		achievementParent.transform.Find("Label - Title").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedAchievementString(at, ai.GetCurrentLevel()); 
		
		GUIHelper.ChangeToAsianFontIfNeeded(achievementParent.transform.Find("Label - Description").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		// The localized description is a format string whose {0} receives the current unclaimed
		// level limit, spaced by StringHelper.
		achievementParent.transform.Find("Label - Description").GetComponent<UILabel>().text = string.Format(LocalizationHelper.GetLocalizedAchievementDescriptionString(at, ai.GetCurrentLevel()), StringHelper.GetSpaceToResourceAmount(ai.GetCurrentUnclaimedLevelLimit()));
		
		GUIHelper.ChangeToAsianFontIfNeeded(achievementParent.transform.Find("Label - Progress").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		achievementParent.transform.Find("Label - Progress").GetComponent<UILabel>().text = TextManager.GetText("PROGRESS_COLON");	

		GUIHelper.ChangeToAsianFontIfNeeded(achievementParent.transform.Find("Button - Claim/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		achievementParent.transform.Find("Button - Claim/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_CLAIM_REWARD");	
		
		GUIHelper.ChangeToAsianFontIfNeeded(achievementParent.transform.Find("RewardParent/Label - Reward").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		achievementParent.transform.Find("RewardParent/Label - Reward").GetComponent<UILabel>().text = TextManager.GetText("REWARD_COLON");	
		
		UpdateAchievementLevel(achievementParent.transform.Find("Label - Level").GetComponent<UILabel>(), ai.GetLevelsClaimed());
		
		if (differentBG)
		{
			achievementParent.transform.Find("Sprite - Bg").GetComponent<UISprite>().spriteName = "HD_achievements_BG_light";
		}
		
		// Below max level the reward is shown. An unclaimable row hides the claim button and shows
		// progress; a claimable one also wraps its description and may become the scroll target.
		if (!ai.IsMaxLevelReached())
		{
			UpdateAchievementReward(achievementParent.transform.Find("RewardParent/Label - MedalAmount").GetComponent<UILabel>(), achievementParent.transform.Find("RewardParent/Label - XpAmount").GetComponent<UILabel>(), ai);

			if (!ai.IsPossibleToClaim())
			{				
				GUIHelper.TurnButtonToInvisible(achievementParent.transform.Find("Button - Claim").gameObject);				
				UpdateAchievementProgress(achievementParent.transform.Find("Label - ProgressValue").GetComponent<UILabel>(), achievementParent.transform.Find("Progress Bar"), ai.GetCurrentCounter(), ai.GetCurrentUnclaimedLevelLimit());
				
			}
			else
			{
				UpdateAchievementProgress(achievementParent.transform.Find("Label - ProgressValue").GetComponent<UILabel>(), achievementParent.transform.Find("Progress Bar"), ai.GetCurrentCounter(), ai.GetCurrentUnclaimedLevelLimit());
				achievementParent.transform.Find("Label - Description").GetComponent<UILabel>().text = WrapTextIfNeeded(achievementParent.transform.Find("Label - Description").GetComponent<UILabel>().text);
				
				if (!claimScrollTargetAlreadyFound)
				{
					// Rows at index 0 or 1 don't scroll the list here, yet they still mark the
					// target as found, so no later row in this pass scrolls either.
					if (achievementAddIndexHelper > 1)
						StartCoroutine(ScrollToItemAfterWait(achievementParent.transform));
						
					claimScrollTargetAlreadyFound = true;
				}
			}
		}
		else
		{
			// At max level with nothing to claim, the row is finished: reward and button are
			// deactivated, the bar and Progress label are made transparent, and the value text is
			// emptied.
			if (!ai.IsPossibleToClaim())
			{
				achievementParent.transform.Find("RewardParent").gameObject.SetActive(false);	
				achievementParent.transform.Find("Button - Claim").gameObject.SetActive(false);	
				TurnProgressBarInvisible(achievementParent.transform.Find("Progress Bar"));
				
				achievementParent.transform.Find("Label - Progress").GetComponent<UILabel>().color = Color.clear;
				achievementParent.transform.Find("Label - ProgressValue").GetComponent<UILabel>().text = string.Empty;
			}
			else
			{
				// At max level but still claimable, the last reward and its progress are shown;
				// here the scroll threshold is an index above 2.
				UpdateAchievementProgress(achievementParent.transform.Find("Label - ProgressValue").GetComponent<UILabel>(), achievementParent.transform.Find("Progress Bar"), ai.GetCurrentCounter(), ai.GetCurrentUnclaimedLevelLimit());
                achievementParent.transform.Find("Label - Description").GetComponent<UILabel>().text = WrapTextIfNeeded(achievementParent.transform.Find("Label - Description").GetComponent<UILabel>().text);
				UpdateAchievementReward(achievementParent.transform.Find("RewardParent/Label - MedalAmount").GetComponent<UILabel>(), achievementParent.transform.Find("RewardParent/Label - XpAmount").GetComponent<UILabel>(), ai);
				
				if (!claimScrollTargetAlreadyFound)
				{
					if (achievementAddIndexHelper > 2)
						StartCoroutine(ScrollToItemAfterWait(achievementParent.transform));
						
					claimScrollTargetAlreadyFound = true;
				}
				
			}
		}
		
		// Bullets for claimed levels are lit without animation while the row is built.
		EnableBullets(achievementParent.transform.Find("BulletParent"), ai.GetLevelsClaimed() , false);
	}
	
	/// <summary>
	/// Redraws an existing row. The type is parsed from the row name, a possible claim takes
	/// precedence over max level, and otherwise only the progress is updated.
	/// </summary>
	private void UpdateAchievementInScrollList(Transform achievementParent)
	{
        string[] achievementCategory = achievementParent.name.Split(' ');
        AchievementType at = (AchievementType)(int.Parse(achievementCategory[1]));

        AchievementItem currentAchievement = GVar.Instance.achievementAgent.GetAchievementItem(at);

		achievementParent.Find("Label - Title").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedAchievementString(at, currentAchievement.GetCurrentLevel());
		achievementParent.Find("Label - Description").GetComponent<UILabel>().text = string.Format(LocalizationHelper.GetLocalizedAchievementDescriptionString(at, currentAchievement.GetCurrentLevel()), currentAchievement.GetCurrentUnclaimedLevelLimit());

		if (currentAchievement.IsPossibleToClaim())
		{
			// Claim mode only makes the button visible; the reward labels keep the values written
			// when the row was built or last claimed.
			TurnAchievementToClaimMode(achievementParent);
			
			achievementParent.Find("Label - Description").GetComponent<UILabel>().text = WrapTextIfNeeded(string.Format(LocalizationHelper.GetLocalizedAchievementDescriptionString(at, currentAchievement.GetCurrentLevel()), currentAchievement.GetCurrentUnclaimedLevelLimit()));
			
			if (!claimScrollTargetAlreadyFound)
			{
				if (achievementAddIndexHelper > 2)
					StartCoroutine(ScrollToItemAfterWait(achievementParent.transform));
					
				claimScrollTargetAlreadyFound = true;
			}
			
			UpdateAchievementProgress(achievementParent.transform.Find("Label - ProgressValue").GetComponent<UILabel>(), achievementParent.transform.Find("Progress Bar"), currentAchievement.GetCurrentCounter(), currentAchievement.GetCurrentUnclaimedLevelLimit());
		}
		else if (currentAchievement.IsMaxLevelReached())
		{
			// Finished achievement: same hiding as the build path, except that the progress bar is
			// deactivated instead of made transparent.
			achievementParent.Find("RewardParent").gameObject.SetActive(false);
			achievementParent.Find("Button - Claim").gameObject.SetActive(false);
				achievementParent.Find("Label - ProgressValue").GetComponent<UILabel>().text = string.Empty;
			achievementParent.Find("Progress Bar").gameObject.SetActive(false);
			achievementParent.Find("Label - Progress").GetComponent<UILabel>().color = Color.clear;
		}
		else
		{
			UpdateAchievementProgress(achievementParent.transform.Find("Label - ProgressValue").GetComponent<UILabel>(), achievementParent.transform.Find("Progress Bar"), currentAchievement.GetCurrentCounter(), currentAchievement.GetCurrentUnclaimedLevelLimit());
		}
	}
	
	/// <summary>
	/// Claims one level. Only if the agent reports success does it redraw the row, the overall
	/// count and the bullets, then show a medal notification.
	/// </summary>
	private void ClaimButtonAction(AchievementType at, Transform achievementParent)
	{
		// Read before ClaimAchievement so the notification shows the medal amount as it stood
		// before the claim.
		int i = GVar.Instance.achievementAgent.GetAchievementItem(at).GetCurrentUncollectedMedalReward();
		
		if (GVar.Instance.achievementAgent.ClaimAchievement(at))
		{
            UpdateOverallProgress(GVar.Instance.achievementAgent.CountOverallProgress(), GVar.Instance.achievementAgent.CountAllLevels()); 

            AchievementItem currentAchievement = GVar.Instance.achievementAgent.GetAchievementItem(at);

			UpdateAchievementLevel(achievementParent.transform.Find("Label - Level").GetComponent<UILabel>(), currentAchievement.GetLevelsClaimed());
			achievementParent.transform.Find("Label - Description").GetComponent<UILabel>().text = string.Format(LocalizationHelper.GetLocalizedAchievementDescriptionString(at, currentAchievement.GetCurrentLevel()), currentAchievement.GetCurrentUnclaimedLevelLimit());

			Transform bulletParent = achievementParent.transform.Find("BulletParent");
			// doTween true animates the newest bullet and plays the claim effect and sound.
			EnableBullets(bulletParent, currentAchievement.GetLevelsClaimed() , true);
			
			// The state after the claim picks the layout. Below max level the reward is refreshed
			// and, if nothing more is claimable, the row returns to progress mode. At max level
			// the row is either finished and hidden or still claimable.
			if (!currentAchievement.IsMaxLevelReached())
			{
				UpdateAchievementReward(achievementParent.transform.Find("RewardParent/Label - MedalAmount").GetComponent<UILabel>(), achievementParent.transform.Find("RewardParent/Label - XpAmount").GetComponent<UILabel>(), currentAchievement);

				if (currentAchievement.IsPossibleToClaim())
				{
					UpdateAchievementProgress(achievementParent.transform.Find("Label - ProgressValue").GetComponent<UILabel>(), achievementParent.transform.Find("Progress Bar"), currentAchievement.GetCurrentCounter(), currentAchievement.GetCurrentUnclaimedLevelLimit());
				}
				else
				{
					TurnAchievementToProgressMode(achievementParent);
					UpdateAchievementProgress(achievementParent.transform.Find("Label - ProgressValue").GetComponent<UILabel>(), achievementParent.transform.Find("Progress Bar"), currentAchievement.GetCurrentCounter(), currentAchievement.GetCurrentUnclaimedLevelLimit());
				}
			}
			else
			{
				if (!currentAchievement.IsPossibleToClaim())
				{
					achievementParent.transform.Find("RewardParent").gameObject.SetActive(false);	
					achievementParent.transform.Find("Button - Claim").gameObject.SetActive(false);	
					
					achievementParent.transform.Find("Label - ProgressValue").GetComponent<UILabel>().text = string.Empty;
					
					achievementParent.transform.Find("Progress Bar").gameObject.SetActive(false);	
					
					achievementParent.transform.Find("Label - Progress").GetComponent<UILabel>().color = Color.clear;
				}
				else
				{
					UpdateAchievementReward(achievementParent.transform.Find("RewardParent/Label - MedalAmount").GetComponent<UILabel>(), achievementParent.transform.Find("RewardParent/Label - XpAmount").GetComponent<UILabel>(), currentAchievement);
					UpdateAchievementProgress(achievementParent.transform.Find("Label - ProgressValue").GetComponent<UILabel>(), achievementParent.transform.Find("Progress Bar"), currentAchievement.GetCurrentCounter(), currentAchievement.GetCurrentUnclaimedLevelLimit());
				}
			}
			
			parentScript.ShowPositiveNotificationText(string.Format(TextManager.GetText("YOU_GOT_MEDALS"), i) , typeof(InGameGUIController).Name, ColorHelper.positivePopupText);	
		}
	}
	
	/// <summary>
	/// Same teardown as CloseAchievementsButtonClicked, without the click throttle.
	/// </summary>
	private void ExitAfterClaiming()
	{
		parentScript.AchievementCompletedHandler();
		
		GVar.Instance.achievementAgent.RemoveChangeLister(new AchievementIncreaseHandler(HandleAchievementUpdate));
		
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);	
	}
	private void SubmitAchievementToSocialNetwork(AchievementType at)
	{
	}
	#endregion //Private functions
	
	#region Private functions
		
	/// <summary>
	/// Shows up to three bullet sprites named Bullet1 to Bullet3: the first bulletAmount are white
	/// and the rest transparent. Example: 2 lights Bullet1 and Bullet2 and clears Bullet3.
	/// </summary>
	private void EnableBullets(Transform bulletParent, byte bulletAmount, bool doTween)
	{	
		// Values above 3 are capped so the lookups stay within the three sprites.
		if (bulletAmount > 3)
			bulletAmount = 3;
		
		for (byte i = 1; i <= bulletAmount; i++)
		{
			bulletParent.Find("Sprite - Bullet" + i).GetComponent<UISprite>().color = Color.white;
		}

		for (int i = bulletAmount + 1; i < 4; i++)
		{
			bulletParent.Find("Sprite - Bullet" + i).GetComponent<UISprite>().color = Color.clear;
		}
        
		if (!doTween)
			return;
		
		// The newest lit bullet. With 0 claimed levels this looks for Bullet0, and the animation
		// runs only if such a child exists.
		Transform currentBullet = bulletParent.Find("Sprite - Bullet" + bulletAmount);

		if (currentBullet != null)
		{
			// The bullet starts transparent at four times its size, then shrinks back over 0.3 s
			// and fades in over 0.1 s.
			Color c = Color.white;
			c.a = 0f;
			currentBullet.GetComponent<UISprite>().color = c;
			
			Vector3 originalScale = currentBullet.localScale;
			currentBullet.localScale = originalScale * 4.0f;
			
			TweenScale.Begin(currentBullet.gameObject, 0.3f, originalScale);
			TweenAlpha.Begin(currentBullet.gameObject, 0.1f, 1.0f);
			
			// A clone of the particle template is placed at the bullet, and SetActive(true) makes
			// it active whatever the template's own state.
			GameObject claimEffect = (GameObject) GameObject.Instantiate(claimParticleEffectGameObject, currentBullet.position, claimParticleEffectGameObject.transform.rotation);
			claimEffect.SetActive(true);
			
			if (ControllerHelper.soundManager != null)
				ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.ClaimReward);
		}
		

	}
	
	/// <summary>
	/// Shows "current/max" and fills the bar by their ratio; for example, 12 of 48 gives "12/48"
	/// and 0.25. The division is in float, so a max of 0 gives NaN or infinity rather than an
	/// exception.
	/// </summary>
	private void UpdateOverallProgress(byte current, byte max)
	{
		overalProgressValue.text = current + "/" + max;
		
		GUIHelper.SetValueForThreePartBar(GetUISpritesOfThreePartBar(overallProgressBarParent), (float)current / (float)max);		
	}
	
	/// <summary>
	/// Same as UpdateOverallProgress, but with StringHelper spacing and " / " between the amounts.
	/// </summary>
	private void UpdateAchievementProgress(UILabel label, Transform barParent, int current, int max)
	{
		label.text = StringHelper.GetSpaceToResourceAmount(current) + " / " + StringHelper.GetSpaceToResourceAmount(max);	
		
		GUIHelper.SetValueForThreePartBar(GetUISpritesOfThreePartBar(barParent), (float)current / (float)max);		
	}
	
	/// <summary>
	/// Hides the bar by making every UISprite under it, including its own, transparent; the objects
	/// stay active.
	/// </summary>
	private void TurnProgressBarInvisible(Transform bar)
	{
		Transform[] childArray = bar.GetComponentsInChildren<Transform>();
	
		for (int i = 0; i < childArray.Length; i++)
		{
			if (childArray[i].GetComponent<UISprite>() != null)
			{
				childArray[i].GetComponent<UISprite>().color = Color.clear;
			}
		}
	}
	
	private void TurnProgressBarVisible(Transform bar)
	{
		Transform[] childArray = bar.GetComponentsInChildren<Transform>();
	
		for (int i = 0; i < childArray.Length; i++)
		{
			if (childArray[i].GetComponent<UISprite>() != null)
			{
				childArray[i].GetComponent<UISprite>().color = Color.white;
			}
		}
	}
	
	private void TurnAchievementToClaimMode(Transform achievementParent)
	{
		GUIHelper.TurnButtonToVisible(achievementParent.transform.Find("Button - Claim").gameObject);
	}
	
	/// <summary>
	/// Reverses claim mode: hides the claim button and makes the bar and Progress label visible
	/// again.
	/// </summary>
	private void TurnAchievementToProgressMode(Transform achievementParent)
	{
		GUIHelper.TurnButtonToInvisible(achievementParent.transform.Find("Button - Claim").gameObject);
		
		TurnProgressBarVisible(achievementParent.transform.Find("Progress Bar"));
		
		achievementParent.transform.Find("Label - Progress").GetComponent<UILabel>().color = Color.white;
	}
	
	/// <summary>
	/// Shows claimed levels out of 3, capped at 3, for example "2/3".
	/// </summary>
	private void UpdateAchievementLevel(UILabel levelText, byte claimedLevel)
	{
        if (claimedLevel > 3)
            claimedLevel = 3;

		levelText.text = claimedLevel + "/" + 3;	
	}
	
	/// <summary>
	/// Each label shows the amount followed by " x ", for example "50 x ".
	/// </summary>
	private void UpdateAchievementReward(UILabel medalText, UILabel xpText, AchievementItem ai)
	{
		medalText.text = ai.GetCurrentUncollectedMedalReward().ToString() + " x ";
		xpText.text = ai.GetCurrentUncollectedXpReward().ToString() + " x ";
	}
	
	/// <summary>
	/// Inserts at most one newline, just after the index that StringHelper.FindIndexForNewLine
	/// returns for the limit. Strings of 40 characters or fewer come back unchanged.
	/// </summary>
	private string WrapTextIfNeeded(string inputString)
	{
		if (inputString.Length > descriptionWrapLimit)
		{
			int index = StringHelper.FindIndexForNewLine(inputString, descriptionWrapLimit) + 1;
			inputString = inputString.Insert(index, "\n");
		}
		
		return inputString;
	}
	
	/// <summary>
	/// The three foreground segments, in order, that GUIHelper.SetValueForThreePartBar fills from
	/// the progress ratio.
	/// </summary>
	private UISprite[] GetUISpritesOfThreePartBar(Transform barParent)
	{
		UISprite[] uiArray = new UISprite[3];
			
		uiArray[0] = barParent.Find("Foreground - 1").GetComponent<UISprite>();
		uiArray[1] = barParent.Find("Foreground - 2").GetComponent<UISprite>();
		uiArray[2] = barParent.Find("Foreground - 3").GetComponent<UISprite>();
		
		return uiArray;
	}
	
	/// <summary>
	/// Waits one frame before centering, then enables UICenterOnChild just for this move and gives
	/// it a finished callback.
	/// </summary>
	private IEnumerator ScrollToItemAfterWait(Transform scrollTarget)
	{
		yield return null;
		
        UICenterOnChild uicoc = clonableAchievementListItem.transform.parent.GetComponent<UICenterOnChild>();
		
        if (uicoc != null)
        {
			uicoc.enabled = true;
            uicoc.onFinished = new SpringPanel.OnFinished(DisableUIOnCenterWithPhone);
            uicoc.CenterOn(scrollTarget);
        }
	}

    /// <summary>
    /// Runs when the centering spring finishes and turns UICenterOnChild off again, so it stays
    /// disabled between automatic scrolls.
    /// </summary>
    private void DisableUIOnCenterWithPhone()
    {
        UICenterOnChild uicoc = clonableAchievementListItem.transform.parent.GetComponent<UICenterOnChild>();

        if (uicoc != null)
        {
            uicoc.enabled = false;
        }
    }
	
	#endregion //Private functions
}
