using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;
using Random = UnityEngine.Random;

public static class NetClient
{
	private static string url = "game-server.example";
	
    private static TcpClient client;
    private static NetworkStream networkStream = null;

    private static int port = 10001;
    private static int BUFFER_SIZE = 1024;
    private static byte[] received = new byte[BUFFER_SIZE];
    private static bool needToRead = false;

    private static MemoryStream sendStream;
    private static MyProtoBuffer protoBuffer = new MyProtoBuffer();

    public static List<String> containerNames = new List<String>();
    public static ArrayList containerDatas = new ArrayList();
    public static List<int> containerOrderNumbers = new List<int>();
	
    public static List<String> backupContainerNames = new List<String>();
    public static ArrayList backupContainerDatas = new ArrayList();
    public static List<int> backupContainerOrderNumbers = new List<int>();

    public static int[] returnReceipts;

    public static int currentOrderNumber = 0;

    public static bool sendActionsToServer = true;

    public static bool outOfSyncMessageReceived = false;
    public static string outOfSyncMessageText = string.Empty;

    public static byte[] data = new byte[1024 * 1024 - 1];

    public static DateTime lastSyncTime = DateTime.UtcNow;


    public static object netClientLock = new object();
    public static bool tryingToReconnect = false;
    public static bool reconnecting = false;
    public static bool justReconnected = false;
    public static bool disconnected = false;

    public static List<ChatMessage> newChatMessages = new List<ChatMessage>();
    public static List<AllianceChatMessageItem> allianceChatMessagesList = new List<AllianceChatMessageItem>();

    public static int newAllianceChatMessagesAmount = 0;

    public static bool troopDonateReceived = false;
    public static int donatedTroopValue = 0;

    public static volatile float reconnectTimer = 0.0f;

    public static string reconnectDns = null;

    public static string enemyBuildingResourcesServer = string.Empty;

    static bool loadingMode = false;

    static int[] unitIds = null;
    static short[] unitXs = null;
    static short[] unitYs = null;

    public static bool waitingForGameCenterAuthenticate = false;
    public static bool waitingForInAppPurchase = false;

    public static bool cheatCheckHasFailed = false;

    public static bool saveUserId = false;
    public static bool useNewUserId = false;

    public static bool applicationPaused = false;
    public static DateTime applicationPauseTime = DateTime.MinValue;

    public static bool bReciveUC = false;
    public static bool bSetAccessID = false;

    public static void SetUnitPositions(int[] ids, short[] xs, short[] ys)
	{
        lock (netClientLock)
        {
            unitIds = ids;
            unitXs = xs;
            unitYs = ys;
        }
    }

    public static void WriteDataToServer(NetworkStream net, int doneWriting)
    {
        lock (netClientLock)
            try
            {
                int bufferSize = Math.Min(BUFFER_SIZE, sendStream.GetBuffer().Length - doneWriting);
                while (bufferSize > 0)
                {
                    net.Write(sendStream.GetBuffer(), doneWriting, bufferSize);
                    doneWriting += bufferSize;
                    bufferSize = Math.Min(BUFFER_SIZE, sendStream.GetBuffer().Length - doneWriting);
                }
            }
            catch (Exception ex)
            {
                Debug.Log("Exception writing data to server: " + ex.Message);
            }

    }

    private static void AddContainer(String name, byte[] data)
        {
        lock (netClientLock)
        {
            containerNames.Add(name);
            containerDatas.Add(data);
            containerOrderNumbers.Add(currentOrderNumber);
            currentOrderNumber++;
        }
    }

    public static void OnBeginWrite(IAsyncResult ar)
    {
        lock (netClientLock)
        {
            NetworkStream net = (NetworkStream)ar.AsyncState;

            try
            {
                WriteDataToServer(net, BUFFER_SIZE);
                net.EndWrite(ar);
            }
            catch (Exception ioe)
            {
                Debug.Log("Exception trying to write to server:");
                Debug.Log(ioe.Message);
            }
            lastSyncTime = DateTime.UtcNow;
        }
    }

    public static void SendStream(MemoryStream memoryStream, bool read, bool blocking)
    {
        lock (netClientLock)
        {
            if (networkStream == null || memoryStream == null)
            {
                return;
            }

            try
            {
                NetworkStream net = networkStream;
                sendStream = memoryStream;
                needToRead = read;
                int bufferSize = Math.Min(BUFFER_SIZE, memoryStream.GetBuffer().Length);
                if (blocking)
                {
                    WriteDataToServer(net, 0);
                }
                else
                {
                    net.BeginWrite(
                        memoryStream.GetBuffer(),
                        0,
                        bufferSize,
                        new AsyncCallback(OnBeginWrite),
                        net);
                }
            }
            catch (ArgumentNullException ae)
            {
                Debug.Log("ArgumentNullException: {0}" + ae);
            }
            catch (SocketException se)
            {
                Debug.Log("SocketException: {0}" + se);
            }
            lastSyncTime = DateTime.UtcNow;
        }
    }


    static void OnBeginRead(IAsyncResult ar)
    {
        lock (netClientLock)
        {

            try
            {
                if (SocketConnected(client))
                {
                    var net = (NetworkStream)ar.AsyncState;

                    if (net == null)
                        return;

                    var msReceived = new MemoryStream(data);
                    var writer = new BinaryWriter(msReceived);
                    var recvFirst = net.EndRead(ar);
                    writer.Write(received, 0, recvFirst);
                    while (recvFirst < sizeof(uint))
                    {
                        var recvHeader = net.Read(received, 0, sizeof(uint) - recvFirst);
                        writer.Write(received, 0, recvHeader);
                        recvFirst += recvHeader;

                        if (!SocketConnected(client))
                            return;
                    }



                    var length = BitConverter.ToInt32(data, 0);
                    if (length < 0 || length > data.Length - sizeof(uint))
                    {
                        throw new InvalidDataException("Invalid message length: " + length);
                    }
                    // the server's frame fills whole blocks of BUFFER_SIZE
                    length = (length + sizeof(uint) + BUFFER_SIZE - 1) / BUFFER_SIZE * BUFFER_SIZE - sizeof(uint) - recvFirst;
                    while (length + sizeof(uint) > 0)
                    {

                        var recv = net.Read(received, 0, Math.Min(received.Length, length + sizeof(uint)));
                        length -= recv;
                        writer.Write(received, 0, recv);

                        if (!SocketConnected(client))
                            return;
                    }
                    writer.Close();
                    msReceived.Close();

                    ProcessIncomingData();

                    if (Application.platform == RuntimePlatform.Android)
                    {
                        while (applicationPaused && applicationPauseTime.AddSeconds(3.0f) < DateTime.UtcNow)
                        {
                            System.Threading.Thread.Sleep(250);
                        }
                        if (waitingForGameCenterAuthenticate || waitingForInAppPurchase)
                        {
                            if (GVar.Instance.timestamp != DateTime.MinValue)
                            {
                                GVar.Instance.timestamp += (DateTime.Now - GVar.Instance.lastTimestamp);
                                GVar.Instance.lastTimestamp = DateTime.Now;
                            }
                        }
                    }
                    SendContainer();
                    net.BeginRead(received, 0, received.Length, new AsyncCallback(OnBeginRead), net);
                }
            }
            catch (Exception e)
            {
                Debug.Log("Exception in OnBeginRead: " + e.Message);
            }
        }
    }

