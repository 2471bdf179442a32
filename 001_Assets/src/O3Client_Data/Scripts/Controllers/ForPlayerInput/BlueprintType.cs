/// <summary>
/// Colours of blueprints, the currency of the research center. Gold is the rarest.
/// </summary>
public enum BlueprintType
{
	Blue,
	Red,
	Green,
	Gold
}
