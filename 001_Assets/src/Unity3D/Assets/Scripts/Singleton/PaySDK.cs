/*
 * Connects the game to an Android payment and platform layer through Unity's current activity.
 * Static calls run Init lazily. Init loads the stored pay success, fail and cancel counts and
 * creates one persistent object named and tagged PaySDK that carries this component. The instance
 * methods take string callbacks such as pay results, cancels and exit. Pay starts a purchase.
 * onPayResult parses the reply, records the order under the PlayerPrefs key PayList, updates the
 * counters and sends statistics. Off Android, most queries return defaults, and promotion checks
 * report everything as enabled.
 */
using UnityEngine;  
using System;  
using System.Collections;
using ProtoBuf; 

public class PaySDK : MonoBehaviour 
{
	public enum Promotion
	{
		RechargeCount,
		RechargeDouble,
		RechargeFirst,
		UC,
		RookieGift,
		ChariotGift,
		RechargeSeven,
	}
		
	/// <summary>
	/// Product slots in GVar.Products: speed items follow the 9 medal slots at indices 9–11, VIP
	/// ids sit at 12 and 13, rookie at 14 and chariot at 15.
	/// </summary>
	public static int MedalItemCount = 9;
	public static int SpeedItemCount = 3;
	public static int vipIndex = MedalItemCount + SpeedItemCount;
	public static int rookieItemCount = 14;
	public static int chariotItemCount = 15;

	static AndroidJavaClass unityClass;  
	static AndroidJavaObject currActivity;
	public static bool isShowCommunity = false;
	
	public static long userID = -1;
	public static long addtionalID = 0;
	
	public static string AccessID = string.Empty;
	public static string Token = string.Empty;
	
	/// <summary>
	/// Init sets this only on Android, so on other platforms Init runs again on each call that
	/// checks it.
	/// </summary>
	static bool bInit = false;
	static int nPaySuc = 0;
	static int nPayFail = 0;
	static int nPayCancel = 0;
	public static String redoomText = string.Empty;
	
	/// <summary>
	/// These ids go as the first argument of the Java sendMessageToSvr call made by sendMsgToSvr.
	/// </summary>
	public static int MSG_ID_Exchange = 1,
					MSG_ID_Mac = 2,
					MSG_ID_GetVer = 3,
					MSG_ID_bShowCommunity = 4,
					MSG_ID_OpenCommunity = 5,
					MSG_ID_GetChannelID = 6,
					MSG_ID_GetUcSid = 7,
					MSG_ID_GetPackageName = 8,
					MSG_ID_CheckVersion = 9,
					MSG_ID_VersionUpdate = 10,
					MSG_ID_RechargeDouble_Time = 11,
					MSG_ID_Promotion_Enable = 12,
					MSG_ID_Promotion_StartTime = 13,
					MSG_ID_Promotion_FinishTime = 14,
					MSG_ID_Promotion_Recharge_Count = 15,
					MSG_ID_Promotion_Recharge_State = 16,
					MSG_ID_Promotion_Recharge_Set = 17,
					MSG_ID_Promotion_Recharge_Request = 18,
					MSG_ID_ChatCheck = 19,
					MSG_ID_GetAccessID = 20,
					MSG_ID_GetAccessToken = 21,
					MSG_ID_bVerifyLogin = 22,
					MSG_ID_GetURL = 23,
					MSG_ID_ShowAutoThinkLogin = 24,
					MSG_ID_SetAccessID = 25,
					MSG_ID_Promotion_G1 = 26,
					MSG_ID_SetToken = 27;

	public static bool canGotoLoading = false;
	/// <summary>
	/// removePayID is the only code here that writes to this list.
	/// </summary>
	public static System.Collections.ArrayList list = new System.Collections.ArrayList();
	
	/// <summary>
	/// Takes GVar's timestamp when the class is first used; setSvrTime replaces it.
	/// </summary>
	public static System.DateTime svrTime = GVar.Instance.timestamp;
	
	public static bool canUcLogin = false;
	
	public static bool bLogout = false;
	
