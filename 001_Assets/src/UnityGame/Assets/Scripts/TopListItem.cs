/// <summary>
/// Bundles one player's ranking entry with the player's alliance details, copied field by field
/// from the constructor arguments.
/// </summary>
public class TopListItem
{
	public TopListItem(long id, string name, int battleRank, long allianceId, int level, bool warMaster, string allianceName, short allianceStatus, short allianceFrame, short allianceBanner)
	{
		this.id = id;
		this.name = name;
		this.battleRank = battleRank;
		this.allianceId = allianceId;
		this.level = level;
		// The constructor's warMaster argument is stored under the field name isWarMaster.
		this.isWarMaster = warMaster;
		this.allianceName = allianceName;
		this.allianceStatus = allianceStatus;
		this.allianceFrame = allianceFrame;
		this.allianceBanner = allianceBanner;
	}

	public long id;
	public string name;
	public int battleRank;
	public long allianceId;
	public int level;
	public bool isWarMaster;
	public string allianceName;
	public short allianceStatus;
	public short allianceFrame;
	public short allianceBanner;
}
