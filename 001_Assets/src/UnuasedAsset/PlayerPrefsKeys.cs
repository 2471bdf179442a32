/// <summary>
/// Holds string constants named for stored player settings: user id and name, a reference id, audio
/// volumes, language, a login flag, payment success, failure and cancel counters, login count and
/// date, level, free battle count and a tip flag. Fields are static readonly rather than const, so
/// callers read them at run time instead of copying them in.
/// </summary>
public static class PlayerPrefsKeys {
    public static readonly string userId = "UserId2";
    public static readonly string additionalId = "Reference";
    public static readonly string userName = "UserName2";
    public static readonly string musicVolume = "MusicVolume";
    public static readonly string sfxVolume = "SFXVolume";
    public static readonly string language = "Language";

    public static readonly string googlePlayLogin = "gplayLogin";

    public static readonly string PaySucCount = "PaySucCount";
    public static readonly string PayFailCount = "PayFailCount";
    public static readonly string PayCancelCount = "PayCancelCount";
    public static readonly string LoginCount = "LoginCount";
    public static readonly string Level = "Level";
    public static readonly string LastLoginDate = "LoginDate";
    public static readonly string FreeBattleCount = "FreeBattleCount";

    public static readonly string ShowNoActionTip = "ShowNoActionTip";
}
