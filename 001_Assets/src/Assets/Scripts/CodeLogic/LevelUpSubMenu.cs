using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Base;

/// <summary>
/// Full-screen popup in one of three modes. Call SetLevelUpMode before the menu populates, because
/// PopulateSubMenu branches on the stored mode.
/// </summary>
public class LevelUpSubMenu : SubMenuBase
{
	public enum LevelUpMode
	{
		Level,
		Hq,
		Warmaster
	}
	
	public GameObject levelUpPart;
	public GameObject hqPart;
	public GameObject warmasterPart;
	public UILabel titleLevelUpLabel;
	public UILabel titleHqLabel;
	public UILabel unlocksLabel;
	public UILabel tapAnywhereLabel;
	public UISprite numberx1;
	public UISprite number1y;
	public GameObject badgeAndNumberParent;
	public GameObject iconParent;
	public GameObject buildingScroll;
	public GameObject levelUpGlowParent;
	public GameObject levelUpParticleToSpawn;
	private GameObject clonableBuildingListItem;
	
	private LevelUpMode ourLevelUpMode;

	private readonly float safetyTimeForClosingTouch = .3f; //to avoid pressing the shop thing behind in the 0.3f seconds
	private float firstPossibleClosingTime;
	
	private GameObject levelUpParticleHolder;
	private Vector3 LevelUpParentStartLocalPos;
	
	private readonly float badgeAndlevelUpNumberScaleTime = .25f;
	private readonly float backgroundGlowFadeTime = .4f;
	private readonly Vector3 badgeAndNumberAnimationLocalStartScale = new Vector3(.01f,.01f,.01f);
	
	
	void Start ()
	{
		// The "Item 0" template is cloned for each unlock row and stays inactive between uses.
		clonableBuildingListItem = buildingScroll.transform.Find("UIGrid/Item 0").gameObject;
		LevelUpParentStartLocalPos = levelUpPart.transform.localPosition;
	}
	
	public void SetLevelUpMode(LevelUpMode newMode){
		ourLevelUpMode = newMode;
	}
	
