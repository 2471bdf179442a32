// Stand-in of the game's server: the social side, kept in memory from what the players send. Alliances (list, search,
// join by join type and minimum battle rank, create for coins, edit, promote/demote/kick, leave), the alliance board
// (at most 5 messages, written and edited by the leader and co-leaders), alliance wars (info and scores), friends (the
// facebook/game center ids players connected and the ids a player asked about), top lists by battle rank and war
// bullets with the asking player's own place, the global chat relayed to every connected player, the alliance chat kept
// for the alliance, and player reports (kept and written to reports.txt in the data folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class Alliance
{
	public long id;
	public string name;
	public string description;
	public AllianceJoinType joinType;
	public int minRank;
	public short flagFrame;
	public short flagBanner;
	public int totalWarBullets;
	public string boardTopic = string.Empty;
	public List<long> members = new List<long>();
	public List<long> joinRequests = new List<long>();
	public List<AllianceBoardMessageItem> board = new List<AllianceBoardMessageItem>();
	public List<string> chat = new List<string>();
	public List<DateTime> chatTimes = new List<DateTime>();
	public int warId = -1;
	public int previousWarId = -1;
}

// What the server keeps of a player besides the account: alliance rank, ids for friends, chat seen, war score.
public class SocialPlayer
{
	public long allianceId;
	public byte allianceStatus;
	public string facebookId;
	public string gameCenterId;
	public string[] friendFacebookIds = new string[0];
	public string[] friendGameCenterIds = new string[0];
	public DateTime allianceChatSeen = DateTime.MinValue;
	public List<long> boardMessagesSeen = new List<long>();
	public int warScore;
	public DateTime lastActivity = DateTime.UtcNow;
}

public class War
{
	public int id;
	public int league;
	public List<long> allianceIds = new List<long>();
	public Dictionary<long, int> playerScores = new Dictionary<long, int>();
	public Dictionary<long, long> playerAlliances = new Dictionary<long, long>();
	public DateTime endTime;
	// the war's best scorer, its warmaster
	public long warMaster;
}

public static class Social
{
	public const int maxMembers = 50;
	public const int maxBoardMessages = 5;
	public const int maxAllianceChatMessages = 50;
	public const int topListLength = 100;
	public const int warMinMembers = 5;
	public static readonly TimeSpan warLength = GameServer.warLength > TimeSpan.Zero ? GameServer.warLength : TimeSpan.FromDays(2);

	static readonly object socialLock = new object();
	static readonly Dictionary<long, Alliance> alliances = new Dictionary<long, Alliance>();
	static readonly Dictionary<long, SocialPlayer> players = new Dictionary<long, SocialPlayer>();
	static readonly Dictionary<int, War> wars = new Dictionary<int, War>();
	public static readonly List<ReportPlayerMessage> reports = new List<ReportPlayerMessage>();
	static long nextAllianceId = 1;
	static int nextWarId = 1;
	public static DateTime nextWarStartTime = NextWarStart(DateTime.UtcNow);

	[ThreadStatic] static MyProtoBuffer protoBuffer;

	#region Messages

