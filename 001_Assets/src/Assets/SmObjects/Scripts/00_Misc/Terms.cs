// The addresses of the game's legal texts, in the language of the game's texts where there is one.
public static class Terms {
	private const string termsBaseUrl = "http://www.tinytroopersalliance.example/legal/";

	public static string urlForPrivacyPolicy() {
		return termsBaseUrl + "privacy_" + LanguageSuffix() + ".html";
	}

	public static string urlForTOS() {
		return termsBaseUrl + "tos_" + LanguageSuffix() + ".html";
	}

	public static string urlForEULA() {
		return termsBaseUrl + "eula_" + LanguageSuffix() + ".html";
	}

	private static string LanguageSuffix() {
		return LocalizationHelper.GetFlagCode(TextManager.currentLanguage).ToLower();
	}
}