    private static void ProcessIncomingData()
	{
        lock (netClientLock)
        {
            var messageLength = BitConverter.ToInt32(data, 0);
            if (messageLength < 0 || messageLength > data.Length - sizeof(uint))
            {
                throw new InvalidDataException("Invalid message length: " + messageLength);
            }
            var messageBytes = new byte[messageLength];

            Buffer.BlockCopy(data, sizeof(uint), messageBytes, 0, messageLength);

            var container = new Container();
            using (var containerStream = new MemoryStream(messageBytes))
            {
                protoBuffer.Deserialize(containerStream, container, typeof(Container));
                for (int i = 0; i < container.name.Length; ++i)
                {
                    if (container.name[i].Equals("CSVDataUpdate"))
                    {
                        Debug.Log("Received new CSV Data!");
                        using (var ms2 = new MemoryStream(container.data[i]))
                        {
                            var msg = new CSVDataUpdateV2();
                            msg = (CSVDataUpdateV2)protoBuffer.Deserialize(ms2, msg, typeof(CSVDataUpdateV2));
                            CSVCheckAndUpdateFiles.UpdateFiles(msg);
                        }
                    }
                    else if (container.name[i].Equals("load"))
                    {
                        Debug.Log("loading..");
                        using (var ms2 = new MemoryStream(container.data[i]))
                        {
                            var proto = new ProtoSaveFile();
                            proto = (ProtoSaveFile)protoBuffer.Deserialize(ms2, proto, typeof(ProtoSaveFile));

                            if (GVar.Instance.ownBaseLoadedFromNet &&
                                GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
                            {
                                Debug.Log("TRYING TO LOAD OWN BASE AGAIN! ABORT! proto.user: " + proto.user + " proto.saveFileUser: " + proto.saveFileUser);
                                continue;
                            }

                            if (proto.saveFileUser == "no_possible_enemies")
                            {
                                GVar.Instance.noEnemiesFound = true;
                                continue;
                            }
                            else if(proto.saveFileUser == "revenge_enemy_not_available")
                            {
                                GVar.Instance.revengeEnemyNotAvailable = true;
                                GVar.Instance.revengeBattle = false;
                                continue;
                            }

							if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq && proto.user != "old_version")
							{
								Debug.Log("Init CSV");
								GVar.Instance.LoadCsvAndForceInit(null);
							}

                            if (proto.data != null)
                            {
                                var data = new byte[proto.data.Length];
                            
						        Buffer.BlockCopy(proto.data, 0, data, 0, data.Length);
						        GVar.Instance.saveSystem.Load(data, GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq);
                            }
						    Debug.Log(proto.user);
							if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
						    {
							    GVar.Instance.ownBaseLoadedFromNet = true;
							    if (proto.user == "_locked_")
								    GVar.Instance.lockedUserConnecting = true;
							    else if (proto.user == "_attacked_")
								    GVar.Instance.attackedUserConnecting = true;
							    else if (proto.user == "_banned_")
								    GVar.Instance.bannedUserConnecting = true;
                                else if (proto.user == "_personalbreak_") 
                                    GVar.Instance.personalBreakActive = true;
							    else if (proto.user == "old_version")
								    GVar.Instance.olderVersionThanServer = true;
							    else
							    {
								    GVar.Instance.lockedUserConnecting = false;
								    GVar.Instance.attackedUserConnecting = false;
								    GVar.Instance.bannedUserConnecting = false;
                                    GVar.Instance.olderVersionThanServer = false;
                                    GVar.Instance.personalBreakActive = false;
                                    GVar.Instance.netLoaded = true;
                                }
						    }
						    if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
						    {
							    GVar.Instance.enemyName = proto.saveFileUser;
							    GVar.Instance.enemyLoadedFromServer = true;
							    GVar.Instance.netLoaded = true;
						    }

							GVar.Instance.SetTime(proto.timestamp);
                            loadingMode = false;
                        }
                    }
                    else if (container.name[i].Equals("LoadWithUserId"))
                    {
                        Debug.Log("loading player game..");

                        using (var ms2 = new MemoryStream(container.data[i]))
                        {
                            var proto = new ProtoSaveFileWithUserId();
                            proto = (ProtoSaveFileWithUserId)protoBuffer.Deserialize(ms2, proto, typeof(ProtoSaveFileWithUserId));

                            if (GVar.Instance.ownBaseLoadedFromNet && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
                            {
                                Debug.Log("TRYING TO LOAD OWN BASE AGAIN! ABORT! proto.user: " + proto.userName + " proto.userId: " + proto.userId);
                                continue;
                            }

                            if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq && proto.userName != "old_version")
                            {
                                Debug.Log("Init CSV");
                                GVar.Instance.LoadCsvAndForceInit(null);
                            }

                            bool loadingVisitHq = false;
                            if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq)
                            {
                                Debug.Log("Loading other player for visiting");
                                loadingVisitHq = true;

                                
                                GVar.Instance.lockedUserConnecting = false;
                                GVar.Instance.bannedUserConnecting = false;
                                GVar.Instance.attackedUserConnecting = false;
                                GVar.Instance.olderVersionThanServer = false;
                                GVar.Instance.personalBreakActive = false;
                                GVar.Instance.netLoaded = true;
                            }

                            if (proto.data != null)
                            {
                                var data = new byte[proto.data.Length];

                                Buffer.BlockCopy(proto.data, 0, data, 0, data.Length);
                                GVar.Instance.saveSystem.Load(data, GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq || loadingVisitHq);
                            }


                            if (proto.userId > 0 && proto.additionalId != 0)
                            {
                                GVar.Instance.userId = proto.userId;
                                GVar.Instance.user.userID = proto.userId;

                                GVar.Instance.additionalId = proto.additionalId;
                                saveUserId = true;
                                Debug.Log("Set new UserId: " + GVar.Instance.userId);
                                Debug.Log("Set new AdditionalId: " + GVar.Instance.additionalId);
                            }

                            if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
                            {
                                GVar.Instance.ownBaseLoadedFromNet = true;

                                if (proto.userName == "old_version")
                                    GVar.Instance.olderVersionThanServer = true;
                                else if (proto.userId == -1)
                                    GVar.Instance.lockedUserConnecting = true;
                                else if (proto.userId == -2)
                                    GVar.Instance.attackedUserConnecting = true;
                                else if (proto.userId == -3)
                                    GVar.Instance.bannedUserConnecting = true;
                                else if (proto.userId == -4)
                                    GVar.Instance.personalBreakActive = true;
                                else
                                {
                                    GVar.Instance.lockedUserConnecting = false;
                                    GVar.Instance.attackedUserConnecting = false;
                                    GVar.Instance.bannedUserConnecting = false;
                                    GVar.Instance.olderVersionThanServer = false;
                                    GVar.Instance.personalBreakActive = false;
                                    GVar.Instance.netLoaded = true;
                                }

                                GVar.Instance.SetTime(proto.timestamp);
                            }
                            
                            loadingMode = false;
                        }
                    }
                    else if (container.name[i].Equals("sync"))
                    {
                        if (!GVar.Instance.isPlaying)
                            continue;
                        using (var ms2 = new MemoryStream(container.data[i]))
                        {
                            var proto = new SyncConnection();
                            proto = (SyncConnection)protoBuffer.Deserialize(ms2, proto, typeof(SyncConnection));

                            if (proto.messageReceipts != null && proto.messageReceipts.Length > 0)
                            {
                                for (int j = 0; j < proto.messageReceipts.Length; j++)
                                {
                                    if (backupContainerOrderNumbers.Contains(proto.messageReceipts[j]))
                                    {
                                        int indexToRemove = backupContainerOrderNumbers.IndexOf(proto.messageReceipts[j]);
                                        backupContainerOrderNumbers.RemoveAt(indexToRemove);
                                        backupContainerNames.RemoveAt(indexToRemove);
                                        backupContainerDatas.RemoveAt(indexToRemove);
                                    }
                                }
                            }

                            for (int j = backupContainerDatas.Count - 1; j >= 0; j--)
                            {
                                if (!containerOrderNumbers.Contains(backupContainerOrderNumbers[j]))
                                {
                                    containerDatas.Insert(0, backupContainerDatas[j]);
                                    containerNames.Insert(0, backupContainerNames[j]);
                                    containerOrderNumbers.Insert(0, backupContainerOrderNumbers[j]);
                                }
                            }

                            returnReceipts = proto.messageReceipts;
                            PaySDK.setSvrTime(proto.lastActivityTime);
                            lastSyncTime = DateTime.UtcNow;
                        }
                        if (reconnecting)
                        {
                            reconnecting = false;
                            justReconnected = true;
                        }
                    }
                    else if (container.name[i].Equals("OutOfSyncMessage"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new OutOfSyncMessage();
                                msg = (OutOfSyncMessage)protoBuffer.Deserialize(ms, msg, typeof (OutOfSyncMessage));

                                if (msg.message.CompareTo("KICKOUT") == 0)
                                {
                                    if (!GVar.Instance.tooLongInactive)
                                    {
                                        Debug.Log("Got kicked out of server!");
                                        GVar.Instance.tooLongInactive = true;
                                    }
                                }
                                else if (msg.message.CompareTo("PERSONALBREAK") == 0)
                                {
                                    if (!GVar.Instance.personalBreakJustActivated) 
                                    {
                                        Debug.Log("Got kicked out of server (Personal Break)!");
                                        GVar.Instance.personalBreakJustActivated = true;
                                    }
                                }
                                else if (msg.message.CompareTo("MAINTENANCE") == 0)
                                {
                                    Debug.Log("Maintenance");
                                    ServerGUIBridge.maintenanceTriggered = true;
                                    ServerGUIBridge.maintenanceTime = msg.timestamp;
                                }
                                else
                                {
                                    outOfSyncMessageReceived = true;
                                    outOfSyncMessageText = msg.message;
                                    if (BuildHelper.isReleaseMode)
                                    {
                                        if (!GVar.Instance.syncErrorLogOut)
                                        {
                                            Debug.Log("Sync error -> kick player out!");
                                            GVar.Instance.syncErrorLogOut = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (container.name[i].Equals("BuildingDestroyInfo"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new OutOfSyncMessage();
                                msg = (OutOfSyncMessage)protoBuffer.Deserialize(ms, msg, typeof(OutOfSyncMessage));

                                Debug.Log("Building destroyed on server (hp sync error). " + msg.message);
                            }
                        }
                    }
                    else if (container.name[i].Equals("CheatCheckFailed"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new OutOfSyncMessage();
                                msg = (OutOfSyncMessage)protoBuffer.Deserialize(ms, msg, typeof(OutOfSyncMessage));

                                Debug.Log("Cheat check failed on server: " + msg.message);
                            }
                        }
                    }
                    else if (container.name[i].Equals("CSVFilesSync"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new CSVFilesSync();
                                msg = (CSVFilesSync)protoBuffer.Deserialize(ms, msg, typeof(CSVFilesSync));
                            }
                        }
                    }
                    else if (container.name[i].Equals("UserList"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new UserList();
                                msg = (UserList)protoBuffer.Deserialize(ms, msg, typeof(UserList));

                                string[] users = msg.users.Split(new char[] {','});
                                Array.Sort(users);
                                GVar.Instance.debugAvailableEnemies = new List<String>(users);
                            }
                        }
                    }
                    else if (container.name[i].Equals("UserData") || container.name[i].Equals("UserInfo"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new UserInfo();
                                msg = (UserInfo)protoBuffer.Deserialize(ms, msg, typeof(UserInfo));
                                Debug.Log("Userdata received: " + GVar.Instance.user.userID + "," + msg.id);
                                if (GVar.Instance.user.userID == msg.id &&
                                    GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.VisitHq)
                                {
                                    GVar.Instance.user.allianceId = msg.allianceID;
                                    GVar.Instance.user.allianceStatus = msg.allianceStatus;
                                    if (GVar.Instance.user.allianceId == 0)
                                    {
                                        GVar.Instance.user.allianceMemberCount = 0;
                                        msg.allianceName = String.Empty;
                                        GVar.Instance.user.allianceName = String.Empty;
                                    }

                                    if (msg.isWarMaster && GVar.Instance.user.previousScheduledWarId < msg.previousScheduledWarId)
                                    {
                                        Debug.Log("Server says I am a new warmaster");
                                        Debug.Log(GVar.Instance.user.previousScheduledWarId + "   " + msg.previousScheduledWarId);
                                        ServerGUIBridge.showWarMasterPopup = true;
                                    }
                                    GVar.Instance.user.previousScheduledWarId = msg.previousScheduledWarId;
                                    ServerGUIBridge.playerAndAllianceInfo = msg;
                                    ServerGUIBridge.CallPlayerAndAllianceInfoReceived();
                                }
                                else if (GVar.Instance.user.userID != msg.id &&
                                         GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq)
                                {
                                    ServerGUIBridge.enemyOrVisitPlayerInfo = msg;
                                }
                                else if (GVar.Instance.user.userID != msg.id &&
                                         GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
                                {
                                    ServerGUIBridge.enemyOrVisitPlayerInfo = msg;
                                }
                            }
                        }
                    }
                    else if (container.name[i].Equals("LeaveAlliance"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                GVar.Instance.user.allianceId = 0;
                                GVar.Instance.user.allianceMemberCount = 0;
                                GVar.Instance.user.allianceName = String.Empty;
                                GVar.Instance.user.allianceBannerNumber = 0;
                                GVar.Instance.user.allianceFrameNumber = 0;
                                ServerGUIBridge.CallPlayerAllianceChanged();
                                GVar.Instance.user.previousAllianceWarId = -1;
                                GVar.Instance.user.allianceWarId = -1;

                                if (allianceChatMessagesList != null){
                                    allianceChatMessagesList.Clear();
                                }

                                if (ChatSubMenu.allianceChatMessageContents != null)
                                {
                                    ChatSubMenu.allianceChatMessageContents.Clear();
                                }
                            }
                       }
                    }
                    else if (container.name[i].Equals("ListAlliances"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new AllianceListMessage();
                                msg = (AllianceListMessage)protoBuffer.Deserialize(ms, msg,typeof(AllianceListMessage));
                                ServerGUIBridge.allianceListMessage = msg;
                                ServerGUIBridge.CallJoinableAllianceListUpdated();
                            }
                        }
                    }
                    else if (container.name[i].Equals("ListAllianceUsers"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new AllianceUsersUpdate7();
                                msg = (AllianceUsersUpdate7)protoBuffer.Deserialize(ms, msg, typeof(AllianceUsersUpdate7));
                                ServerGUIBridge.allianceUsers = msg;
                                ServerGUIBridge.CallAllianceListPlayersUpdated();
                            }
                        }
                    }
                    else if (container.name[i].Equals("JoinAlliance"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new ListByID();
                                msg = (ListByID)protoBuffer.Deserialize(ms, msg, typeof(ListByID));
                                Debug.Log("JOIN ALLIANCE: " + msg.id);
                                GVar.Instance.user.allianceId = msg.id;
                                GVar.Instance.user.previousAllianceWarId = -1;
                                GVar.Instance.user.allianceWarId = -1;
                                ServerGUIBridge.CallPlayerAllianceChanged();
                            }

                        }
                    }
                    else if (container.name[i].Equals("GetAllianceData"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new GetAllianceData();
                                msg = (GetAllianceData)protoBuffer.Deserialize(ms, msg, typeof (GetAllianceData));
                                ServerGUIBridge.allianceData = msg;
                                ServerGUIBridge.CallPlayerAllianceDataUpdated();
                            }
                        }
                    }
                    else if (container.name[i].Equals("MyAllianceData"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new GetAllianceData();
                                msg = (GetAllianceData)protoBuffer.Deserialize(ms, msg, typeof(GetAllianceData));
                                Debug.Log("Set member count to: " + msg.memberCount);
                                GVar.Instance.user.allianceMemberCount = msg.memberCount;
                                GVar.Instance.user.allianceName = msg.name;
                                GVar.Instance.user.allianceBannerNumber = msg.flagBanner;
                                GVar.Instance.user.allianceFrameNumber = msg.flagFrame;
                                ServerGUIBridge.allianceData = msg;
                                ServerGUIBridge.CallPlayerAllianceDataUpdated();
								// Check if we should ask for Alliance Join Bonus
								if (! GVar.Instance.user.allianceJoinBonusGot)
								{
								    GVar.Instance.user.getAllianceJoinBonus = true;
								}
                            }
                        }
                    }
                    else if (container.name[i].Equals("CreateAlliance"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new ListByID();
                                msg = (ListByID)protoBuffer.Deserialize(ms, msg, typeof(ListByID));
                                Debug.Log("CREATE ALLIANCE: " + msg.id);
                                GVar.Instance.user.allianceId = msg.id;
                                ServerGUIBridge.CallPlayerAllianceChanged();
                            }
                        }
                    }
                    else if (container.name[i].Equals("RequestAllianceTopList"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new AllianceListMessage();
                                msg = (AllianceListMessage)protoBuffer.Deserialize(ms, msg, typeof(AllianceListMessage));
                                ServerGUIBridge.allianceListMessage = msg;
                                ServerGUIBridge.CallAlliancesTopListUpdated();
                            }
                        }
                    }
                    else if (container.name[i].Equals("RequestWarTopList"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new AllianceListMessage();
                                msg = (AllianceListMessage)protoBuffer.Deserialize(ms, msg, typeof(AllianceListMessage));
                                ServerGUIBridge.allianceListMessage = msg;
                                ServerGUIBridge.CallAlliancesTopListUpdated();
                            }
                        }
                    }
                    else if (container.name[i].Equals("SearchAllianceAction"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new AllianceListMessage();
                                msg = (AllianceListMessage)protoBuffer.Deserialize(ms, msg, typeof(AllianceListMessage));
                                ServerGUIBridge.searchAllianceListMessage = msg;
                                ServerGUIBridge.CallSearchAllianceListUpdated();
                            }
                        }
                    }
                    else if (container.name[i].Equals("InitEnemySync"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new InitEnemySync();
                                msg = (InitEnemySync)protoBuffer.Deserialize(ms, msg, typeof(InitEnemySync));
                                GVar.Instance.initEnemyTime = msg.initEnemyTime;
                            }
                        }
                    }
                    else if (container.name[i].Equals("ChatMessage"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new ChatMessage();
                                msg = (ChatMessage)protoBuffer.Deserialize(ms, msg, typeof(ChatMessage));
                                Debug.Log("Chat message: " + msg.name + ":" + msg.id + " Alliance: " + msg.allianceId
                                + ": "+ msg.message);
                                newChatMessages.Add(msg);
                            }
                        }
                    }
                    else if (container.name[i].Equals("GetAllianceChatMessages"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new GetAllianceChatMessages();
                                msg = (GetAllianceChatMessages)protoBuffer.Deserialize(ms, msg, typeof (GetAllianceChatMessages));

                                allianceChatMessagesList = new List<AllianceChatMessageItem>();
                                if (msg.messages != null && msg.messages.Length > 0)
                                {
                                    for (int j = 0; j < msg.messages.Length; j++)
                                    {
                                        ChatMessage message = new ChatMessage(msg.messages[j]);
                                        string[] message_split = msg.messages[j].Split(new char[] { ',' });
                                        DateTime timeSent = DateTime.Parse(message_split[0]);
                                        allianceChatMessagesList.Add(new AllianceChatMessageItem(message, timeSent));
                                    }
                                    newAllianceChatMessagesAmount = msg.newMessagesAmount;
                                }

                            }
                        }
                    }
                    else if (container.name[i].Equals("GetAllianceBoardMessages"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new AllianceBoardMessages();
                                msg = (AllianceBoardMessages)protoBuffer.Deserialize(ms, msg, typeof(AllianceBoardMessages));

                                try
                                {
                                    if (msg != null)
                                    {
                                        if (msg.timeStamps != null)
                                        {
                                            ServerGUIBridge.allianceBoardMessages = new AllianceBoardMessageItem[msg.timeStamps.Length];

                                            for (int j = 0; j < msg.timeStamps.Length; ++j)
                                            {
                                                ServerGUIBridge.allianceBoardMessages[j] = new AllianceBoardMessageItem(
                                                    msg.posterIds[j],
                                                    msg.posterAllianceStatuss[j],
                                                    msg.posterNames[j],
                                                    msg.messageTopics[j],
                                                    msg.messageContents[j],
                                                    msg.timeStamps[j],
                                                    0);
                                            }
                                            if (msg.timeStamps.Length > 0)
                                            {
                                                GVar.Instance.user.RemoveOldBoardReadTimeStamps(new List<Int64>(msg.timeStamps));
                                            }

                                            Array.Sort(ServerGUIBridge.allianceBoardMessages, delegate(AllianceBoardMessageItem x, AllianceBoardMessageItem y) { return y.timeStamp.CompareTo(x.timeStamp); });
                                        }
                                        else
                                        {
                                            ServerGUIBridge.allianceBoardMessages = null;
                                        }
                                        ServerGUIBridge.allianceBoardTopic = msg.mainTopic;
                                    }
                                }
                                catch(Exception)
                                {
                                    Debug.Log("Couldn't read alliance board data");
                                }
                                ServerGUIBridge.CallBoardMessagesReceived();
                            }
                        }
                    }
                    else if (container.name[i].Equals("TopListAction"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new TopListAction();
                                msg = (TopListAction)protoBuffer.Deserialize(ms, msg, typeof(TopListAction));
                                List<TopListItem> topList = new List<TopListItem>();
                                for (int j = 0; j < msg.names.Length; ++j)
                                {
                                    topList.Add (new TopListItem(msg.ids[j], msg.names[j], msg.battleRanks[j], msg.allianceIds[j],
                                        msg.levels[j], msg.warMasters[j], msg.allianceNames[j], msg.allianceStatuses[j],
                                        msg.allianceFrames[j], msg.allianceBanners[j]));
                                }
                                ServerGUIBridge.topList = topList.ToArray();
                                ServerGUIBridge.CallPlayersTopListUpdated();
                            }
                        }
                    }
                    else if (container.name[i].Equals("OwnRankInToplist"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new Command();
                                msg = (Command)protoBuffer.Deserialize(ms, msg, typeof(Command));
                                ServerGUIBridge.myPosition = msg.parameter;
                                ServerGUIBridge.CallPlayerRankReceived();
                            }
                        }
                    }
                    else if (container.name[i].Equals("WarInfo"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new WarInfo();
                                msg = (WarInfo)protoBuffer.Deserialize(ms, msg, typeof(WarInfo));
                                Debug.Log("Set War id: " + msg.warId);
                                GVar.Instance.user.allianceWarId = msg.warId;
                            }
                        }
                    }
                    else if (container.name[i].Equals("GetWarInfo"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new GetWarInfo();
                                msg = (GetWarInfo)protoBuffer.Deserialize(ms, msg, typeof(GetWarInfo));
                                ServerGUIBridge.warInfo = msg;
                                ServerGUIBridge.CallWarInfoReceived();
                                GVar.Instance.user.currentWarEndTime = msg.currentWarEndTime;
                                GVar.Instance.user.nextWarStartTime = msg.nextWarStartTime;
                            }
                        }
                    }
                    else if (container.name[i].Equals("GetPreviousWarInfo"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new GetWarInfo();
                                msg = (GetWarInfo)protoBuffer.Deserialize(ms, msg, typeof(GetWarInfo));

                                    GVar.Instance.user.currentWarEndTime = msg.currentWarEndTime;
                                    GVar.Instance.user.nextWarStartTime = msg.nextWarStartTime;
                               

                                ServerGUIBridge.warInfo = msg;
                                ServerGUIBridge.CallWarInfoReceived();
                            }
                        }
                    }
                    else if (container.name[i].Equals("WarEnded"))
                    {
                        System.Console.WriteLine("War ended");
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            var msg = new GetWarInfo();
                            msg = (GetWarInfo)protoBuffer.Deserialize(ms, msg, typeof(GetWarInfo));
                            GVar.Instance.user.previousAllianceWarId = (int)GVar.Instance.user.allianceWarId;
                            GVar.Instance.user.allianceWarId = -1;
                            GVar.Instance.user.currentWarLeague = -1;
                            ServerGUIBridge.warEndedInfo = msg;
                            ServerGUIBridge.CallWarEnded();
                            GVar.Instance.user.currentWarEndTime = msg.currentWarEndTime;
                            GVar.Instance.user.nextWarStartTime = msg.nextWarStartTime;
                        }
                    }
                    else if (container.name[i].Equals("WarStarted"))
                    {
                        System.Console.WriteLine("War started");
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            var msg = new GetWarInfo();
                            msg = (GetWarInfo)protoBuffer.Deserialize(ms, msg, typeof(GetWarInfo));
                            GVar.Instance.user.allianceWarId = msg.warId;
                            GVar.Instance.user.currentWarLeague = msg.league;
                            ServerGUIBridge.warStartedInfo = msg;
                            ServerGUIBridge.CallWarStarted();
                            GVar.Instance.user.currentWarEndTime = msg.currentWarEndTime;
                            GVar.Instance.user.nextWarStartTime = msg.nextWarStartTime;
                        }
                    }
                    else if (container.name[i].Equals("CannotJoinAllianceDuringWar"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new Command();
                                msg = (Command)protoBuffer.Deserialize(ms, msg, typeof(Command));
                                Debug.Log("Cannot join alliance during war");
                                ServerGUIBridge.allianceJoinFailedBecauseAllianceInWar = true;
                            }
                        }
                    }
                    else if (container.name[i].Equals("NewFirstGiftBag"))
                    {
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            var msg = new GiftBagMessage();
                            msg = (GiftBagMessage)protoBuffer.Deserialize(ms, msg, typeof(GiftBagMessage));
                            if (msg != null)
                            {
                                GVar.Instance.user.firstGiftBag = msg.giftBag;
                            }
                        }
                    }
                    else if (container.name[i].Equals("NewSecondGiftBag"))
                    {
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            var msg = new GiftBagMessage();
                            msg = (GiftBagMessage)protoBuffer.Deserialize(ms, msg, typeof(GiftBagMessage));
                            if (msg != null)
                            {
                                GVar.Instance.user.secondGiftBag = msg.giftBag;
                            }
                        }
                    }
                    else if (container.name[i].Equals("NewBaseLayoutRandomSeeds"))
                    {
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            var msg = new BaseLayoutRandomSeedsMessage();
                            msg = (BaseLayoutRandomSeedsMessage)protoBuffer.Deserialize(ms, msg, typeof(BaseLayoutRandomSeedsMessage));
                            if (msg != null)
                            {
                                Debug.Log("Got base layout random seeds. count:" + msg.randomSeeds.Length);
                                GVar.Instance.user.baseLayoutRandomSeeds = new List<Int32>(msg.randomSeeds);
                            }
                        }
                    }
                    else if (container.name[i].Equals("DonateTroopsResults"))
                    {
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            Debug.Log("Donate troops result received");
                            var msg = new DonateTroopsAction();
                            msg = (DonateTroopsAction)protoBuffer.Deserialize(ms, msg, typeof(DonateTroopsAction));

                            if (msg != null)
                            {
                                Debug.Log("Valid result");
                                if (msg.receiverUserId < 0)
                                {
                                    Debug.Log("Donate failed!");
                                    ServerGUIBridge.donationFailed = true;
                                }
                                else
                                {
                                    Debug.Log("Donate success. Remove slot: " + msg.unitSlot);
                                    ServerGUIBridge.donateSucceeded = true;
                                    ServerGUIBridge.donateUnitSlot = msg.unitSlot;
                                    GVar.Instance.achievementAgent.AddXToAchievement(AchievementType.GreatAlly, donatedTroopValue);
                                }
                            }
                        }
                    }
                    else if (container.name[i].Equals("TroopDonationReceived"))
                    {
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            Debug.Log("Troop donation received!");
                            var msg = new DonateTroopsAction();
                            msg = (DonateTroopsAction)protoBuffer.Deserialize(ms, msg, typeof(DonateTroopsAction));

                            if (msg != null)
                            {
                                Debug.Log("Valid result");
                                ServerGUIBridge.troopDonationData = msg;
                                GVar.Instance.playerBase.requestUnitSlot.SetRequestState(Base.RequestUnitSlot.RequestState.RequestReceived);
                                GVar.Instance.playerBase.requestUnitSlot.unitType = (UnitBase.UnitType)msg.unitType;
                                GVar.Instance.playerBase.requestUnitSlot.damageLevel = msg.damageLevel;
                                GVar.Instance.playerBase.requestUnitSlot.healthLevel = msg.healthLevel;
                                GVar.Instance.playerBase.requestUnitSlot.sizeLevel = msg.sizeLevel;
                                
                                byte size = GVar.Instance.GetUnitSizeAtLevel(GVar.Instance.playerBase.requestUnitSlot.unitType, msg.sizeLevel);

                                List<int> ids = new List<int>(GVar.Instance.playerBase.GetNextXUnitIdsAndIncreaseAfter(size));
                                GVar.Instance.playerBase.requestUnitSlot.SetIds(ids);
                                troopDonateReceived = true;

                                AddContainer("DonateTroopsIds", SerializeContainer(new DonateTroopsIdsMessage(ids.ToArray())));
                                Debug.Log("Troops donation got: " + (UnitBase.UnitType)msg.unitType + ": " + msg.sizeLevel +
                                    "," + msg.damageLevel + "," + msg.healthLevel);
                            }
                        }
                    }
                    else if (container.name[i].Equals("EnemyBuildingInfo"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new OutOfSyncMessage();
                                msg = (OutOfSyncMessage)protoBuffer.Deserialize(ms,msg,typeof(OutOfSyncMessage));
                                enemyBuildingResourcesServer = msg.message;
                            }
                        }
                    }
                    else if (container.name[i].Equals("GeneratedDestroyables"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new GeneratedDestroyablesMessage();
                                msg = (GeneratedDestroyablesMessage) protoBuffer.Deserialize(ms, msg, typeof (GeneratedDestroyablesMessage));
                                if (msg.ids != null && msg.ids.Length > 0)
                                {
                                    Debug.Log("New destroyables generated!");
                                    ServerGUIBridge.newDestroyablesMessage = msg;
                                }
                            }
                        }
                    }
                    else if (container.name[i].Equals("InAppPurchase"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new InAppPurchasMessage();
                                msg = (InAppPurchasMessage)protoBuffer.Deserialize(ms, msg, typeof(InAppPurchasMessage));

                                if (msg.success)
                                {
                                    Debug.Log("Successfull in-app purchase!");
                                }
                                else
                                {
                                    Debug.Log("Purchase failed!");
                                }
                            }
                        }
                    }
                    else if (container.name[i].Equals("GooglePlayPurchase"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new InAppPurchaseMessageGooglePlay();
                                msg = (InAppPurchaseMessageGooglePlay)protoBuffer.Deserialize(ms, msg, typeof(InAppPurchaseMessageGooglePlay));

                                if (msg.success)
                                {
                                    Debug.Log("Successfull Google Play purchase!");
                                }
                                else
                                {
                                    IAPAgent.OurServerValidationFailed(msg.itemID,msg.verificationServerConnectionFailed);
                                    Debug.Log("Google Play purchase failed!");
                                }
                            }
                        }
                    }
                    else if (container.name[i].Equals("IapServerAvailable"))
                    {
                        if (sendActionsToServer)
                        {
                            IAPAgent.StartPurchaseAfterServerOk();
                        }
                    }
                    else if (container.name[i].Equals("IapServerNotAvailable"))
                    {
                        if (sendActionsToServer)
                        {
                            IAPAgent.DontStartPurchaseAfterServerFail();
                        }
                    }
                    else if (container.name[i].Equals("DifferentGameFoundWithGameCenterID"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new GameCenterIDMessage();
                                msg = (GameCenterIDMessage) protoBuffer.Deserialize(ms, msg, typeof(GameCenterIDMessage));

                                Debug.Log("Different game found with my game center id. New userID: " + msg.newUserId);
                                ServerGUIBridge.differentGameCenterGameFound = true;
                                ServerGUIBridge.differentGameCenterGameUserId = msg.newUserId;
                                ServerGUIBridge.differentGameCenterGameAdditionalId = msg.newAdditionalId;
                            }
                        }
                    }
                    else if (container.name[i].Equals("FriendsData"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                Debug.Log("Received friends data");
                                var msg = new FriendsData();
                                msg = (FriendsData)protoBuffer.Deserialize(ms, msg, typeof(FriendsData));
                                ServerGUIBridge.friendsData = msg;
                                ServerGUIBridge.CallFriendsListReceived();
                            }
                        }
                    }
                    else if (container.name[i].Equals("PublicDnsMessage"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new PublicDnsMessage();
                                msg = (PublicDnsMessage)protoBuffer.Deserialize(ms, msg, typeof(PublicDnsMessage));
                                Debug.Log("Received dns: " + msg.publicDns);
                                reconnectDns = msg.publicDns;

                            }
                        }
                    }
                    else if (container.name[i].Equals("Command"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new Command();
                                msg = (Command)protoBuffer.Deserialize(ms, msg, typeof(Command));
                                Debug.Log("Received command: " + msg.name);

                                if (msg.name.Equals("AdditionalReward"))
                                {
                                    GVar.Instance.user.GiveResource(new GameResource(msg.parameter, GameResource.ResourceType.Medals));
                                }
                            }
                        }
                    }

                    else if (container.name[i].Equals("CountryCode"))
                    {
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            var msg = new ClientIPMessage();
                            msg = (ClientIPMessage)protoBuffer.Deserialize(ms, msg, typeof(ClientIPMessage));
                            Debug.Log("Received country code: " + msg.clientIP);
                            GVar.Instance.user.countryCode = msg.clientIP;
                        }
                    }

                    else if (container.name[i].Equals("SpecialOfferMessage"))
                    {
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            var msg = new SpecialOfferMessage();
                            msg = (SpecialOfferMessage)protoBuffer.Deserialize(ms, msg, typeof (SpecialOfferMessage));
                            Debug.Log("Received Special offer: " + msg.offerId + ", " + msg.hoursValid + "," + msg.offerStartTime);
                            if (!PaySDK.isPromotionEnable(PaySDK.Promotion.RechargeDouble))
                            {
                                GVar.Instance.user.currentSpecialOfferId = msg.offerId;
                                GVar.Instance.user.currentSpecialOfferLengthHours = msg.hoursValid;
                                GVar.Instance.user.currentSpecialOfferStartTime = msg.offerStartTime;
                                ServerGUIBridge.showDiscountPopup = true;
                            }
                        }
                    }

                    else if (container.name[i].Equals("ResetVideosWatched"))
                    {
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            Debug.Log("Reset videos watched");
                            var msg = new Command();
                            msg = (Command)protoBuffer.Deserialize(ms, msg, typeof(Command));
                            GVar.Instance.user.videosWatchedToday = 0;
                        }
                    }

                    else if (container.name[i].Equals("AnnouncementsMessage"))
                    {
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            Debug.Log("Got new announcements");
                            var msg = new AnnouncementsMessage();
                            msg = (AnnouncementsMessage)protoBuffer.Deserialize(ms, msg, typeof(AnnouncementsMessage));
                            if (msg != null)
                            {
                                ServerGUIBridge.announcementsMessage = msg;
                            }
                        }
                    }
                    else if (container.name[i].Equals("LatestAnnouncements"))
                    {
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            Debug.Log("Got new announcements (NEWS)");
                            var msg = new AnnouncementsMessage();
                            msg = (AnnouncementsMessage)protoBuffer.Deserialize(ms, msg, typeof(AnnouncementsMessage));
                            if (msg != null)
                            {
                                ServerGUIBridge.newsAnnouncements = msg;
								ServerGUIBridge.CallNewsItemsReceived();
                            }
                        }
                    }

                    else if (container.name[i].Equals("BlueprintRandomSeed"))
                    {
                        using (var ms = new MemoryStream(container.data[i]))
                        {
                            Debug.Log("Got Blueprint random seed");
                            var msg = new BlueprintRandomSeed();
                            msg = (BlueprintRandomSeed)protoBuffer.Deserialize(ms, msg, typeof(BlueprintRandomSeed));
                            if (msg != null)
                            {
                                GVar.Instance.battleController.InitBlueprintRandom(msg.seed);
                            }
                        }
                    }
					
					else if (container.name[i].Equals("NewDailyMissions"))
					{
						using (var ms = new MemoryStream(container.data[i]))
						{
							var msg = new DailyMissionsMessage();
							msg = (DailyMissionsMessage)protoBuffer.Deserialize(ms, msg, typeof(DailyMissionsMessage));
							if (msg != null)
							{
                                List<DailyMissionTask> tasks = new List<DailyMissionTask>();
                                for (int j = 0; j < msg.taskTypes.Length; ++j)
                                {
                                    tasks.Add(new DailyMissionTask((DailyMissionType) msg.taskTypes[j], msg.hqLevel, msg.taskCounters[j]));
                                }
                                GVar.Instance.user.currentDailyMissionTasks = tasks;
                                GVar.Instance.user.currentDailyMissionState = DailyMissionsState.MissionsGenerated;
                                GVar.Instance.user.allDailyMissionsCompletedBlueprintReward = (BlueprintType) msg.allCompletedRewardBlueprintType;
								ServerGUIBridge.CallDailyMissionsReceived();
							}
						}
					}
                    else if (container.name[i].Equals("InAppPurchaseAndroid"))
                    {
                        if (sendActionsToServer)
                        {
                            using (var ms = new MemoryStream(container.data[i]))
                            {
                                var msg = new InAppPurchaseAndroid();
                                msg = (InAppPurchaseAndroid)protoBuffer.Deserialize(ms, msg, typeof(InAppPurchaseAndroid));
                                switch (msg.reason)
                                {
                                    case -1:
                                        break;
                                    case 1:
                                        IAPAgent.OurServerValidationSuccess(msg);
                                        PaySDK.removePayID(msg.purchaseData);
                                        break;
                                    case 2:
                                        PaySDK.removePayID(msg.purchaseData);
                                        break;
                                    case 3:
                                        PaySDK.removePayID(msg.purchaseData);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    
                    else if(container.name[i].Equals("ProtoUCLogin"))
                    {
                        using (MemoryStream ms = new MemoryStream(container.data[i]))
                        {
                            ProtoUCLogin msg = new ProtoUCLogin();
                            msg = (ProtoUCLogin)protoBuffer.Deserialize(ms, msg, typeof(ProtoUCLogin));

                            if (msg != null)
                            {
                                GVar.Instance.userId = msg.userId;
                                GVar.Instance.additionalId = msg.additionalId;
                                PaySDK.userID = msg.userId;
                                PaySDK.addtionalID = msg.additionalId;
                                bReciveUC = true;
                            }
                        }
                        
                    }
                    else if (container.name[i].Equals("ProtoDLLogin"))
                    {
                        using (MemoryStream ms = new MemoryStream(container.data[i]))
                        {
                            ProtoDLLogin msg = new ProtoDLLogin();
                            msg = (ProtoDLLogin)protoBuffer.Deserialize(ms, msg, typeof(ProtoDLLogin));

                            if (msg != null)
                            {
                                GVar.Instance.userId = msg.userId;
                                GVar.Instance.additionalId = msg.additionalId;
                                PaySDK.userID = msg.userId;
                                PaySDK.addtionalID = msg.additionalId;
                                bReciveUC = true;
                            }
                        }
                    }
                    else if (container.name[i].Equals("ProtoThirdLogin"))
                    {
                        using (MemoryStream ms = new MemoryStream(container.data[i]))
                        {
                            ProtoThirdLogin msg = new ProtoThirdLogin();
                            msg = (ProtoThirdLogin)protoBuffer.Deserialize(ms, msg, typeof(ProtoThirdLogin));

                            if (msg != null)
                            {
                                GVar.Instance.userId = msg.userId;
                                GVar.Instance.additionalId = msg.additionalId;
                                PaySDK.userID = msg.userId;
                                PaySDK.addtionalID = msg.additionalId;
                                PaySDK.AccessID = msg.accountId;
                                bReciveUC = true;
                                bSetAccessID = true;
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("other message?");
                    }
                }
            }
        }
    }

    private static byte[] SerializeContainer(object c)
	{
        lock (netClientLock)
        {
            var ms1 = new MemoryStream();
            protoBuffer.Serialize(ms1, c);
            byte[] containerBytes = null;
            using (var ms = new MemoryStream())
            {
                protoBuffer.Serialize(ms, c);
                containerBytes = new byte[ms.Position];
                var fullBytes = ms.GetBuffer();
                Array.Copy(fullBytes, containerBytes, containerBytes.Length);
            }
            return containerBytes;
        }
    }

    private static void SendContainer()
	{
        lock (netClientLock)
        {
            try
            {
                if (disconnected)
                {
                    return;
                }

                if (reconnecting && !justReconnected)
                {
                    Debug.Log("Don't send yet, reconnecting...");
                    return;
                }

                bool justSynced = false;

                foreach (string name in containerNames)
                {
                    if (name == "sync")
                        justSynced = true;
                }

                if (!justSynced && GVar.Instance.isPlaying)
                {
                    var sync = new SyncConnection(0, GVar.Instance.user.coins, GVar.Instance.user.supplies,
                        GVar.Instance.user.medals, GVar.Instance.playerBase.baseUnits.Count, returnReceipts,
                        GVar.Instance.timestamp,UserActiveCheck.lastActivityTime);

					AddContainer ("sync", SerializeContainer (sync));
				}

                var memStream = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(memStream);
                int size = containerDatas.Count;
                byte[][] containerDatasArray = new byte[size][];
                int j = 0;
                foreach (byte[] name in containerDatas)
                {
                    containerDatasArray[j] = name;
                    j++;
                }

                var cc = new Container(containerNames.ToArray(), containerDatasArray, containerOrderNumbers.ToArray());

                var cbytes = SerializeContainer(cc);

                writer.Write(cbytes.Length);
                writer.Write(cbytes);


                SendStream(memStream, true, false);
            }
            catch (Exception ex)
            {
                Debug.Log("Error sending message to server! " + ex.Message);
            }

            for (int k = 0; k < containerNames.Count; k++)
            {
                if (!backupContainerOrderNumbers.Contains(containerOrderNumbers[k]))
                {
                    backupContainerNames.Add((string)containerNames[k].Clone());
                    byte[] data = containerDatas[k] as byte[];
                    backupContainerDatas.Add(data.Clone() as byte[]);
                    backupContainerOrderNumbers.Add(containerOrderNumbers[k]);
                }
            }

            containerDatas.Clear();
            containerNames.Clear();
            containerOrderNumbers.Clear();

            if (GVar.Instance.requestStopSyncingToServer)
            {
                GVar.Instance.isPlaying = false;
            }
        }
    }

	public static bool Connect(bool reconnecting)
    {
        lock (netClientLock)
        {
            try
            {
                if (reconnecting && reconnectDns != null && reconnectDns.Length > 1)
                {
                    Debug.Log("Reconnect with dns: " + reconnectDns);
                    client = new TcpClient(reconnectDns, port);
                }
                else
                {
                    client = new TcpClient(GetConnectiomUrl(), port);
                }
                

                client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
                
                networkStream = client.GetStream();
                if (!reconnecting)
                {
                    networkStream.BeginRead(received, 0, received.Length, new AsyncCallback(OnBeginRead), networkStream);
                }
                if (!reconnecting)
                {
                    lastSyncTime = DateTime.UtcNow;
                }
                
            }
            catch (ArgumentNullException ae)
            {
                Debug.Log("ArgumentNullException: {0}" + ae);
                return false;
            }
            catch (SocketException se)
            {
                Debug.Log("SocketException: {0}" + se);
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }

    public static void CheckCsvData(string myCsvDataMD5)
    {
        if (sendActionsToServer)
	    {
		    var message = new CSVDataUpdate(myCsvDataMD5);

		    AddContainer("CSVDataUpdate", SerializeContainer(message));
	    }
    }


	public static void LoadSaveFile(string name, string saveFileName, bool start)
    {
        lock (netClientLock)
        {
            var proto = new ProtoSaveFile(name, saveFileName, new byte[] {}, "2.3.0.0", DateTime.UtcNow);
            AddContainer("load", SerializeContainer(proto));

            if (start)
		    SendContainer();
            loadingMode = true;
	    }
    }

	public static void LoadSaveFileWithUserId(long userId, string userName, bool sendContainerImmediately, long additionalId, DateTime customTimeStamp)
	{
        lock (netClientLock)
        {
            DateTime timeStamp = DateTime.UtcNow;
            if (customTimeStamp != DateTime.MinValue)
            {
                timeStamp = customTimeStamp;
            }
            var proto = new ProtoSaveFileWithUserId(userId, userName, new byte[] { }, "2.3.0.0", timeStamp, additionalId);
            AddContainer("LoadWithUserId", SerializeContainer(proto));
            GVar.Instance.DebugText("Loading with userId: " + userId);

            if (sendContainerImmediately)
                SendContainer();
            loadingMode = true;
        }
    }

    public static void LoadSinglePlayerLevel(string name, string saveFileName, bool start)
    {
        lock (netClientLock)
        {
            var proto = new ProtoSaveFile(name, saveFileName, new byte[] { }, "2.3.0.0", DateTime.UtcNow);
            AddContainer("loadSinglePlayer", SerializeContainer(proto));

            loadingMode = true;
            

        }
    }
   

    public static DeviceOS GetCurrentDeviceOs()
    {
        DeviceOS os = DeviceOS.iOS;
#if UNITY_IOS
        os = DeviceOS.iOS;
#endif
#if UNITY_ANDROID
        os = DeviceOS.Android;
#endif
        return os;
    }

    public static void SendNewBuildingCommand(int buildingType, byte x, byte y)
	{
        if (sendActionsToServer)
	    {
		    var newBuildingAction = new NewBuildingAction(buildingType, x, y, GVar.Instance.timestamp);
		    AddContainer("NewBuildingBuilt", SerializeContainer(newBuildingAction));
	    }
    }

	public static void SendBuildingCommand(int buildingId, BuildingBase.BuildingActions action)
	{
        if (sendActionsToServer)
	    {
		    var building = new BuildingAction(buildingId, (int) action, GVar.Instance.timestamp);
		    AddContainer("BuildingAction", SerializeContainer(building));
	    }
    }

    public static void SendDestroyableCommand(int destroyableId, DestroyableBase.DestroyableAction action)
    {
        if (sendActionsToServer)
        {
            var destroyable = new DestroyableAction(destroyableId, (int) action, GVar.Instance.timestamp);
            AddContainer("DestroyableAction", SerializeContainer(destroyable));
        }
    }

    public static void SendTerrainChangeCommand(Base.TerrainType terrainType)
    {
        if (sendActionsToServer)
        {
            var message = new TerrainChangeMessage((int)terrainType);
            AddContainer("TerrainChange", SerializeContainer(message));
        }
    }

    public static void SendAddUnitCommand(UnitBase.UnitType unitType, byte trainAmount, int buildingId, bool adding)
	{
        if (sendActionsToServer)
	    {
		    var unit = new TrainUnit((byte) unitType, trainAmount, buildingId, adding,false, GVar.Instance.timestamp);
		    AddContainer("TrainUnit", SerializeContainer(unit));
	    }
    }

	public static void SendMoveCommand(string moveType, int id, int x, int y)
	{
	    if (sendActionsToServer)
	    {
		    var move = new MoveAction(moveType, id, (byte) x, (byte) y, GVar.Instance.timestamp);
		    AddContainer("MoveAction", SerializeContainer(move));
	    }
    }

    public static void SendAllocateUnitCommand(byte slot, byte unitType, bool adding)
    {
        if (sendActionsToServer)
        {
            var allocate = new AllocateUnitAction(slot, unitType, adding, GVar.Instance.timestamp);
            AddContainer("AllocateUnitAction", SerializeContainer(allocate));
        }
    }

    public static void SendBuildingDamageCommand(int buildingId, int unitId, float damageBonus, BattleCardBase.CardType cardType,
        float damageReduction, float buildingHpAfterHit)
    {
        if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq)
            return;
        if (sendActionsToServer)
        {
            var damage = new BuildingDamageAction(buildingId, unitId, damageBonus, (int)cardType, damageReduction, buildingHpAfterHit, GVar.Instance.timestamp);
            AddContainer("BuildingDamageAction", SerializeContainer(damage));
        }
    }

	public static void SendDeployUnitCommand(int slot)
    {
        if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq)
            return;
        if (sendActionsToServer)
	    {
		    var deploy = new DeployUnitAction(slot, GVar.Instance.timestamp);
		    AddContainer("DeployUnitAction", SerializeContainer(deploy));
	    }
    }

    public static void SendBattleEndCommand()
	{
        if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq)
            return;
        if (sendActionsToServer)
	    {
		    var battleEnd = new BattleEndAction(GVar.Instance.timestamp);
		    AddContainer("BattleEndAction", SerializeContainer(battleEnd));
		    reconnectTimer = 10.0f;
	    }
    }

	public static void SendResearchUnitCommand(UnitBase.UnitType unitType, ResearchType researchType)
    {
        if (sendActionsToServer)
	    {
		    var unitResearch = new ResearchUnitAction((int) unitType, (byte) researchType, GVar.Instance.timestamp);
		    AddContainer("ResearchUnitAction", SerializeContainer(unitResearch));
	    }
    }

    public static void SendCommand(String command, int parameter = 0)
    {
        if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq)
            return;
        if (sendActionsToServer)
        {
            var msg = new Command(command, parameter, GVar.Instance.timestamp);
            AddContainer("Command", SerializeContainer(msg));
        }
    }
    public static void SendCommand(String command, DateTime actionTime, int parameter = 0)
    {
        if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq)
            return;
        if (sendActionsToServer)
        {
            var msg = new Command(command, parameter, actionTime);
            AddContainer("Command", SerializeContainer(msg));
        }
    }
	
	public static void SendFinishUnitTrainingCommand(int buildingId)
	{
        if (sendActionsToServer)
	    {
		    var finish = new FinishUnitTrainingAction(buildingId, GVar.Instance.timestamp);
		    AddContainer("FinishUnitTrainingAction", SerializeContainer(finish));
	    }
	}

    public static void SendSaveAsCommand(String name)
    {
        if (sendActionsToServer)
        {
            var saveAs = new SaveAsAction(name);
            AddContainer("SaveAsAction", SerializeContainer(saveAs));
        }
    }

    public static void SendRequestUserInfo()
    {
        if (sendActionsToServer)
        {
            var msg = new ListByID(0);
            AddContainer("UserInfo", SerializeContainer(msg));
        }
    }

    public static void SendReserveUnitCommand(int id, int i)
    {
        var msg = new SetReserveUnitAction(id,i);
        AddContainer("SetReserveUnitAction", SerializeContainer(msg));
    }

    public static void SendNewLayoutAction(int layoutIndex)
    {
        
            int b_count = GVar.Instance.playerBase.baseBuildings.Count;
            int d_count = GVar.Instance.playerBase.baseDestroyables.Count;

            int[] bIDs = new int[b_count];
            int[] bX = new int[b_count];
            int[] bY = new int[b_count];
            int[] dIDs = new int[d_count];
            int[] dX = new int[d_count];
            int[] dY = new int[d_count];

            for (int i = 0; i < b_count; ++i)
            {
                BuildingBaseMapCheck b = GVar.Instance.playerBase.baseBuildings[i].GetMapCheck();
                bIDs[i] = b.id;
                bX[i] = b.xPos;
                bY[i] = b.yPos;
            }

            for (int i = 0; i < d_count; ++i)
            {
                DestroyableBaseMapCheck d = GVar.Instance.playerBase.baseDestroyables[i].GetMapCheck();
                dIDs[i] = d.id;
                dX[i] = d.xPos;
                dY[i] = d.yPos;
            }

            var layoutAction = new NewLayoutAction(layoutIndex,bIDs,bX,bY,dIDs,dX,dY);
            AddContainer("NewLayoutAction", SerializeContainer(layoutAction));
        
    }

    public static void SendChatMessage(String message)
    {
        

            var chatMessage = new ChatMessage(GVar.Instance.user.name, GVar.Instance.user.userID, String.Empty, GVar.Instance.user.allianceId, message);
            AddContainer("ChatMessage", SerializeContainer(chatMessage));
        
    }

    public static void SendAllianceChatMessage(String message)
    {
        var chatMessage = new AllianceChatMessage(GVar.Instance.user.name, GVar.Instance.user.userID, String.Empty, GVar.Instance.user.allianceId, message,
            0, GVar.Instance.timestamp);
            AddContainer("AllianceChatMessage", SerializeContainer(chatMessage));
    }

    public static void RequestAllianceChatMessages(long allianceId)
    {
        GetAllianceChatMessages msg = new GetAllianceChatMessages(allianceId,null,0);
        AddContainer("GetAllianceChatMessages", SerializeContainer(msg));
    }

    public static void CreateNewBoardMessage(AllianceBoardMessageItem newBoardMessage)
    {
        AddContainer("AllianceBoardMessageItem", SerializeContainer(newBoardMessage));
    }

    public static void EditBoardMessage(AllianceBoardMessageItem editedBoardMessage)
    {
        AddContainer("AllianceBoardMessageItem", SerializeContainer(editedBoardMessage));
    }
    public static void DeleteBoardMessage(AllianceBoardMessageItem deleteBoardMessage)
    {
        AddContainer("AllianceBoardMessageItem", SerializeContainer(deleteBoardMessage));
    }
    
    public static void RequestBoardMessages()
    {
        AllianceBoardMessages msg = new AllianceBoardMessages();
        AddContainer("GetAllianceBoardMessages", SerializeContainer(msg));
    }
    public static void EditBoardTopic(String newTopic)
    {
        AllianceBoardMessageItem messageItem = new AllianceBoardMessageItem();
        messageItem.messageContent = newTopic;
        messageItem.actionType = 3;
        AddContainer("AllianceBoardMessageItem", SerializeContainer(messageItem));
    }

    public static void AllianceBoardMessageSeen(Int64 timeStampTicks)
    {
        AllianceBoardMessageSeen message = new AllianceBoardMessageSeen(timeStampTicks);
        AddContainer("AllianceBoardMessageSeen", SerializeContainer(message));
    }


    public static void SendRequestAlliancesList()
	{
        if (sendActionsToServer)
	    {
		    var message = new AllianceListMessage();
		    AddContainer("ListAlliances", SerializeContainer(message));
        }
    }

    public static void SendRequestAllianceUserList(long id)
    {
        if (sendActionsToServer)
        {
            var msg = new ListByID(id);
            AddContainer("ListAllianceUsers", SerializeContainer(msg));
        }
    }

	public static void SendRequestJoinAlliance(long id)
    {
        if (sendActionsToServer)
	    {
		    var action = new JoinAllianceAction(id, GVar.Instance.timestamp);
		    AddContainer("JoinAlliance", SerializeContainer(action));
		    reconnectTimer = 10.0f;
	    }
    }

	public static void SendRequestCreateAlliance(string allianceName, byte lockType, int minBattleRank, short flagFrame, short flagBanner, string description)
    {
        if (sendActionsToServer)
	    {
		    var action = new CreateAlliance(allianceName,lockType,minBattleRank,flagFrame,flagBanner,description);
		    AddContainer("CreateAlliance", SerializeContainer(action));
	    }
    }

	public static void SendRequestEditAlliance(string allianceName, byte lockType, int minBattleRank, short flagFrame, short flagBanner, string description)
    {
        if (sendActionsToServer)
	    {
		    var action = new EditAlliance(allianceName, lockType, minBattleRank, flagFrame, flagBanner, description);
            AddContainer("EditAlliance", SerializeContainer(action));
        }
    }

    public static void SendRequestLeaveFromAlliance()
    {
        if (sendActionsToServer)
	    {
		    SendCommand("LeaveAlliance", 0);
		    reconnectTimer = 10.0f;
	    }
    }
	
	public static void SendGetAllianceData(long allianceId)
    {
        if (sendActionsToServer)
        {
            GetAllianceData procA = new GetAllianceData();
            procA.allianceId = allianceId;
            AddContainer("GetAllianceData", SerializeContainer(procA));
        }
    }

	public static void SendReportPlayer(long myId, String myName, long reportedId, String reportedName, String reportedMessage)
	{
	    if (sendActionsToServer)
	    {
		    var action = new ReportPlayerMessage(myName, myId, reportedName, reportedId, reportedMessage);
		    AddContainer("ReportPlayer", SerializeContainer(action));
        }
	}

    public static void RequestFriendsFromOurServer()
	{
        RequestFriendsData(null, null);
    }

    public static void SendReconnectMessage(long userId)
    {
        if (sendActionsToServer)
        {
            lock (netClientLock)
            {

                var memStream = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(memStream);
                String name = "ReconnectWithId";
                var message = SerializeContainer(new ReconnectWithId(userId));
                
                var cc = new Container(new[] { name }, new[] { message }, new int[1]);


                var cbytes = SerializeContainer(cc);

                writer.Write(cbytes.Length);
                writer.Write(cbytes);

                SendStream(memStream, true, false);

                client.GetStream().BeginRead(received, 0, received.Length, new AsyncCallback(OnBeginRead), networkStream);

            }
        }
    }

    public static void SendEnterNameCommand(string value)
    {
        lock (netClientLock)
        {
            AddContainer("EnterNameAction", SerializeContainer(new EnterNameAction(value)));
        }
    }

    public static void SendAttackBuildingCommand(int slotId, int buildingId)
    {
        if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq)
            return;
        lock (netClientLock)
        {
            AddContainer("AttackBuildingAction", SerializeContainer(new AttackBuildingAction(slotId, buildingId, GVar.Instance.timestamp)));
        }
    }

    public static void SendGetWarInfoCommand(int warId)
    {
        lock (netClientLock)
        {
            AddContainer("GetWarInfo", SerializeContainer(new GetWarInfo(warId, null, null, null, -1, null, null, DateTime.MinValue, DateTime.MinValue, null, null, null, null)));
        }
    }

    public static void SendGetPreviousWarInfoCommand(int warId)
    {
        lock (netClientLock)
        {
            AddContainer("GetPreviousWarInfo", SerializeContainer(new GetWarInfo(warId, null, null, null, -1, null, null, DateTime.MinValue, DateTime.MinValue, null, null, null, null)));
        }
    }

    public static void SendDonateTroopsCommand(byte slot, UnitBase.UnitType unitType, long senderId, long receiverId)
    {
        lock (netClientLock)
        {
            AddContainer("DonateTroops", SerializeContainer(new DonateTroopsAction(slot, (byte)unitType, 0, 0, 0, senderId, receiverId)));
        }
    }

    public static void SendReplayCommand(int commandId, int fixedFrameNumber, ReplayObject.ReplayCommandType commandType, 
        ReplayObject.ReplayCommandParameters commandParameters)
    {
        lock (netClientLock)
        {
            ReplayCommandMessage replayCommand = new ReplayCommandMessage(commandId,fixedFrameNumber, (byte) commandType,
                commandParameters.intParameters, commandParameters.floatParameters);
            AddContainer("ReplayCommandMessage", SerializeContainer(replayCommand));
        }
    }

    public static void SendAllianceAction(long targetUserId, byte actionType)
    {
        lock (netClientLock)
        {
            AllianceAction message = new AllianceAction(targetUserId, actionType, GVar.Instance.timestamp);
            AddContainer("AllianceAction", SerializeContainer(message));
        }
    }

    public static void SendAllianceAction(long targetUserId, byte actionType, DateTime timestamp)
    {
        lock (netClientLock)
        {
            AllianceAction message = new AllianceAction(targetUserId, actionType, timestamp);
            AddContainer("AllianceAction", SerializeContainer(message));
        }
    }

    public static void SendAlliancePromotionAction(long targetUserId, AllianceAction.PromotionStatusType newRank)
    {
        lock (netClientLock)
        {
            AllianceAction message = new AllianceAction(targetUserId, 2, (byte) newRank, GVar.Instance.timestamp);
            AddContainer("AllianceAction", SerializeContainer(message));
        }
    }

    public static void SendInAppPurchase(byte itemIndex, String itemID, String receiptData, bool isSpecialOfferPurchase)
    {
        lock (netClientLock)
        {
            var message = new InAppPurchasMessage(itemIndex, itemID, receiptData, isSpecialOfferPurchase, GVar.Instance.timestamp);
            AddContainer("InAppPurchase", SerializeContainer(message));
        }
    }

    public static void SendInAppPurchaseNew(byte itemIndex, String itemID, String receiptData, bool isSpecialOfferPurchase, string transactionId)
    {
        lock (netClientLock)
        {
            var message = new InAppPurchasMessage(itemIndex, itemID, receiptData, isSpecialOfferPurchase, GVar.Instance.timestamp);
            message.transactionID = transactionId;
            AddContainer("InAppPurchase", SerializeContainer(message));
        }
    }

    public static void SendGooglePlayIABPurchase(String itemID, String purchaseData, String signature, bool isSpecialOfferPurchase)
    {
        lock (netClientLock)
        {
            var message = new InAppPurchaseMessageGooglePlay(itemID, purchaseData, signature, GVar.Instance.timestamp, isSpecialOfferPurchase);
            AddContainer("InAppPurchaseMessageGooglePlay", SerializeContainer(message));
        }
    }

    public static void SendGameCenterID(String identifier)
    {
        lock (netClientLock)
        {
            var message = new GameCenterIDMessage(identifier);
            AddContainer("GameCenterIDMessage", SerializeContainer(message));
        }
    }

    public static void SendFacebookID(String identifier)
    {
        lock (netClientLock)
        {
            var message = new FacebookIDMessage(identifier);
            AddContainer("FacebookIDMessage", SerializeContainer(message));
        }
    }

    public static void SendPushNotificationID(String identifier)
    {
        lock (netClientLock)
        {
            var message = new PushNotificationIDMessage(identifier);
            AddContainer("PushNotificationIDMessage", SerializeContainer(message));
        }
    }

    public static void SendAndroidPushNotificationID(String identifier)
    {
        lock (netClientLock)
        {
            var message = new PushNotificationIDMessage(identifier);
            AddContainer("AndroidPushNotificationIDMessage", SerializeContainer(message));
        }
    }

    public static void RequestFriendsData(String[] gameCenterIds, String[] facebookIds)
    {
        lock (netClientLock)
        {
            var message = new FriendsData(gameCenterIds, facebookIds);
            AddContainer("FriendsData", SerializeContainer(message));
        }
    }

	public static void SearchAlliance(string searchString)
	{
	    lock (netClientLock)
	    {
	        var message = new SearchAllianceAction(searchString);
	        AddContainer("SearchAllianceAction", SerializeContainer(message));
	    }
	}

    public static void RequestPlayerTopList(String localizationId)
    {
        lock (netClientLock)
        {
            var message = new RequestTopList(false, localizationId, GVar.Instance.timestamp);
            AddContainer("RequestTopList", SerializeContainer(message));
        }
    }

    public static void SendUnitPositions(int[] ids, short[] xs, short[] ys)
    {
    }

    public static void SendIP(string myExtIP)
    {
        lock (netClientLock)
        {
            var message = new ClientIPMessage(myExtIP);
            AddContainer("ClientIP", SerializeContainer(message));
        }
    }

    public static void SendTeslaChargeLeftMessage(int buildingId, int chargeLeft)
    {
        lock (netClientLock)
        {
            var message = new TeslaTowerChargeLeft(buildingId, chargeLeft);
            AddContainer("TeslaTowerChargeLeft", SerializeContainer(message));
        }
    }

    public static void sendReplayDebugMessage(string item)
    {
        lock (netClientLock)
        {
            if (!BuildHelper.isZalrizoBuildMode && Replay.useReplayDebug)
            {
                var message = new ReplayDebugMessage(item);
                AddContainer("ReplayDebugMessage", SerializeContainer(message));
            }
        }
    }

    public static void Disconnect()
	{
        lock (netClientLock)
        {
            if (!SocketConnected(client))
            {
                return;
            }
            try
            {
                if (sendActionsToServer && client != null && !disconnected)
                {
                    Debug.Log("Send close connection request");

                    Command msg = new Command("Close", 0, GVar.Instance.timestamp);
                    AddContainer("Command", SerializeContainer(msg));
                    SendContainer();
                    disconnected = true;
                }
            }
            catch (Exception ex)
            {
                Debug.Log("Disconnect failed: " + ex.Message);
            }
        }
    }


    public static void ResetInUC()
    {
        lock (netClientLock)
        {
            if (client != null)
                client.Close();
            client = null;
            if (networkStream != null)
                networkStream.Close();
            networkStream = null;
            received = new byte[BUFFER_SIZE];
            needToRead = false;

            sendStream = null;
            containerNames = new List<string>();
            containerDatas = new ArrayList();
            containerOrderNumbers = new List<int>();
            data = new byte[1024 * 1024 - 1];
            outOfSyncMessageReceived = false;
            disconnected = false;
            justReconnected = false;
            reconnecting = false;
            allianceChatMessagesList = new List<AllianceChatMessageItem>();
        }
    }
    public static void Reset()
	{
        lock (netClientLock)
        {
            if (client != null)
                client.Close();
            client = null;
            if (networkStream != null)
                networkStream.Close();
            networkStream = null;
            received = new byte[BUFFER_SIZE];
            needToRead = false;

            sendStream = null;
            data = new byte[1024 * 1024 - 1];
            outOfSyncMessageReceived = false;
            disconnected = false;
            justReconnected = false;
            reconnecting = false;
            allianceChatMessagesList = new List<AllianceChatMessageItem>();
        }
    }

    public static bool IsConnected()
    {
        if (GVar.Instance.tooLongInactive || GVar.Instance.syncErrorLogOut || GVar.Instance.personalBreakJustActivated)
            return false;

        lock (netClientLock)
        {
            try
            {
                if (waitingForGameCenterAuthenticate)
                    return true;

                if ((DateTime.UtcNow - lastSyncTime).TotalSeconds > 20.0f)
                    return false;

                if (!GVar.Instance.olderVersionThanServer && !GVar.Instance.lockedUserConnecting &&
                    !GVar.Instance.attackedUserConnecting
                    && !GVar.Instance.bannedUserConnecting && !GVar.Instance.personalBreakActive)
                {
                    float updateTimeOut = 7.0f;
                    if (loadingMode)
                        updateTimeOut = 30.0f;
                    if ((DateTime.UtcNow - lastSyncTime).TotalSeconds > updateTimeOut &&
                        !reconnecting && GVar.Instance.ownBaseLoadedFromNet)
                    {
                        if (reconnectTimer <= 0.0f)
                        {
                            reconnectTimer = 1.0f;
                            Debug.Log("Sync > " + updateTimeOut + "! Try to reconnect");
                            tryingToReconnect = true;

                            Reset();
                            if (Connect(true))
                            {
                                SendReconnectMessage(GVar.Instance.user.userID);
                                reconnecting = true;
                                tryingToReconnect = false;
                                lastSyncTime = DateTime.UtcNow;
                            }
                        }
                        return true;
                    }
                }

                if (client != null)
                    return client.Connected;
            }
            catch (Exception ex)
            {
                Debug.Log("Exception when checking connection: " + ex.Message);
            }
            return false;
        }
    }

    public static void Reconnect()
    {
        lock (netClientLock)
        {
            try
            {
                if (reconnectTimer <= 0.0f)
                {
                    reconnectTimer = 1.0f;
                    tryingToReconnect = true;
                    Reset();
                    if (Connect(true))
                    {
                        SendReconnectMessage(GVar.Instance.user.userID);
                        reconnecting = true;
                        tryingToReconnect = false;
                        lastSyncTime = DateTime.UtcNow;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static string GetConnectiomUrl()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return PaySDK.sendMsgToSvr(PaySDK.MSG_ID_GetURL);
        }
        return url;
    }

    public static bool SocketConnected(TcpClient client)
    {
        try
        {
            if (client == null)
            {
                return false;
            }

            var s = client.Client;
            if (s == null)
            {
                return false;
            }
            // This is how you can determine whether a socket is still connected.
            if (s.Poll(0, SelectMode.SelectRead))
            {
                if (s.Available == 0)
                {
                    return false;
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            Debug.Log("Exception checking socket connection: " + ex.Message);
            return false;
        }
    }

    public static void SendInAppPurchaseTest(byte itemIndex, String itemID, String receiptData, bool isSpecialOfferPurchase)
    {
        lock (netClientLock)
        {
            var message = new InAppPurchasMessage(itemIndex, itemID, receiptData, isSpecialOfferPurchase, GVar.Instance.timestamp);
            AddContainer("InAppPurchase", SerializeContainer(message));
        }
    }

    public static void InAppPurchaseAndroid(String itemID, String purchaseData, String signature, DateTime timestamp, bool isSpecialOffer, int channelID)
    {
        lock (netClientLock)
        {
            Debug.Log("CCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCCDDDDDDDDDD");
            var message = new InAppPurchaseAndroid(itemID, purchaseData, signature, timestamp, isSpecialOffer, channelID);
            AddContainer("InAppPurchaseAndroid", SerializeContainer(message));

        }


       
    }
    public static void commonGiveResource(int amount, GameResource.ResourceType type)
    {
        lock (netClientLock)
        {

        }
    }

    public static void sendUcSidToServer(long userID, string sid, long addtionID)
    {
        lock (netClientLock)
        {
            bReciveUC = false;
            ProtoUCLogin msg = new ProtoUCLogin();
            msg.sid = sid;
            msg.userId = userID;
            msg.additionalId = addtionID;
            AddContainer("ProtoUCLogin", SerializeContainer(msg));
        }
    }

    public static void sendDownjoySidToServer(long userID, long umid, string token, long addtionID)
    {
        lock (netClientLock)
        {
            bReciveUC = false;
            ProtoDLLogin msg = new ProtoDLLogin();
            msg.userId = userID;
            msg.additionalId = addtionID;
            msg.umid = umid;
            msg.token = token;
            AddContainer("ProtoDLLogin", SerializeContainer(msg));
        }
    }
    public static void sendProtoThirdLogin(long userID, long addtionID, String accountId = "", String token = "", int channelID = 0)
    {
        lock (netClientLock)
        {
            bReciveUC = false;
            ProtoThirdLogin msg = new ProtoThirdLogin();
            msg.userId = userID;
            msg.additionalId = addtionID;
            msg.channelId = channelID == 0 ? Convert.ToInt32(PaySDK.sendMsgToSvr(PaySDK.MSG_ID_GetChannelID)) : channelID;
            msg.accountId = accountId.Equals(string.Empty) ? PaySDK.sendMsgToSvr(PaySDK.MSG_ID_GetAccessID) : accountId;
            msg.token = token.Equals(string.Empty) ? PaySDK.sendMsgToSvr(PaySDK.MSG_ID_GetAccessToken) : token;
            AddContainer("ProtoThirdLogin", SerializeContainer(msg));

            Debug.Log("11111111111111111---------sendProtoThirdLogin");
        }
    }
    public static void sendUseBagItem(int type, int amount, int buildingId)
    {
        lock (netClientLock)
        {
            bReciveUC = false;
            BagItemMessage msg = new BagItemMessage();
            msg.type = type;
            msg.amount = amount;
            msg.buildingId = buildingId;
            AddContainer("UseBagItem", SerializeContainer(msg));
        }
    }

    public static void sendAddBagItem(int type, int amount)
    {
        lock (netClientLock)
        {
            bReciveUC = false;
            BagItemMessage msg = new BagItemMessage();
            msg.type = type;
            msg.amount = amount;
            msg.buildingId = -100;
            AddContainer("UseBagItem", SerializeContainer(msg));
        }
    }

    private static void SendContainerTest()
    {
        lock (netClientLock)
        {
            try
            {
                if (disconnected)
                {
                    return;
                }

                if (reconnecting && !justReconnected)
                {
                    Debug.Log("Don't send yet, reconnecting...");
                    return;
                }

                bool justSynced = false;

                foreach (string name in containerNames)
                {
                    if (name == "sync")
                        justSynced = true;
                }

                var memStream = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(memStream);
                int size = containerDatas.Count;
                byte[][] containerDatasArray = new byte[size][];
                int j = 0;
                foreach (byte[] name in containerDatas)
                {
                    containerDatasArray[j] = name;
                    j++;
                }

                var cc = new Container(containerNames.ToArray(), containerDatasArray, containerOrderNumbers.ToArray());

                var cbytes = SerializeContainer(cc);

                writer.Write(cbytes.Length);
                writer.Write(cbytes);


                SendStream(memStream, true, false);
            }
            catch (Exception ex)
            {
                Debug.Log("Error sending message to server! " + ex.Message);
            }

            for (int k = 0; k < containerNames.Count; k++)
            {
                if (!backupContainerOrderNumbers.Contains(containerOrderNumbers[k]))
                {
                    backupContainerNames.Add((string)containerNames[k].Clone());
                    byte[] data = containerDatas[k] as byte[];
                    backupContainerDatas.Add(data.Clone() as byte[]);
                    backupContainerOrderNumbers.Add(containerOrderNumbers[k]);
                }
            }

            containerDatas.Clear();
            containerNames.Clear();
            containerOrderNumbers.Clear();

            if (GVar.Instance.requestStopSyncingToServer)
            {
                GVar.Instance.isPlaying = false;
            }
        }
    }
}