	// Answers the social messages; false when the name is not one of them.
	public static bool Handle(Account account, string name, byte[] data, List<string> names, List<byte[]> datas)
	{
		if (account == null)
			return false;
		lock (socialLock)
		{
			SocialPlayer player = Player(account.id);
			player.lastActivity = DateTime.UtcNow;
			switch (name)
			{
				case "ListAlliances":
					Add(names, datas, "ListAlliances", ListOf(alliances.Values.Where(a => a.members.Count < maxMembers && a.minRank <= Stats(account).battleRank)
						.OrderByDescending(BattleRank).Take(topListLength)));
					return true;
				case "SearchAllianceAction":
					string search = (Read<SearchAllianceAction>(data).searchString ?? string.Empty).Trim().ToLowerInvariant();
					Add(names, datas, "SearchAllianceAction", ListOf(alliances.Values.Where(a => search.Length > 0 && a.name.ToLowerInvariant().Contains(search))
						.OrderByDescending(BattleRank).Take(topListLength)));
					return true;
				case "ListAllianceUsers":
					Alliance listed = Find(Read<ListByID>(data).id);
					if (listed != null)
						Add(names, datas, "ListAllianceUsers", UsersOf(listed));
					return true;
				case "GetAllianceData":
					Alliance asked = Find(Read<GetAllianceData>(data).allianceId);
					if (asked != null)
						Add(names, datas, asked.id == player.allianceId ? "MyAllianceData" : "GetAllianceData", DataOf(asked));
					return true;
				case "JoinAlliance":
					Join(account, player, Read<JoinAllianceAction>(data).allianceId, names, datas);
					return true;
				case "CreateAlliance":
					Create(account, player, Read<CreateAlliance>(data), names, datas);
					return true;
				case "EditAlliance":
					Edit(player, Read<EditAlliance>(data), names, datas);
					return true;
				case "AllianceAction":
					AllianceAction action = Read<AllianceAction>(data);
					if (action.actionType == 1)
						Kick(player, action.targetUserId);
					else if (action.actionType == 2)
						Promote(player, action.targetUserId, (AllianceAction.PromotionStatusType)action.promotionStatus);
					else if (action.actionType == 4)
						Demote(player, action.targetUserId);
					return true;
				case "GetAllianceBoardMessages":
					Alliance boardAlliance = Find(player.allianceId);
					if (boardAlliance != null)
						Add(names, datas, "GetAllianceBoardMessages", BoardOf(boardAlliance));
					return true;
				case "AllianceBoardMessageItem":
					Board(account, player, Read<AllianceBoardMessageItem>(data));
					return true;
				case "AllianceBoardMessageSeen":
					long seen = Read<AllianceBoardMessageSeen>(data).timeStampTicks;
					if (!player.boardMessagesSeen.Contains(seen))
						player.boardMessagesSeen.Add(seen);
					return true;
				case "ChatMessage":
					ChatMessage chat = Read<ChatMessage>(data);
					Alliance senderAlliance = Find(player.allianceId);
					ChatMessage relayed = new ChatMessage(account.name, account.id, senderAlliance != null ? senderAlliance.name : string.Empty, player.allianceId, chat.message);
					byte[] relayedData = Serialize(relayed);
					foreach (Account other in Accounts.All())
						if (other.session != null)
							other.session.Push("ChatMessage", relayedData);
					return true;
				case "AllianceChatMessage":
					AllianceChat(account, player, Read<AllianceChatMessage>(data));
					return true;
				case "GetAllianceChatMessages":
					Alliance chatAlliance = Find(player.allianceId);
					if (chatAlliance != null)
					{
						Add(names, datas, "GetAllianceChatMessages", ChatOf(chatAlliance, player));
						player.allianceChatSeen = DateTime.UtcNow;
					}
					return true;
				case "ReportPlayer":
					Report(Read<ReportPlayerMessage>(data));
					return true;
				case "RequestTopList":
					PlayerTopList(account, Read<RequestTopList>(data), names, datas);
					return true;
				case "FacebookIDMessage":
					player.facebookId = Read<FacebookIDMessage>(data).facebookId;
					return true;
				case "GameCenterIDMessage":
					player.gameCenterId = Read<GameCenterIDMessage>(data).gameCenterId;
					return true;
				case "FriendsData":
					Friends(player, Read<FriendsData>(data), names, datas);
					return true;
				case "GetWarInfo":
				case "GetPreviousWarInfo":
					Add(names, datas, name, WarInfoOf(Read<GetWarInfo>(data).warId, player));
					return true;
			}
		}
		return false;
	}

	// The Commands of the social side (others are the session's).
	public static bool HandleCommand(Account account, Command command, List<string> names, List<byte[]> datas)
	{
		if (account == null)
			return false;
		lock (socialLock)
		{
			SocialPlayer player = Player(account.id);
			switch (command.name)
			{
				case "LeaveAlliance":
					if (Leave(account.id, player))
					{
						Add(names, datas, "LeaveAlliance", new Command("LeaveAlliance", 0, DateTime.UtcNow));
						Add(names, datas, "UserInfo", InfoOf(account));
					}
					return true;
				case "RequestAllianceTopList":
					Add(names, datas, "RequestAllianceTopList", ListOf(alliances.Values.OrderByDescending(BattleRank).ThenBy(a => a.id).Take(topListLength)));
					return true;
				case "RequestWarTopList":
					int league = command.parameter;
					if (league < 0)
					{
						Alliance own = Find(player.allianceId);
						league = own != null ? LeagueOf(own) : 0;
					}
					AllianceListMessage warList = ListOf(alliances.Values.Where(a => LeagueOf(a) == league)
						.OrderByDescending(a => a.totalWarBullets).ThenByDescending(BattleRank).Take(topListLength));
					warList.warLeague = (short)league;
					Add(names, datas, "RequestWarTopList", warList);
					return true;
			}
		}
		return false;
	}