	protected override void PopulateSubMenu ()
	{
		// Remove rows, icons, particles and the glow from the previous show, so repeated level-ups
		// don't stack them.
		ClearPreviousItems();
		if(ourLevelUpMode == LevelUpMode.Level){
			levelUpPart.SetActive(true);
			hqPart.SetActive(false);
			warmasterPart.SetActive(false);
			
			GUIHelper.ChangeToAsianFontIfNeeded(titleLevelUpLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			titleLevelUpLabel.text = TextManager.GetText("ACHIEVEMENT_NAME_LevelUp");
			
			UpdateLevelNumber(GVar.Instance.user.level);
			
			bool foundUpgrades = UpdateHqScrollList(GVar.Instance.GetDecorationsThatExperienceLevelOpens(GVar.Instance.user.level));
			
			// With no unlock list, the block moves down a tenth of the screen height to fill the
			// gap, e.g. 1080 px gives 108.
			if(foundUpgrades){
				levelUpPart.transform.localPosition = LevelUpParentStartLocalPos;
			}
			else{
				levelUpPart.transform.localPosition = LevelUpParentStartLocalPos - new Vector3(0, UnityEngine.Screen.height/10f, 0);
			}
			
			// A level 1 HQ is created only to take its Part_Glow_Info child. The glow is moved
			// under levelUpGlowParent and the building is destroyed.
			GameObject baseBuilding = Functions.InstantiateBuildingToUI(Vector3.zero, BuildingType.HQ, 1);
			if(baseBuilding != null)
			{
				// Setting transform.parent keeps the world transform and changes localScale, so
				// the scale is saved and restored after reparenting.
				Vector3 savedBaseBuildingScale = baseBuilding.transform.localScale;
				baseBuilding.transform.parent = levelUpGlowParent.transform; //yes we have to set parent then position and scale
				baseBuilding.transform.localPosition = Vector3.zero;
				baseBuilding.transform.localScale = savedBaseBuildingScale;
				baseBuilding.transform.localScale *= GVar.Instance.scaleFactorBuildingInfoUISprite;
				if(AspectRatioHelper.IsUIRootIphoneHeight())
				{
					baseBuilding.transform.localPosition *= AspectRatioHelper.phonePadHeightRatio;
					baseBuilding.transform.localScale *= .5f;
				}
				if(baseBuilding.transform.Find("Part_Glow_Info")!=null)
				{
					baseBuilding.transform.Find("Part_Glow_Info").gameObject.SetActive(true);
					baseBuilding.transform.Find("Part_Glow_Info").parent = levelUpGlowParent.transform; 
					// Alpha starts at 0 so the tween in LevelUpAnimationRoutine fades the glow in
					// from invisible.
					levelUpGlowParent.transform.Find("Part_Glow_Info/Texture01").GetComponent<UISprite>().alpha = 0;
					levelUpGlowParent.transform.Find("Part_Glow_Info/Texture02").GetComponent<UISprite>().alpha = 0;
				}
				// Kept hidden until the show animation ends, when LevelUpAnimationRoutine turns it
				// on.
				levelUpGlowParent.SetActive(false);
				
				Destroy(baseBuilding);
			}
			
			// Badge and number start at 0.01 scale, so the "level_up" animation grows them from
			// almost nothing.
			badgeAndNumberParent.transform.localScale = badgeAndNumberAnimationLocalStartScale;
			
			// The level is marked as seen locally every time, but the server is told only in
			// network mode.
			GVar.Instance.user.lastLevelUpLevel = GVar.Instance.user.level; //backend stuff
			if(GVar.Instance.loadFromNet) {
				NetClient.SendCommand("XpLevelUpSeen");
			}
		}
		else if(ourLevelUpMode == LevelUpMode.Hq){
			levelUpPart.SetActive(false);
			hqPart.SetActive(true);
			warmasterPart.SetActive(false);
			
			byte newLevel = GVar.Instance.playerBase.GetHQ().level;
			
			GUIHelper.ChangeToAsianFontIfNeeded(titleHqLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
			titleHqLabel.text = string.Format(TextManager.GetText("HQ_LEVEL_UP_TITLE"), newLevel);
			
			UpdateHqScrollList(GVar.Instance.GetBuildingsThatHqUpgradeOpens(newLevel));
			
			GameObject hqBuilding = Functions.InstantiateBuildingToUI(Vector3.zero, BuildingType.HQ, newLevel);
			if(hqBuilding != null)
			{
				Vector3 hqBuildingScale = hqBuilding.transform.localScale;
				hqBuilding.transform.parent = iconParent.transform; //yes we have to set parent then position and scale
				hqBuilding.transform.localPosition = Vector3.zero;
				hqBuilding.transform.localScale = hqBuildingScale;
				hqBuilding.transform.localScale *= GVar.Instance.scaleFactorBuildingInfoUISprite;
				if(hqBuilding.transform.Find("Part_Glow_Info")!=null)
				{
					hqBuilding.transform.Find("Part_Glow_Info").gameObject.SetActive(true);
				}
				if(AspectRatioHelper.IsUIRootIphoneHeight())
				{
					hqBuilding.transform.localPosition *= AspectRatioHelper.phonePadHeightRatio;
					hqBuilding.transform.localScale *= .5f;
				}
			}
			
			GVar.Instance.user.lastHqLevelUpLevel = newLevel; //backend stuff
			if(GVar.Instance.loadFromNet) {
				NetClient.SendCommand("HqLevelUpSeen");
			}
		}
		else if(ourLevelUpMode == LevelUpMode.Warmaster){
			levelUpPart.SetActive(false);
			hqPart.SetActive(false);
			warmasterPart.SetActive(true);
			
			// Null clears the unlocks label and adds no rows.
			UpdateHqScrollList(null);
			
			GUIHelper.ChangeToAsianFontIfNeeded(warmasterPart.transform.Find("Label - Topic").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			GUIHelper.ChangeToAsianFontIfNeeded(warmasterPart.transform.Find("Label - Description").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			warmasterPart.transform.Find("Label - Topic").GetComponent<UILabel>().text = ColorHelper.ColorToNguiHex(ColorHelper.warMasterForBlackBGColor)+TextManager.GetText("WARMASTER");
			warmasterPart.transform.Find("Label - Description").GetComponent<UILabel>().text = TextManager.GetText("WARMASTER_WIN_DESCRIPTION");
			
			if(GVar.Instance.loadFromNet) {
				NetClient.SendCommand("WarmasterSeen");
			}
		}
		
		// Uses real time, so timeScale does not affect it. A tap within 0.3 s of populating is
		// ignored by CloseLevelUpButtonClicked.
		firstPossibleClosingTime = Time.realtimeSinceStartup + safetyTimeForClosingTouch;
		
	}
	
	/// <summary>
	/// The particles are spawned stopped at the units digit. The sound plays halfway through the
	/// badge scale (0.125 s) and the particles start at its end (0.25 s).
	/// </summary>
	private IEnumerator LevelUpAnimationRoutine(){
		
		levelUpParticleHolder = Instantiate(levelUpParticleToSpawn, Vector3.zero, levelUpParticleToSpawn.transform.rotation) as GameObject;
		if(levelUpParticleHolder != null)
		{
			levelUpParticleHolder.transform.parent = levelUpPart.transform;
			levelUpParticleHolder.transform.position = number1y.transform.position;
			levelUpParticleHolder.transform.localScale = Vector3.one;
			levelUpParticleHolder.GetComponent<ParticleSystem>().Stop(true);
		}
		
		levelUpGlowParent.SetActive(true); //for glow and also for blur, but only accessed when it needed, because it would interfere with shop etc
		
		// for only fadeing in and fadeing out of the background glow
		TweenAlpha ta1 = TweenAlpha.Begin(levelUpGlowParent.transform.Find("Part_Glow_Info/Texture01").gameObject, backgroundGlowFadeTime,1f);
		ta1.from=0;
		ta1.to=1;
		TweenAlpha ta2 = TweenAlpha.Begin(levelUpGlowParent.transform.Find("Part_Glow_Info/Texture02").gameObject, backgroundGlowFadeTime,1f);
		ta2.from=0;
		ta2.to=1;
		
		badgeAndNumberParent.GetComponent<Animation>().Play("level_up");
		badgeAndNumberParent.transform.Find("Sprite - Badge").GetComponent<Animation>().Play("level_up_fade");
		number1y.GetComponent<Animation>().Play("level_up_fade");
		numberx1.GetComponent<Animation>().Play("level_up_fade");
		
		yield return new WaitForSeconds(badgeAndlevelUpNumberScaleTime/2f);
		
		if(ControllerHelper.soundManager != null) {
			ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.LevelUpBig);
		}
		
		yield return new WaitForSeconds(badgeAndlevelUpNumberScaleTime/2f);
		
		if(levelUpParticleHolder != null)
		{
			levelUpParticleHolder.GetComponent<ParticleSystem>().Play(true);
		}
	}
	
	private IEnumerator HqLevelUpAnimationRoutine(){
		
		yield return new WaitForSeconds(.01f);
		
		if(ControllerHelper.soundManager != null) {
			ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.LevelUpBig);
		}
	}
	
	protected override void DoAdditionalStepsAfterShowAnimationIsDone ()
	{
		if(ourLevelUpMode == LevelUpMode.Level){
			StartCoroutine(LevelUpAnimationRoutine());
		}
		else if(ourLevelUpMode == LevelUpMode.Hq){
			StartCoroutine(HqLevelUpAnimationRoutine());
		}
	}
	
	/// <summary>
	/// Digits are drawn from separate sprites: numberx1 holds the tens and number1y the units, e.g.
	/// 27 gives 2 and 7. Below 10, the tens sprite is blanked and the units sprite is centred.
	/// </summary>
	private void UpdateLevelNumber(int newNumber)
	{
		
		if(newNumber < 10)
		{
			numberx1.spriteName = string.Empty;
			// The scale is saved before MakePixelPerfect and restored after it, so only the sprite
			// size follows the art.
			Vector3 prevScale = number1y.transform.localScale;
			number1y.spriteName = SpriteNameHelper.GetCasualNumberSprite(newNumber);
			number1y.pivot = UIWidget.Pivot.Center;
			number1y.transform.localPosition = new Vector3(0, number1y.transform.localPosition.y,0);
			number1y.MakePixelPerfect();
			number1y.transform.localScale = prevScale;
		}
		else
		{
			Vector3 prevScale = numberx1.transform.localScale;
			numberx1.spriteName = SpriteNameHelper.GetCasualNumberSprite(newNumber/10);
			numberx1.MakePixelPerfect();
			numberx1.transform.localScale = prevScale;
			numberx1.transform.localPosition = new Vector3(0, numberx1.transform.localPosition.y,0);
			number1y.spriteName = SpriteNameHelper.GetCasualNumberSprite(newNumber%10);
			number1y.pivot = UIWidget.Pivot.Left;
			number1y.transform.localPosition = new Vector3(0, number1y.transform.localPosition.y,0);
			number1y.MakePixelPerfect();
			number1y.transform.localScale = prevScale;
			
			// Both digits shift by diff to centre the pair, e.g. widths 40 and 30 give diff 35 -
			// 40 = -5, so both move 5 units right.
			int totalWidth = numberx1.width + number1y.width;
			int diff = totalWidth/2 - numberx1.width;
			numberx1.transform.localPosition += new Vector3(-diff,0,0);
			number1y.transform.localPosition += new Vector3(-diff,0,0);
		}
	}
	
	private void ClearPreviousItems()
	{
		ClearBuildingScrollList();
		foreach(Transform x in iconParent.transform)
		{
			Destroy(x.gameObject);
		}
		if(levelUpParticleHolder != null)
		{
			Destroy(levelUpParticleHolder);
		}
		
		// Reactivated because PopulateSubMenu leaves it inactive. The old glow copy is destroyed
		// so the next population attaches a fresh one.
		levelUpGlowParent.SetActive(true);
		if(levelUpGlowParent.transform.Find("Part_Glow_Info") != null)
		{
			Destroy(levelUpGlowParent.transform.Find("Part_Glow_Info").gameObject);
		}
	}
	
	public void CloseLevelUpButtonClicked()
	{
		if(firstPossibleClosingTime < Time.realtimeSinceStartup)
		{
			parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
		}
	}
	
	/// <summary>
	/// Returns true only when rows were added. Null or empty input clears the "unlocks" label and
	/// leaves the list empty.
	/// </summary>
	private bool UpdateHqScrollList(Dictionary<BuildingType, byte> buildingAmountDictionary)
	{
		if(buildingAmountDictionary == null || buildingAmountDictionary.Count < 1)
		{
			unlocksLabel.text = string.Empty;
			return false;
		}
		
		GUIHelper.ChangeToAsianFontIfNeeded(unlocksLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		unlocksLabel.text = TextManager.GetText("LEVEL_UP_UNLOCKS_COLON");
		
		
		// Active while cloning so the copies start active. It is hidden again afterwards so the
		// template itself never shows.
		clonableBuildingListItem.SetActive(true);
		foreach(KeyValuePair<BuildingType,byte> x in buildingAmountDictionary)
		{
			GameObject item = NGUITools.AddChild(clonableBuildingListItem.transform.parent.gameObject, clonableBuildingListItem);
			// ClearBuildingScrollList deletes rows by this "BuildingItem " prefix.
			item.name = "BuildingItem "+x.Key;
			
			item.transform.Find("Amount").GetComponent<UILabel>().text = "x "+x.Value;
			item.transform.localScale = clonableBuildingListItem.transform.localScale;
			
			GameObject building = Functions.InstantiateBuildingToUI(Vector3.zero, x.Key, 1);
			if(building != null)
			{
				Vector3 savedBuildingScale = building.transform.localScale;
				building.transform.parent = item.transform; //yes we have to set parent then position and scale
				building.transform.localPosition = new Vector3(0,25,0);
				building.transform.localScale = savedBuildingScale;
				building.transform.localScale *= 	GVar.Instance.scaleFactorBuildingEditorSprite;
				if(AspectRatioHelper.IsUIRootIphoneHeight())
				{
					building.transform.localPosition *= AspectRatioHelper.phonePadHeightRatio;
					building.transform.localScale *= .6f;
				}
			}
		}
		clonableBuildingListItem.SetActive(false);
		
		clonableBuildingListItem.transform.parent.GetComponent<UIGrid>().Reposition();
		clonableBuildingListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
		clonableBuildingListItem.transform.parent.parent.GetComponent<UIScrollView>().firstPress = true; //so you can scroll back to top
		
		return true;
	}
	
	private void ClearBuildingScrollList()
	{
		clonableBuildingListItem.SetActive(true);
		// GetComponentsInChildren skips inactive objects by default. Only prefixed clones are
		// destroyed, so the template survives.
		foreach(Transform tr in clonableBuildingListItem.transform.parent.GetComponentsInChildren<Transform>())
		{
			if(tr.name.StartsWith("BuildingItem "))
			{
				NGUITools.Destroy(tr.gameObject);
			}
		}
		clonableBuildingListItem.SetActive(false);
	}

	protected override void LocalizeNeededSubMenuElements ()
	{
		GUIHelper.ChangeToAsianFontIfNeeded(tapAnywhereLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		tapAnywhereLabel.text = TextManager.GetText("TUTORIAL_TAP_TO_CONTINUE");
	}
}
