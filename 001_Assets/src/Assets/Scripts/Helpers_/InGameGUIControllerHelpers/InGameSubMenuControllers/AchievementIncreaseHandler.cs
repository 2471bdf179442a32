/// <summary>
/// Called when the counter of an achievement changes
/// </summary>
public delegate void AchievementIncreaseHandler(AchievementType at);