	// What the server tells a player about itself and its alliance (answered to "UserInfo").
	public static UserInfo InfoOf(Account account)
	{
		lock (socialLock)
		{
			UserInfo info = account.GetUserInfo();
			SocialPlayer player = Player(account.id);
			Alliance alliance = Find(player.allianceId);
			PlayerStats stats = Stats(account);
			info.battleRank = stats.battleRank;
			info.level = stats.level;
			info.countryID = stats.countryCode;
			if (alliance != null)
			{
				info.allianceID = alliance.id;
				info.allianceName = alliance.name;
				info.allianceStatus = player.allianceStatus;
				info.previousScheduledWarId = alliance.previousWarId;
				info.isWarMaster = IsWarMaster(account.id);
			}
			return info;
		}
	}

	#endregion

	#region Alliances

	static void Join(Account account, SocialPlayer player, long allianceId, List<string> names, List<byte[]> datas)
	{
		Alliance alliance = Find(allianceId);
		if (alliance == null || player.allianceId != 0 || alliance.members.Count >= maxMembers)
			return;
		if (alliance.warId > 0)
		{
			Add(names, datas, "CannotJoinAllianceDuringWar", new Command("CannotJoinAllianceDuringWar", 0, DateTime.UtcNow));
			return;
		}
		if (Stats(account).battleRank < alliance.minRank)
			return;
		if (alliance.joinType == AllianceJoinType.InvitationOnly)
		{
			if (!alliance.joinRequests.Contains(account.id))
				alliance.joinRequests.Add(account.id);
			return;
		}
		AddMember(alliance, account.id, player, AllianceAction.PromotionStatusType.Ordinary);
		Add(names, datas, "JoinAlliance", new ListByID(alliance.id));
		Add(names, datas, "UserInfo", InfoOf(account));
		Add(names, datas, "MyAllianceData", DataOf(alliance));
	}

	static void Create(Account account, SocialPlayer player, CreateAlliance request, List<string> names, List<byte[]> datas)
	{
		string name = (request.allianceName ?? string.Empty).Trim();
		int price = PriceToCreateAlliance();
		bool nameTaken = alliances.Values.Any(a => string.Equals(a.name, name, StringComparison.OrdinalIgnoreCase));
		if (player.allianceId != 0 || name.Length == 0 || nameTaken || account.coins < price)
		{
			Console.WriteLine("Alliance not created for " + account.name + (account.coins < price ? ": not enough coins" : string.Empty));
			Add(names, datas, "UserInfo", InfoOf(account));
			return;
		}
		Accounts.StoreResources(account, account.coins - price, account.supplies, account.medals);
		Alliance alliance = new Alliance();
		alliance.id = nextAllianceId++;
		alliance.name = name;
		alliance.description = request.description ?? string.Empty;
		alliance.joinType = (AllianceJoinType)request.lockType;
		alliance.minRank = Math.Max(0, request.miniumBattleRank);
		alliance.flagFrame = request.flagFrame;
		alliance.flagBanner = request.flagBanner;
		alliances[alliance.id] = alliance;
		AddMember(alliance, account.id, player, AllianceAction.PromotionStatusType.CommanderOrLeader);
		Console.WriteLine("Alliance " + alliance.id + " created: " + alliance.name);
		Add(names, datas, "CreateAlliance", new ListByID(alliance.id));
		Add(names, datas, "UserInfo", InfoOf(account));
		Add(names, datas, "MyAllianceData", DataOf(alliance));
	}

	// The leader changes the join type, minimum rank, flag and description (the name stays).
	static void Edit(SocialPlayer player, EditAlliance request, List<string> names, List<byte[]> datas)
	{
		Alliance alliance = Find(player.allianceId);
		if (alliance == null || player.allianceStatus != (byte)AllianceAction.PromotionStatusType.CommanderOrLeader)
			return;
		alliance.joinType = (AllianceJoinType)request.lockType;
		alliance.minRank = Math.Max(0, request.miniumBattleRank);
		alliance.flagFrame = request.flagFrame;
		alliance.flagBanner = request.flagBanner;
		alliance.description = request.description ?? alliance.description;
		Add(names, datas, "MyAllianceData", DataOf(alliance));
	}

