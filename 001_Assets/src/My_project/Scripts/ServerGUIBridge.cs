/*
 * Each server reply lands in one of these static fields, and a flag or event tells the menus it is
 * there. The events are private, so other code reaches them only through the Call methods, which
 * fire them, and the AddListener and RemoveListener pairs, which subscribe and unsubscribe.
 * Handlers take no arguments, so a listener learns nothing from the call itself and reads the
 * matching field instead. The field therefore has to be set before its Call method runs, or
 * listeners see the previous message.
 */
using com.ootii.Messages;

// What NetClient received from the server for the menus: the last message of each kind, flags the menus poll, and the
// events the menus listen to (NetClient calls them from its network thread).
public static class ServerGUIBridge
{
	/// <summary>
	/// Each field keeps only the last message of its kind and is replaced, not merged, when a new
	/// one comes in. It stays null until the first message arrives.
	/// </summary>
	public static UserInfo playerAndAllianceInfo;
	public static UserInfo enemyOrVisitPlayerInfo;
	public static AllianceListMessage allianceListMessage;
	public static AllianceListMessage searchAllianceListMessage;
	public static AllianceUsersUpdate7 allianceUsers;
	public static GetAllianceData allianceData;
	public static AllianceBoardMessageItem[] allianceBoardMessages;
	public static string allianceBoardTopic;
	public static TopListItem[] topList;
	/// <summary>
	/// Starts at -1, which reads as no position until a rank has been stored.
	/// </summary>
	public static int myPosition = -1;
	public static GetWarInfo warInfo;
	public static GetWarInfo warStartedInfo;
	public static GetWarInfo warEndedInfo;
	public static FriendsData friendsData;
	public static DonateTroopsAction troopDonationData;
	public static GeneratedDestroyablesMessage newDestroyablesMessage;
	public static AnnouncementsMessage announcementsMessage;
	public static AnnouncementsMessage newsAnnouncements;

	/// <summary>
	/// Menus poll these flags instead of listening to an event. Nothing in this class clears them,
	/// so whoever reacts to a flag must reset it or it will fire again on the next poll.
	/// </summary>
	public static bool showWarMasterPopup = false;
	public static bool showDiscountPopup = false;
	public static bool allianceJoinFailedBecauseAllianceInWar = false;
	public static bool donationFailed = false;
	public static bool donateSucceeded = false;
	/// <summary>
	/// Goes with donateSucceeded and donationFailed. Read it only after one of them is set.
	/// </summary>
	public static byte donateUnitSlot;
	public static bool differentGameCenterGameFound = false;
	/// <summary>
	/// This id and the next one are only meaningful while differentGameCenterGameFound is true.
	/// </summary>
	public static long differentGameCenterGameUserId;
	public static long differentGameCenterGameAdditionalId;
	/// <summary>
	/// maintenanceTime belongs to this flag. Its default value is DateTime.MinValue until a time is
	/// stored.
	/// </summary>
	public static bool maintenanceTriggered = false;
	public static System.DateTime maintenanceTime;

	/// <summary>
	/// A null event means it has no listeners.
	/// </summary>
	private static event EventHandler playerAndAllianceInfoReceived;
	private static event EventHandler playerAllianceChanged;
	private static event EventHandler playerAllianceDataReceived;
	private static event EventHandler joinableAllianceListUpdated;
	private static event EventHandler searchAllianceListUpdated;
	private static event EventHandler alliancePlayersListUpdated;
	private static event EventHandler alliancesTopListUpdated;
	private static event EventHandler playersTopListUpdated;
	private static event EventHandler playerRankReceived;
	private static event EventHandler boardMessagesReceived;
	private static event EventHandler getWarInfoReceived;
	private static event EventHandler warStatusChangeReceived;
	private static event EventHandler warStarted;
	private static event EventHandler warEnded;
	private static event EventHandler friendsListReceived;
	private static event EventHandler dailyMissionsReceived;
	private static event EventHandler newsItemsReceived;

	#region Calls

	/// <summary>
	/// The handler runs on the calling thread, in subscription order. An exception thrown by one
	/// listener skips the listeners after it and reaches the caller of the Call method.
	/// </summary>
	private static void Call(EventHandler handler)
	{
		// An event with no subscribers is null, so invoking it without this check would throw. The
		// event's value was copied when it was passed in, so listeners added or removed during the
		// call do not change who is called this time.
		if (handler != null)
		{
			handler();
		}
	}

	public static void CallPlayerAndAllianceInfoReceived() { Call(playerAndAllianceInfoReceived); }
	public static void CallPlayerAllianceChanged() { Call(playerAllianceChanged); }
	/// <summary>
	/// Fires playerAllianceDataReceived, the event that AddListenerToPlayerAllianceDataReceived
	/// subscribes to.
	/// </summary>
	public static void CallPlayerAllianceDataUpdated() { Call(playerAllianceDataReceived); }
	public static void CallJoinableAllianceListUpdated() { Call(joinableAllianceListUpdated); }
	public static void CallSearchAllianceListUpdated() { Call(searchAllianceListUpdated); }
	/// <summary>
	/// Fires alliancePlayersListUpdated, which AddListenerToAlliancePlayersListUpdated subscribes
	/// to.
	/// </summary>
	public static void CallAllianceListPlayersUpdated() { Call(alliancePlayersListUpdated); }
	public static void CallAlliancesTopListUpdated() { Call(alliancesTopListUpdated); }
	public static void CallPlayersTopListUpdated() { Call(playersTopListUpdated); }
	public static void CallPlayerRankReceived() { Call(playerRankReceived); }
	public static void CallBoardMessagesReceived() { Call(boardMessagesReceived); }
	/// <summary>
	/// Fires getWarInfoReceived, which AddListenerToGetWarInfoReceived subscribes to.
	/// </summary>
	public static void CallWarInfoReceived() { Call(getWarInfoReceived); }
	public static void CallFriendsListReceived() { Call(friendsListReceived); }
	public static void CallDailyMissionsReceived() { Call(dailyMissionsReceived); }
	public static void CallNewsItemsReceived() { Call(newsItemsReceived); }

