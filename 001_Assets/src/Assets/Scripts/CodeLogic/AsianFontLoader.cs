using UnityEngine;

/*
 * The font for Chinese, Japanese or Korean texts: loaded from the resources the first time a label asks for it
 * (GUIHelper.ChangeToAsianFontIfNeeded), or taken from the inspector.
 */
public class AsianFontLoader : MonoBehaviour {
	public UIFont chineseFont;
	public UIFont japaneseFont;
	public UIFont koreanFont;

	public const string fontsPath = "Fonts/";

	public UIFont LoadCorrectAsianFont() {
		switch (TextManager.currentLanguage) {
		case LocalizationLanguages.Chinese:
			return LoadIfNeeded(ref chineseFont, "ChineseFont");
		case LocalizationLanguages.Japanese:
			return LoadIfNeeded(ref japaneseFont, "JapaneseFont");
		case LocalizationLanguages.Korean:
			return LoadIfNeeded(ref koreanFont, "KoreanFont");
		}
		return null;
	}

	private UIFont LoadIfNeeded(ref UIFont font, string fontName) {
		if (font == null) {
			GameObject fontPrefab = Resources.Load(fontsPath + fontName) as GameObject;
			if (fontPrefab != null) {
				font = fontPrefab.GetComponent<UIFont>();
			}
		}
		return font;
	}
}