	static void Init()
	{
		nPaySuc = PlayerPrefs.GetInt(PlayerPrefsKeys.PaySucCount, 0);
		nPayFail = PlayerPrefs.GetInt(PlayerPrefsKeys.PayFailCount, 0);
		nPayCancel = PlayerPrefs.GetInt(PlayerPrefsKeys.PayCancelCount, 0);

		if(Application.platform == RuntimePlatform.Android)
		{
			unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
	    	currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");  
			
			// The tag check keeps a single PaySDK object, and DontDestroyOnLoad keeps it across
			// scene loads.
			if(GameObject.FindGameObjectWithTag("PaySDK") == null)
			{
				GameObject go = new GameObject();
				go.name = "PaySDK";
				go.tag = "PaySDK";
				go.AddComponent<PaySDK>();
				DontDestroyOnLoad(go);
			}
	
			bInit = true;
		}
	}
	
	public static float GetProductPrice(string product)
	{
		string[] Products = GVar.Products;
		// A linear search. GVar.price is read at the same index as the matching product, and an
		// unknown product returns 1,000,000,000.
		for(int i = 0; i < Products.Length; ++i)
		{
			if(Products[i].Equals(product))
			{	
				return GVar.price[i];
			}
		}
		return 1000000000;
	}
	
	public static string GetVipID()
	{
		return GVar.Products[vipIndex];	
	}
	
	public static string GetVip2ID()
	{
		return GVar.Products[vipIndex+1];	
	}
	
	public static string getSpeedItemID(int id)
	{
		// For example, id 2 gives GVar.Products[9 + 2], which is Products[11].
		return GVar.Products[MedalItemCount + (int)id];	
	}
	
	public static string GetRookieID()
	{
		return GVar.Products[rookieItemCount];
	}
	
	public static string GetChariotID()
	{
		return GVar.Products[chariotItemCount];
	}
	
	public static float getSpeedItemPrice(int id)
	{
		// Only ids 0 to 2 are speed items; any other id returns a very large price.
		if(id >= 0 && id < SpeedItemCount)
		{
			return GetProductPrice(getSpeedItemID(id));
		}
		return 10000000000000;	
	}
	
	public static bool Pay(string product)
	{
		if(!bInit)
		{
			Init();	
		}
		
		if(Application.platform != RuntimePlatform.Android)	// no pay SDK off Android: ends as a cancelled payment (onPayCancel)
		{
			IAPAgent.PurchaseFail(string.Empty, 1);
			return false;
		}
		// The price goes in hundredths, so a price of 6 is sent as 600.
		int ret = currActivity.Call<int>("showPaySDK", (int)(PaySDK.GetProductPrice(product)*100), product);
			
		return true;
	}

	public void onPayResult(string data)
	{
		Debug.Log("111111111111111111111->1" + data);
		//result|ordered|charger|productID
		string[] ss = data.Split('|');
		// Replies that do not have exactly four fields are ignored with no counting or reporting.
		if(ss.Length == 4)
		{
			string result_ = ss[0],
					ordered = ss[1],
					charger = ss[2],
					productID = ss[3];
			
			// "0" means success; any other result code is handled as a failure.
			if(result_.Equals("0"))
			{
				if(isPromotionEnable(Promotion.RechargeDouble))
				{
					// The special-offer flag is set only when the double-recharge promotion is
					// enabled and the user's one-time offer is active.
					if(GVar.Instance.user.IsOneTimeOfferOn(GVar.Instance.timestamp))
					{
						IAPAgent.isSpecialOfferPurchase = true;
					}
				}
				
				string channelId = sendMsgToSvr(MSG_ID_GetChannelID, string.Empty);
				if(string.Empty == channelId)
				{
					channelId = "0";	
				}
					// charger is passed as the order id, so it becomes the key of this purchase in
					// PayList.
					addPayID("1082", channelId, charger, "1", "1", System.Convert.ToString(GVar.Instance.userId), productID, IAPAgent.isSpecialOfferPurchase.ToString(), System.DateTime.Now.ToString());

				ControllerHelper.inGameGUIController.startPayVerificationTimer();
				
				++nPaySuc;
				PlayerPrefs.SetInt(PlayerPrefsKeys.PaySucCount, nPaySuc);
	
				// The last field carries the success, fail and cancel counts, for example "3|1|0".
				Statistics.sendMessage(Statistics.MainID_Pay, productID, (GetProductPrice(productID) * 100).ToString(),  Statistics.Success, string.Empty + nPaySuc + "|" + nPayFail + "|" + nPayCancel);
				Statistics.sendMessage(Statistics.MainID_PayInfo, productID, (GetProductPrice(productID) * 100).ToString(),  Statistics.Success, "1082" + channelId + charger + "1" + "1" + System.Convert.ToString(GVar.Instance.userId) + productID + IAPAgent.isSpecialOfferPurchase.ToString() + System.DateTime.Now.ToString() );
				TDGAVirtualCurrency.OnChargeRequest(charger, productID, GetProductPrice(productID), "CNY", 1, ordered);
				
				Debug.Log("-----------1----------------->___" + charger);
				
			}
			else
			{
				// A failure passes ordered, not charger, as the order id.
				IAPAgent.PurchaseFail(ordered, 1);
				
				++nPayFail;
				PlayerPrefs.SetInt(PlayerPrefsKeys.PayFailCount, nPayFail);
	
				Statistics.sendMessage(Statistics.MainID_Pay, productID, (GetProductPrice(productID) * 100).ToString(), Statistics.Failed, string.Empty + nPaySuc + "|" + nPayFail + "|" + nPayCancel);
				TDGAVirtualCurrency.OnChargeRequest(charger, productID, GetProductPrice(productID), "CNY", 1, ordered);
			}
		}
	}
	
