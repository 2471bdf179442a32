/// <summary>
/// Where the player's daily missions are: generated and waiting to start, running, ended but still claimable, cooling down
/// </summary>
public enum DailyMissionsState
{
    MissionsGenerated,
    MissionsStarted,
    MissionsTimeEndedButClaimable,
    CooldownOn
}
