using UnityEngine;

/// <summary>
/// The server's announcements (ServerGUIBridge.announcementsMessage), shown once in the base.
/// </summary>
public class AnnouncementSubMenu : SubMenuBase
{
	public UILabel topicLabel;

	protected override void PopulateSubMenu()
	{
		AnnouncementsMessage announcements = ServerGUIBridge.announcementsMessage;
		if (announcements != null && announcements.mainTopics != null && announcements.mainTopics.Length > 0)
		{
			topicLabel.text = announcements.mainTopics[0];
		}
	}

	// the announcements are seen: they are not shown again
	public void CloseAndClaimIfNeeded()
	{
		ServerGUIBridge.announcementsMessage = null;
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}
}