	public static void onPayTest()
	{
		// Records a Medal1 purchase, using the current UTC time string as its order id.
		addPayID("1082", sendMsgToSvr(MSG_ID_GetChannelID, string.Empty), System.DateTime.UtcNow.ToString(), "1", "1", System.Convert.ToString(GVar.Instance.userId), "Medal1", IAPAgent.isSpecialOfferPurchase.ToString(), System.DateTime.Now.ToString());
	}
	
	/// <summary>
	/// Counts and reports the cancel, then fails the purchase the same way the off-Android Pay path
	/// does.
	/// </summary>
	void onPayCancel(string productID)
	{
		++nPayCancel;
		PlayerPrefs.SetInt(PlayerPrefsKeys.PayCancelCount, nPayCancel);
		
		Statistics.sendSuc(Statistics.MainID_PayCancel, productID, string.Empty + nPaySuc + "|" + nPayFail + "|" + nPayCancel);
		
		IAPAgent.PurchaseFail(string.Empty, 1);
	}
	
	/// <summary>
	/// Clears the counters both in memory and in PlayerPrefs.
	/// </summary>
	public static void resetPayCount()
	{
		nPaySuc = 0;
		PlayerPrefs.SetInt(PlayerPrefsKeys.PaySucCount, nPaySuc);
		nPayFail = 0;
		PlayerPrefs.SetInt(PlayerPrefsKeys.PayFailCount, nPayFail);
		nPayCancel = 0;
		PlayerPrefs.SetInt(PlayerPrefsKeys.PayCancelCount, nPayCancel);
	}
	
	public static void onEvent(string eventId, string subevent, string param, string sucflag, string parames = "")
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(!bInit)
			{
				Init();	
			}
			
