using System.Collections.Generic;
using UnityEngine;

// The rows ("Position NN") of the top players list under its UIGrid: ordered from the top of the list down, each showing
// the player of its place in the list (position, name, battle rank, level, alliance), rows past the list's end hidden.
public class TopPlayersWrap : MonoBehaviour
{
	public int itemSize = 115;

	private List<Transform> rows = new List<Transform>();
	private TopListItem[] topListItems = new TopListItem[0];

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

	public void SetTopListItems(TopListItem[] items)
	{
		topListItems = items ?? new TopListItem[0];
	}

	public void InitTopPlayers()
	{
		string warMasterColor = ColorHelper.ColorToNguiHex(ColorHelper.warMasterForBlueBGColor);
		for (int i = 0; i < rows.Count; i++)
		{
			Transform row = rows[i];
			if (i >= topListItems.Length)
			{
				row.gameObject.SetActive(false);
				continue;
			}
			TopListItem item = topListItems[i];
			row.gameObject.SetActive(true);
			row.Find("PlayerPosition").GetComponent<UILabel>().text = (i + 1).ToString();
			row.Find("PlayerName").GetComponent<UILabel>().text = (item.isWarMaster ? warMasterColor : string.Empty) + item.name;
			row.Find("PlayerHonoraryTitle").GetComponent<UILabel>().text = LocalizationHelper.GetPlayerHonoraryTitle(item.isWarMaster);
			row.Find("PlayerRank").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(item.battleRank);
			row.Find("SomeNumber").GetComponent<UILabel>().text = item.level.ToString();
			bool inAlliance = item.allianceId != 0;
			row.Find("PlayerAlliance").GetComponent<UILabel>().text = inAlliance ? item.allianceName : string.Empty;
			row.Find("PlayerTitle").GetComponent<UILabel>().text = inAlliance ? LocalizationHelper.GetPlayerTitle((byte)item.allianceStatus) : string.Empty;
			row.Find("Sprite - AllianceFrame").GetComponent<UISprite>().spriteName = inAlliance ? SpriteNameHelper.GetAllianceFrameSmallSpriteName(item.allianceFrame) : string.Empty;
			row.Find("Sprite - Banner").GetComponent<UISprite>().spriteName = inAlliance ? SpriteNameHelper.GetAllianceBannerSpriteName(item.allianceBanner) : string.Empty;
			row.Find("Button - Info").gameObject.SetActive(true);
		}
	}
}
