using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start of the base and battle scenes. When the player comes from the start menu, what it chose there (Main: "New local
/// game" doCleanStart, "New local dev game" doDevCleanStart, "Play on server" loadFromNet, else "Continue local game") is
/// made into the game: a new game, the local save, or the save the game server sends; a visit shows the visited player's
/// base that the server sends. Then the game's own clock and model
/// run each frame (GVar.Update): timers, buildings built and upgraded, obstacles removed. While playing on the server it
/// watches the connection (NetClient.IsConnected, which also reconnects) and shows in MainMenuInfoPopup why the play
/// stops: a login that the server refused, a kick-out or a lost connection; the popup's button goes back to the menu.
/// </summary>
public class GameSceneStarter : MonoBehaviour
{
	public float loadTimeoutSeconds = 10f;
	public MainMenuInfoPopup mainMenuInfoPopup;

	void Awake()
	{
		GVar gVar = GVar.Instance;
		if (gVar.loadFromNet && gVar.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq)
		{
			// the visited player's base (LoadVisitLevelAfterDelay): NetClient's "LoadWithUserId" answer loads it as the shown base
			gVar.netLoaded = false;
			NetClient.LoadSaveFileWithUserId(gVar.visitPlayerId, gVar.user.name, true, 0, DateTime.MinValue);
			DateTime visitGiveUpTime = DateTime.UtcNow.AddSeconds(loadTimeoutSeconds);
			while (!gVar.netLoaded && DateTime.UtcNow < visitGiveUpTime)
			{
				Thread.Sleep(20);
			}
			lock (NetClient.netClientLock)
			{
				// NetClient marks the visit loaded before it loads the save, both under this lock
			}
			if (!gVar.netLoaded)
			{
				Debug.Log("Cannot load the visited base " + gVar.visitPlayerId);
				gVar.netLoaded = true;
				gVar.playerMap.ChangeMapModeTo(PlayerMap.MapMode.OurHq);
			}
			return;
		}
		if (gVar.playerBase.baseBuildings.Count > 0 || gVar.goingToBattle || gVar.goingToWarBattle || gVar.goingToRevengeBattle)
		{
			return;   // the base is loaded already: back from a battle, a visit or a replay, or on the way to a battle
		}

		if (gVar.loadFromNet)
		{
			// as a loading screen: the scene's scripts start with the server's save in place; the server also replaces
			// game data files that are not its own
			NetClient.CheckCsvData(CSVCheckAndUpdateFiles.GetMD5());
			NetClient.LoadSaveFile(gVar.userToLoadFromServer, gVar.userToLoadFromServer, false);
			DateTime giveUpTime = DateTime.UtcNow.AddSeconds(loadTimeoutSeconds);
			if (NetClient.Connect(false))
			{
				while (!GVar.Instance.ownBaseLoadedFromNet && DateTime.UtcNow < giveUpTime)
				{
					Thread.Sleep(20);
				}
			}
			if (!GVar.Instance.ownBaseLoadedFromNet)
			{
				Debug.Log("Cannot load the game from the server " + NetClient.GetConnectiomUrl());
				NetClient.Disconnect();
				GVar.Instance.LoadMainMenu();
			}
		}
		else if (gVar.doCleanStart || gVar.doDevCleanStart || !gVar.saveSystem.Load(null, false))
		{
			gVar.doCleanStart = false;
			gVar.doDevCleanStart = false;
			gVar.InitNewGame();
			gVar.saveSystem.Save(false);
		}
	}

	void Update()
	{
		GVar gVar = GVar.Instance;
		if (gVar.loadFromNet && gVar.ownBaseLoadedFromNet && !gVar.isPlaying)
		{
			gVar.isPlaying = true;   // the server's save is applied: from now on the client keeps the sync beat
		}
		if (gVar.loadFromNet && gVar.ownBaseLoadedFromNet)
		{
			NetClient.reconnectTimer -= Time.deltaTime;   // the wait before NetClient's next try to reconnect
			ShowWhyThePlayStops(gVar);
		}
		gVar.Update(gVar.timestamp);
	}

	// NetClient's flags of the server's answer to the login, then the connection (as the editor does with its own popup)
	void ShowWhyThePlayStops(GVar gVar)
	{
		if (gVar.olderVersionThanServer)
			mainMenuInfoPopup.SetOldVersionAction();
		else if (gVar.bannedUserConnecting)
			mainMenuInfoPopup.SetBannedAction();
		else if (gVar.attackedUserConnecting)
			mainMenuInfoPopup.SetUnderAttackAction();
		else if (gVar.lockedUserConnecting)
			mainMenuInfoPopup.SetLockedAction();
		else if (gVar.personalBreakActive)
			mainMenuInfoPopup.SetPersonalBreakLoginAction();
		else if (!NetClient.IsConnected())
			mainMenuInfoPopup.SetConnectionLostAction();
	}
}
