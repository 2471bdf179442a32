using UnityEngine;
using System.Collections.Generic;

public class ChatSubMenu : SubMenuBase
{
	// The alliance chat messages shown in the menu; emptied when the player leaves the alliance.
	public static List<ChatMessageContents> allianceChatMessageContents = new List<ChatMessageContents>();
}
