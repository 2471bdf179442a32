/*
 * Update polls NetClient every frame. Global messages are drained from a queue shared with the
 * network thread. Alliance messages arrive as a whole new list object that replaces the shown one.
 * Both feed the lists that ShowMessagesOf turns into rows while the menu is open, and the unseen
 * counters behind the HUD badge. The selected tab decides which list is drawn and which counter is
 * zeroed. A row's info button carries the sender id and row index in its name, which
 * ChatPlayerInfoClicked reads back to pick the player that Visit and Report act on.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

// The chat: the global chat (ChatMessages the server relays from every player) and the alliance chat (the messages the
// server keeps for the alliance, AllianceChatMessageItems), sending, a player's context menu (visit, report) and the
// chat badge of the HUD (alliance messages the server counts as new, and global messages that came while it was closed).
public class ChatSubMenu : SubMenuBase
{
	public enum ChatMenuState
	{
		Global = 0,
		Alliance
	}

	// The alliance chat messages shown in the menu; emptied when the player leaves the alliance.
	public static List<ChatMessageContents> allianceChatMessageContents = new List<ChatMessageContents>();
	public static readonly int maxGlobalMessages = 50;

	public GameObject globalTabButton;
	public GameObject allianceTabButton;
	public GameObject clonableChatItem;
	public UIInput chatInput;
	public GameObject playerContextMenu;
	public GameObject clonablePlayerContextMenuButton;

	private List<ChatMessageContents> globalChatMessageContents = new List<ChatMessageContents>();
	private List<GameObject> chatItems = new List<GameObject>();
	/// <summary>
	/// The NetClient list read last, compared by reference: a new list object from NetClient means
	/// new alliance data.
	/// </summary>
	private List<AllianceChatMessageItem> shownAllianceChatList;
	private ChatMenuState currentState = ChatMenuState.Global;
	private bool isPlayerContextMenuVisible;
	private int unseenGlobalMessages;
	private int unseenAllianceMessages;
	private long currentPlayerId;
	private string currentPlayerName = string.Empty;
	private string currentPlayerMessage = string.Empty;
	private float chatSubMenuLastClickTime;

	/// <summary>
	/// Starts with an empty global chat and no unseen messages; a player in an alliance asks the
	/// server for its messages, which Update later picks up from NetClient.
	/// </summary>
	public override void Init()
	{
		base.Init();
		globalChatMessageContents.Clear();
		unseenGlobalMessages = 0;
		unseenAllianceMessages = 0;
		if (GVar.Instance.user.allianceId != 0)
		{
			NetClient.RequestAllianceChatMessages(GVar.Instance.user.allianceId);
		}
	}

	/// <summary>
	/// Both reads run every frame, even while the menu is closed, so the badge keeps counting; rows
	/// are rebuilt only when something came and the menu is open.
	/// </summary>
	void Update()
	{
		bool changed = ReadNewGlobalMessages();
		// Called on its own line so it runs even when global messages already changed; joining the
		// two calls with a short-circuit or would skip it.
		if (ReadAllianceMessages())
		{
			changed = true;
		}
		if (changed)
		{
			if (isSubMenuVisible)
			{
				ShowMessagesOf(currentState);
			}
			UpdateBadge();
		}
	}

	protected override void PopulateSubMenu()
	{
		HidePlayerContextMenu();
		// Opens on the alliance tab only for a player in an alliance with unseen alliance
		// messages, otherwise on the global tab.
		SwapToState(GVar.Instance.user.allianceId != 0 && unseenAllianceMessages > 0 ? ChatMenuState.Alliance : ChatMenuState.Global);
	}

	#region Messages

	// The ChatMessages NetClient received since the last frame (from its network thread).
	bool ReadNewGlobalMessages()
	{
		List<ChatMessage> received;
		// The list is filled on the network thread: copying and clearing it under one lock keeps a
		// message added in between from being lost or read twice.
		lock (NetClient.newChatMessages)
		{
			if (NetClient.newChatMessages.Count == 0)
			{
				return false;
			}
			received = new List<ChatMessage>(NetClient.newChatMessages);
			NetClient.newChatMessages.Clear();
		}
		foreach (ChatMessage message in received)
		{
			// The time stamp is the local time of arrival, not a time sent with the message.
			globalChatMessageContents.Add(new ChatMessageContents(message.id, message.name, message.allianceName, message.message, GVar.Instance.timestamp));
			if (!isSubMenuVisible || currentState != ChatMenuState.Global)
			{
				unseenGlobalMessages++;
			}
		}
		// For example 48 held and 5 received make 53, so the 3 oldest are removed.
		if (globalChatMessageContents.Count > maxGlobalMessages)
		{
			globalChatMessageContents.RemoveRange(0, globalChatMessageContents.Count - maxGlobalMessages);
		}
		return true;
	}

	// A new alliance message list from the server ("time,sender id,sender name,message" each) with its count of new messages.
	bool ReadAllianceMessages()
	{
		List<AllianceChatMessageItem> list = NetClient.allianceChatMessagesList;
		// Same object as last frame: nothing new, and the shown alliance messages are left as they
		// are.
		if (list == shownAllianceChatList)
		{
			return false;
		}
		shownAllianceChatList = list;
		allianceChatMessageContents.Clear();
		if (list != null)
		{
			foreach (AllianceChatMessageItem item in list)
			{
				// At most four parts, so commas in the text stay in it: "t,12,Bob,hi, all" gives
				// 12, Bob and "hi, all"; items with fewer parts are skipped.
				string[] parts = item.message.message.Split(new char[] { ',' }, 4);
				if (parts.Length < 4)
				{
					continue;
				}
				// The sender's alliance is taken to be the player's own, and the item's own time
				// stamp is used.
				allianceChatMessageContents.Add(new ChatMessageContents(long.Parse(parts[1]), parts[2], GVar.Instance.user.allianceName, parts[3], item.timeStamp));
			}
		}
		// The server's count of new messages, unless the alliance tab is already on screen.
		unseenAllianceMessages = (isSubMenuVisible && currentState == ChatMenuState.Alliance) ? 0 : NetClient.newAllianceChatMessagesAmount;
		return true;
	}

	void UpdateBadge()
	{
		// Alliance messages count only while the player is in an alliance: 3 global and 2 alliance
		// show 5, or 3 outside an alliance.
		parentScript.SetChatBadgeNumber(unseenGlobalMessages + (GVar.Instance.user.allianceId != 0 ? unseenAllianceMessages : 0));
	}

	void ShowMessagesOf(ChatMenuState state)
	{
		for (int i = 0; i < chatItems.Count; i++)
		{
			NGUITools.Destroy(chatItems[i]);
		}
		chatItems.Clear();

		List<ChatMessageContents> contents = state == ChatMenuState.Global ? globalChatMessageContents : allianceChatMessageContents;
		// The template is enabled only while it is cloned, so the clones start active and the
		// template itself stays hidden.
		clonableChatItem.SetActive(true);
		for (int i = 0; i < contents.Count; i++)
		{
			GameObject item = NGUITools.AddChild(clonableChatItem.transform.parent.gameObject, clonableChatItem);
			item.name = "Chat " + (i + 1).ToString("D3");
			string sender = contents[i].senderName;
			if (!string.IsNullOrEmpty(contents[i].allianceName) && state == ChatMenuState.Global)
			{
				sender += " [" + contents[i].allianceName + "]";
			}
			item.transform.Find("PlayerName").GetComponent<UILabel>().text = sender;
			item.transform.Find("Message").GetComponent<UILabel>().text = ProfanityFilter.FilterString(contents[i].message);
			// The message's age, from its arrival time to now, followed by the localized "ago"
			// text.
			item.transform.Find("TimeStamp").GetComponent<UILabel>().text = TimerHandler.GetStringFromTimeSpan(GVar.Instance.timestamp - contents[i].timeStamp, 2) + TextManager.GetText("WHITESPACE_AGO");
			// The player's own messages get no info button; the others are renamed "Info <sender
			// id> <row index>", for example "Info 12345 7", which ChatPlayerInfoClicked splits.
			if (contents[i].senderId == GVar.Instance.user.userID)
			{
				item.transform.Find("Button - Info").gameObject.SetActive(false);
			}
			else
			{
				item.transform.Find("Button - Info").name = "Info " + contents[i].senderId + " " + i;
			}
			chatItems.Add(item);
		}
		clonableChatItem.SetActive(false);
		clonableChatItem.transform.parent.GetComponent<UIGrid>().Reposition();
	}

	#endregion

	#region Buttons

	public void ChatTabButtonClicked(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref chatSubMenuLastClickTime))
		{
			return;
		}
		HidePlayerContextMenu();
		// Tabs are told apart by a digit in the caller's name, and "1" is checked first.
		if (caller.name.Contains("1"))
		{
			SwapToState(ChatMenuState.Global);
		}
		else if (caller.name.Contains("2"))
		{
			if (GVar.Instance.user.allianceId == 0)
			{
				parentScript.ShowRedNotificationText(TextManager.GetText("JOIN_ALLIANCE"), typeof(ChatSubMenu).ToString());
				return;
			}
			SwapToState(ChatMenuState.Alliance);
		}
	}

	public void SendChatMessageClicked()
	{
		string text = chatInput.value.Trim();
		if (text.Length == 0)
		{
			return;
		}
		// The text is filtered before it is sent, and again when any message is shown.
		text = ProfanityFilter.FilterString(text);
		if (currentState == ChatMenuState.Alliance)
		{
			if (GVar.Instance.user.allianceId == 0)
			{
				return;
			}
			NetClient.SendAllianceChatMessage(text);
		}
		else
		{
			NetClient.SendChatMessage(text);
		}
		chatInput.value = string.Empty;
	}

	public void ChatPlayerInfoClicked(GameObject caller)
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref chatSubMenuLastClickTime) || !caller.name.StartsWith("Info"))
		{
			return;
		}
		// "Info 12345 7" gives player 12345 and row 7 of the list on screen.
		string[] parts = caller.name.Split(' ');
		long playerId = long.Parse(parts[1]);
		// A second click on the same player while the menu is open closes it.
		if (isPlayerContextMenuVisible && playerId == currentPlayerId)
		{
			HidePlayerContextMenu();
			return;
		}
		List<ChatMessageContents> contents = currentState == ChatMenuState.Global ? globalChatMessageContents : allianceChatMessageContents;
		int index = int.Parse(parts[2]);
		currentPlayerId = playerId;
		// A row index beyond the current list leaves the name and message empty.
		currentPlayerName = index < contents.Count ? contents[index].senderName : string.Empty;
		currentPlayerMessage = index < contents.Count ? contents[index].message : string.Empty;
		ShowPlayerContextMenu(caller.transform.position);
	}

	public void ChatVisitButtonClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref chatSubMenuLastClickTime) || currentPlayerId <= 0 || currentPlayerId == GVar.Instance.user.userID)
		{
			return;
		}
		HidePlayerContextMenu();
		GVar.Instance.enemyName = currentPlayerName;
		parentScript.FadeInBlackClouds(true);
		StartCoroutine(parentScript.LoadVisitLevelAfterDelay(parentScript.GetSceneChangeFadeInTime(), currentPlayerId));
	}

	public void ChatReportButtonClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref chatSubMenuLastClickTime) || currentPlayerId <= 0)
		{
			return;
		}
		NetClient.SendReportPlayer(GVar.Instance.user.userID, GVar.Instance.user.name, currentPlayerId, currentPlayerName, currentPlayerMessage);
		HidePlayerContextMenu();
	}

	#endregion

	#region Context menu

	public bool IsPlayerContextMenuVisible()
	{
		return isPlayerContextMenuVisible;
	}

	public void HidePlayerContextMenu()
	{
		playerContextMenu.SetActive(false);
		isPlayerContextMenuVisible = false;
	}

	void ShowPlayerContextMenu(Vector3 position)
	{
		isPlayerContextMenuVisible = true;
		playerContextMenu.SetActive(true);
		playerContextMenu.transform.position = position;
		playerContextMenu.transform.localPosition += contextMenuOffset;
		// The Visit and Report buttons are made the first time only and are found by name
		// afterwards.
		if (playerContextMenu.transform.Find(GUIHelper.visitButtonName) == null)
		{
			GUIHelper.CreateButtonForContextMenu(clonablePlayerContextMenuButton, GUIHelper.visitButtonName, "ChatVisitButtonClicked", TextManager.GetText("BUTTON_VISIT"), parentScript.asianFontLoader.LoadCorrectAsianFont());
		}
		if (playerContextMenu.transform.Find(GUIHelper.reportButtonName) == null)
		{
			GUIHelper.CreateButtonForContextMenu(clonablePlayerContextMenuButton, GUIHelper.reportButtonName, "ChatReportButtonClicked", TextManager.GetText("BUTTON_REPORT"), parentScript.asianFontLoader.LoadCorrectAsianFont());
		}
		playerContextMenu.transform.Find(GUIHelper.visitButtonName).localPosition = contextMenuButtonOffset;
		playerContextMenu.transform.Find(GUIHelper.reportButtonName).localPosition = -contextMenuButtonOffset;
		playerContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight2;
	}

	#endregion

	void SwapToState(ChatMenuState newState)
	{
		// Opening the alliance tab clears its unseen count and asks the server again; the answer
		// shows up through ReadAllianceMessages in a later Update.
		if (newState == ChatMenuState.Alliance)
		{
			unseenAllianceMessages = 0;
			NetClient.RequestAllianceChatMessages(GVar.Instance.user.allianceId);
		}
		else
		{
			unseenGlobalMessages = 0;
		}
		SetTabSelection(globalTabButton, newState == ChatMenuState.Global);
		SetTabSelection(allianceTabButton, newState == ChatMenuState.Alliance);
		currentState = newState;
		ShowMessagesOf(currentState);
		UpdateBadge();
	}

	void SetTabSelection(GameObject tabButton, bool selected)
	{
		UISprite background = tabButton.transform.Find("Background").GetComponent<UISprite>();
		tabButton.GetComponent<UIButton>().normalSprite = selected ? GUIHelper.visibleTabSpriteName : GUIHelper.transparentTabSpriteName;
		background.spriteName = selected ? GUIHelper.visibleTabSpriteName : GUIHelper.transparentTabSpriteName;
		background.height = selected ? GUIHelper.activeTabSpriteHeight : GUIHelper.nonActiveTabSpriteHeight;
	}

	protected override void LocalizeNeededSubMenuElements()
	{
		GUIHelper.ChangeToAsianFontIfNeeded(globalTabButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		globalTabButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("CHAT_GLOBAL");
		GUIHelper.ChangeToAsianFontIfNeeded(allianceTabButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		allianceTabButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("CHAT_ALLIANCE");
	}
}
