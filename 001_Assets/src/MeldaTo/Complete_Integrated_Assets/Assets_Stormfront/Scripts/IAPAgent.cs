using System;
using Prime31;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Timers;

/// <summary>
/// Static hub for in-app purchase state. Most public flags are only raised or cleared here, so
/// other code can act on them.
/// </summary>
public static class IAPAgent {

	// All things purchase related
	private static string ourPurchase;		// what player clicked on who ou our server knows
	private static string ourPurchaseID;	// this is for conversion tracking
	// flag payment successful and operation may starting.
	private static Timer iapPauchaseTimer;	// At some situation, the PurchaseSucceededEvent(MonoBehaviour component) is not executed

	public static bool isPurchaseHappening = false;
	public static bool shouldWeShowPurchaseSuccessDialog = false;
	public static bool shouldWeShowValidationServerUnavailable = false;	// server is down
	public static bool shouldWeShowIapValidationFailed = false;			// invalid purchase
	public static bool shouldWeUpdateSpeedUp = false;
	public static bool shouldWeUpdateVip = false;
	//Determines update Vip or SpeedUp
	public static bool isPurchaseSuc = false;
	private static Dictionary<string, int> hv;
	//Records Medals waitting for purchase. key is orderId, value is medals
	private static Dictionary<string, string> purchasesInOurServerValidation = new Dictionary<string, string>();
	public static bool shouldWeStartPurchase = false;
	public static bool shouldWeStartConsume = false;
	
	// purchase initiated from somewhere else like setup code happens on these vars
	private static string skuForConsume = string.Empty;
	
	public static bool isSpecialOfferPurchase = false;
	private static bool isInited = false;
	
	/// <summary>
	/// Only sets the flag. CanPurchasesBeDone returns false until this has run once.
	/// </summary>
	public static void InitIfNeeded() {
		if(isInited) {
			return;
		}
		
		isInited = true;
	}
	
	public static bool CanPurchasesBeDone() {
		if(!isInited) {
			Debug.Log("IAP/IAB AGENT not inited yet!");
			return false;
		}

		return true;
	}

	public static string GetFormattedPrice(string productIdentifier) {
		// Two decimals in the current culture, e.g. 4.5 becomes "4.50".
		return string.Empty + PaySDK.GetProductPrice(productIdentifier).ToString("F2");
	}

	public static void PuchaseMedals(int packageId) {
		// packageId is 1-based: package 1 maps to iapProducts[0]. A value of 0 or above the list
		// count throws.
		Purchase(GVar.Instance.iapProducts[packageId-1]);
	}

	public static void PuchaseSpeedUp(int index) {
		Purchase(PaySDK.getSpeedItemID(index));
	}

	public static void PurchaseVip() {
		Purchase(PaySDK.GetVipID());
	}

	public static void PurchaseVip2() {
		Purchase(PaySDK.GetVip2ID());
	}

	public static void PurchaseRookie() {
		Purchase(PaySDK.GetRookieID());
	}

	public static void PurchaseChariot() {
		Purchase(PaySDK.GetChariotID());
	}

	public static bool IsPurchaseHappening()
	{
		return isPurchaseHappening;
	}
	
	/// <summary>
	/// Records the item and raises flags but does not call PaySDK.Pay. StartPurchaseFromShopSubMenu
	/// pays for ourPurchase, so this must run first.
	/// </summary>
	private static void Purchase(string item) {
		isPurchaseSuc = false;
		isPurchaseHappening = true;
		shouldWeStartPurchase = true;
		
		ourPurchase = item;
		
		NetClient.waitingForInAppPurchase = true;
		
		// Reset on every purchase, then set again only while the one-time offer is on at the
		// current timestamp.
		isSpecialOfferPurchase = false;

		if(GVar.Instance.user.IsOneTimeOfferOn(GVar.Instance.timestamp))
		{
			Debug.Log("Trying special offer");
			isSpecialOfferPurchase = true;
		}
	}

	/// <summary>
	/// Fires every 300 ms and does nothing until validation has set isPurchaseSuc.
	/// </summary>
	private static void OnTimedPauchaseEvent(object source, ElapsedEventArgs e) {
		if(isPurchaseSuc) {
			// Cleared before granting, so a later tick does not add medals a second time.
			isPurchaseSuc = false;
			isPurchaseHappening = false;
			
			// disable timer
			iapPauchaseTimer.Enabled = false;
			
			// show success window
			GVar.Instance.user.skipAfterBattleAds = 1;
			
			// Uses ourPurchase and isSpecialOfferPurchase as the validation response overwrote
			// them, not as the player's click set them.
			GVar.Instance.AddMedalsToPlayer(ourPurchase, isSpecialOfferPurchase);
			
			ControllerHelper.inGameGUIController.EventMenu.PurchaseSuccessCall();
			ResetNetclientWaiting();
			
			iapPauchaseTimer.Close();
		}
	}
	
