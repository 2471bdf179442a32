/*
 * Static helpers for NGUI widgets. They change text and fonts on named child labels of buttons,
 * switch buttons between enabled and disabled or visible and invisible looks, fill progress bars
 * built from three or six sprites, throttle repeated clicks, and resize sprites and the vignette
 * for the device's screen. Most methods find children by fixed names such as "Label",
 * "Background", "Sprite" or "Foreground - 1" to "Foreground - 6". If a prefab lacks one of these
 * names, the call throws a NullReferenceException when it reads the component. The six-part bar
 * methods treat the bar as two three-part bars and call SetValueForThreePartBar once for each. The
 * font helpers check TextManager.IsAsianLanguage on every call.
 */
using UnityEngine;

public static class GUIHelper {
	public static readonly Vector3 hidePosition = new Vector3(5000, 5000, 0);
	/// <summary>
	/// Minimum number of seconds between two accepted clicks in IsGoodClickTimeFor. The test is a
	/// strict comparison, so a click exactly 0.3 s after the last accepted one is still rejected.
	/// </summary>
	static readonly float requiredButtonCooldown = 0.3f;
	
	public static readonly string visibleTabSpriteName = "HD_window_inner_tab_selected";
	public static readonly string transparentTabSpriteName = "HD_window_inner_tab_unselected";
	public static int activeTabSpriteHeight { get { return 116; } }
	public static int nonActiveTabSpriteHeight { get { return 114; } }
	
	public static readonly float blackCloudFadeDuration = 0.55f;
	
	public static readonly float firstBattleCollectAmountDelay = 0.5f;
	public static readonly float secondBattleCollectAmountDelay = 2.0f;
	public static readonly float collectAmountDuration = 1.95f;
	public static readonly float collectAmountEndAlpha = 0.24f;
	
	public static readonly float debugHitDuration = 6f;
	public static readonly float debugHitEndAlpha = 0.24f;
	public static readonly Color debugHitColor = Color.red;
	
	public static readonly string visitButtonName = "VisitButton";
	public static readonly string viewAllianceButtonName = "ViewAlliance";
	public static readonly string reportButtonName = "ReportPlayer";
	
	/// <summary>
	/// Looks up the "Label" child twice. A button without that child throws in the font step,
	/// before any text changes.
	/// </summary>
	public static void UpdateButtonText(GameObject button, string newText, UIFont asianFont) {
		ChangeToAsianFontIfNeeded(button.transform.FindChild("Label").GetComponent<UILabel>(), asianFont);
		
		button.transform.FindChild("Label").GetComponent<UILabel>().text = newText;
	}

	/// <summary>
	/// Unlike the bottom-label helper, this one sets fontSize to 20 on every call. For Asian
	/// languages only, it also tightens spacingX to -2; other languages keep whatever spacing the
	/// label already has.
	/// </summary>
	public static void UpdateButtonTopText(GameObject button, string newText, UIFont asianFont) {
		ChangeToAsianFontIfNeeded(button.transform.FindChild("Label - Top").GetComponent<UILabel>(), asianFont);

		button.transform.FindChild("Label - Top").GetComponent<UILabel>().text = newText;
		button.transform.FindChild("Label - Top").GetComponent<UILabel>().fontSize = 20;
		if (TextManager.IsAsianLanguage()) {
			button.transform.FindChild("Label - Top").GetComponent<UILabel>().spacingX = -2;
		}
	}
	
	/// <summary>
	/// Leaves the font size as it is. For Asian languages only, it resets spacingX to 0.
	/// </summary>
	public static void UpdateButtonBotText(GameObject button, string newText, UIFont asianFont) {
		ChangeToAsianFontIfNeeded(button.transform.FindChild("Label - Bot").GetComponent<UILabel>(), asianFont);

		button.transform.FindChild("Label - Bot").GetComponent<UILabel>().text = newText;
		if (TextManager.IsAsianLanguage()) {
			button.transform.FindChild("Label - Bot").GetComponent<UILabel>().spacingX = 0;
		}
	}
	
	/// <summary>
	/// Mathf.RoundToInt rounds to the nearest integer, so 24 scaled by 0.9 gives 21.6, which is
	/// stored as 22. Exact halves go to the even number. Repeated calls compound, because each call
	/// scales the already rounded size.
	/// </summary>
	public static void ScaleFontSize(UILabel label, float scaleFactor) {
		label.fontSize = Mathf.RoundToInt(label.fontSize * scaleFactor);
	}
	
