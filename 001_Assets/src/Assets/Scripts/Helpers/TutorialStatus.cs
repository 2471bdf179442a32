/// <summary>
/// Where the player is in the tutorial: a new game starts it, the last step (or ending it early) finishes it
/// </summary>
public enum TutorialStatus
{
	NotStarted,
	Started,
	Finished
}
