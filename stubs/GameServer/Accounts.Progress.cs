// Stand-in of the game's server: the player's progress kept in the save besides the base — the paid purchases it
// validates (InAppPurchaseAndroid), the daily missions it gives and their claims, the level-up popups seen, the
// achievements claimed, the tutorial's steps and the bag's items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public static partial class Accounts
{
	// The pay SDK's orders already granted (orders.txt in the data folder): an order is granted once.
	static HashSet<string> grantedOrders;
	// The store's payment check: no order is paid but those a test's own call marks paid, in the server's process.
	static readonly HashSet<string> paidOrders = new HashSet<string>();

	public static void MarkPaid(string orderId)
	{
		lock (accounts)
			paidOrders.Add(orderId);
	}

	// A paid order as the client keeps it (PaySDK.addPayID's JSON), sent on the player's connection: granted when it is
	// one of the game's products, paid and not granted before; a medal pack's medals go into the player's save. Answered with NetClient's reasons: 1 granted,
	// 2 not valid (or not paid), 3 granted before.
	public static InAppPurchaseAndroid ValidatePurchase(Account account, InAppPurchaseAndroid purchase)
	{
		InAppPurchaseAndroid answer = new InAppPurchaseAndroid(purchase.itemID, purchase.purchaseData, purchase.signature, DateTime.UtcNow, purchase.isSpecialOfferPurchase, purchase.channelid);
		Hashtable order = JsonParser.jsonDecode(purchase.purchaseData ?? string.Empty) as Hashtable;
		string orderId = order != null && order["orderId"] != null ? order["orderId"].ToString() : null;
		bool valid = orderId != null && purchase.itemID != null && purchase.itemID.Equals(order["itemName"])
			&& Array.IndexOf(GVar.Products, purchase.itemID) >= 0;
		lock (accounts)
		{
			if (grantedOrders == null)
			{
				string path = Path.Combine(folder, "orders.txt");
				grantedOrders = new HashSet<string>(File.Exists(path) ? File.ReadAllLines(path) : new string[0]);
			}
			if (!valid || !paidOrders.Contains(orderId))
			{
				answer.reason = 2;
				return answer;
			}
			if (!grantedOrders.Add(orderId))
			{
				answer.reason = 3;
				return answer;
			}
			File.AppendAllLines(Path.Combine(folder, "orders.txt"), new[] { orderId });
		}
		Change(account, g => g.AddMedalsToPlayer(purchase.itemID, purchase.isSpecialOfferPurchase));
		answer.success = true;
		answer.reason = 1;
		return answer;
	}

	// The daily missions, the level-up popups, the achievements claimed and the tutorial's steps: the Commands the client
	// sends about them, kept in the save as the client keeps them (the sync brings the rewards' coins, supplies and medals).
	public static bool HandleProgressCommand(Account account, Command command)
	{
		switch (command.name)
		{
			case "StartDailyMissions":
				Change(account, g =>
				{
					g.user.currentDailyMissionState = DailyMissionsState.MissionsStarted;
					g.user.dailyMissionsCurrentStateEndTime = command.timestamp.AddHours(g.dailyMissionsLengthHours);
				});
				return true;
			case "ClaimSingleDailyMissionReward":
				Change(account, g =>
				{
					if (command.parameter >= 0 && command.parameter < g.user.currentDailyMissionTasks.Count)
						g.user.currentDailyMissionTasks[command.parameter].isClaimed = true;
				});
				return true;
			case "ClaimAllDailyMissionsReward":
				Change(account, g => g.user.TryToClaimAllDailyMissionsReward(command.timestamp));
				return true;
			case "XpLevelUpSeen":
				Change(account, g => g.user.lastLevelUpLevel = g.user.level);
				return true;
			case "HqLevelUpSeen":
				Change(account, g => g.user.lastHqLevelUpLevel = g.playerBase.GetHQ().level);
				return true;
			case "WarmasterSeen":
				return true;
			case "ClaimAchievement":
				// the claim says that the achievement's current level was reached
				Change(account, g =>
				{
					AchievementType type = (AchievementType)command.parameter;
					g.achievementAgent.SetXToAchievementIfHigherThanCurrent(type, g.achievementAgent.GetAchievementItem(type).GetCurrentUnclaimedLevelLimit());
					g.achievementAgent.ClaimAchievement(type);
				});
				return true;
			case "GoToNextTutorialStep":
				Change(account, g => g.user.tutorial.GoToNextPhase());
				return true;
			case "DebugEndTutorial":
				Change(account, g => g.user.tutorial.EndTutorial());
				return true;
			case "JumpBackToTutorialStep":
				Change(account, g => g.user.tutorial.JumpBackToStep((TutorialStep)command.parameter));
				return true;
		}
		return false;
	}

	// A bag item that the player got (User.addBagItem sends it with the building id -100: a promotion's gift).
	public static void UseBagItem(Account account, BagItemMessage message)
	{
		if (message.buildingId == -100)
			Change(account, g => g.user.addBagItem((BagManager.BagItemType)message.type, message.amount));
	}

	// New daily missions when the player's cooldown is over and its HQ level has missions (from HQ 2 on): generated with
	// the game's own DailyMissionAgent into the save, and sent as the client reads them ("NewDailyMissions").
	public static DailyMissionsMessage NewDailyMissions(Account account, DateTime now)
	{
		DailyMissionsMessage message = null;
		Change(account, g =>
		{
			User user = g.user;
			int hqLevel = g.playerBase.GetHQ().level;
			if (user.currentDailyMissionState != DailyMissionsState.CooldownOn || now < user.dailyMissionsCurrentStateEndTime || hqLevel < 2)
				return;
			user.currentDailyMissionTasks = g.dailyMissionAgent.GenerateDailyTasks(hqLevel);
			user.currentDailyMissionState = DailyMissionsState.MissionsGenerated;
			lock (random)
				user.allDailyMissionsCompletedBlueprintReward = (BlueprintType)random.Next(4);
			message = new DailyMissionsMessage();
			message.hqLevel = hqLevel;
			message.taskTypes = user.currentDailyMissionTasks.ConvertAll(t => (int)t.taskType).ToArray();
			message.taskCounters = user.currentDailyMissionTasks.ConvertAll(t => t.taskCounter).ToArray();
			message.allCompletedRewardBlueprintType = (int)user.allDailyMissionsCompletedBlueprintReward;
		});
		return message;
	}
}
