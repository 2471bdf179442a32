/// <summary>
/// Boosts that the research center gives for blueprints.
/// </summary>
public enum BlueprintBonusType
{
	GoldMineBoost,
	SteelMillBoost,
	AttackBoost,
	DoubleBattleRank
}