	/// <summary>
	/// Only labels that already use a bitmap font are switched; a label whose bitmapFont is null is
	/// left alone. Nothing changes outside Asian languages, so this never switches a label back to
	/// its earlier font.
	/// </summary>
	public static void ChangeToAsianFontIfNeeded(UILabel label, UIFont asianFont) {
		if (!TextManager.IsAsianLanguage()) {
			return;
		}

		if (label.bitmapFont != null && label.bitmapFont != asianFont) {
			label.bitmapFont = asianFont;
		}
	}
	
	/// <summary>
	/// MakePixelPerfect first resets the sprite to its native atlas size. On iPhone-height UI
	/// roots, both sides are then multiplied by phonePadHeightRatio and rounded. The snap must come
	/// first, because it would overwrite any scaling done before it.
	/// </summary>
	public static void SetSpriteNameAndSnap(UISprite uis, string name) {
		uis.spriteName = name;
		uis.MakePixelPerfect();
		if (AspectRatioHelper.IsUIRootIphoneHeight()) {
			uis.width = Mathf.RoundToInt(uis.width * AspectRatioHelper.phonePadHeightRatio);
			uis.height = Mathf.RoundToInt(uis.height * AspectRatioHelper.phonePadHeightRatio);
		}
	}
	
	/// <summary>
	/// Replaces only y in local space and keeps the current x and z.
	/// </summary>
	public static void UpdateButtonYPosition(GameObject button, float newYPos) {
		var transform = button.transform;
		transform.localPosition = new Vector3(transform.localPosition.x, newYPos, transform.localPosition.z);
	}
	
	/// <summary>
	/// Expects a "Button" child with a UIButton and a "Sprite" child with a UISprite. When
	/// disabled, the sprite takes the button's disabledColor so it matches the disabled button;
	/// when enabled, it goes back to white.
	/// </summary>
	public static void UpdateScrollListItemButtonState(GameObject button, bool enableButton) {
		var handle = button.transform.FindChild("Button").GetComponent<UIButton>();
		handle.isEnabled = enableButton;

		if (enableButton) {
			button.transform.FindChild("Sprite").GetComponent<UISprite>().color = Color.white;
		}
		else {
			button.transform.FindChild("Sprite").GetComponent<UISprite>().color = handle.disabledColor;
		}
	}
	
