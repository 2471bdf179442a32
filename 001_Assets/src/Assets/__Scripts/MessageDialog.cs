using UnityEngine;

/// <summary>
/// The message shown on entering the base after the base was attacked: the unread defence logs.
/// </summary>
public class MessageDialog : SubMenuBase
{
	public UILabel bodyLabel;

	public void RequestMessageLogUpdateInfoFromBattleLogs()
	{
		if (bodyLabel == null || GVar.Instance.user.battleLog == null)
		{
			return;
		}

		string body = string.Empty;
		for (int i = 0; i < GVar.Instance.user.battleLog.Count; i++)
		{
			BattleLogEntry entry = GVar.Instance.user.battleLog[i];
			if (!entry.isCheckedInMessageLog && entry.attackerId != GVar.Instance.user.userID)
			{
				body += (body.Length > 0 ? "\n" : string.Empty) + TextManager.GetText("ATTACKER_COLON") + entry.attackerName;
			}
		}
		bodyLabel.text = body;
	}
}
