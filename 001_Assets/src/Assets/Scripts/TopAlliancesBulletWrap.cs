using UnityEngine;

// The rows ("Position NN") of the war bullets list of one league division under its UIGrid: the top alliances list's rows,
// each showing the war bullets its alliance earned in place of its battle rank.
public class TopAlliancesBulletWrap : TopAlliancesWrap
{
	protected override void ShowScore(Transform row, AllianceListMessage alliances, int i)
	{
		row.Find("AllianceBullets").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(alliances.totalWarBullets[i]);
	}
}
