/// <summary>
/// Kinds of events of a base that the GUI listens to.
/// </summary>
public enum GameEventType
{
	BuildingBuild,
	BuildingUpgrade,
	BoostEnded,
	Training,
	Development,
	DestroyableRemoved
}
