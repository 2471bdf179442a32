/// <summary>
/// The game data tables, one CSV text each (in the order the server's CSVDataUpdate carries them)
/// </summary>
public enum CSVType
{
	Units,
	Buildings,
	BuildingsAmount,
	GeneralData,
	BattleCards,
	Campaigns,
	UnitUpdates,
	UnitPrices,
	Achievements,
	Destroyables,
	UnitUpgradeHq,
	BattleCardsUpgradeHq,
	Decorations,
	LeagueValues,
	Profanity,
	Reinforcement,
	DailyMissions,
	BlueprintBonus
}
