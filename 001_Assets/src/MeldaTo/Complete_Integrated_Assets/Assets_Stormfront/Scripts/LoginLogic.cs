/*
 * Runs the login screen. Start resets the global game state and the network client's queues, fits
 * the loading image and logos to the screen, and makes a first connection attempt. After that,
 * Update polls flags that PaySDK and NetClient raise. A logout reopens the SDK login, and
 * canGotoLoading either retries the connection or sends the channel-specific login. A server reply
 * loads the main menu scene, and canUcLogin brings the login button back. Escape toggles an exit
 * dialog, which the SDK may replace with its own.
 */
using System;
using Prime31;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginLogic : MonoBehaviour {
	public GameObject dlgExit;
	public AsianFontLoader asianFontLoader;
	public UITexture loadingImage;
	public UISprite ttaLogo;
	public UISprite jalvovikLogo;
	public GameObject warningTip;
	public Transform iapShowrotateCircle;
	public GameObject btnLogin;
	public UITexture LoginText;

	bool bExitShow = false;
	bool connectionSuccess = false;
	bool isQuitDialogSetupDone = false;
	float menuScaleFactor = 1f;
	
	void Awake() {
		// The scale is linear in screen height: 0.5551 at 640 pixels and 1.0 at 1536 (640 + 896).
		// For example, 1088 gives 0.5551 + 448 × 0.4449 / 896 ≈ 0.778.
		menuScaleFactor = 0.5551f + (Screen.height - 640) * 0.4449f / (896);
		
		//Adjust the maximal height of the drown layer of menu scene
		Transform tranMenuCamera = GameObject.FindGameObjectWithTag("MainMenuCamera").transform.parent;
		UIRoot menuUiRoot = tranMenuCamera.GetComponent<UIRoot>();
		// The UIRoot sits on the parent of the menu camera; its manual height is set to the real
		// screen height so layout units follow the screen's pixel height.
		menuUiRoot.manualHeight = Screen.height;
	}

	void Start () {
		LoginText.gameObject.SetActive (false);
		Application.targetFrameRate = 30;

		GameObject atlasHandlerGO = GameObject.FindGameObjectWithTag("AtlasHandler");
		if(atlasHandlerGO != null) {
			ControllerHelper.atlasHandler = atlasHandlerGO.GetComponent<AtlasHandler>();
		}
		

		//Adjust loading image to ractangle region
		int wPixel = Screen.width;
		int hPixel = Screen.height;
		// deviceAR is always long side over short side and pixelHeight is always the short side,
		// so 1080×1920 portrait and 1920×1080 landscape both give 1.778 and 1080.
		float deviceAR = wPixel * 1f / hPixel;
		int pixelHeight = hPixel;
		if(hPixel > wPixel) {
			deviceAR = hPixel * 1f / wPixel;
			pixelHeight = wPixel;
		}
		AdjustLoadingImage(deviceAR, pixelHeight);
		AdjustLogos(deviceAR, pixelHeight);

		HideExit();

		// The globals and all NetClient queues are rebuilt empty before connecting, so nothing
		// left over from earlier is sent on the new connection.
		GVar.Clean();
		GVar.Instance.Init();
		
		NetClient.Reset();
		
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
		
		connectionSuccess = false;
		// The result is kept so that Update can retry Connect when the SDK signals canGotoLoading
		// and this first attempt failed.
		connectionSuccess = NetClient.Connect(false);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (bExitShow) {
				HideExit();
			} else {
				ShowExit();
			}
		}
		if(PaySDK.bLogout) {
			// onClickLogin runs before the flag is cleared because it checks PaySDK.bLogout
			// itself. Clearing first would make it act only when the login text is visible.
			onClickLogin();
			PaySDK.bLogout = false;
		}
		if(PaySDK.canGotoLoading) {
			// The flag is cleared at once, so each signal produces one action. If the link is
			// down, that action is only a reconnect, and no login is sent until the next signal.
			PaySDK.canGotoLoading = false;
			if(!connectionSuccess) {
				connectionSuccess = NetClient.Connect(false);
			}
			else {				
				// The channel string chooses the login message. "9287" sends the UC session id,
				// "9360" sends the Downjoy access id and token, and otherwise a generic
				// third-party login is sent only if showLogin returns true.
				string isFourSDKVesion = PaySDK.sendMsgToSvr(PaySDK.MSG_ID_GetChannelID,"");
				if(isFourSDKVesion.Equals("9287")) {
					NetClient.sendUcSidToServer(0, PaySDK.getUcLoginSid(), 0);
				}
				else if(isFourSDKVesion.Equals("9360")) {
					long djID = 0;
					try{
						// If parsing fails, djID stays 0 and the login is still sent with that id.
						djID = Int64.Parse(PaySDK.sendMsgToSvr(PaySDK.MSG_ID_GetAccessID,""));
					}
					catch{}
					NetClient.sendDownjoySidToServer(0, djID, PaySDK.sendMsgToSvr(PaySDK.MSG_ID_GetAccessToken, ""), 0);
				}
				else if(PaySDK.showLogin() == true){
					NetClient.sendProtoThirdLogin(0, 0, "", "", 0);
				}
				// The button is hidden and the spinner shown in every branch while the server
				// reply is awaited.
				setLoginEnable(false);
			}
		}
		if(NetClient.bReciveUC == true)
		{
			GotoNextScene();
			iapShowrotateCircle.gameObject.SetActive(false);
		}
		
		if(PaySDK.canUcLogin)
		{
			setLoginEnable(true);
			PaySDK.canUcLogin = false;
		}
	}
	
	public void setLoginEnable(bool enable)
	{
		// The spinner is shown exactly when the login controls are hidden.
		iapShowrotateCircle.gameObject.SetActive(!enable);
		LoginText.gameObject.SetActive (enable);
		btnLogin.SetActive (enable);
	}
	
	public void onClickLogin()
	{
		if(bExitShow)
			return;
		// Clicks are ignored while the exit dialog is up. Otherwise the method acts only if the
		// prompt is visible or a logout is pending.
		if(LoginText.isVisible || PaySDK.bLogout) {
			PaySDK.UCLogin();
			setLoginEnable(false);
		}
	}
	
	public void GotoNextScene() {
		// Disconnects before the scene change.
		NetClient.Disconnect();
		Application.LoadLevel("MainMenuNew");
	}

	private void ShowExit() {
		bExitShow = true;
		
		bool done = false; // back button pressed flag
		// call this to see if back key was pressed
		if(PaySDK.showExit()) {
			done = true;
		}
		
		if(dlgExit != null && !done) {
			SetupQuitDialog();
			dlgExit.SetActive(true);
		}
	}

	public void HideExit() {
		bExitShow = false;
		if (dlgExit != null) {
			dlgExit.SetActive(false);
		}
	}
	
	public void onExit()
	{
		RealGameExit();
	}
	
	private void SetupQuitDialog() {
		// Labels and fonts are filled in only on the first show.
		if(!isQuitDialogSetupDone) {
			UILabel labelTopic = dlgExit.transform.Find("Label - Topic").GetComponent<UILabel>();
			GUIHelper.ChangeToAsianFontIfNeeded(labelTopic, asianFontLoader.LoadCorrectAsianFont());
			labelTopic.text = TextManager.GetText("CONFIRM_EXIT_TOPIC").ToUpper();

			UILabel labelBody = dlgExit.transform.Find("Label - Body").GetComponent<UILabel>();
			GUIHelper.ChangeToAsianFontIfNeeded(labelBody, asianFontLoader.LoadCorrectAsianFont());
			labelBody.text = TextManager.GetText("CONFIRM_EXIT_DESCRIPTION");

			UILabel labelButtonExitGame = dlgExit.transform.Find("Button - Claim/Label").GetComponent<UILabel>();
			GUIHelper.ChangeToAsianFontIfNeeded(labelButtonExitGame, asianFontLoader.LoadCorrectAsianFont());
			labelButtonExitGame.text = TextManager.GetText("BUTTON_EXIT");

			isQuitDialogSetupDone = true;
		}
	}
	
	private void RealGameExit() {
		// Ends the analytics session before the application quits.
		TalkingDataGA.OnEnd ();
		Application.Quit();
	}


	private void AdjustLoadingImage(float deviceAR, int pixelHeight) {
		// The image is as wide as the long side and 4:3 in shape, so it also covers the short side
		// whenever the aspect ratio is at least 4:3. For example, 1920×1080 gives 1921×1441.
		int w = Mathf.CeilToInt(deviceAR * pixelHeight);
		int h = Mathf.CeilToInt(w * 3.0f / 4.0f);
		loadingImage.width = w + 1;
		loadingImage.height = h + 1;
	}


	private void AdjustLogos(float deviceAR, int pixelHeight) {

		// From here pixelHeight is half the short side, and deviceAR × pixelHeight is half the
		// long side. Positions are therefore offsets from the screen centre; for 1920×1080 these
		// are 540 and 960.
		pixelHeight /= 2;
		
		///////////////Warning tip
		warningTip.transform.Find("WarningBoxBack1/Label - word - topic").GetComponent<UILabel>().text = TextManager.GetText("NETGAME_WARNING_TOPIC");
		warningTip.transform.Find("WarningBoxBack0/Label - word").GetComponent<UILabel>().text = TextManager.GetText("NETGAME_WARNING");
		
		//Adjust size
		warningTip.transform.localScale = new Vector3(menuScaleFactor, menuScaleFactor, 1.0f);
		Vector2 vec = warningTip.transform.Find("WarningBoxBack0").GetComponent<UISprite>().localSize;
		// Places the warning near the top-right corner, pulled in by 60% of its scaled width and
		// down by 10% of its scaled height.
		warningTip.transform.localPosition = new Vector3(deviceAR * pixelHeight - vec.x * menuScaleFactor * 0.6f, 
                                                         pixelHeight - vec.y * menuScaleFactor * 0.1f, 0);
		///////////////TTA Logo
		int wPosTTa = Mathf.CeilToInt(- deviceAR * pixelHeight + 50);
		int hPosTTa = pixelHeight - 30;
		ttaLogo.transform.localPosition = new Vector3(wPosTTa, hPosTTa, 0);
		ttaLogo.width = Mathf.CeilToInt(menuScaleFactor * ttaLogo.width);
		ttaLogo.height = Mathf.CeilToInt(menuScaleFactor * ttaLogo.height);
		
		///////////////Developer Logo
		int wPosKu = Mathf.CeilToInt(deviceAR * pixelHeight - 40);
		int hPosKu = -pixelHeight + 20;
		jalvovikLogo.transform.localPosition = new Vector3(wPosKu, hPosKu, 0);
		// The test uses the halved value, so a 1080-pixel short side (540) already switches to the
		// small sprite at a fixed 113×94.
		if(pixelHeight < 1080) {
			jalvovikLogo.spriteName = "HD_jalvovik_logo_small";
			jalvovikLogo.width = 113;
			jalvovikLogo.height = 94;
		}


		///////////////adjust Login"loging..."
		LoginText.transform.localPosition = new Vector3(0, -pixelHeight * 0.5f, 0.0f);
		LoginText.transform.localScale = new Vector3(menuScaleFactor, menuScaleFactor, 1);

		///////////////Adjust size of exit game window
		float exitWindowScale = dlgExit.transform.localScale.x * pixelHeight * 1.2f 
			/ dlgExit.transform.Find("Sprite (HD_window_base)").GetComponent<UISprite>().height;
		dlgExit.transform.localScale = new Vector3(exitWindowScale, exitWindowScale, 1.0f);
	}
}
