// Stand-in of the game's server: one client connection.
// The server speaks first; then each frame the client sends is answered by one frame: the answers to its messages and,
// last, a "sync" with the receipts (order numbers) of every message received that the client has not echoed back yet.
// With nothing to answer, the server waits one beat before its sync, so the connection ticks about once a second.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

public class Session
{
	const string versionNumber = "2.3.0.0";
	static readonly TimeSpan beat = TimeSpan.FromSeconds(1);
	static readonly TimeSpan inactivityLimit = TimeSpan.FromMinutes(10);

	readonly TcpClient client;
	readonly NetworkStream stream;
	readonly MyProtoBuffer protoBuffer = new MyProtoBuffer();
	Account account;
	// Order numbers already applied and receipts not yet echoed back by the client: kept over a reconnect.
	HashSet<int> applied = new HashSet<int>();
	List<int> receipts = new List<int>();
	int serverOrderNumber = 0;
	bool closing = false;
	bool kickedOut = false;
	// Messages for this player from others' sessions (relayed chat, alliance changes, wars), sent with the next frame.
	readonly List<KeyValuePair<string, byte[]>> pushed = new List<KeyValuePair<string, byte[]>>();
	// The battle of this player against the base it was sent (its replay commands until the battle's end).
	Battle battle;

	public Session(TcpClient client)
	{
		this.client = client;
		stream = client.GetStream();
	}

	public void Run()
	{
		Console.WriteLine("Client connected");
		try
		{
			Send(new List<string>(), new List<byte[]>());
			while (!closing)
			{
				Container container = ReadFrame();
				if (container == null)
					break;
				List<string> names = new List<string>();
				List<byte[]> datas = new List<byte[]>();
				bool kickSent = kickedOut;
				Handle(container, names, datas);
				if (closing)
					break;
				// After the kick-out nothing more is answered; the connection stays open (the client reads the kick
				// only while it is) until the client closes it.
				if (kickSent)
					continue;
				// A reconnection's ReconnectWithId is sent with the client's read of the frame the server spoke first with,
				// which answers it: one frame answered twice would keep two frames in flight from then on.
				if (container.name != null && container.name.Length == 1 && container.name[0] == "ReconnectWithId")
					continue;
				if (names.Count == 0)
					System.Threading.Thread.Sleep(beat);
				Social.UpdateWars(DateTime.UtcNow);
				TakePushed(names, datas);
				Send(names, datas);
			}
		}
		catch (Exception e)
		{
			if (!(e is IOException || e is SocketException || e is ObjectDisposedException))
				Console.WriteLine("Session error: " + e);
		}
		client.Close();
		Console.WriteLine("Client disconnected" + (account != null ? ": " + account.name : string.Empty));
	}

	public void Push(string name, byte[] data)
	{
		lock (pushed)
			pushed.Add(new KeyValuePair<string, byte[]>(name, data));
	}

	void TakePushed(List<string> names, List<byte[]> datas)
	{
		lock (pushed)
		{
			foreach (KeyValuePair<string, byte[]> message in pushed)
			{
				names.Add(message.Key);
				datas.Add(message.Value);
			}
			pushed.Clear();
		}
	}

	#region Frames

	Container ReadFrame()
	{
		byte[] head = ReadExactly(4);
		if (head == null)
			return null;
		int length = BitConverter.ToInt32(head, 0);
		if (length < 0 || length > 1024 * 1024)
			throw new IOException("Invalid frame length: " + length);
		byte[] body = ReadExactly(length);
		// NetClient sends its MemoryStream's whole buffer: the frame is followed by zeros up to the buffer's size.
		if (body == null || ReadExactly(SentBufferSize(length) - 4 - length) == null)
			return null;
		return (Container)Deserialize(body, new Container(), typeof(Container));
	}

