/*
 * Looks up the game's texts by key in the chosen language. The table is read once, on the first
 * GetText call, from a tab-separated resource embedded in the assembly. Its header line maps each
 * language name to a column, and every other line becomes a key with its cells. currentLanguage is
 * read from PlayerPrefs when the class is first used, and GetText reads it again on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/*
 * The game's texts by key in the chosen language (PlayerPrefs "Language"). The texts ship in Texts.tsv: a line a key,
 * the key then one column a language, named in the first line; a text missing in a language is taken in English,
 * a key missing altogether gives the key itself.
 */
public static class TextManager {
	public static LocalizationLanguages currentLanguage = LoadLanguageSetting();

	private const string textsResourceName = "Texts.tsv";
	private static Dictionary<string, string[]> texts;
	private static Dictionary<LocalizationLanguages, int> languageColumns;

	public static string GetText(string key) {
		// LoadTexts creates both dictionaries before it can return early. A missing or empty
		// resource therefore leaves them empty but non-null, so it is not read again and every key
		// comes back as itself.
		if (texts == null) {
			LoadTexts();
		}

		string[] row;
		if (key == null || !texts.TryGetValue(key, out row)) {
			Debug.Log("TextManager: no text for key " + key);
			return key;
		}

		int column;
		// An empty cell in the current language falls through to English. The English cell is
		// returned even when it is empty.
		if (languageColumns.TryGetValue(currentLanguage, out column) && column < row.Length && row[column].Length > 0) {
			return row[column];
		}
		if (languageColumns.TryGetValue(LocalizationLanguages.English, out column) && column < row.Length) {
			return row[column];
		}
		return key;
	}

	public static bool IsAsianLanguage() {
		return currentLanguage == LocalizationLanguages.Chinese || 
			currentLanguage == LocalizationLanguages.Japanese || 
			currentLanguage == LocalizationLanguages.Korean;
	}

	private static LocalizationLanguages LoadLanguageSetting() {
		string saved = PlayerPrefs.GetString(PlayerPrefsKeys.language, LocalizationLanguages.English.ToString());
		try {
			// The saved name is matched ignoring case, and an unknown name falls back to English.
			return (LocalizationLanguages)Enum.Parse(typeof(LocalizationLanguages), saved, true);
		}
		catch (ArgumentException) {
			return LocalizationLanguages.English;
		}
	}

	private static void LoadTexts() {
		texts = new Dictionary<string, string[]>();
		languageColumns = new Dictionary<LocalizationLanguages, int>();

		Stream stream = typeof(TextManager).Assembly.GetManifestResourceStream(textsResourceName);
		if (stream == null) {
			Debug.LogError("TextManager: " + textsResourceName + " is missing");
			return;
		}

		using (StreamReader reader = new StreamReader(stream)) {
			string header = reader.ReadLine();
			if (header == null) {
				return;
			}

			string[] headerColumns = header.Split('\t');
			for (int i = 1; i < headerColumns.Length; i++) {
				try {
					// The key column is cut off each row, so header column i maps to row index i -
					// 1. For example, with the header "Key, English, Spanish", English gets 0 and
					// Spanish gets 1.
					languageColumns[(LocalizationLanguages)Enum.Parse(typeof(LocalizationLanguages), headerColumns[i].Trim(), true)] = i - 1;
				}
				catch (ArgumentException) {
					Debug.LogError("TextManager: unknown language column " + headerColumns[i]);
				}
			}

			string line;
			while ((line = reader.ReadLine()) != null) {
				int tab = line.IndexOf('\t');
				// tab is -1 when a line has no tab and 0 when its key is empty, and both kinds of
				// line are skipped. When a key repeats, its last line wins.
				if (tab < 1) {
					continue;
				}
				string[] row = line.Substring(tab + 1).Split('\t');
				for (int i = 0; i < row.Length; i++) {
					// A literal backslash followed by n in a cell becomes a real line break.
					row[i] = row[i].Replace("\\n", "\n");
				}
				texts[line.Substring(0, tab)] = row;
			}
		}
	}
}