	// The leader gives an ordinary member of the alliance one of the ranks below the leader's.
	public static bool Promote(SocialPlayer leader, long targetId, AllianceAction.PromotionStatusType newStatus)
	{
		Alliance alliance = Find(leader.allianceId);
		SocialPlayer target = Player(targetId);
		bool rankGiven = newStatus == AllianceAction.PromotionStatusType.CaptainOrCoLeader || newStatus == AllianceAction.PromotionStatusType.WarMaster
			|| newStatus == AllianceAction.PromotionStatusType.Sniper || newStatus == AllianceAction.PromotionStatusType.Engineer;
		if (alliance == null || leader == target || !rankGiven || leader.allianceStatus != (byte)AllianceAction.PromotionStatusType.CommanderOrLeader
			|| target.allianceId != alliance.id || target.allianceStatus != (byte)AllianceAction.PromotionStatusType.Ordinary)
			return false;
		target.allianceStatus = (byte)newStatus;
		return true;
	}

	// The leader takes a member's rank away (never the leader's own).
	public static bool Demote(SocialPlayer leader, long targetId)
	{
		Alliance alliance = Find(leader.allianceId);
		SocialPlayer target = Player(targetId);
		if (alliance == null || leader == target || leader.allianceStatus != (byte)AllianceAction.PromotionStatusType.CommanderOrLeader
			|| target.allianceId != alliance.id || target.allianceStatus == (byte)AllianceAction.PromotionStatusType.CommanderOrLeader)
			return false;
		target.allianceStatus = (byte)AllianceAction.PromotionStatusType.Ordinary;
		return true;
	}

	// The leader or a co-leader puts a member out (never the leader).
	public static bool Kick(SocialPlayer kicker, long targetId)
	{
		Alliance alliance = Find(kicker.allianceId);
		SocialPlayer target = Player(targetId);
		if (alliance == null || kicker == target || !IsLeaderOrCoLeader(kicker) || target.allianceId != alliance.id
			|| target.allianceStatus == (byte)AllianceAction.PromotionStatusType.CommanderOrLeader)
			return false;
		RemoveMember(alliance, targetId, target);
		Account kicked = Accounts.Find(targetId);
		if (kicked != null && kicked.session != null)
		{
			kicked.session.Push("LeaveAlliance", Serialize(new Command("LeaveAlliance", 0, DateTime.UtcNow)));
			kicked.session.Push("UserInfo", Serialize(InfoOf(kicked)));
		}
		return true;
	}

	// A leader who leaves hands the alliance to a co-leader, else to the member of the highest battle rank; the last one
	// out closes the alliance.
	static bool Leave(long playerId, SocialPlayer player)
	{
		Alliance alliance = Find(player.allianceId);
		if (alliance == null)
			return false;
		bool wasLeader = player.allianceStatus == (byte)AllianceAction.PromotionStatusType.CommanderOrLeader;
		RemoveMember(alliance, playerId, player);
		if (alliance.members.Count == 0)
		{
			alliances.Remove(alliance.id);
		}
		else if (wasLeader)
		{
			long heir = alliance.members.OrderByDescending(m => Player(m).allianceStatus == (byte)AllianceAction.PromotionStatusType.CaptainOrCoLeader)
				.ThenByDescending(m => RankOf(m)).First();
			Player(heir).allianceStatus = (byte)AllianceAction.PromotionStatusType.CommanderOrLeader;
		}
		return true;
	}

	static void AddMember(Alliance alliance, long playerId, SocialPlayer player, AllianceAction.PromotionStatusType status)
	{
		alliance.members.Add(playerId);
		alliance.joinRequests.Remove(playerId);
		player.allianceId = alliance.id;
		player.allianceStatus = (byte)status;
		player.allianceChatSeen = DateTime.UtcNow;
	}

	static void RemoveMember(Alliance alliance, long playerId, SocialPlayer player)
	{
		alliance.members.Remove(playerId);
		player.allianceId = 0;
		player.allianceStatus = (byte)AllianceAction.PromotionStatusType.Ordinary;
	}

	static bool IsLeaderOrCoLeader(SocialPlayer player)
	{
		return player.allianceStatus == (byte)AllianceAction.PromotionStatusType.CommanderOrLeader
			|| player.allianceStatus == (byte)AllianceAction.PromotionStatusType.CaptainOrCoLeader;
	}

	// An alliance's battle rank: the sum of its members' battle ranks.
	static int BattleRank(Alliance alliance)
	{
		return alliance.members.Sum(m => RankOf(m));
	}

