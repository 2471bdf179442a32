/// <summary>
/// Achievements, in the order of their ids (id - 1) in the achievements CSV
/// </summary>
public enum AchievementType
{
    TowerToppler,
    BunkerBuster,
    CriticalStrike,
    AntiAntiAir,
    IMetEdison,
    MoneyGrab,
    StealSteel,
    TokenRaider,
    VaultDweller,
    HeavyMetal,
    HighCommand,
    GreatAlly,
    JointOperations,
    Democracy,
    DailyTasker
}
