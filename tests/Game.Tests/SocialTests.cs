/*
 * Tests the social features against a real game server process, one per test. The constructor logs
 * the client in by typing a name and clicking "Play on server", and requires the net load to
 * finish. Further players are raw TCP connections (OtherPlayer) that send and read the client's
 * own frames, so the tests can join, list, read boards and chat as someone else. Client actions go
 * through the menus' handlers. Results are read either from the server through OtherPlayer or from
 * the static ServerGUIBridge fields the client fills from server answers. Server answers come
 * asynchronously, so WaitFor polls in real time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// Alliances, board, alliance info, war, friends, top lists and chat (J24-J30): the player of the Player's base scene on
// the game-server stand-in, and other players connected to the same server (OtherPlayer speaks NetClient's frames with
// the game's own message classes).
[Collection("Engine")]
public class SocialTests : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "social-tests-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Each OtherPlayer made by Other is kept here so Dispose closes its connection.
	/// </summary>
	readonly List<OtherPlayer> others = new List<OtherPlayer>();
	Process server;

	public SocialTests() {
		Host.Reset();
		Host.SetDataPath(Path.Combine(folder, "client"));
		Scenes.RegisterAll();
		Host.LoadScene(Scenes.StartMenu);
		Host.RunFrames(1);
		StartServer();
		Program.Run("type NameInput alice");
		Program.Run("click Play on server");
		Host.RunFrames(10);
		// Fails the test at once when the login to the server did not finish within ten frames.
		Assert.True(GVar.Instance.netLoaded);
	}

	/// <summary>
	/// The other players' connections are closed first, while the server still runs. The
	/// ServerGUIBridge statics outlive the test, so they are reset for the next one.
	/// </summary>
	public void Dispose() {
		foreach (OtherPlayer other in others)
			other.Dispose();
		NetClient.Reset();
		// what the server's answers left for the next player
		ServerGUIBridge.topList = null;
		ServerGUIBridge.myPosition = -1;
		ServerGUIBridge.allianceUsers = null;
		Host.Reset();
		if (server != null && !server.HasExited) {
			server.Kill();
			server.WaitForExit();
		}
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	void StartServer() {
		server = BattleTests.StartServer(Path.Combine(folder, "server"));
	}

	static void WaitFor(Func<bool> done) {
		// Polls up to 100 times, 0.1 real seconds apart, about ten seconds in all. The final
		// assert evaluates done once more, so a timeout fails as an assertion rather than passing
		// silently.
		for (int i = 0; i < 100 && !done(); i++)
			Program.RunRealSeconds(0.1f);
		Assert.True(done());
	}

	static void WaitForTheNextScene() {
		GameObject starter = GameObject.Find("GameSceneStarter");
		// Unity makes a destroyed object compare equal to null, so this waits until the old
		// starter is gone and a new scene's starter exists.
		WaitFor(() => starter == null && GameObject.Find("GameSceneStarter") != null);
		Host.RunSeconds(1f);
	}

	static T Menu<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	static User Player { get { return GVar.Instance.user; } }

	/// <summary>
	/// Creating the player also logs it in on the server, through the OtherPlayer constructor.
	/// </summary>
	OtherPlayer Other(string name) {
		OtherPlayer other = new OtherPlayer(name);
		others.Add(other);
		return other;
	}

	// Another player (or the same again) from the start menu, as after a quit.
	static void PlayOnServerAgain(string name) {
		NetClient.Reset();
		GVar.Clean();
		BattleTests.PlayOnServer(name);
	}

	static void JoinAs(string name, long alliance) {
		PlayOnServerAgain(name);
		NetClient.SendRequestJoinAlliance(alliance);
		// Waits until the server's answer has set the client's alliance.
		WaitFor(() => Player.allianceId == alliance);
	}

	/// <summary>
	/// Gives handlers that take a tab button just the name they look at; the object is not used for
	/// anything else.
	/// </summary>
	static GameObject Named(string name) {
		return new GameObject(name);
	}

	// Creates an alliance through the alliance menu with the coins it costs (the server knows them from the sync).
	AllianceSubMenu CreateAllianceInTheMenu(string name) {
		// The creation price is added on the client. The 2.5 real seconds let a sync carry the new
		// coin count to the server before the request.
		Player.coins += GVar.Instance.priceToCreateAlliance;
		Program.RunRealSeconds(2.5f);
		AllianceSubMenu menu = Menu<AllianceSubMenu>("AllianceSubMenu");
		ControllerHelper.inGameGUIController.ChangeStateTo(InGameGUIController.InGameGUIState.Alliance);
		Host.RunSeconds(1f);
		menu.TabButtonClicked(Named("Tab 2"));
		menu.allianceNameInput.value = name;
		menu.descriptionInput.value = "We build and we hold";
		Host.RunSeconds(1f);
		menu.CreateAllianceClicked();
		// A non-zero alliance id is the sign that the server accepted the creation.
		WaitFor(() => Player.allianceId != 0);
		return menu;
	}

	[Fact]
	public void AllianceMadeInTheMenuIsListedFoundAndJoinedByAnother() {
		// Computed before the helper adds the price, so after paying, the coins must be back to
		// exactly what they were.
		int coins = Player.coins + GVar.Instance.priceToCreateAlliance;
		AllianceSubMenu menu = CreateAllianceInTheMenu("Iron Wolves");
		Assert.Equal(coins - GVar.Instance.priceToCreateAlliance, Player.coins);
		Assert.Equal((byte)AllianceAction.PromotionStatusType.CommanderOrLeader, Player.allianceStatus);

		OtherPlayer bob = Other("bob");
		AllianceListMessage listed = bob.Ask<AllianceListMessage>("ListAlliances", new AllianceListMessage());
		// The lower-case part "wolv" finds the alliance, and only it.
		AllianceListMessage found = bob.Ask<AllianceListMessage>("SearchAllianceAction", new SearchAllianceAction("wolv"));
		ListByID joined = bob.Ask<ListByID>("JoinAlliance", new JoinAllianceAction(Player.allianceId, DateTime.UtcNow));

		Assert.Contains("Iron Wolves", listed.names);
		Assert.Equal(new[] { "Iron Wolves" }, found.names);
		Assert.Equal(Player.allianceId, joined.id);
		// Cleared first so the wait sees only the answer to this request, with both members.
		ServerGUIBridge.allianceUsers = null;
		NetClient.SendRequestAllianceUserList(Player.allianceId);
		WaitFor(() => ServerGUIBridge.allianceUsers != null && ServerGUIBridge.allianceUsers.names.Length == 2);
		Assert.Contains("bob", ServerGUIBridge.allianceUsers.names);

		// the leader leaves through the popup's OK: bob leads the rest
		menu.LeaveAllianceButtonClicked();
		// Leaving as leader goes through a confirmation popup. With the leader gone, the only
		// member left becomes its leader.
		Program.Run("send FinishWithMedalsPopup FinishWithMedalsOkClicked");
		WaitFor(() => Player.allianceId == 0);
		AllianceUsersUpdate7 rest = bob.Ask<AllianceUsersUpdate7>("ListAllianceUsers", new ListByID(joined.id));
		Assert.Equal(0, Player.allianceId);
		Assert.Equal(new[] { "bob" }, rest.names);
		Assert.Equal(new[] { (int)AllianceAction.PromotionStatusType.CommanderOrLeader }, rest.statuses);
	}

	[Fact]
	public void AllianceWithoutTheCoinsIsNotCreated() {
		Player.coins = 0;
		Program.RunRealSeconds(2.5f);
		AllianceSubMenu menu = Menu<AllianceSubMenu>("AllianceSubMenu");
		ControllerHelper.inGameGUIController.ChangeStateTo(InGameGUIController.InGameGUIState.Alliance);
		Host.RunSeconds(1f);
		menu.TabButtonClicked(Named("Tab 2"));
		menu.allianceNameInput.value = "Paper Tigers";
		menu.descriptionInput.value = "No money at all";
		Host.RunSeconds(1f);
		menu.CreateAllianceClicked();
		// the client asks to pay with medals instead; the server refuses a request without the coins
		NetClient.SendRequestCreateAlliance("Paper Tigers", 0, 0, 1, 1, "No money at all");
		Program.RunRealSeconds(3f);

		Assert.Equal(0, Player.allianceId);
		// No alliance exists on the server: the list's names are null.
		Assert.Null(Other("carol").Ask<AllianceListMessage>("ListAlliances", new AllianceListMessage()).names);
	}

	[Fact]
	public void BoardMessageWrittenByTheLeaderIsReadByAMember() {
		AllianceSubMenu menu = CreateAllianceInTheMenu("Board Keepers");
		OtherPlayer bob = Other("bob");
		bob.Ask<ListByID>("JoinAlliance", new JoinAllianceAction(Player.allianceId, DateTime.UtcNow));

		Host.RunSeconds(1f);
		menu.TabButtonClicked(Named("Tab 2"));
		// The board's front page appears only after the server's answer, so this waits in real
		// time.
		WaitFor(() => menu.boardFrontPageSection.activeSelf);
		Host.RunSeconds(1f);
		menu.CreateNewBoardMessageButtonClicked();
		menu.currentMessageTopicInput.value = "Muster";
		menu.currentMessageContentInput.value = "Attack at dawn";
		Host.RunSeconds(1f);
		menu.SaveBoardMessageButtonClicked();
		Program.RunRealSeconds(2f);

		AllianceBoardMessages board = bob.Ask<AllianceBoardMessages>("GetAllianceBoardMessages", new AllianceBoardMessages());
		Assert.Equal(new[] { "Muster" }, board.messageTopics);
		Assert.Equal(new[] { "Attack at dawn" }, board.messageContents);
		// The member reads exactly one message, with the leader's name as poster.
		Assert.Equal(new[] { "alice" }, board.posterNames);

		// the leader reads it from the front page and edits it: the member reads the new text
		Host.RunSeconds(1f);
		// Row 1 on the front page is the message just written.
		menu.ReadBoardMessageButtonClicked(menu.clonableBoardMessage.transform.parent.Find("BoardMessage 1/Button - Read").gameObject);
		Host.RunSeconds(1f);
		menu.EditBoardMessageButtonClicked();
		menu.currentMessageContentInput.value = "Attack at noon";
		Host.RunSeconds(1f);
		menu.SaveBoardMessageButtonClicked();
		Program.RunRealSeconds(2f);
		Assert.Equal(new[] { "Attack at noon" }, bob.Ask<AllianceBoardMessages>("GetAllianceBoardMessages", new AllianceBoardMessages()).messageContents);
	}

	[Fact]
	public void TheLeaderPromotesAndDemotesAMemberThroughTheMembersList() {
		AllianceSubMenu menu = CreateAllianceInTheMenu("Chain of Command");
		OtherPlayer bob = Other("bob");
		bob.Ask<ListByID>("JoinAlliance", new JoinAllianceAction(Player.allianceId, DateTime.UtcNow));
		Func<int> bobsRank = () => {
			AllianceUsersUpdate7 users = bob.Ask<AllianceUsersUpdate7>("ListAllianceUsers", new ListByID(Player.allianceId));
			// statuses and ids are parallel arrays, so the member's status sits at his index in
			// ids.
			return users.statuses[Array.IndexOf(users.ids, bob.id)];
		};
		Func<GameObject> bobsInfoButton = () => {
			// A member's info button is named by his id and name, e.g. "42 bob"; null while the
			// list lacks him.
			Transform found = menu.allianceViewTab.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == bob.id + " bob");
			return found != null ? found.gameObject : null;
		};
		Host.RunSeconds(1f);
		menu.TabButtonClicked(Named("Tab 1"));
		Program.RunRealSeconds(2f);
		WaitFor(() => bobsInfoButton() != null);

		Host.RunSeconds(1f);
		menu.PlayerInInfoButtonClicked(bobsInfoButton());
		Host.RunSeconds(1f);
		// Context button 3 is the rank button: it promotes here and, for a captain, reads
		// "demote".
		menu.PlayerContextMenuButtonClicked(menu.playerContextMenu.transform.Find("PlayerContextMenuButton 3").gameObject);
		Host.RunSeconds(1f);
		menu.RankUpgradeButtonClicked(menu.rankUpgradeContextMenu.transform.Find("Button - Rank2").gameObject);
		WaitFor(() => bobsRank() == (int)AllianceAction.PromotionStatusType.CaptainOrCoLeader);

		// Waits until the client's own member list shows the new rank and the rows are rebuilt
		// with his button.
		WaitFor(() => ServerGUIBridge.allianceUsers.statuses[Array.IndexOf(ServerGUIBridge.allianceUsers.ids, bob.id)] != 0 && bobsInfoButton() != null);
		// bob's menu is still open from the promotion: a tap on his info closes it, the next opens it for his new rank
		Host.RunSeconds(1f);
		menu.PlayerInInfoButtonClicked(bobsInfoButton());
		Host.RunSeconds(1f);
		menu.PlayerInInfoButtonClicked(bobsInfoButton());
		Host.RunSeconds(1f);
		Assert.Equal(TextManager.GetText("BUTTON_DEMOTE"), menu.playerContextMenu.transform.Find("PlayerContextMenuButton 3/Label").GetComponent<UILabel>().text);
		menu.PlayerContextMenuButtonClicked(menu.playerContextMenu.transform.Find("PlayerContextMenuButton 3").gameObject);
		WaitFor(() => bobsRank() == (int)AllianceAction.PromotionStatusType.Ordinary);
	}

	[Fact]
	public void AnotherAlliancesInfoShowsItsDataAndMembers() {
		OtherPlayer dan = Other("dan");
		// The sync gives this player enough coins that the server accepts the alliance's creation.
		dan.Sync(1000000);
		ListByID created = dan.Ask<ListByID>("CreateAlliance", new CreateAlliance("Desert Rats", 0, 0, 2, 5, "Sand in our boots"));
		AllianceInfoSubMenu info = Menu<AllianceInfoSubMenu>("AllianceInfoSubMenu");

		info.SetAllianceIdToShow(created.id);
		ControllerHelper.inGameGUIController.ChangeStateTo(InGameGUIController.InGameGUIState.AllianceInfo);
		WaitFor(() => info.infoTab.activeSelf);

		Assert.Equal("Desert Rats", info.allianceName.text);
		Assert.Equal("Sand in our boots", info.allianceInfoDescriptionLabel.text);
		// Member count over the limit as the menu shows it.
		Assert.Equal("1/50", info.allianceInfoUserCountLabel.text);
		Assert.Contains(info.clonablePlayerListItem.transform.parent.GetComponentsInChildren<UILabel>(true), l => l.name == "PlayerName" && l.text == "dan");
	}

	[Fact]
	public void WarTabShowsTheNextWarTheServerKeeps() {
		CreateAllianceInTheMenu("Five Fingers");
		for (int i = 0; i < 4; i++)
			Other("member" + i).Ask<ListByID>("JoinAlliance", new JoinAllianceAction(Player.allianceId, DateTime.UtcNow));
		NetClient.SendGetAllianceData(Player.allianceId);
		WaitFor(() => Player.allianceMemberCount == 5);
		AllianceWarSubMenu war = Menu<AllianceWarSubMenu>("AllianceWarSubMenu");

		ControllerHelper.inGameGUIController.ChangeStateTo(InGameGUIController.InGameGUIState.AllianceWar);
		// The next war's start time arrives only from the server, after the war menu opens.
		WaitFor(() => Player.nextWarStartTime > DateTime.UtcNow);
		Host.RunFrames(2);

		Assert.Equal(DayOfWeek.Monday, Player.nextWarStartTime.DayOfWeek);
		Assert.True(war.overviewOnGoingWarHeader.activeSelf);
		Assert.StartsWith(TextManager.GetText("NEXT_WAR_STARTS_IN"), war.warTimeLeftLabel.text);
	}

	[Fact]
	public void TopListShowsThePlayersInRankOrderAndTheOwnPlace() {
		OtherPlayer fred = Other("fred");
		TopListSubMenu top = Menu<TopListSubMenu>("TopListSubmenu");

		ControllerHelper.inGameGUIController.ChangeStateTo(InGameGUIController.InGameGUIState.TopList);
		// myPosition is reset to -1 in Dispose, so a value above 0 means this test's answer came.
		WaitFor(() => ServerGUIBridge.topList != null && ServerGUIBridge.myPosition > 0);
		Host.RunFrames(2);

		string[] shown = top.topPlayersTab.GetComponentsInChildren<UILabel>().Where(l => l.name == "PlayerName")
			.OrderBy(l => int.Parse(l.transform.parent.Find("PlayerPosition").GetComponent<UILabel>().text)).Select(l => l.text).ToArray();
		Assert.Equal(ServerGUIBridge.topList.Select(t => t.name).ToArray(), shown);
		Assert.Contains("fred", shown);
		int[] ranks = ServerGUIBridge.topList.Select(t => t.battleRank).ToArray();
		Assert.Equal(ranks.OrderByDescending(r => r).ToArray(), ranks);
		// The own position is 1-based: first in the list shows as 1.
		Assert.Equal(Array.FindIndex(ServerGUIBridge.topList, t => t.id == Player.userID) + 1, ServerGUIBridge.myPosition);
		Assert.Equal(ServerGUIBridge.myPosition.ToString(), top.topPlayersTab.transform.parent.Find("PlayerOwnPosition/PlayerPosition").GetComponent<UILabel>().text);
	}

	[Fact]
	public void VisitingAPlayerFromTheTopListShowsThatPlayersBaseUntilTheWayBack() {
		OtherPlayer fred = Other("fred");
		TopListSubMenu top = Menu<TopListSubMenu>("TopListSubmenu");
		ControllerHelper.inGameGUIController.ChangeStateTo(InGameGUIController.InGameGUIState.TopList);
		WaitFor(() => ServerGUIBridge.topList != null && ServerGUIBridge.topList.Any(t => t.id == fred.id));
		Host.RunFrames(2);
		int ownBuildings = GVar.Instance.playerBase.baseBuildings.Count;
		long ownId = Player.userID;

		UILabel fredsRow = top.topPlayersTab.GetComponentsInChildren<UILabel>().First(l => l.name == "PlayerName" && l.text == "fred");
		Host.RunSeconds(1f);
		top.TopListPlayerInfoClicked(fredsRow.gameObject);
		Host.RunSeconds(1f);
		top.TopListVisitButtonClicked();
		// The visit loads another scene, which this waits for before reading the visited base.
		WaitForTheNextScene();

		Assert.Equal("fred", GVar.Instance.enemyUser.name);
		Assert.Same(GVar.Instance.enemyBase, GVar.Instance.GetCurrentBase());
		Assert.Equal("fred", ControllerHelper.inGameGUIController.visitPlayerName.text);
		// Visiting must not change the player's own id.
		Assert.Equal(ownId, Player.userID);

		ControllerHelper.inGameGUIController.BackToBaseButtonClicked();
		WaitForTheNextScene();
		Assert.Same(GVar.Instance.playerBase, GVar.Instance.GetCurrentBase());
		Assert.Equal(ownBuildings, GVar.Instance.playerBase.baseBuildings.Count);
		// The old menu was destroyed with its scene; the new scene's menu must be active.
		Assert.True(top.gameObject == null);
		Assert.True(Menu<TopListSubMenu>("TopListSubmenu").gameObject.activeInHierarchy);
	}

	[Fact]
	public void ChatMessagesReachTheOthersAndAPlayerCanBeReported() {
		CreateAllianceInTheMenu("Talkers");
		OtherPlayer gina = Other("gina");
		gina.Ask<ListByID>("JoinAlliance", new JoinAllianceAction(Player.allianceId, DateTime.UtcNow));
		ChatSubMenu chat = Menu<ChatSubMenu>("ChatSubMenu");
		chat.ShowSubMenu(false);
		Host.RunFrames(2);

		chat.chatInput.value = "hello all";
		chat.SendChatMessageClicked();
		Program.RunRealSeconds(2f);
		// The other player's public and alliance messages are pushed to the client by the server.
		gina.Tell("ChatMessage", new ChatMessage("gina", gina.id, string.Empty, 0, "hi alice"));
		gina.Tell("AllianceChatMessage", new AllianceChatMessage("gina", gina.id, string.Empty, Player.allianceId, "alliance only", 0, DateTime.UtcNow));
		WaitFor(() => ChatSubMenu.allianceChatMessageContents.Count == 1);
		Host.RunFrames(2);

		// The other player must have received the client's message under the client's name.
		Assert.Contains(gina.Received("ChatMessage").Select(d => OtherPlayer.Read<ChatMessage>(d)), m => m.message == "hello all" && m.name == "alice");
		Assert.Contains(chat.clonableChatItem.transform.parent.GetComponentsInChildren<UILabel>(), l => l.name == "Message" && l.text == "hi alice");
		Assert.Equal("alliance only", ChatSubMenu.allianceChatMessageContents[0].message);

		// The sender's info button sits beside the message and is named by the sender's id and
		// "1".
		GameObject info = chat.clonableChatItem.transform.parent.GetComponentsInChildren<UILabel>().First(l => l.text == "hi alice").transform.parent.Find("Info " + gina.id + " 1").gameObject;
		Host.RunSeconds(1f);
		chat.ChatPlayerInfoClicked(info);
		Host.RunSeconds(1f);
		chat.ChatReportButtonClicked();
		Program.RunRealSeconds(2f);
		// The server writes each report as a tab-separated line ending with the reported message.
		Assert.Contains(File.ReadAllLines(Path.Combine(folder, "server", "reports.txt")), l => l.Contains("\tgina\t") && l.EndsWith("hi alice"));
	}

	// J42: the profanity list masks a chat message before it is sent and refuses such an alliance name.
	[Fact]
	public void AChatMessageWithAListedWordReachesTheOthersMaskedAndSuchAnAllianceNameIsRefused() {
		OtherPlayer gina = Other("gina");
		ChatSubMenu chat = Menu<ChatSubMenu>("ChatSubMenu");
		chat.ShowSubMenu(false);
		Host.RunFrames(2);
		chat.chatInput.value = "what the fuck";
		chat.SendChatMessageClicked();
		Program.RunRealSeconds(2f);
		// The listed word must arrive masked with asterisks: the client masks it before sending.
		Assert.Contains(gina.Received("ChatMessage").Select(d => OtherPlayer.Read<ChatMessage>(d).message), m => m == "what the ****");

		Player.coins += GVar.Instance.priceToCreateAlliance;
		Program.RunRealSeconds(2.5f);
		AllianceSubMenu menu = Menu<AllianceSubMenu>("AllianceSubMenu");
		ControllerHelper.inGameGUIController.ChangeStateTo(InGameGUIController.InGameGUIState.Alliance);
		Host.RunSeconds(1f);
		menu.TabButtonClicked(Named("Tab 2"));
		menu.allianceNameInput.value = "Shit Storm";
		menu.descriptionInput.value = "We mean well";
		Host.RunSeconds(1f);
		menu.CreateAllianceClicked();
		Program.RunRealSeconds(2f);

		Assert.Equal(0, Player.allianceId);
		// The refused name shows the localized notice, and no alliance reaches the server.
		Assert.Contains(GameObject.Find("notificationParent").GetComponentsInChildren<UILabel>(), l => l.text == TextManager.GetText("ALLIANCE_NAME_NOT_SUITABLE"));
		Assert.Null(gina.Ask<AllianceListMessage>("ListAlliances", new AllianceListMessage()).names);
	}

	// J24: the server tells a player its alliance at the login, from which alone the client knows it.
	[Fact]
	public void TheLeaderIsStillInHerAllianceAtTheNextPlayOnServer() {
		CreateAllianceInTheMenu("Iron Wolves");
		long alliance = Player.allianceId;

		PlayOnServerAgain("alice");

		WaitFor(() => Player.allianceId == alliance);
		Assert.Equal((byte)AllianceAction.PromotionStatusType.CommanderOrLeader, Player.allianceStatus);
	}

	// J28: the HUD's friends button opens the friends menu, which shows the friends that the server's FriendsData holds:
	// the players who connected the ids the player sent.
	[Fact]
	public void TheFriendsMenuOpensFromTheHudWithTheServersFriendsData() {
		// The client first registers an outside id as a friend; the second player then logs in and
		// sends that id. Logging the first player in again loads friends data that now names the
		// second player.
		NetClient.RequestFriendsData(null, new[] { "fb-erin" });
		BattleTests.WaitForReceipts();
		PlayOnServerAgain("erin");
		NetClient.SendFacebookID("fb-erin");
		BattleTests.WaitForReceipts();
		PlayOnServerAgain("alice");
		FriendsSubMenu friends = Menu<FriendsSubMenu>("FriendsSubMenu");
		// The friends menu stays closed until the HUD button is pressed.
		Assert.False(friends.targetParent.activeInHierarchy);

		Program.Run("send InGameGUIController EndTutorialButtonClicked");
		Program.Run("send InGameGUIController FriendsButtonClicked");
		WaitFor(() => friends.clonableFriendItem.transform.parent.GetComponentsInChildren<UILabel>().Any(l => l.name == "PlayerName" && l.text == "erin"));

		Assert.True(friends.targetParent.activeInHierarchy);
	}

	// J27: at the server's war length, a war starts for the alliances of five members; a member's won attack on a member of
	// the enemy alliance scores its war bullets in the war's scores, and at the war's end its best scorer is the warmaster.
	[Fact]
	public void AWarRunsAtTheServersPaceAndAMembersWonAttackScoresItsBullets() {
		// The test's own server is replaced by one started with a war length of 10.
		server.Kill();
		server.WaitForExit();
		server = BattleTests.StartServer(Path.Combine(folder, "server"), "--war-length", "10");
		PlayOnServerAgain("bob");
		CreateAllianceInTheMenu("Red Hand");
		long hand = Player.allianceId;
		// With the creator, each alliance ends with five members: four plus bob, and three plus
		// carl plus alice.
		for (int i = 1; i <= 4; i++)
			Other("hand" + i).Tell("JoinAlliance", new JoinAllianceAction(hand, DateTime.UtcNow));
		PlayOnServerAgain("carl");
		CreateAllianceInTheMenu("Iron Wolves");
		long wolves = Player.allianceId;
		for (int i = 1; i <= 3; i++)
			Other("wolf" + i).Tell("JoinAlliance", new JoinAllianceAction(wolves, DateTime.UtcNow));
		JoinAs("alice", wolves);

		// alice attacks a member of the other alliance and destroys at least half of the base; the battle's end waits
		// (the game's time stopped) for a war with time left
		BattleSetup.GiveTroops(GVar.Instance.playerBase, UnitBase.UnitType.MainBattleTank, 8);
		GVar.Instance.forceLoadEnemyName = "hand1";
		Program.Run("send InGameGUIController EndTutorialButtonClicked");
		Program.Run("send battleButton OnClick");
		Program.Run("send \"Button - FindMatch\" OnClick");
		BattleTests.WaitForTheEnemyBase();
		Program.Run("send BattleSubMenu UnitSlotButtonClicked \"UnitSlot 1\"");
		ControllerHelper.touchClicker.MoveUnits(BattleSetup.MapPositionOf(Base.BuildingType.HQ));
		// Fights at most 120 host seconds, until the destruction is worth at least one bullet.
		for (int i = 0; i < 120 && GVar.Instance.battleController.buildingsDestroyedPercentage < GVar.Instance.oneBulletPercentage; i++)
			Host.RunSeconds(1f);
		int bullets = GVar.Instance.TurnDestroyPercentageToBullets(GVar.Instance.battleController.buildingsDestroyedPercentage);
		// Waits up to 30 real seconds for a war with more than five seconds left, so the battle's
		// end is scored inside it.
		for (int i = 0; i < 300 && !(Player.allianceWarId > 0 && Player.currentWarEndTime > DateTime.UtcNow.AddSeconds(5)); i++)
			System.Threading.Thread.Sleep(100);
		Assert.True(Player.allianceWarId > 0);
		Program.Run("send BattleSubMenu ReturnHomeButtonClicked");
		BattleTests.WaitForReceipts();

		// the war ends: its scores list, and the warmaster in the player's info
		BattleTests.WaitFor(() => Player.allianceWarId < 0, 15f);
		NetClient.SendRequestUserInfo();
		AllianceWarSubMenu war = Menu<AllianceWarSubMenu>("AllianceWarSubMenu");
		ControllerHelper.inGameGUIController.ChangeStateTo(InGameGUIController.InGameGUIState.AllianceWar);
		Host.RunSeconds(1f);
		war.AllianceWarTabButtonClicked(war.scoresButton);
		Func<Transform> alicesScore = () => war.clonablePlayerScoreListItem.transform.parent.GetComponentsInChildren<UILabel>()
			.Where(l => l.name == "PlayerName" && l.text == "alice").Select(l => l.transform.parent).FirstOrDefault();
		WaitFor(() => alicesScore() != null && ServerGUIBridge.playerAndAllianceInfo.isWarMaster);
		Assert.True(bullets > 0);
		// Her score row must show the bullets computed from the battle's destruction, with a plus
		// sign.
		Assert.Equal("+" + bullets, alicesScore().Find("PlayerWarScore").GetComponent<UILabel>().text);
	}

	// Another player on the same server: NetClient's frames (length, container, the writer's padding) with the game's
	// own MyProtoBuffer; each frame sent is answered by one frame (messages pushed meanwhile come with it).
	class OtherPlayer : IDisposable {
		readonly TcpClient client;
		readonly NetworkStream stream;
		readonly List<KeyValuePair<string, byte[]>> received = new List<KeyValuePair<string, byte[]>>();
		/// <summary>
		/// Numbers each message sent, starting at 1.
		/// </summary>
		int order = 1;
		public long id;

		public OtherPlayer(string name) {
			client = new TcpClient("127.0.0.1", 10001);
			stream = client.GetStream();
			// The server opens the connection with one frame, which is read before any request.
			// The login answer gives the player's id.
			ReadFrame();
			id = Ask<ProtoSaveFileWithUserId>("LoadWithUserId", new ProtoSaveFileWithUserId(0, name, null, string.Empty, DateTime.UtcNow, 0)).userId;
		}

		public void Sync(int coins) {
			Tell("sync", new SyncConnection(0, coins, 0, 0, 0, new int[0], DateTime.UtcNow, DateTime.UtcNow));
		}

		public void Tell(string name, object message) {
			Send(name, message);
			ReadFrame();
		}

		/// <summary>
		/// Fails the test when the server sent no answer of that name.
		/// </summary>
		public T Ask<T>(string name, object message) where T : new() {
			T answer = TryAsk<T>(name, message);
			Assert.NotNull(answer);
			return answer;
		}

		// The answer of that name (the name asked for, as the server answers), or null when none came.
		public T TryAsk<T>(string name, object message) where T : new() {
			// Only this frame's answers are searched, since received is cleared first.
			received.Clear();
			Send(name, message);
			ReadFrame();
			foreach (KeyValuePair<string, byte[]> answer in received)
				if (answer.Key == name)
					return Read<T>(answer.Value);
			return default(T);
		}

		// What has come so far under that name (waits a beat for pushed messages).
		public List<byte[]> Received(string name) {
			// An empty container is sent to poll; received is not cleared, so this returns all
			// that came since the last TryAsk.
			Send(null, null);
			ReadFrame();
			return received.Where(r => r.Key == name).Select(r => r.Value).ToList();
		}

		public static T Read<T>(byte[] data) where T : new() {
			// A null payload is read as empty bytes.
			return (T)new MyProtoBuffer().Deserialize(new MemoryStream(data ?? new byte[0]), new T(), typeof(T));
		}

		void Send(string name, object message) {
			MyProtoBuffer protoBuffer = new MyProtoBuffer();
			Container container = new Container();
			// Without a name the container stays empty.
			if (name != null) {
				MemoryStream data = new MemoryStream();
				protoBuffer.Serialize(data, message);
				container = new Container(new[] { name }, new[] { data.ToArray() }, new[] { order++ });
			}
			MemoryStream body = new MemoryStream();
			protoBuffer.Serialize(body, container);
			byte[] bytes = body.ToArray();
			MemoryStream frame = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(frame);
			// BinaryWriter writes the length as four little-endian bytes, then the body.
			writer.Write(bytes.Length);
			writer.Write(bytes);
			// GetBuffer returns the stream's whole internal array, so the bytes past the written
			// length, up to the array's capacity, are sent too.
			stream.Write(frame.GetBuffer(), 0, frame.GetBuffer().Length);
		}

		void ReadFrame() {
			int length = BitConverter.ToInt32(ReadExactly(4), 0);
			Container container = Read<Container>(ReadExactly(length));
			// Example: a 100-byte body makes 104 bytes with its length, rounded up to 1024, so 920
			// padding bytes are skipped; a 1020-byte body fills the block exactly and skips none.
			ReadExactly((4 + length + 1023) / 1024 * 1024 - 4 - length);   // the frame fills whole blocks of 1024 bytes
			// An empty container has no names, so nothing is kept.
			if (container.name == null)
				return;
			for (int i = 0; i < container.name.Length; i++)
				if (container.name[i] != "sync")
					received.Add(new KeyValuePair<string, byte[]>(container.name[i], container.data[i]));
		}

		/// <summary>
		/// A single Read may return fewer bytes than asked, so it loops until count bytes are in. A
		/// zero return means the server closed the connection.
		/// </summary>
		byte[] ReadExactly(int count) {
			byte[] buffer = new byte[count];
			int done = 0;
			while (done < count) {
				int read = stream.Read(buffer, done, count - done);
				if (read <= 0)
					throw new IOException("The server closed the connection");
				done += read;
			}
			return buffer;
		}

		public void Dispose() {
			client.Close();
		}
	}
}