	/// <summary>
	/// The specific event fires first, then the general status event. A listener subscribed to both
	/// runs twice, first for warStarted and then for warStatusChangeReceived.
	/// </summary>
	public static void CallWarStarted()
	{
		Call(warStarted);
		// warStatusChangeReceived has no Call method of its own and only fires through
		// CallWarStarted and CallWarEnded.
		Call(warStatusChangeReceived);
	}

	public static void CallWarEnded()
	{
		Call(warEnded);
		Call(warStatusChangeReceived);
	}

	#endregion

	#region Listeners

	/// <summary>
	/// Adding the same handler twice makes it run twice per call. The static event keeps every
	/// listener's target object reachable until it is removed, so a menu should remove what it
	/// added before it goes away.
	/// </summary>
	public static void AddListenerToPlayerAndAllianceInfoReceived(EventHandler handler) { playerAndAllianceInfoReceived += handler; }
	/// <summary>
	/// Removes the last registration of an equal handler. Removing a handler that was never added
	/// does nothing.
	/// </summary>
	public static void RemoveListenerFromPlayerAndAllianceInfoReceived(EventHandler handler) { playerAndAllianceInfoReceived -= handler; }
	public static void AddListenerToPlayerAllianceChanged(EventHandler handler) { playerAllianceChanged += handler; }
	public static void RemoveListenerFromPlayerAllianceChanged(EventHandler handler) { playerAllianceChanged -= handler; }
	public static void AddListenerToPlayerAllianceDataReceived(EventHandler handler) { playerAllianceDataReceived += handler; }
	public static void RemoveListenerFromPlayerAllianceDataReceived(EventHandler handler) { playerAllianceDataReceived -= handler; }
	public static void AddListenerToJoinableAllianceListUpdated(EventHandler handler) { joinableAllianceListUpdated += handler; }
	public static void RemoveListenerFromJoinableAllianceListUpdated(EventHandler handler) { joinableAllianceListUpdated -= handler; }
	public static void AddListenerToSearchAllianceListUpdated(EventHandler handler) { searchAllianceListUpdated += handler; }
	public static void RemoveListenerFromSearchAllianceListUpdated(EventHandler handler) { searchAllianceListUpdated -= handler; }
	public static void AddListenerToAlliancePlayersListUpdated(EventHandler handler) { alliancePlayersListUpdated += handler; }
	public static void RemoveListenerFromAlliancePlayersListUpdated(EventHandler handler) { alliancePlayersListUpdated -= handler; }
	public static void AddListenerToAlliancesTopListUpdated(EventHandler handler) { alliancesTopListUpdated += handler; }
	public static void RemoveListenerFromAlliancesTopListUpdated(EventHandler handler) { alliancesTopListUpdated -= handler; }
	public static void AddListenerToPlayersTopListUpdated(EventHandler handler) { playersTopListUpdated += handler; }
	public static void RemoveListenerFromPlayersTopListUpdated(EventHandler handler) { playersTopListUpdated -= handler; }
	public static void AddListenerToPlayerRankReceived(EventHandler handler) { playerRankReceived += handler; }
	public static void RemoveListenerFromPlayerRankReceived(EventHandler handler) { playerRankReceived -= handler; }
	public static void AddListenerToBoardMessagesReceived(EventHandler handler) { boardMessagesReceived += handler; }
	public static void RemoveListenerFromBoardMessagesReceived(EventHandler handler) { boardMessagesReceived -= handler; }
	public static void AddListenerToGetWarInfoReceived(EventHandler handler) { getWarInfoReceived += handler; }
	public static void RemoveListenerFromGetWarInfoReceived(EventHandler handler) { getWarInfoReceived -= handler; }
	/// <summary>
	/// Listeners here hear both war start and war end, so they must check warStartedInfo or
	/// warEndedInfo, or the player's state, to tell which one happened.
	/// </summary>
	public static void AddListenerToWarStatusChangeReceived(EventHandler handler) { warStatusChangeReceived += handler; }
	public static void RemoveListenerFromWarStatusChangeReceived(EventHandler handler) { warStatusChangeReceived -= handler; }
	public static void AddListenerToWarStarted(EventHandler handler) { warStarted += handler; }
	public static void RemoveListenerFromWarStarted(EventHandler handler) { warStarted -= handler; }
	public static void AddListenerToWarEnded(EventHandler handler) { warEnded += handler; }
	public static void RemoveListenerFromWarEnded(EventHandler handler) { warEnded -= handler; }
	public static void AddListenerToFriendsListReceived(EventHandler handler) { friendsListReceived += handler; }
	public static void RemoveListenerFromFriendsListReceived(EventHandler handler) { friendsListReceived -= handler; }
	public static void AddListenerToDailyMissionsReceived(EventHandler handler) { dailyMissionsReceived += handler; }
	public static void RemoveListenerFromDailyMissionsReceived(EventHandler handler) { dailyMissionsReceived -= handler; }

	#endregion
}