	static int RankOf(long playerId)
	{
		Account account = Accounts.Find(playerId);
		return account != null ? Stats(account).battleRank : 0;
	}

	static int LeagueOf(Alliance alliance)
	{
		return Accounts.Read(g => g.CalculateLeagueLevelFromAllianceRank(BattleRank(alliance)));
	}

	static int PriceToCreateAlliance()
	{
		return Accounts.Read(g => g.priceToCreateAlliance);
	}

	static AllianceListMessage ListOf(IEnumerable<Alliance> list)
	{
		List<Alliance> all = list.ToList();
		AllianceListMessage message = new AllianceListMessage();
		message.names = all.Select(a => a.name).ToArray();
		message.ids = all.Select(a => a.id).ToArray();
		message.battleRanks = all.Select(BattleRank).ToArray();
		message.playerCounts = all.Select(a => a.members.Count).ToArray();
		message.minRanks = all.Select(a => a.minRank).ToArray();
		message.description = all.Select(a => a.description).ToArray();
		message.types = all.Select(a => (int)a.joinType).ToArray();
		message.flagFrames = all.Select(a => a.flagFrame).ToArray();
		message.flagBanners = all.Select(a => a.flagBanner).ToArray();
		message.totalWarBullets = all.Select(a => a.totalWarBullets).ToArray();
		return message;
	}

	static AllianceUsersUpdate7 UsersOf(Alliance alliance)
	{
		List<long> members = alliance.members.OrderByDescending(RankOf).ToList();
		AllianceUsersUpdate7 users = new AllianceUsersUpdate7();
		users.ids = members.ToArray();
		users.names = members.Select(m => Accounts.Find(m).name).ToArray();
		users.statuses = members.Select(m => (int)Player(m).allianceStatus).ToArray();
		users.battleRanks = members.Select(RankOf).ToArray();
		users.levels = members.Select(m => Stats(Accounts.Find(m)).level).ToArray();
		users.warMasters = members.Select(IsWarMaster).ToArray();
		users.unitsDonated = members.Select(m => 0).ToArray();
		users.unitsReceived = members.Select(m => 0).ToArray();
		users.lastActivityTimes = members.Select(m => Player(m).lastActivity).ToArray();
		return users;
	}

	static GetAllianceData DataOf(Alliance alliance)
	{
		GetAllianceData data = new GetAllianceData();
		data.allianceId = alliance.id;
		data.name = alliance.name;
		data.description = alliance.description;
		data.battleRank = BattleRank(alliance);
		data.type = (int)alliance.joinType;
		data.minRank = alliance.minRank;
		data.memberCount = alliance.members.Count;
		data.flagFrame = alliance.flagFrame;
		data.flagBanner = alliance.flagBanner;
		data.totalWarBullets = alliance.totalWarBullets;
		return data;
	}

	#endregion

	#region Board

	// actionType 0 writes a new message, 1 edits, 2 deletes the message of that time stamp, 3 sets the board's topic: all
	// for the leader and the co-leaders, and a board holds at most 5 messages.
	public static bool Board(Account account, SocialPlayer player, AllianceBoardMessageItem item)
	{
		Alliance alliance = Find(player.allianceId);
		if (alliance == null || !IsLeaderOrCoLeader(player))
			return false;
		AllianceBoardMessageItem existing = alliance.board.Find(m => m.timeStamp == item.timeStamp);
		switch (item.actionType)
		{
			case 0:
				if (alliance.board.Count >= maxBoardMessages || existing != null)
					return false;
				alliance.board.Add(new AllianceBoardMessageItem(account.id, player.allianceStatus, account.name, item.messageTopic, item.messageContent, item.timeStamp, 0));
				return true;
			case 1:
				if (existing == null)
					return false;
				existing.messageTopic = item.messageTopic;
				existing.messageContent = item.messageContent;
				return true;
			case 2:
				return existing != null && alliance.board.Remove(existing);
			case 3:
				alliance.boardTopic = item.messageContent ?? string.Empty;
				return true;
		}
		return false;
	}

	static AllianceBoardMessages BoardOf(Alliance alliance)
	{
		AllianceBoardMessages board = new AllianceBoardMessages();
		board.posterIds = alliance.board.Select(m => m.posterId).ToArray();
		board.posterAllianceStatuss = alliance.board.Select(m => Player(m.posterId).allianceId == alliance.id ? Player(m.posterId).allianceStatus : m.posterAllianceStatus).ToArray();
		board.posterNames = alliance.board.Select(m => m.posterName).ToArray();
		board.messageTopics = alliance.board.Select(m => m.messageTopic).ToArray();
		board.messageContents = alliance.board.Select(m => m.messageContent).ToArray();
		board.timeStamps = alliance.board.Select(m => m.timeStamp).ToArray();
		board.mainTopic = alliance.boardTopic;
		return board;
	}

