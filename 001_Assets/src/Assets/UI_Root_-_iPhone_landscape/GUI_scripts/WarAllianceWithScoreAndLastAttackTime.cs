using System;

/// <summary>
/// An alliance of a war with its score and the time of its last attack (for ordering the alliances)
/// </summary>
public class WarAllianceWithScoreAndLastAttackTime
{
	public long id;
	public int score;
	public DateTime lastAttackTime;

	public WarAllianceWithScoreAndLastAttackTime(long id, int score, DateTime lastAttackTime)
	{
		this.id = id;
		this.score = score;
		this.lastAttackTime = lastAttackTime;
	}
}