	// The size of the buffer of a MemoryStream into which NetClient wrote the length and a container of this length.
	static int SentBufferSize(int length)
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(ms);
		writer.Write(length);
		writer.Write(new byte[length]);
		return ms.GetBuffer().Length;
	}

	byte[] ReadExactly(int count)
	{
		byte[] buffer = new byte[count];
		int done = 0;
		while (done < count)
		{
			int read = stream.Read(buffer, done, count - done);
			if (read <= 0)
				return null;
			done += read;
		}
		return buffer;
	}

	// One frame: the answers, then the sync (NetClient stops reading a container at a sync while the game is not playing).
	void Send(List<string> names, List<byte[]> datas)
	{
		SyncConnection sync = new SyncConnection();
		sync.messageReceipts = receipts.ToArray();
		sync.currentTime = DateTime.UtcNow;
		sync.lastActivityTime = DateTime.UtcNow;
		names.Add("sync");
		datas.Add(Serialize(sync));

		int[] orderNumbers = new int[names.Count];
		for (int i = 0; i < orderNumbers.Length; i++)
			orderNumbers[i] = serverOrderNumber++;
		byte[] container = Serialize(new Container(names.ToArray(), datas.ToArray(), orderNumbers));
		// NetClient takes the first 1024 bytes that it reads as the frame's first block: a frame fills whole blocks, so that
		// the next frame's start is never read with this one's end.
		byte[] frame = new byte[(4 + container.Length + 1023) / 1024 * 1024];
		BitConverter.GetBytes(container.Length).CopyTo(frame, 0);
		container.CopyTo(frame, 4);
		stream.Write(frame, 0, frame.Length);
		if (names.Count > 1)
			Console.WriteLine("Sent: " + string.Join(", ", names));
	}

	byte[] Serialize(object message)
	{
		MemoryStream ms = new MemoryStream();
		protoBuffer.Serialize(ms, message);
		return ms.ToArray();
	}

	object Deserialize(byte[] data, object message, Type type)
	{
		return protoBuffer.Deserialize(new MemoryStream(data ?? new byte[0]), message, type);
	}

	T Read<T>(byte[] data) where T : new()
	{
		return (T)Deserialize(data, new T(), typeof(T));
	}

	#endregion

	#region Messages

	void Handle(Container container, List<string> names, List<byte[]> datas)
	{
		if (container.name == null)
			return;
		for (int i = 0; i < container.name.Length; i++)
		{
			string name = container.name[i];
			byte[] data = container.data != null && i < container.data.Length ? container.data[i] : null;
			int orderNumber = container.orderNumber != null && i < container.orderNumber.Length ? container.orderNumber[i] : 0;

			// Sent on a new connection outside the numbered messages (its order number is always 0).
			if (name == "ReconnectWithId")
			{
				Reconnect(Read<ReconnectWithId>(data).userId);
				continue;
			}
			if (!receipts.Contains(orderNumber))
				receipts.Add(orderNumber);
			if (name != "sync" && !applied.Add(orderNumber))
				continue; // sent again: the client had no receipt for it yet
			if (name != "sync")
				Console.WriteLine("Received: " + name);

			switch (name)
			{
				case "sync":
					Sync(Read<SyncConnection>(data), names, datas);
					break;
				case "load":
					Load(Read<ProtoSaveFile>(data), names, datas);
					break;
				case "LoadWithUserId":
					LoadWithUserId(Read<ProtoSaveFileWithUserId>(data), names, datas);
					break;
				case "UserInfo":
					if (account != null)
					{
						names.Add("UserInfo");
						datas.Add(Serialize(Social.InfoOf(account)));
					}
					break;
				case "CSVDataUpdate":
					CSVDataUpdateV2 update = ShippedData.GetUpdate(Read<CSVDataUpdate>(data).csvDataMD5);
					if (update != null)
					{
						names.Add("CSVDataUpdate");
						datas.Add(Serialize(update));
					}
					break;
				case "EnterNameAction":
					if (account != null)
						Accounts.Rename(account, Read<EnterNameAction>(data).name);
					break;
				case "NewBuildingBuilt":
					if (account != null)
						Accounts.NewBuilding(account, Read<NewBuildingAction>(data));
					break;
				case "MoveAction":
					if (account != null)
						Accounts.Move(account, Read<MoveAction>(data));
					break;
				case "Command":
					Command command = Read<Command>(data);
					if (command.name == "Close")
						closing = true;
					else if (command.name == "MineExploded" && battle != null)
						battle.explodedMines.Add(command.parameter);
					else if (command.name == "BuildingDestroyed" && battle != null)
						battle.destroyedBuildings.Add(command.parameter);
					else if (command.name == "BattleCardUsed" && battle != null)
						battle.usedCards.Add(command.parameter);
					else if (account == null || !(Accounts.HandleEditorCommand(account, command) || Accounts.HandleBaseCommand(account, command)
						|| Accounts.HandleProgressCommand(account, command)))
						Social.HandleCommand(account, command, names, datas);
					break;
				case "BuildingAction":
					if (account != null)
						Accounts.BuildingAction(account, Read<BuildingAction>(data));
					break;
				case "DestroyableAction":
					if (account != null)
						Accounts.DestroyableAction(account, Read<DestroyableAction>(data));
					break;
				case "TrainUnit":
					if (account != null)
						Accounts.TrainUnit(account, Read<TrainUnit>(data));
					break;
				case "FinishUnitTrainingAction":
					if (account != null)
						Accounts.FinishUnitTraining(account, Read<FinishUnitTrainingAction>(data));
					break;
				case "ResearchUnitAction":
					if (account != null)
						Accounts.ResearchUnit(account, Read<ResearchUnitAction>(data));
					break;
				case "NewLayoutAction":
					if (account != null)
					{
						Accounts.NewLayout(account, Read<NewLayoutAction>(data));
						SendLayoutRandomSeeds(names, datas);
					}
					break;
				case "UseBagItem":
					if (account != null)
						Accounts.UseBagItem(account, Read<BagItemMessage>(data));
					break;
				case "TerrainChange":
					if (account != null)
						Accounts.ChangeTerrain(account, Read<TerrainChangeMessage>(data).id);
					break;
				default:
					Social.Handle(account, name, data, names, datas);
					break;
				case "RequestRandomEnemyMessage":
					LoadEnemy(account != null ? account.name : null, Accounts.FindRandomEnemy(account), names, datas);
					break;
				case "loadSinglePlayer":
					LoadSinglePlayerLevel(Read<ProtoSaveFile>(data), names, datas);
					break;
				case "ReplayCommandMessage":
					if (battle != null)
						battle.commands.Add(Read<ReplayCommandMessage>(data));
					break;
				case "DeployUnitAction":
					if (battle != null)
						battle.deployedSlots.Add(Read<DeployUnitAction>(data).slot);
					break;
				case "TeslaTowerChargeLeft":
					if (battle != null)
					{
						TeslaTowerChargeLeft charge = Read<TeslaTowerChargeLeft>(data);
						battle.teslaChargesLeft[charge.buildingId] = charge.chargeLeft;
					}
					break;
				case "InAppPurchaseAndroid":
					if (account != null)
					{
						names.Add("InAppPurchaseAndroid");
						datas.Add(Serialize(Accounts.ValidatePurchase(account, Read<InAppPurchaseAndroid>(data))));
					}
					break;
				case "BattleEndAction":
					if (battle != null && account != null && battle.levelName != null)
						Accounts.EndMission(battle);
					else if (battle != null && account != null)
						Accounts.EndBattle(battle);
					battle = null;
					break;
			}
		}
	}

	void Sync(SyncConnection sync, List<string> names, List<byte[]> datas)
	{
		if (sync.messageReceipts != null)
			receipts.RemoveAll(r => Array.IndexOf(sync.messageReceipts, r) >= 0);
		if (account == null)
			return;
		Accounts.StoreResources(account, sync.coins, sync.supplies, sync.medals);
		if (sync.lastActivityTime != DateTime.MinValue && sync.currentTime - sync.lastActivityTime > inactivityLimit)
		{
			OutOfSyncMessage kick = new OutOfSyncMessage();
			kick.message = "KICKOUT";
			kick.timestamp = DateTime.UtcNow;
			names.Add("OutOfSyncMessage");
			datas.Add(Serialize(kick));
			kickedOut = true;
		}
	}

	// "load" of one's own base (saveFileUser is the player) or of another player's base.
	void Load(ProtoSaveFile request, List<string> names, List<byte[]> datas)
	{
		ProtoSaveFile answer;
		if (request.saveFileUser == null || request.saveFileUser == request.user)
		{
			account = Accounts.GetOrCreate(request.user);
			account.session = this;
			// the save as it stands once a change in work (a battle's end on another connection) is done
			answer = new ProtoSaveFile(account.name, account.name, Accounts.Read(g => account.save), versionNumber, DateTime.UtcNow);
		}
		else
		{
			// An empty save file user asks for a random enemy; a player named may be one's revenge.
			Account enemy = request.saveFileUser == string.Empty ? Accounts.FindRandomEnemy(account) : Accounts.Find(request.saveFileUser);
			if (account != null && enemy != null && request.saveFileUser != string.Empty)
				Accounts.MarkRevenged(account, enemy);
			LoadEnemy(request.user, enemy, names, datas);
			return;
		}
		names.Add("load");
		datas.Add(Serialize(answer));
		if (request.saveFileUser == null || request.saveFileUser == request.user)
		{
			SendLayoutRandomSeeds(names, datas);
			SendNewDailyMissions(names, datas);
			SendUserInfo(names, datas);
		}
	}

	// After the player's own save: its alliance, which the client learns from the UserInfo alone, and the war its alliance
	// is at (the client takes the war's id from a WarInfo).
	void SendUserInfo(List<string> names, List<byte[]> datas)
	{
		names.Add("UserInfo");
		datas.Add(Serialize(Social.InfoOf(account)));
		Alliance alliance = Social.Find(Social.Player(account.id).allianceId);
		if (alliance == null || alliance.warId < 0)
			return;
		WarInfo war = new WarInfo();
		war.warId = alliance.warId;
		names.Add("WarInfo");
		datas.Add(Serialize(war));
	}

	// Another player's base to attack: the battle starts with the two saves as they are now.
	void LoadEnemy(string user, Account enemy, List<string> names, List<byte[]> datas)
	{
		ProtoSaveFile answer;
		if (enemy != null && enemy.save != null)
		{
			answer = new ProtoSaveFile(user, enemy.name, enemy.save, versionNumber, DateTime.UtcNow);
			battle = (account != null && account != enemy) ? new Battle(account, enemy) : null;
		}
		else
			answer = new ProtoSaveFile(user, "no_possible_enemies", null, versionNumber, DateTime.UtcNow);
		names.Add("load");
		datas.Add(Serialize(answer));
		if (battle != null)
		{
			// the battle's blueprints come from the server's seed (BattleController.InitBlueprintRandom)
			BlueprintRandomSeed seed = new BlueprintRandomSeed();
			seed.seed = battle.blueprintSeed;
			names.Add("BlueprintRandomSeed");
			datas.Add(Serialize(seed));
		}
	}

	// A campaign mission's base, answered as a "load" of an enemy; its end gives the mission's result.
	void LoadSinglePlayerLevel(ProtoSaveFile request, List<string> names, List<byte[]> datas)
	{
		battle = (account != null) ? new Battle(account, null) : null;
		if (battle != null)
			battle.levelName = request.saveFileUser;
		names.Add("load");
		datas.Add(Serialize(new ProtoSaveFile(request.user, request.saveFileUser, Accounts.GetLevelSave(request.saveFileUser), versionNumber, DateTime.UtcNow)));
	}

	// A new player (user id 0, or an id and additional id that do not match) gets a new account and a new game.
	// A player already here asking for another's id visits that player's base: its save as it is now, without an
	// additional id (the client takes the ids of an answer that has one as its own).
	void LoadWithUserId(ProtoSaveFileWithUserId request, List<string> names, List<byte[]> datas)
	{
		if (account != null && request.userId != account.id)
		{
			Account visited = Accounts.Find(request.userId);
			names.Add("LoadWithUserId");
			datas.Add(Serialize(new ProtoSaveFileWithUserId(request.userId, visited != null ? visited.name : string.Empty, visited != null ? visited.save : null, versionNumber, DateTime.UtcNow, 0)));
			return;
		}
		Account found = Accounts.Find(request.userId);
		if (found == null || found.additionalId != request.additionalId)
			found = Accounts.Create(request.userName);
		account = found;
		account.session = this;
		names.Add("LoadWithUserId");
		datas.Add(Serialize(new ProtoSaveFileWithUserId(account.id, account.name, Accounts.Read(g => account.save), versionNumber, DateTime.UtcNow, account.additionalId)));
		SendLayoutRandomSeeds(names, datas);
		SendNewDailyMissions(names, datas);
	}

	// After the player's own save: new daily missions when they are due.
	void SendNewDailyMissions(List<string> names, List<byte[]> datas)
	{
		DailyMissionsMessage missions = Accounts.NewDailyMissions(account, DateTime.UtcNow);
		if (missions == null)
			return;
		names.Add("NewDailyMissions");
		datas.Add(Serialize(missions));
	}

	// After the player's own save: the seeds with which the base editor scatters the obstacles on each layout
	// (EditorController.LayoutSelectionButtonClicked), new ones after each saved layout.
	void SendLayoutRandomSeeds(List<string> names, List<byte[]> datas)
	{
		BaseLayoutRandomSeedsMessage seeds = new BaseLayoutRandomSeedsMessage();
		seeds.randomSeeds = Accounts.GetLayoutRandomSeeds(account);
		names.Add("NewBaseLayoutRandomSeeds");
		datas.Add(Serialize(seeds));
	}

	// The same player again on a new connection: carry on with the old connection's order numbers and receipts.
	void Reconnect(long userId)
	{
		Account found = Accounts.Find(userId);
		if (found == null)
			return;
		if (found.session != null && found.session != this)
		{
			applied.UnionWith(found.session.applied);
			receipts.AddRange(found.session.receipts.FindAll(r => !receipts.Contains(r)));
		}
		account = found;
		account.session = this;
	}

	#endregion
}
