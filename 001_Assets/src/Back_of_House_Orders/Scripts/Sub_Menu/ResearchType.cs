// What a unit research (upgrade) raises; sent to the server as a byte.
public enum ResearchType
{
	Damage,
	Health,
	Speed,
	UnitSize,
}
