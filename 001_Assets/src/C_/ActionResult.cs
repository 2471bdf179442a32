/// <summary>
/// Outcome of an action the player makes on the base (build, upgrade, train, spend...).
/// Success, OK and Ok are one value: callers use each name for a done action.
/// HqLevelNotHighEnoughN follow each other so that HqLevelNotHighEnough1 + (level - 1) names the HQ level needed.
/// </summary>
public enum ActionResult
{
	Success = 0,
	OK = Success,
	Ok = Success,
	RequirementsNotMet,
	NotEnoughCoins,
	NotEnoughSupplies,
	NotEnoughMedals,
	NotEnoughAllianceMoney,
	NotEnoughBlueprints,
	NotEnoughEngineers,
	NoSpaceInUnitSlots,
	NoSpaceInCardSlots,
	YouCannotAttackWithoutUnits,
	HqLevelNotHighEnough1,
	HqLevelNotHighEnough2,
	HqLevelNotHighEnough3,
	HqLevelNotHighEnough4,
	HqLevelNotHighEnough5,
	HqLevelNotHighEnough6,
	HqLevelNotHighEnough7,
	HqLevelNotHighEnough8,
	HqLevelNotHighEnough9,
	HqLevelNotHighEnough10
}