			int ret = currActivity.Call<int>("onEvent", eventId, subevent, param, sucflag, parames);
		}
	}
	
	/// <summary>
	/// The generic query channel, keyed by an MSG_ID value. Off Android it returns an empty string,
	/// which the checks below read as off or false.
	/// </summary>
	public static string sendMsgToSvr(int Msg_Id, string data = "")
	{
		string ret = string.Empty;
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if(!bInit)
			{
				Init();	
			}
			
			ret = currActivity.Call<string>("sendMessageToSvr", Msg_Id, data);
		}
		return ret;
	}
	
	void OnExchangeCode(string code)
	{
		if(code != null && code.Length > 0)
		{
			GVar.Instance.user.pauchaseRedeem(code);
		}
	}
	
	public static bool bShowCommunity()
	{
		// Returns true only for exactly "1"; off Android the empty reply gives false.
		return sendMsgToSvr(MSG_ID_bShowCommunity, string.Empty).Equals("1");
	}
	
	void setShowCommunity(string bShow)
	{
		// Any value other than "1" turns the community display off.
		if(bShow.Equals("1"))
		{
			isShowCommunity = true;	
		}
		else
		{
			isShowCommunity = false;	
		}
	}
 	
	public static string getUserIDFromAutoThink()
	{
		string ret = string.Empty;
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if(!bInit)
			{
				Init();	
			}
			
			ret = currActivity.Call<string>("getUserIDFromAutoThink");
		}
		return ret;
	}
	
	public static void setUserIDFromAutoThink(string userIdAndAddId)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(!bInit)
			{
				Init();	
			}
			
			currActivity.Call<string>("setUserIDFromAutoThink", userIdAndAddId);
		}
	}
	
	public static void UCLogin()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(!bInit)
			{
				Init();	
			}
			
			currActivity.Call<string>("UCLogin");
		}
	}
	
	public static bool showLogin()
	{
		string channelid = sendMsgToSvr(MSG_ID_GetChannelID, string.Empty);
		// Short-circuit evaluation skips the later server queries once one condition holds. Off
		// Android every reply is empty, so the result is false.
		return channelid.Equals("9287") || channelid.Equals("9360") ||	sendMsgToSvr(MSG_ID_bVerifyLogin, string.Empty).Equals("1") || sendMsgToSvr(MSG_ID_ShowAutoThinkLogin, string.Empty).Equals("1");
	}

	public static string getUcLoginSid()
	{
		return sendMsgToSvr(MSG_ID_GetUcSid, string.Empty);
	}
	
	void GotoNextScene(string bShow)
	{
		canGotoLoading = true;
	}
	
	void onPauseByAndroid()
	{
		NetClient.waitingForInAppPurchase = true;
	}
	
	void onResumeByAndroid()
	{
		IAPAgent.ResetNetclientWaiting();		
	}
	
	public static void addPayID(string gameId, string channel, string orderId, string PayType, string flag, string privateCode, string itemName, string SpecialOfferPurchase, string time)
	{
		Hashtable phash = new Hashtable();
		phash.Add("gameId", "1082");
		phash.Add("channel", channel);
		phash.Add("orderId", orderId);
		phash.Add("payType", PayType);
		phash.Add("flag", flag);
		phash.Add("privateCode", System.Convert.ToString(GVar.Instance.userId));
		phash.Add("itemName",itemName);
		phash.Add("SpecialOfferPurchase",SpecialOfferPurchase);
		// Tick differences divided by 10,000,000 give whole seconds from the fixed tick offset.
		phash.Add("time",((System.DateTime.Now.ToUniversalTime().Ticks - 621355968000000000L)/10000000).ToString());
		phash.Add("price",GetProductPrice(itemName));
		string paydata = JsonParser.jsonEncode(phash);
		
		string paylistdata = PlayerPrefs.GetString("PayList",string.Empty);
		Hashtable phashdata = null;
		// With nothing stored yet, the list starts as an empty map; otherwise the stored JSON is
		// decoded.
		if(string.Empty.Equals(paylistdata))
		{
			phashdata = new Hashtable();
		}
		else
		{
			phashdata = JsonParser.jsonDecode(paylistdata) as Hashtable;	
		}
		
		// Only the first record for an order id is kept; a repeat leaves the entry unchanged, but
		// the whole map is written back either way.
		if(!phashdata.ContainsKey(orderId))
		{
			phashdata.Add(orderId,paydata);
		}
		PlayerPrefs.SetString("PayList",JsonParser.jsonEncode(phashdata));
	}
	
	public static void removePayID(string orderId)
	{
		list.Add(orderId);
	}
	
	public static bool showExit()
	{
		bool ret = false;
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if(!bInit)
			{
				Init();	
			}
			
			ret = currActivity.Call<bool>("showExit");
		}
		return ret;
	}
	
	public void doExit(string msg)
	{
		TalkingDataGA.OnEnd();
		Application.Quit();
	}
	
	public static void setSvrTime(System.DateTime time)
	{
		svrTime = time;
	}

	public static void UcLevelUp(string RoleId, string RoleName, int Level, int zoneId, string zoneName, System.DateTime createTime, bool isLevelUp)
	{
			// Runs only for channel "9287". Off Android the channel reply is empty, so nothing
			// happens.
			if (sendMsgToSvr(MSG_ID_GetChannelID, string.Empty).Equals("9287"))
			{
				System.DateTime time = new System.DateTime(1970, 1, 1);
				
				// Ticks divided by 10,000,000 give whole seconds since 1970-01-01 for both times
				// sent below.
				TimeSpan span = createTime - time;
        
				TimeSpan levelupTime = new System.TimeSpan(0);
        // The level-up time stays 0 unless isLevelUp is set, in which case it comes from svrTime.
        if (isLevelUp == true) {
            levelupTime = svrTime - time;
        }

				if(Application.platform == RuntimePlatform.Android)
				{
					if(!bInit)
					{
						Init();	
					}
					currActivity.Call<int>("UcLevelUp", RoleId, RoleName, Level, zoneId,zoneName, span.Ticks/10000000, levelupTime.Ticks/10000000);
				}
			} 
	}
	
	void EnableToLogin()
	{
		canUcLogin = true;
	}
	
	public static bool isPromotionEnable(Promotion promotion)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// The promotion is sent by enum name, such as "RechargeDouble"; only the exact reply
			// "true" enables it.
			string isEnable = sendMsgToSvr(MSG_ID_Promotion_Enable, promotion.ToString());
			if (isEnable.Equals("true")) {
				return true;
			}
			
			return false;
		}
		
		return true;
	}
	
	public static string getPromotionStartTime(Promotion promotion)
	{
		// In the editor this returns today's date without querying.
		if (Application.isEditor)
		{
			return System.DateTime.Now.ToShortDateString();
		}
		
		return sendMsgToSvr(MSG_ID_Promotion_StartTime, promotion.ToString());
	}
	
	public static string getPromotionFinishTime(Promotion promotion)
	{
		return sendMsgToSvr(MSG_ID_Promotion_FinishTime, promotion.ToString());
	}

	public static int requestRecharge()
	{
		sendMsgToSvr(MSG_ID_Promotion_Recharge_Request, string.Empty);
		sendMsgToSvr(MSG_ID_Promotion_Recharge_Request, string.Empty);
		
		return 0;
	}

	public static string getRechargeCount(Promotion promotion)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			return sendMsgToSvr(MSG_ID_Promotion_Recharge_Count, promotion.ToString());
		}
		
		return "0";
	}

	public static bool getRechageCountAchievementRecord(int count)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			string isOn = sendMsgToSvr(MSG_ID_Promotion_Recharge_State, count.ToString());
			
			if(isOn == "true")
			{
				return true;
			}
			
			return false;
		}
		
		// Off Android, every recharge-count achievement reads as reached.
		return true;
	}
	
	public static int setRewardState(int level)
	{
		sendMsgToSvr(MSG_ID_Promotion_Recharge_Set, level.ToString());
		
		return 0;
	}
	
	public static string getUserID(string userid)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(!bInit)
			{
				Init();	
			}
			
			return currActivity.Call<string>("getUserID", userid);
		}
		
		return string.Empty;
	}
	
	public static int GetEventCount()
	{
		int count = 0;
		
		// Each check is a separate query. Off Android all seven are enabled, so the count is 7.
		if(isPromotionEnable(Promotion.RechargeCount))
		{
			count++;
		}

		if(isPromotionEnable(Promotion.RechargeDouble))
		{
			count++;
		}

		if(isPromotionEnable(Promotion.RechargeFirst))
		{
			count++;
		}
		
		if(isPromotionEnable(Promotion.UC))
		{
			count++;
		}
		
		if(isPromotionEnable(Promotion.RookieGift))
		{
			count++;
		}
		
		if(isPromotionEnable(Promotion.ChariotGift))
		{
			count++;
		}
		
		if(isPromotionEnable(Promotion.RechargeSeven))
		{
			count++;
		}

		return count;
	}
	
	public void Logout()
	{ 
		NetClient.Disconnect(); 
		NetClient.bReciveUC = false;
		
		// showLogin picks the scene: Login when a login step applies, otherwise MainMenuNew.
		if(PaySDK.showLogin())
		{
			Application.LoadLevel("Login");
		}
		else
		{
			Application.LoadLevel("MainMenuNew");
		}
		
		PaySDK.bLogout = true;
		PaySDK.canGotoLoading = false;
	}

};
