/*
 * Provides static text utilities: lenient number parsing that falls back to zero or a caller
 * default, short text codes for time units, resources and yes/no flags, thin-space digit grouping,
 * a search for a line-break point, and splitting of comma-separated id and ticks values. It also
 * builds device-specific scene and prefab names from a shared set of private name parts;
 * SceneHelper calls the scene-name methods. The resource tags map onto GameResource.ResourceType.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// String helper
/// </summary>
public static class StringHelper
{
    /// <summary>
    /// Each tag starts with a space so it can be appended directly after an amount;
    /// GetResourceTagFromType returns the non-grey ones.
    /// </summary>
    public static string coinsTag = " <coins>";
    public static string steelTag = " <steel>";
    public static string allianceTag = " <alliance>";
    public static string medalsTag = " <medals>";
    public static string coinsTagGrey = " <coins_grey>";
    public static string steelTagGrey = " <steel>";
    public static string allianceTagGrey = " <alliance_grey>";
    public static string medalsTagGrey = " <medals_grey>";
    public static string rmb_yuanTag = " <rmb_yuan>";

    /// <summary>
    /// A prefab name is one of these three prefixes followed directly by a device suffix below, for
    /// example the battle prefix plus "iPhone".
    /// </summary>
    private static readonly string baseUiName = "UI Root (2D) - Own base ";
    private static readonly string battleUiName = "UI Root (2D) - Battle ";
    private static readonly string editorUiName = "UI Root (2D) - Editor ";
    private static readonly string iPadCopyName = "iPad";
    private static readonly string iPhoneCopyName = "iPhone";
    
    /// <summary>
    /// A scene name is this prefix, then "_base" or "_battle", then the device suffix, with no
    /// separator between them.
    /// </summary>
    private static readonly string worldName = "world3";

    /// <summary>
    /// Thin space U+2009, used as the thousands separator by GetSpaceToResourceAmount.
    /// </summary>
    private static readonly char thinSpace = '\u2009'; 

    public static string RemoveDigits(string inputString)
    {
        // Strips every decimal digit and leaves the unit and other text; ParseTimeInSecondFrom
        // uses this to isolate the unit letter.
        return Regex.Replace(inputString, @"\d", string.Empty);
    }

    public static string RemoveLetters(string inputString)
    {
        // Keeps only digits and dots, so "12 min" becomes "12".
        return Regex.Replace(inputString, "[^.0-9]", string.Empty);
    }

    /// <summary>
    /// Builds the result from right to left, putting a thin space before every group of three
    /// characters counted from the end: "1234567" gives "1 234 567" with thin spaces, while "999"
    /// gets none.
    /// </summary>
    public static string GetSpaceToResourceAmount(string tempString)
    {
        string newString = string.Empty;
        int i = 0;
        for (int index = tempString.Length - 1; index >= 0; index--)
        {
            // i counts the characters already placed, so the separator goes in just before the
            // fourth, seventh and later characters from the right.
            if (i != 0 && (i % 3) == 0)
            {
                newString = StringHelper.thinSpace + newString;
            }
            newString = tempString[index] + newString;
            i++;
        }
        return newString;
    }

    public static string GetSpaceToResourceAmount(int amount)
    {
        return GetSpaceToResourceAmount(amount.ToString());
    }

    public static bool IsInt(string text)
    {
        int tempInt;
        return int.TryParse(text, out tempInt);
    }

    public static int GetInt(string text)
    {
        int tempInt;
        // TryParse leaves 0 in tempInt on failure, so invalid or out-of-range text yields 0.
        int.TryParse(text, out tempInt);
        return tempInt;
    }

    public static int GetIntIfPossibleOtherwise(string text, int defaultValue)
    {
        int tempInt;

        // Unlike GetInt, a failed parse returns the caller's fallback instead of 0.
        if (!int.TryParse(text, out tempInt))
        {
            tempInt = defaultValue;
        }

        return tempInt;
    }

    public static bool IsByte(string text)
    {
        byte tempInt;
        return byte.TryParse(text, out tempInt);
    }

    public static byte GetByte(string text)
    {
        byte tempInt;
        // Values outside 0 to 255 fail to parse and come back as 0.
        byte.TryParse(text, out tempInt);
        return tempInt;
    }

    public static bool IsFloat(string text)
    {
        float tempFloat;
        return float.TryParse(text, out tempFloat);
    }

    public static float GetFloat(string text)
    {
        float tempFloat;
        // Parsing follows the current culture's number format, and a failure yields 0.
        float.TryParse(text, out tempFloat);
        return tempFloat;
    }

    public static float GetFloatIfPossibleOtherwise(string text, float defaultValue)
    {
        float tempFloat;

        if (!float.TryParse(text, out tempFloat))
        {
            tempFloat = defaultValue;
        }

        return tempFloat;
    }

    public static bool ParseBoolFromYesOrNo(string inputString)
    {
        // Any text starting with y or Y is true; everything else, including an empty string, is
        // false.
        return inputString.ToLower().StartsWith("y");
    }

    /// <summary>
    /// Turns text such as "5m" into seconds. The first letter left after removing the digits picks
    /// the factor, and the digits and dots left after removing the letters are parsed as an int.
    /// "5m" gives 5 * 60 = 300, and "2 hours" gives 7200.
    /// </summary>
    public static int ParseTimeInSecondFrom(string inputString)
    {
        int returnValue = 0;
        int defaultFactor = 1;

        string timeUnit = StringHelper.RemoveDigits(inputString.ToLower()).Trim();

        // An empty unit or an unrecognised first letter keeps the factor at 1, so "30" and "30x"
        // both mean 30 seconds.
        if (timeUnit.Length > 0)
        {
            if (timeUnit[0] == 's')
            {
                defaultFactor = 1;
            }
            else if (timeUnit[0] == 'm')
            {
                defaultFactor = 60;
            }
            else if (timeUnit[0] == 'h')
            {
                defaultFactor = 60 * 60;
            }
            else if (timeUnit[0] == 'd')
            {
                defaultFactor = 24 * 60 * 60;
            }
        }

        string timeValue = StringHelper.RemoveLetters(inputString.ToLower()).Trim();
        int timeValueInt;
        // A value with a dot, such as "1.5h", fails int parsing and the method returns 0; text
        // with no digits also returns 0.
        if (int.TryParse(timeValue, out timeValueInt))
        {
            returnValue = defaultFactor * timeValueInt;
        }

        return returnValue;
    }

    public static GameResource.ResourceType ParseResourceTypeFrom(string inputString)
    {
        // Matches exactly one letter, ignoring case; any other text, including longer words, falls
        // through to Medals.
        if (inputString.ToLower() == "s")
        {
            return GameResource.ResourceType.Supplies;
        }
        else if (inputString.ToLower() == "c")
        {
            return GameResource.ResourceType.Coins;
        }
        else if (inputString.ToLower() == "a")
        {
            return GameResource.ResourceType.AllianceMoney;
        }
        else
        {
            return GameResource.ResourceType.Medals;
        }
    }

    public static string GetResourceTagFromType(GameResource.ResourceType type)
    {
        if (type == GameResource.ResourceType.Coins)
            return coinsTag;
        else if (type == GameResource.ResourceType.Supplies)
            return steelTag;
        else if (type == GameResource.ResourceType.AllianceMoney)
            return allianceTag;
        else if (type == GameResource.ResourceType.Medals)
            return medalsTag;

        // Resource types without a tag produce an empty string.
        return string.Empty;
    }

    /// <summary>
    /// Returns the index of the last space at or before position maxLineLengthInChars - 1, where a
    /// line can break. It returns -1 when the text is shorter than the limit or no space is found.
    /// For "hello world again" with limit 10, the scan starts at index 9 and stops at the space at
    /// index 5.
    /// </summary>
    public static int FindIndexForNewLine(string inputString, int maxLineLengthInChars)
    {
        // A string exactly as long as the limit still goes through the scan.
        if (inputString.Length < maxLineLengthInChars)
        {
            return -1;
        }

        int index = maxLineLengthInChars - 1;
        bool newLineIndexFound = false;
        while (index > -1 && !newLineIndexFound)
        {
            if (inputString[index] != ' ')
            {
                index--;
            }
            else
            {
                newLineIndexFound = true;
            }
        }

        return index;
    }

    public static long ParseAllianceIdFromString(string csv)
    {
        // The id is everything before the first comma; without a comma IndexOf gives -1 and
        // Substring throws.
        int index = csv.IndexOf(',');
        return Int64.Parse(csv.Substring(0, index));
    }

    public static System.DateTime ParseTicksString(string csv)
    {
        // Everything after the first comma is read as DateTime ticks; with no comma, index + 1 is
        // 0 and the whole string is parsed. For "7,123" the result is a DateTime of 123 ticks.
        int index = csv.IndexOf(',');
        csv = csv.Substring(index + 1);

        string tickString = csv;
        return new System.DateTime(long.Parse(tickString));
    }

    public static string GetIpadBasePrefabName()
    {
        return StringHelper.baseUiName + StringHelper.iPadCopyName;
    }

    public static string GetIpadBattlePrefabName()
    {
        return StringHelper.battleUiName + StringHelper.iPadCopyName;
    }

    public static string GetIpadEditorPrefabName()
    {
        return StringHelper.editorUiName + StringHelper.iPadCopyName;
    }

    public static string GetIphoneBasePrefabName()
    {
        return StringHelper.baseUiName + StringHelper.iPhoneCopyName;
    }

    public static string GetIphoneBattlePrefabName()
    {
        return StringHelper.battleUiName + StringHelper.iPhoneCopyName;
    }

    public static string GetIphoneEditorPrefabName()
    {
        return StringHelper.editorUiName + StringHelper.iPhoneCopyName;
    }

    public static string GetIpadBaseSceneName()
    {
        return StringHelper.worldName + "_base" + StringHelper.iPadCopyName;
    }

    public static string GetIpadBattleSceneName()
    {
        return StringHelper.worldName + "_battle" + StringHelper.iPadCopyName;
    }

    public static string GetIphoneBaseSceneName()
    {
        return StringHelper.worldName + "_base" + StringHelper.iPhoneCopyName;
    }

    public static string GetIphoneBattleSceneName()
    {
        return StringHelper.worldName + "_battle" + StringHelper.iPhoneCopyName;
    }

    public static string TutorialAndLoadingTipColorReplace(string inputString, string basicColorAsHex, string highlightColorAsHex)
    {
        // Square brackets are first turned into angle brackets so that both forms mark highlights:
        // "Tap [here] now" becomes "Tap " + highlight + "here" + basic + " now".
        string newString = inputString.Replace('[', '<');
        newString = newString.Replace(']', '>');
        // Each opening marker switches to the highlight colour, and each closing marker switches
        // back to the basic colour.
        newString = newString.Replace("<", highlightColorAsHex);
        newString = newString.Replace(">", basicColorAsHex);

        return newString;
    }
}
