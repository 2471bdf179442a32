using System.Collections.Generic;
using UnityEngine;

// The rows ("Position NN") of the top alliances list under its UIGrid: ordered from the top of the list down, each showing
// the alliance of its place in the list (position, name, battle rank, members, banner), rows past the list's end hidden.
public class TopAlliancesWrap : MonoBehaviour
{
	public int itemSize = 115;

	private List<Transform> rows = new List<Transform>();
	private AllianceListMessage topAlliances = new AllianceListMessage();

	// Takes the rows in the order they stand from the top down and lines them up one item size apart.
	public void SortBasedOnScrollMovement()
	{
		rows.Clear();
		for (int i = 0; i < transform.childCount; i++)
		{
			rows.Add(transform.GetChild(i));
		}
		rows.Sort(delegate(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); });
		for (int i = 0; i < rows.Count; i++)
		{
			rows[i].localPosition = new Vector3(rows[i].localPosition.x, -i * itemSize, rows[i].localPosition.z);
		}
	}

	public void SetTopListItems(AllianceListMessage alliances)
	{
		topAlliances = alliances ?? new AllianceListMessage();
	}

	public void InitTopAlliances(UIFont asianFont)
	{
		int count = topAlliances.names != null ? topAlliances.names.Length : 0;
		for (int i = 0; i < rows.Count; i++)
		{
			Transform row = rows[i];
			if (i >= count)
			{
				row.gameObject.SetActive(false);
				continue;
			}
			row.gameObject.SetActive(true);
			row.Find("AlliancePosition").GetComponent<UILabel>().text = (i + 1).ToString();
			row.Find("AllianceName").GetComponent<UILabel>().text = topAlliances.names[i];
			ShowScore(row, topAlliances, i);
			GUIHelper.ChangeToAsianFontIfNeeded(row.Find("MembersCount").GetComponent<UILabel>(), asianFont);
			row.Find("MembersCount").GetComponent<UILabel>().text = topAlliances.playerCounts[i] + "/50";
			GUIHelper.SetBannerAndFrame(row.Find("Sprite - Banner").GetComponent<UISprite>(), row.Find("Sprite - AllianceFrame").GetComponent<UISprite>(), topAlliances.flagBanners[i], topAlliances.flagFrames[i], false);
		}
	}

	// the alliance's battle rank
	protected virtual void ShowScore(Transform row, AllianceListMessage alliances, int i)
	{
		row.Find("AllianceRank").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(alliances.battleRanks[i]);
	}
}
