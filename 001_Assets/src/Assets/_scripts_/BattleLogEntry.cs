/*
 * A log entry containing infromation about a battle.
 * Both players receives this
 */
public class BattleLogEntry
{
	public int replayId;
	public bool isCheckedInMessageLog;
	public bool isCheckedInBattleLog;

	// About attacker:
	public string attackerName;
	public long attackerId;
	public string attackerAllianceName;
	public long attackerAllianceId;
	public int attackerRankAfterAttack;
	public int attackerAllianceRankAfterAttack;
	public short attackerAllianceBanner;
	public short attackerAllianceFrame;
	public int attackerXpLevel;

	// About defender:
	public string defenderName;
	public long defenderId;
	public string defenderAllianceName;
	public long defenderAllianceId;
	public int defenderRankAfterAttack;
	public int defenderAllianceRankAfterAttack;
	public short defenderAllianceBanner;
	public short defenderAllianceFrame;
	public int defenderXpLevel;

	// Battle results:
	public int coinsStolen;
	public int suppliesStolen;
	public int allianceMoneyStolen;
	public UnitBase.UnitType[] usedUnits; // The types of units the attacker used
	/// <summary>
	/// Read alongside usedUnits; being a byte, each amount can only hold 0 to 255.
	/// </summary>
	public byte[] usedUnitsAmounts; // The amount of each unit the attacker used
	public BattleCardBase.CardType[] usedCards; // The cards the attacker used
	public byte victoryPercentage; // How close the attacker got to victory, expressed in a percentage

	// Miscellaneous:
	public System.DateTime attackTime;
	/// <summary>
	/// Can be negative; a short holds -32768 to 32767.
	/// </summary>
	public short rankDelta; // How much the attacker's rank was changed by the attack
	public bool wasWarBattle; // was the attack a war battle?
	public bool hasBeenRevenged; // Has the attacker been revenged?
	public bool wasAttackerWarMaster;
	public bool wasDefenderWarMaster;
	public int attackBoostPercentage;
	public int ExpressionID;
	
	/*
	 * Constructor
	 */
	public BattleLogEntry() { }
	
	/*
	 * Shallow copy
	 */
	public BattleLogEntry ShallowCopy()
	{
		// MemberwiseClone copies only references, so the copy shares the usedUnits,
		// usedUnitsAmounts and usedCards arrays with this entry, and changing an element in one
		// changes it in the other.
		return (BattleLogEntry) this.MemberwiseClone();
	}
}
