using UnityEngine;

/// <summary>
/// Aspect ratio helper: tells which UI and scenes (iPad or iPhone ones) fit the screen
/// </summary>
public static class AspectRatioHelper
{
    /// <summary>
    /// Height of the iPhone UI root compared to the iPad one (640 / 768)
    /// </summary>
    public static readonly float phonePadHeightRatio = 640f / 768f;

    private static readonly float tabletMaxAspectRatio = 1.55f;
    private static readonly int highResPhoneMinHeight = 1080;
    private static readonly int oldIpadMaxWidth = 1024;

    /// <summary>
    /// Aspect ratio of the screen (width / height)
    /// </summary>
    public static float GetAr()
    {
        if (Screen.height <= 0)
        {
            return 1f;
        }
        return (float)Screen.width / (float)Screen.height;
    }

    private static bool IsTablet()
    {
        return GetAr() < tabletMaxAspectRatio;
    }

    public static bool IsTabletOrHighResPhone()
    {
        return IsTablet() || Screen.height >= highResPhoneMinHeight;
    }

    public static bool IsIpadOld()
    {
        return IsTablet() && Screen.width <= oldIpadMaxWidth;
    }

    /// <summary>
    /// True when the UI root uses the iPhone height (a wide phone screen)
    /// </summary>
    public static bool IsUIRootIphoneHeight()
    {
        return !IsTablet();
    }
}