	#endregion

	#region Chat and reports

	// Kept for the alliance ("time,sender id,sender name,message"); every connected member gets the new list.
	static void AllianceChat(Account account, SocialPlayer player, AllianceChatMessage message)
	{
		Alliance alliance = Find(player.allianceId);
		if (alliance == null || string.IsNullOrEmpty(message.message))
			return;
		DateTime now = DateTime.UtcNow;
		alliance.chat.Add(now.ToString("o") + "," + account.id + "," + account.name.Replace(",", " ") + "," + message.message);
		alliance.chatTimes.Add(now);
		if (alliance.chat.Count > maxAllianceChatMessages)
		{
			alliance.chat.RemoveAt(0);
			alliance.chatTimes.RemoveAt(0);
		}
		foreach (long member in alliance.members)
		{
			Account memberAccount = Accounts.Find(member);
			if (memberAccount != null && memberAccount.session != null)
				memberAccount.session.Push("GetAllianceChatMessages", Serialize(ChatOf(alliance, Player(member))));
		}
	}

	static GetAllianceChatMessages ChatOf(Alliance alliance, SocialPlayer reader)
	{
		int newMessages = alliance.chatTimes.Count(t => t > reader.allianceChatSeen);
		return new GetAllianceChatMessages(alliance.id, alliance.chat.ToArray(), newMessages);
	}

	static void Report(ReportPlayerMessage report)
	{
		reports.Add(report);
		string line = DateTime.UtcNow.ToString("o") + "\t" + report.informerId + "\t" + report.informerName + "\t" + report.reportedId + "\t"
			+ report.reportedName + "\t" + (report.reportedMessage ?? string.Empty).Replace('\n', ' ');
		File.AppendAllLines(Path.Combine(Path.GetFullPath(GameServer.dataFolder), "reports.txt"), new string[] { line });
		Console.WriteLine("Player " + report.reportedName + " reported by " + report.informerName);
	}

	#endregion

	#region Top lists and friends

	// The players by battle rank (of one country unless "Global"), then the asking player's own place in it.
	static void PlayerTopList(Account account, RequestTopList request, List<string> names, List<byte[]> datas)
	{
		bool global = string.IsNullOrEmpty(request.localizationId) || request.localizationId == "Global";
		List<Account> ranked = Accounts.All().Where(a => global || Stats(a).countryCode == request.localizationId)
			.OrderByDescending(a => Stats(a).battleRank).ThenBy(a => a.id).ToList();
		List<Account> top = ranked.Take(topListLength).ToList();
		TopListAction list = new TopListAction();
		list.names = top.Select(a => a.name).ToArray();
		list.ids = top.Select(a => a.id).ToArray();
		list.battleRanks = top.Select(a => Stats(a).battleRank).ToArray();
		list.levels = top.Select(a => Stats(a).level).ToArray();
		list.allianceIds = top.Select(a => Player(a.id).allianceId).ToArray();
		list.allianceNames = top.Select(a => Find(Player(a.id).allianceId) != null ? Find(Player(a.id).allianceId).name : string.Empty).ToArray();
		list.allianceStatuses = top.Select(a => (short)Player(a.id).allianceStatus).ToArray();
		list.allianceFrames = top.Select(a => Find(Player(a.id).allianceId) != null ? Find(Player(a.id).allianceId).flagFrame : (short)0).ToArray();
		list.allianceBanners = top.Select(a => Find(Player(a.id).allianceId) != null ? Find(Player(a.id).allianceId).flagBanner : (short)0).ToArray();
		list.warMasters = top.Select(a => IsWarMaster(a.id)).ToArray();
		Add(names, datas, "TopListAction", list);
		int position = ranked.FindIndex(a => a.id == account.id);
		Add(names, datas, "OwnRankInToplist", new Command("OwnRankInToplist", position < 0 ? -1 : position + 1, DateTime.UtcNow));
	}