	public static void StartPurchaseAfterServerOk() {
		shouldWeStartPurchase = true;
	}
	
	public static void StartPurchaseFromShopSubMenu()
	{
		PaySDK.Pay (ourPurchase);
	}

	public static void DontStartPurchaseAfterServerFail() {
		isPurchaseHappening = false;
		shouldWeShowValidationServerUnavailable = true;
		Debug.Log("IAB verification server is down!");
		ResetNetclientWaiting();
	}
	
	// this event is fired when Google confirms you can make the purchase, but you need to call the finishPendingTransaction method to actually
	// confirm things
	private static void PurchaseAwaitingConfirmation(string purchaseData, string signature) {
		// get product id and transaction id
		Dictionary<string, object> dict = purchaseData.dictionaryFromJson();

		// purchaseData must contain "productId", or the dictionary lookup throws.
		NetClient.SendGooglePlayIABPurchase(dict["productId"].ToString(), purchaseData, signature, isSpecialOfferPurchase);
	}
	
	// server is tracking what happens with purchases

	//Update player's Vip or SpeedUp
	public static void OurServerValidationSuccess(InAppPurchaseAndroid iap) {
		isPurchaseSuc = true;
		shouldWeStartConsume = true;

		// If purchaseData does not decode to a Hashtable, the orderId lookup throws before any
		// timer starts.
		Hashtable purchaseJson = JsonParser.jsonDecode(iap.purchaseData) as Hashtable;
		ourPurchaseID = (string)purchaseJson["orderId"];
		ourPurchase = iap.itemID;
		isSpecialOfferPurchase = iap.isSpecialOfferPurchase;
		Debug.Log("-----------1----------------->___" + ourPurchaseID);

		// start a timer to watch payment status applay payment list
		iapPauchaseTimer = new Timer(300);
		// Hook up the Elapsed event for the timer.
		iapPauchaseTimer.Elapsed += OnTimedPauchaseEvent;
		// AutoReset defaults to true, so this keeps ticking until the handler disables it.
		iapPauchaseTimer.Enabled = true;
	}
	
	public static void OurServerValidationFailed(string skuIdentifier, bool didIAPserverFail) {
		// was our server is down
		if(didIAPserverFail) {
			Debug.Log("SERVER could not connect to Google Play IAB verification system!");
			// show fokep
			shouldWeShowValidationServerUnavailable = true;
		}
		// payment is not valid, try consume additional payments
		else {
			Debug.Log("Verification FAILED for " + skuIdentifier);
			skuForConsume = skuIdentifier;
			shouldWeStartConsume = true;
			shouldWeShowIapValidationFailed = true;
		}
		isPurchaseHappening = false;
	}
	
	public static void StartConsume() {
	}
	
	// if purchase fails
	public static void PurchaseFail(string errorMessage, int errorCode) {

		// to avoid big message we handle this issue
		if(errorCode == 7)
			return;

		isPurchaseHappening = false;
		Debug.Log("Purchase failed because: " + errorMessage);
		ResetNetclientWaiting();
	}
	
	/// <summary>
	/// Called from the timer success, server-unavailable and purchase-fail paths to release
	/// NetClient.
	/// </summary>
	public static void ResetNetclientWaiting() {
		NetClient.lastSyncTime = DateTime.UtcNow;
		NetClient.waitingForInAppPurchase = false;
		ControllerHelper.resourceGUI.ResetPauseTime();
	}

	public static void DoAndroidReportsAfterPurchase() {
		TDGAVirtualCurrency.OnChargeSuccess(ourPurchaseID);

		switch(ourPurchase) {
			case "Medal1":
			case "Medal2":
			case "Medal3":
			case "Medal4":
			case "Medal5":
			bool speOffer = isSpecialOfferPurchase;
			int multi = 1;
			// Doubled only for a special-offer purchase the user has not used yet. For example, a
			// 100-medal bundle becomes 200, reported as "2|Medals|200".
			if(speOffer && !GVar.Instance.user.alreadyUsedSpecialOffer) {
				multi = 2;
			}
			GameResource res = new GameResource(GVar.Instance.GetMedalsAmountWithIapBundleId(ourPurchase) * multi, GameResource.ResourceType.Medals);
			Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_Pay, string.Empty + multi + "|" + GameResource.ResourceType.Medals.ToString() + "|" + res.amount);
			break;
			case "BuildSpeedUp":
				Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_Pay, ourPurchase);
			break;
			case "GoldSpeedUp":
				Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_Pay, ourPurchase);
			break;
			case "SteelSpeedUp":
				Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_Pay, ourPurchase);
			break;
			case "vip":
			        Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_Pay, ourPurchase);
			        break;
			case "vipMedal":
			        Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_Pay, ourPurchase);
			        break;
			default:
			        break;
		}
	}
}
