/*
 * Masks or detects banned words: Init loads a comma- and newline-separated list from
 * CSVDefaultValues, sorts it longest first and lowercases it, and FilterString and IsStringValid
 * run Init on first use. Matching is a case-insensitive substring search, and entries shorter than
 * two characters are skipped.
 */
using UnityEngine;

public static class ProfanityFilter {
    public static System.Collections.Generic.List<string> forbiddenWords = new System.Collections.Generic.List<string>() { "shit", "fuck" };
    public static bool initialized = false;

    static ProfanityFilter() {
        
    }

    public static void Init() {
        forbiddenWords = new System.Collections.Generic.List<string>(CSVDefaultValues.profanityCSV.Split(new char[] { '\n', ',' }));
        // Longest first, so a longer word is masked before a shorter word inside it can match.
        forbiddenWords.Sort(
            (a, b) => {
                if (a.Length > b.Length) {
                    return -1;
                } else if (a.Length < b.Length) {
                    return 1;
                } else {
                    return 0;
                }
            });
        for (int i = 0; i < forbiddenWords.Count; i++) {
            forbiddenWords[i] = forbiddenWords[i].ToLower();
        }
        initialized = true;
    }

    public static string FilterString(string str) {
        if (!initialized) {
            Init();
        }

        // Null is returned as is, after Init has run.
        if (str == null) {
            return str;
        }

        string lowCase = str.ToLower();
        char[] temp = lowCase.ToCharArray();

        for (int i = 0; i < forbiddenWords.Count; i++) {
            if (forbiddenWords[i].Length < 2) {
                continue;
            }

            int substart = lowCase.IndexOf(forbiddenWords[i]);
            while (substart >= 0) {
                for (int j = 0; j < forbiddenWords[i].Length; j++) {
                    // Each match is overwritten with asterisks in the lowercase copy, so the next
                    // IndexOf finds the following occurrence.
                    temp[j + substart] = '*';
                }
                lowCase = new string(temp);
                substart = lowCase.IndexOf(forbiddenWords[i]);
            }
        }

        char[] ret = str.ToCharArray();

        for (int i = 0; i < ret.Length; i++) {
            // The mask is copied back by position onto the original string, keeping its casing:
            // with abc listed, xAbCy becomes x***y.
            if (lowCase[i].Equals('*')) {
                ret[i] = '*';
            }
        }

        return new string(ret);
    }

    public static bool IsStringValid(string str) {
        if (!initialized) {
            Init();
        }

        string lowCase = str.ToLower();
        for (int i = 0; i < forbiddenWords.Count; i++) {
            if (forbiddenWords[i].Length < 2) {
                continue;
            }

            int substart = lowCase.IndexOf(forbiddenWords[i]);
            if (substart >= 0) {
                return false;
            }
        }
        return true;
    }
}