	// A FriendsData with ids keeps them as the player's friends; one without asks for the friends kept. The answer lists the
	// players who connected one of those ids (in the facebook arrays, as the friends menu reads them).
	static void Friends(SocialPlayer player, FriendsData request, List<string> names, List<byte[]> datas)
	{
		if (request.facebookIds != null || request.gameCenterIds != null)
		{
			player.friendFacebookIds = request.facebookIds ?? new string[0];
			player.friendGameCenterIds = request.gameCenterIds ?? new string[0];
		}
		List<Account> friends = Accounts.All().Where(a =>
			(Player(a.id).facebookId != null && player.friendFacebookIds.Contains(Player(a.id).facebookId))
			|| (Player(a.id).gameCenterId != null && player.friendGameCenterIds.Contains(Player(a.id).gameCenterId))).ToList();
		FriendsData answer = new FriendsData();
		answer.facebookIds = friends.Select(a => Player(a.id).facebookId ?? Player(a.id).gameCenterId).ToArray();
		answer.facebookNames = friends.Select(a => a.name).ToArray();
		answer.facebookUserIds = friends.Select(a => a.id).ToArray();
		answer.facebookAllianceIds = friends.Select(a => Player(a.id).allianceId).ToArray();
		answer.facebookAllianceNames = friends.Select(a => Find(Player(a.id).allianceId) != null ? Find(Player(a.id).allianceId).name : string.Empty).ToArray();
		answer.facebookAllianceStatuses = friends.Select(a => (int)Player(a.id).allianceStatus).ToArray();
		answer.facebookBattleRanks = friends.Select(a => Stats(a).battleRank).ToArray();
		answer.facebookLevels = friends.Select(a => Stats(a).level).ToArray();
		answer.facebookAllianceFrames = friends.Select(a => Find(Player(a.id).allianceId) != null ? (int)Find(Player(a.id).allianceId).flagFrame : 0).ToArray();
		answer.facebookAllianceBanners = friends.Select(a => Find(Player(a.id).allianceId) != null ? (int)Find(Player(a.id).allianceId).flagBanner : 0).ToArray();
		Add(names, datas, "FriendsData", answer);
	}

	#endregion

	#region Wars

	// Wars start every Monday (00:00 UTC) for the alliances of at least 5 members, three of one league to a war, and last
	// two days (or at the server's war length, see NextWarStart); an alliance's war score is the sum of its members' scores,
	// the winners' scores go to their war bullets and the war's best scorer is its warmaster.
	public static void UpdateWars(DateTime now)
	{
		lock (socialLock)
		{
			foreach (War war in wars.Values.Where(w => w.endTime <= now && w.allianceIds.Any(a => Find(a) != null && Find(a).warId == w.id)).ToList())
				EndWar(war);
			if (now < nextWarStartTime)
				return;
			nextWarStartTime = NextWarStart(now);
			foreach (IGrouping<int, Alliance> league in alliances.Values.Where(a => a.members.Count >= warMinMembers && a.warId < 0).GroupBy(LeagueOf))
			{
				List<Alliance> waiting = league.OrderByDescending(BattleRank).ToList();
				for (int i = 0; i + 1 < waiting.Count; i += 3)
					StartWar(waiting.Skip(i).Take(3).ToList(), league.Key, now);
			}
		}
	}

	static void StartWar(List<Alliance> fighters, int league, DateTime now)
	{
		War war = new War();
		war.id = nextWarId++;
		war.league = league;
		war.endTime = now + warLength;
		wars[war.id] = war;
		foreach (Alliance alliance in fighters)
		{
			war.allianceIds.Add(alliance.id);
			alliance.warId = war.id;
			foreach (long member in alliance.members)
			{
				war.playerAlliances[member] = alliance.id;
				war.playerScores[member] = 0;
			}
		}
		Tell(war, "WarStarted");
	}

	static void EndWar(War war)
	{
		foreach (long allianceId in war.allianceIds)
		{
			Alliance alliance = Find(allianceId);
			if (alliance == null)
				continue;
			alliance.totalWarBullets += AllianceScore(war, allianceId);
			alliance.previousWarId = war.id;
			alliance.warId = -1;
		}
		war.warMaster = war.playerScores.Where(p => p.Value > 0).OrderByDescending(p => p.Value).Select(p => p.Key).FirstOrDefault();
		Tell(war, "WarEnded");
	}

