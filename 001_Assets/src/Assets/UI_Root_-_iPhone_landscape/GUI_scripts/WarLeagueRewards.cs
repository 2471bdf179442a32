/// <summary>
/// Rewards of an alliance war league: for the alliances on the first three places, and the alliance battle rank the league needs
/// </summary>
public class WarLeagueRewards
{
	public int battleRankRequirement;
	public int[] allianceTokens;
	public int[] allianceMedals;

	public WarLeagueRewards(int battleRankRequirement, int[] allianceTokens, int[] allianceMedals)
	{
		this.battleRankRequirement = battleRankRequirement;
		this.allianceTokens = allianceTokens;
		this.allianceMedals = allianceMedals;
	}
}
