// Stand-in of the game's server: one battle of a player against another player's base (or a campaign mission's), from
// the "load" of the enemy's base to the battle's end: the two saves as they were at its start and the replay commands the attacker sends.
using System;
using System.Collections.Generic;

public class Battle
{
	public Account attacker;
	public Account defender;
	public byte[] attackerSave;
	public byte[] defenderSave;
	public DateTime startTime;
	// A campaign mission's battle: the mission's level (no defender).
	public string levelName;
	public List<ReplayCommandMessage> commands = new List<ReplayCommandMessage>();
	// The defender's mines that went off (Mine: "MineExploded"): they need rearming after the battle.
	public List<int> explodedMines = new List<int>();
	// The defender's buildings that the attacker destroyed in their order (BuildingBase: "BuildingDestroyed"), for the
	// attacker's missions and blueprints.
	public List<int> destroyedBuildings = new List<int>();
	// The charge that the defender's Teslas have left after firing at the attacker (TeslaTowerChargeLeft), by building id.
	public Dictionary<int, int> teslaChargesLeft = new Dictionary<int, int>();
	// The attacker's unit slots sent to the battle (DeployUnitAction): used up at its end.
	public List<int> deployedSlots = new List<int>();
	// The attacker's battle cards used (BattleSubMenu: "BattleCardUsed", the card's type): their slots are emptied at its end.
	public List<int> usedCards = new List<int>();
	// The seed of the blueprints that the attacker may find (sent with the enemy's base as "BlueprintRandomSeed"): the
	// same rolls over the destroyed buildings in their order give the same blueprints.
	public int blueprintSeed = BattleRandom.NewRandomSeed();

	public Battle(Account attacker, Account defender)
	{
		this.attacker = attacker;
		this.defender = defender;
		attackerSave = attacker.save;
		defenderSave = (defender != null) ? defender.save : null;
		startTime = DateTime.UtcNow;
	}

	// The result the attacker's game counted at the end (the EndReplay command: coins, supplies, destroyed percentage).
	public int[] GetResult()
	{
		for (int i = commands.Count - 1; i >= 0; i--)
		{
			if (commands[i].commandType == (byte)ReplayObject.ReplayCommandType.EndReplay && commands[i].intParameters != null && commands[i].intParameters.Length >= 3)
				return commands[i].intParameters;
		}
		return new int[] { 0, 0, 0 };
	}
}