	// A member of an alliance at war scores (a won attack against an enemy of the war).
	public static void AddWarScore(long playerId, long enemyId, int score)
	{
		lock (socialLock)
		{
			Alliance alliance = Find(Player(playerId).allianceId);
			Alliance enemy = Find(Player(enemyId).allianceId);
			War war;
			if (alliance == null || enemy == null || enemy == alliance || enemy.warId != alliance.warId || !wars.TryGetValue(alliance.warId, out war))
				return;
			war.playerAlliances[playerId] = alliance.id;
			war.playerScores[playerId] = (war.playerScores.ContainsKey(playerId) ? war.playerScores[playerId] : 0) + score;
		}
	}

	// The best scorer of the last war of the player's alliance is its warmaster.
	static bool IsWarMaster(long playerId)
	{
		Alliance alliance = Find(Player(playerId).allianceId);
		War war;
		return alliance != null && wars.TryGetValue(alliance.previousWarId, out war) && war.warMaster == playerId;
	}

	static int AllianceScore(War war, long allianceId)
	{
		return war.playerScores.Where(p => war.playerAlliances[p.Key] == allianceId).Sum(p => p.Value);
	}

	static void Tell(War war, string name)
	{
		foreach (long allianceId in war.allianceIds)
		{
			Alliance alliance = Find(allianceId);
			if (alliance == null)
				continue;
			foreach (long member in alliance.members)
			{
				Account account = Accounts.Find(member);
				if (account != null && account.session != null)
					account.session.Push(name, Serialize(WarInfoOf(war.id, Player(member))));
			}
		}
	}

	// The war of that id, or (no such war) what there is to tell before the first war: the league and the next start.
	static GetWarInfo WarInfoOf(int warId, SocialPlayer player)
	{
		War war;
		Alliance own = Find(player.allianceId);
		if (!wars.TryGetValue(warId, out war))
			return new GetWarInfo(-1, null, null, null, own != null ? LeagueOf(own) : 0, null, null, DateTime.MinValue, nextWarStartTime, null, null, null, null);
		List<Alliance> fighters = war.allianceIds.Select(Find).Where(a => a != null).ToList();
		return new GetWarInfo(war.id,
			fighters.Select(a => a.id).ToArray(),
			fighters.Select(a => a.name).ToArray(),
			fighters.Select(a => AllianceScore(war, a.id)).ToArray(),
			war.league,
			war.playerScores.Select(p => p.Key + "," + Accounts.Find(p.Key).name.Length + "," + war.playerAlliances[p.Key] + "," + p.Value + "," + Accounts.Find(p.Key).name).ToArray(),
			fighters.Select(a => a.members.Count).ToArray(),
			war.endTime,
			nextWarStartTime,
			fighters.Select(a => a.id + ",0").ToArray(),
			fighters.Select(a => a.flagFrame).ToArray(),
			fighters.Select(a => a.flagBanner).ToArray(),
			fighters.Select(a => a.id + ",0,0,0,0").ToArray());
	}

	// The next Monday, or with the server's war length the end of a war starting now and as long a pause after it.
	static DateTime NextWarStart(DateTime now)
	{
		if (GameServer.warLength > TimeSpan.Zero)
			return now + warLength + warLength;
		return NextMonday(now);
	}

	static DateTime NextMonday(DateTime now)
	{
		DateTime day = now.Date.AddDays(1);
		while (day.DayOfWeek != DayOfWeek.Monday)
			day = day.AddDays(1);
		return day;
	}

	#endregion

	#region State

	public static SocialPlayer Player(long playerId)
	{
		lock (socialLock)
		{
			SocialPlayer player;
			if (!players.TryGetValue(playerId, out player))
			{
				player = new SocialPlayer();
				players[playerId] = player;
			}
			return player;
		}
	}

	public static Alliance Find(long allianceId)
	{
		lock (socialLock)
		{
			Alliance alliance;
			return alliances.TryGetValue(allianceId, out alliance) ? alliance : null;
		}
	}

	static PlayerStats Stats(Account account)
	{
		return Accounts.Stats(account);
	}

	static void Add(List<string> names, List<byte[]> datas, string name, object message)
	{
		names.Add(name);
		datas.Add(Serialize(message));
	}

	static byte[] Serialize(object message)
	{
		if (protoBuffer == null)
			protoBuffer = new MyProtoBuffer();
		MemoryStream ms = new MemoryStream();
		protoBuffer.Serialize(ms, message);
		return ms.ToArray();
	}

	static T Read<T>(byte[] data) where T : new()
	{
		if (protoBuffer == null)
			protoBuffer = new MyProtoBuffer();
		return (T)protoBuffer.Deserialize(new MemoryStream(data ?? new byte[0]), new T(), typeof(T));
	}

	#endregion
}