	/// <summary>
	/// The Background tint is set on every call. The label recolor and the Sprite/SpriteGrey swap
	/// run only when a "Label - Bot" child exists and its color differs from the target (white or
	/// gray). So repeated calls with the same state skip the swap, and a button without that label
	/// never swaps its sprites.
	/// </summary>
	public static void UpdateBasicButtonState(GameObject button, bool enableButton) {
		var handle = button.GetComponent<UIButton>();
		handle.isEnabled = enableButton;
		if (enableButton) {
			button.transform.FindChild("Background").GetComponent<UISprite>().color = Color.white;
			
			if (button.transform.FindChild("Label - Bot") != null && button.transform.FindChild("Label - Bot").GetComponent<UILabel>().color != Color.white) {
				button.transform.FindChild("Label - Bot").GetComponent<UILabel>().color = Color.white;
				
				if (button.transform.Find("SpriteGrey") != null) button.transform.FindChild("SpriteGrey").gameObject.SetActive(false);
				if (button.transform.FindChild("Sprite") != null) button.transform.FindChild("Sprite").gameObject.SetActive(true);
			}
		}
		else {
			button.transform.FindChild("Background").GetComponent<UISprite>().color = handle.disabledColor;
			
			if (button.transform.FindChild("Label - Bot") != null && button.transform.FindChild("Label - Bot").GetComponent<UILabel>().color != Color.gray) {
				button.transform.FindChild("Label - Bot").GetComponent<UILabel>().color = Color.gray;
				
				if (button.transform.Find("SpriteGrey") != null) button.transform.FindChild("SpriteGrey").gameObject.SetActive(true);
				if (button.transform.FindChild("Sprite") != null) button.transform.FindChild("Sprite").gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// These two wrappers call UpdateBasicButtonState only when the UIButton's isEnabled differs
	/// from the wanted state, so a button already in that state is not recolored.
	/// </summary>
	public static void EnableBasicButtonIfNeeded(GameObject button) {
		if (!button.GetComponent<UIButton>().isEnabled) {
			UpdateBasicButtonState(button, true);
		}
	}
	public static void DisableBasicButtonIfNeeded(GameObject button) {
		if (button.GetComponent<UIButton>().isEnabled) {
			UpdateBasicButtonState(button, false);
		}
	}
	
	/// <summary>
	/// The collider and UIButton are turned off first, so the button stops taking clicks. Then
	/// every label and sprite, including those on the root, becomes fully transparent. Each
	/// TweenColor is stopped so it cannot tint them back. GetComponentsInChildren without arguments
	/// skips inactive children, so those keep their colors.
	/// </summary>
	public static void TurnButtonToInvisible(GameObject button) {
		button.GetComponent<BoxCollider>().enabled = false;
		button.GetComponent<UIButton>().enabled = false;
		
		Transform[] children = button.GetComponentsInChildren<Transform>();
		for (int i = 0; i < children.Length; i++) {
			if (children[i].GetComponent<UILabel>() != null) {
				children[i].GetComponent<UILabel>().color = Color.clear;
			}
			if (children[i].GetComponent<UISprite>() != null) {
				children[i].GetComponent<UISprite>().color = Color.clear;
			}
			if (children[i].GetComponent<TweenColor>() != null) {
				children[i].GetComponent<TweenColor>().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Sets every label and sprite to plain white instead of restoring their earlier colors, so
	/// widgets that were tinted come back white. Tweens are restarted, and clicks are re-enabled
	/// last, after the looks are restored.
	/// </summary>
	public static void TurnButtonToVisible(GameObject button) {
		Transform[] children = button.GetComponentsInChildren<Transform>();
		for (int i = 0; i < children.Length; i++) {
			if (children[i].GetComponent<UILabel>() != null) {
				children[i].GetComponent<UILabel>().color = Color.white;
			}
			if (children[i].GetComponent<UISprite>() != null) {
				children[i].GetComponent<UISprite>().color = Color.white;
			}
			if (children[i].GetComponent<TweenColor>() != null) {
				children[i].GetComponent<TweenColor>().enabled = true;
			}
		}
		
		button.GetComponent<BoxCollider>().enabled = true;
		button.GetComponent<UIButton>().enabled = true;
	}
	
	/// <summary>
	/// Sets both the UIButton's normalSprite and the Background sprite, so the current look matches
	/// the sprite the button returns to after hover or press.
	/// </summary>
	public static void ChangeButtonSpritesTo(GameObject button, string spriteName) {
		button.GetComponent<UIButton>().normalSprite = spriteName;
		button.transform.Find("Background").GetComponent<UISprite>().spriteName = spriteName;
	}
	
	/// <summary>
	/// The int overload casts to float to avoid integer division: 3 of 4 gives 0.75, not 0. A
	/// maxValue of 0 divides by zero and gives Infinity or NaN.
	/// </summary>
	public static void UpdateBar(UISlider bar, int currentValue, int maxValue) {
		bar.value = (float)currentValue / (float)maxValue;
	}
	public static void UpdateBar(UISlider bar, float currentValue, float maxValue) {
		bar.value = currentValue / maxValue;
	}
	
	public static void UpdateSixPartUgradeBar(UISprite[] greenBar, UISprite[] orangeBar, int currentValue, int afterUpgradeValue, int maxValue) {
		UpdateSixPartUgradeBar(greenBar, orangeBar, (float)currentValue, (float)afterUpgradeValue, (float)maxValue);
	}
	
	/// <summary>
	/// The green parts get the current fraction and the orange parts the fraction after the
	/// upgrade. Each fraction is spread over its own three sprites.
	/// </summary>
	public static void UpdateSixPartUgradeBar(UISprite[] greenBar, UISprite[] orangeBar, float currentValue, float afterUpgradeValue, float maxValue) {
		SetValueForThreePartBar(greenBar, currentValue / maxValue);
		SetValueForThreePartBar(orangeBar, afterUpgradeValue / maxValue);
	}
	
	/// <summary>
	/// The green bar is read from children "Foreground - 1" to "Foreground - 3", and the orange bar
	/// from "Foreground - 4" to "Foreground - 6".
	/// </summary>
	public static void UpdateSixPartUgradeBar(Transform bar, float currentValue, float afterUpgradeValue, float maxValue) {
		SetValueForThreePartBar(GetFirstUISpritesOfSixPartBar(bar), currentValue / maxValue);
		SetValueForThreePartBar(GetLastUISpritesOfSixPartBar(bar), afterUpgradeValue / maxValue);
	}
	
	/// <summary>
	/// Hides every entry first, then shows the first number of them, so a number of 0 hides
	/// everything. The labels, icons and iconBgs arrays need at least bars.Length entries, and a
	/// number larger than any array throws IndexOutOfRangeException.
	/// </summary>
	public static void EnableNumberOfBars(int number, Transform[] bars, UILabel[] labels, UISprite[] icons, UISprite[] iconBgs) {
		for (int i = 0; i < bars.Length; i++) {
			labels[i].gameObject.SetActive(false);
			bars[i].gameObject.SetActive(false);
			icons[i].gameObject.SetActive(false);
			iconBgs[i].gameObject.SetActive(false);
		}
		
		for (int i = 0; i < number; i++) {
			labels[i].gameObject.SetActive(true);
			bars[i].gameObject.SetActive(true);
			icons[i].gameObject.SetActive(true);
			iconBgs[i].gameObject.SetActive(true);
		}
	}

	//Sets fillAmount for a three part bar
	//parts should be in this order: left part, center part, right part
	//value should be between 0 and 1
	public static void SetValueForThreePartBar(UISprite[] parts, float value) {
		// Total width of the three parts. Example: widths 20, 100 and 20 give 140. A value of 0.5
		// becomes 70 px, which is past the left part but within 120, so the left part fills fully,
		// the center gets (70-20)/100 = 0.5 and the right part 0.
		int combinedLeftRightWidth = parts[0].width + parts[1].width + parts[2].width;
		
		// A value above 1 is capped at the full width on the next line. A negative value, or one
		// under half a pixel (such as 0.003 of 140 px), clears all three parts.
		int valueAsRealWidth = Mathf.RoundToInt(value * combinedLeftRightWidth);
		if (valueAsRealWidth > combinedLeftRightWidth) valueAsRealWidth = combinedLeftRightWidth;
		
		if (valueAsRealWidth < 1) {
			parts[0].fillAmount = 0;
			parts[1].fillAmount = 0;
			parts[2].fillAmount = 0;
			return;
		}
		else if (valueAsRealWidth <= parts[0].width) {
			parts[0].fillAmount = (float)valueAsRealWidth /(float)parts[0].width;
			parts[1].fillAmount = 0;
			parts[2].fillAmount = 0;
			return;
		}
		else if (valueAsRealWidth <= parts[0].width + parts[1].width) {
			parts[0].fillAmount = 1;
			parts[1].fillAmount = (float)(valueAsRealWidth - parts[0].width) / (parts[1].width);
			parts[2].fillAmount = 0;
			return;
		}
		else {
			parts[0].fillAmount = 1;
			parts[1].fillAmount = 1;
			parts[2].fillAmount = (float)(valueAsRealWidth - parts[0].width - (parts[1].width)) / (float)parts[2].width;
		}
	}
	
	/// <summary>
	/// The same algorithm as SetValueForThreePartBar, but using heights. parts[0] always fills
	/// first, so the order of the array decides which end of the bar fills first.
	/// </summary>
	public static void SetValueForThreePartVerticalBar(UISprite[] parts, float value) {
		int combinedVerticalHeight = parts[0].height + parts[1].height + parts[2].height;
		
		int valueAsRealHeight = Mathf.RoundToInt(value * combinedVerticalHeight);
		if (valueAsRealHeight > combinedVerticalHeight) valueAsRealHeight = combinedVerticalHeight;
		
		if (valueAsRealHeight < 1) {
			parts[0].fillAmount = 0;
			parts[1].fillAmount = 0;
			parts[2].fillAmount = 0;
			return;
		}
		else if (valueAsRealHeight <= parts[0].height) {
			parts[0].fillAmount = (float)valueAsRealHeight / (float)parts[0].height;
			parts[1].fillAmount = 0;
			parts[2].fillAmount = 0;
			return;
		}
		else if (valueAsRealHeight <= parts[0].height + parts[1].height) {
			parts[0].fillAmount = 1;
			parts[1].fillAmount = (float)(valueAsRealHeight - parts[0].height) / (float)parts[1].height;
			parts[2].fillAmount = 0;
			return;
		}
		else {
			parts[0].fillAmount = 1;
			parts[1].fillAmount = 1;
			parts[2].fillAmount = (float)(valueAsRealHeight - parts[0].height - parts[1].height) / (float)parts[2].height;
		}
	}
	
	//Get the UISprites of a three part bar
	//parts will be in this order: left part, center part, right part
	public static UISprite[] GetUISpritesOfThreePartBar(Transform barParent) {
		UISprite[] returnArray = new UISprite[3];
		
		returnArray[0] = barParent.Find("Foreground - 1").GetComponent<UISprite>();
		returnArray[1] = barParent.Find("Foreground - 2").GetComponent<UISprite>();
		returnArray[2] = barParent.Find("Foreground - 3").GetComponent<UISprite>();
		return returnArray;
	}
	
	//an alias for meaningness
	static UISprite[] GetFirstUISpritesOfSixPartBar(Transform barParent) {
		return GetUISpritesOfThreePartBar(barParent);
	}

	//Get the rearmost/last UISprites of a six part bar
	//parts will be in this order: left part, center part, right part
	static UISprite[] GetLastUISpritesOfSixPartBar(Transform barParent) {
		UISprite[] returnArray = new UISprite[3];
		
		returnArray[0] = barParent.Find("Foreground - 4").GetComponent<UISprite>();
		returnArray[1] = barParent.Find("Foreground - 5").GetComponent<UISprite>();
		returnArray[2] = barParent.Find("Foreground - 6").GetComponent<UISprite>();
		return returnArray;
	}
	
	/// <summary>
	/// Checks and records the click in one step. It returns true and sets the caller's stored time
	/// to Time.time only when more than 0.3 s have passed. Rejected clicks do not move the timer:
	/// if the last accepted click was at 10.0, a click at 10.2 fails and one at 10.31 succeeds.
	/// Each caller keeps its own float, so buttons are throttled separately.
	/// </summary>
	public static bool IsGoodClickTimeFor(ref float clickTime) {
		if (clickTime + requiredButtonCooldown < Time.time) {
			clickTime = Time.time;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// isBigFrame chooses between the big and small frame sprite sets for the same frame number;
	/// the banner has only one set.
	/// </summary>
	public static void SetBannerAndFrame(UISprite banner, UISprite frame, short bannerImageNumber, short frameImageNumber, bool isBigFrame) {
		banner.spriteName = SpriteNameHelper.GetAllianceBannerSpriteName(bannerImageNumber);
		if (isBigFrame) {
			frame.spriteName = SpriteNameHelper.GetAllianceFrameBigSpriteName(frameImageNumber);
		}
		else {
			frame.spriteName = SpriteNameHelper.GetAllianceFrameSmallSpriteName(frameImageNumber);
		}
	}
	
	/// <summary>
	/// The template is activated so the copy that NGUITools.AddChild makes under the same parent
	/// starts active. The template is hidden again at the end. The template needs a UIButtonMessage
	/// and a "Label" child.
	/// </summary>
	public static void CreateButtonForContextMenu(GameObject clonableButton, string goName, string functionName, string buttonLabel, UIFont asianFont){
		clonableButton.SetActive(true);
		GameObject button = NGUITools.AddChild(clonableButton.transform.parent.gameObject, clonableButton);
		button.name = goName;
		button.GetComponent<UIButtonMessage>().functionName = functionName;
		
		ChangeToAsianFontIfNeeded(button.transform.Find("Label").GetComponent<UILabel>(), asianFont);
		
		button.transform.Find("Label").GetComponent<UILabel>().text = buttonLabel;
		
		clonableButton.SetActive(false);
	}
	
	/// <summary>
	/// Otherwise the x scale is stretched relative to a 4:3 ratio: a 16:9 screen (about 1.778)
	/// multiplies x by about 1.333. iPhone-height roots then shrink x and z by 0.42. y is never
	/// changed.
	/// </summary>
	public static void AdjustVignette(GameObject vignette) {
		//set to not active for low iphones, vignette is a waste of resources
		if (Functions.IsLowiPhoneGeneration()) {
			vignette.SetActive(false);
		}
		else {
		
			float widthScaleModifier = AspectRatioHelper.GetAr() / 1.3333334f;
			Vector3 newLocalScale = vignette.transform.localScale;
			
			newLocalScale.x *= widthScaleModifier;
			
			if (AspectRatioHelper.IsUIRootIphoneHeight()) {
				newLocalScale.x *= 0.42f;
				newLocalScale.z *= 0.42f;
			}

			vignette.transform.localScale = newLocalScale;
		}
		
	}
}
