// The languages the game's texts can be shown in (TextManager.currentLanguage).
public enum LocalizationLanguages {
	English,
	Spanish,
	French,
	BRPortuguese,
	Italian,
	German,
	Chinese,
	Russian,
	Korean,
	Japanese,
	Gibberish
}
