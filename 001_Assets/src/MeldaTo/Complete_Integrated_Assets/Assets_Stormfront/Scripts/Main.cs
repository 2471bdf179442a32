/*
 * Shows a debug start screen drawn with immediate-mode GUI. Awake clears the global and network
 * state. Start restores the last user name from a "userinfo" file, or falls back to a fixed name,
 * and OnNameEnter stores it again. Buttons start a server game, continue or begin a local game, or
 * download every CSV type except Profanity, each through its own TextDownloader object. When
 * OneCSVFileDownloadedSuccesfully has counted every download, the state is reset and the main menu
 * reloads.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class Main : MonoBehaviour
{
	
	public Transform nameInput;// create network user
	public UILabel serverAddress;
	
	private int csvFilesDownloadCount = 0;
	
	private bool csvDownloadedStarted = false;
	
	private bool levelLoadStarted = false;
	
	private int campaignNumber = 0;
	
	private readonly int maxCampaignNumber = 6;
	
	void Awake()
	{
		GVar.Clean();
		GVar.Instance.Init();
		
		// Performs the same queue reset as the login screen and also clears the purchase and wait
		// flags.
		NetClient.currentOrderNumber = 0;
		NetClient.containerNames = new List<string>();
		NetClient.containerDatas = new ArrayList();
		NetClient.containerOrderNumbers = new List<int>();
		
		NetClient.backupContainerNames = new List<string>();
		NetClient.backupContainerDatas = new ArrayList();
		NetClient.backupContainerOrderNumbers = new List<int>();
		
		NetClient.allianceChatMessagesList = new List<AllianceChatMessageItem>();
		
		NetClient.outOfSyncMessageReceived = false;
		NetClient.outOfSyncMessageText = string.Empty;
		
		NetClient.lastSyncTime = DateTime.UtcNow;
		NetClient.tryingToReconnect = false;
		NetClient.reconnectDns = null;
		NetClient.cheatCheckHasFailed = false;
		
		IAPAgent.isPurchaseHappening = false;
		NetClient.waitingForGameCenterAuthenticate = false;
		NetClient.waitingForInAppPurchase = false;
		
		ChatSubMenu.allianceChatMessageContents = new List<ChatMessageContents>();
	}
	
	// Use this for initialization
	void Start () {
		// The file holds one length-prefixed string written by OnNameEnter, which ReadString reads
		// back.
		if (System.IO.File.Exists(GVar.Instance.saveSystem.platformSavePath + "userinfo"))
		{
			FileStream fw = File.OpenRead(GVar.Instance.saveSystem.platformSavePath + "userinfo");
			BinaryReader bw = new BinaryReader(fw);
			GVar.Instance.user.name = bw.ReadString();
			GVar.Instance.userToLoadFromServer = GVar.Instance.user.name;
			fw.Close();
		}
		if(GVar.Instance.user.name == null || GVar.Instance.user.name.Length < 1) {
			// The default name depends on BuildHelper.isZalrizoBuildMode.
			if(BuildHelper.isZalrizoBuildMode) {
				GVar.Instance.user.name = "demo_player";
				GVar.Instance.userToLoadFromServer = GVar.Instance.user.name;
				nameInput.GetComponentInChildren<UILabel>().text = "demo_player";
			}
			else {
				GVar.Instance.user.name = "_test";
				GVar.Instance.userToLoadFromServer = GVar.Instance.user.name;
				nameInput.GetComponentInChildren<UILabel>().text = "_test";
			}
		}
		else {
			nameInput.GetComponentInChildren<UILabel>().text = GVar.Instance.user.name;
		}
		
		UpdateButtons();
		// Passes the restored or default label text to OnNameEnter, which sets
		// userToLoadFromServer and rewrites the file.
		OnNameEnter();
		serverAddress.text = "Server address: " + NetClient.GetConnectiomUrl();
	}
	
	private void UpdateButtons()
	{
		nameInput.gameObject.SetActive(true);
		bool hasName = false;
		if(GVar.Instance.user.userID == 0)
		{
			nameInput.gameObject.SetActive(true);
			hasName = true;
		}
	}
	
	void OnGUI()
	{
		// While a download or level load is running, only a status box is drawn, so no button can
		// be pressed twice.
		if(csvDownloadedStarted)
		{
			GUI.Box(new Rect(Screen.width*0.4f, Screen.height*0.2f, Screen.width*0.2f, Screen.height*0.12f),"Wait for restart!");
			return;
		}
		else if(levelLoadStarted)
		{
						GUI.Box(new Rect(Screen.width*0.4f, Screen.height*0.2f, Screen.width*0.2f, Screen.height*0.12f),"Game loading");
			return;
		}
		
		if(GUI.Button(new Rect(Screen.width*0.375f,Screen.height*0.3f,Screen.width*0.25f,Screen.height*0.25f),"Play on server"))
		{if(GVar.Instance.userToLoadFromServer != null && GVar.Instance.userToLoadFromServer.Length > 0)
			{
				UserActiveCheck.lastActivityTime = DateTime.MinValue;
				NetClient.Reset();
				// GVar.Clean would drop the chosen name, so it is held in n and restored
				// afterwards.
				string n;
				n = GVar.Instance.userToLoadFromServer;
				Debug.Log("Name: " + n);
				
				GVar.Clean();
				GVar.Instance.userToLoadFromServer = n;
				
				GVar.Instance.loadFromNet = true;
				levelLoadStarted = true;
				// The load is deferred by 0.1 s so the "Game loading" box can draw before the
				// scene changes.
				Invoke("LoadGame",.1f);
			}
		}
		
		if(GUI.Button(new Rect(Screen.width*0.2f,Screen.height*0.6f,Screen.width*0.2f,Screen.height*0.1f),"Continue local game"))
		{
			levelLoadStarted = true;
			Invoke("LoadGame",.1f);
		}
		
		if(GUI.Button(new Rect(Screen.width*0.4f,Screen.height*0.6f,Screen.width*0.2f,Screen.height*0.1f),"New local game"))
		{
			GVar.Instance.doCleanStart = true;
			levelLoadStarted = true;
			Invoke("LoadGame",.1f);
		}
		
		if(GUI.Button(new Rect(Screen.width*0.6f,Screen.height*0.6f,Screen.width*0.2f,Screen.height*0.1f),"New local dev game"))
		{
			GVar.Instance.doDevCleanStart = true;
			levelLoadStarted = true;
			Invoke("LoadGame",.1f);
		}
		
		if(GUI.Button(new Rect(Screen.width*0.4f,Screen.height*0.1f,Screen.width*0.2f,Screen.height*0.12f),"Download Game data\n\n Press this before first game!"))
		{
			csvDownloadedStarted = true;
			GameObject downloaderGO = null;
			int downloadCount = 1;
			// Downloader objects are numbered from 1. Profanity is skipped here, which matches the
			// minus one in OneCSVFileDownloadedSuccesfully.
			foreach(CSVType type in Enum.GetValues(typeof(CSVType)))
			{
				if(type == CSVType.Profanity)
					continue;
				downloaderGO = GenerateDownloadMacro(downloadCount);
				downloaderGO.GetComponent<TextDownloader>().DownloadFile(type);
				downloadCount++;
			}}
	}
	
	private void LoadGame() {
		Application.LoadLevel(SceneHelper.GetNameOfNextSceneToLoad());
	}
	
	private GameObject GenerateDownloadMacro(int number)
	{
		GameObject downganizerGameObject = new GameObject("Downloader" + number);
		downganizerGameObject.AddComponent<TextDownloader>();
		
		return downganizerGameObject;
	}
	
	public void OnNameEnter()
	{
		string n = nameInput.GetComponentInChildren<UILabel>().text;
		if(n == null || n.Length < 1) {
			return;
		}
		// Removes one trailing newline, then one trailing '|'. "bob|\n" becomes "bob|" rather than
		// "bob", while "bob\n|" becomes "bob\n".
		if(n[n.Length - 1] == '\n')
		{
			n = n.Substring(0, n.Length-1);
		}
		// The length check is needed because trimming "\n" leaves an empty string.
		if(n.Length > 0 && n[n.Length - 1] == '|')
		{
			n = n.Substring(0, n.Length-1);
		}
		
		GVar.Instance.userToLoadFromServer = n;
		
		// OpenWrite does not truncate, so a shorter name leaves old bytes at the end of the file.
		// ReadString still returns only the new name because it reads the length prefix.
		FileStream fw = File.OpenWrite(GVar.Instance.saveSystem.platformSavePath + "userinfo");
		BinaryWriter bw = new BinaryWriter(fw);
		bw.Write(n);
		fw.Close();
		
		UpdateButtons();
	}
	
	private void ReloadSceneAndGvar() {
		GVar.Clean();
		// Clears the globals and network state before the main menu loads, so the new CSV data is
		// read into a fresh state.
		NetClient.Reset();
		GVar.Instance.LoadMainMenu();
	}
	
	public void OneCSVFileDownloadedSuccesfully()
	{
		csvFilesDownloadCount++;
		// Reloads once the count equals the number of CSV types minus one; with 8 types, that is
		// after the 7th success.
		if(csvFilesDownloadCount == Enum.GetNames(typeof(CSVType)).Length - 1) // not including Profanity
		{
			ReloadSceneAndGvar();
		}
	}
}
