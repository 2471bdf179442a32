/*
 * Holds analytics string constants and sends events through TalkingDataGA.OnEvent. sendSuc and
 * sendMessage each put their key and value strings into a new dictionary and pass it along with
 * mainId. getTdAccount wraps TDGAAccount.SetAccount for the given account id.
 */
using System.Collections.Generic;

/// <summary>
/// Game analytics (what the player got, used and paid), reported to TalkingData.
/// </summary>
public static class Statistics
{
    /// <summary>
    /// These are static readonly, not const, so other assemblies read their values at run time
    /// instead of copying them in at compile time.
    /// </summary>
    public static readonly string Success = "Success";
    public static readonly string Failed = "Failed";

    public static readonly string MainID_GetRes = "GetRes";
    public static readonly string MainID_UseRes = "UseRes";
    public static readonly string MainID_Pay = "Pay";
    public static readonly string MainID_PayInfo = "PayInfo";
    public static readonly string MainID_PayCancel = "PayCancel";
    public static readonly string MainID_Guard = "Guard";
    public static readonly string MainID_GuardBack = "GuardBack";
    public static readonly string MainID_BuildingUpCom = "BuildingUpCom";

    public static readonly string SubID_Pay = "Pay";
    public static readonly string SubID_ClaimDailyMission = "ClaimDailyMission";
    public static readonly string SubID_CollectRes = "CollectRes";
    public static readonly string SubID_CreateAlliance = "CreateAlliance";
    public static readonly string SubID_GetBattleCard = "GetBattleCard";
    public static readonly string SubID_NewBuilding = "NewBuilding";
    public static readonly string SubID_BuildingUpgrade = "BuildingUpgrade";
    public static readonly string SubID_BuildingUpgradeNow = "BuildingUpgradeNow";
    public static readonly string SubID_BuildingBoost = "BuildingBoost";
    public static readonly string SubID_BuildingArmourUpgrade = "BuildingArmourUpgrade";
    public static readonly string SubID_CancelBuild = "CancelBuild";
    public static readonly string SubID_CancelUpgrade = "CancelUpgrade";
    public static readonly string SubID_RearmMine = "RearmMine";
    public static readonly string SubID_ReloadTesla = "ReloadTesla";
    public static readonly string SubID_RequestReset = "RequestReset";
    public static readonly string SubID_SellDecoration = "SellDecoration";
    public static readonly string SubID_TrainingCost = "TrainingCost";
    public static readonly string SubID_Guard_CoinVault = "Guard_CoinVault";
    public static readonly string SubID_Guard_SteelYard = "Guard_SteelYard";
    public static readonly string SubID_Guard_Troop = "Guard_Troop";

    /// <summary>
    /// Reports a done action
    /// </summary>
    public static void sendSuc(string mainId, string subId, string info)
    {
        // Builds one entry, subId to info; a null subId makes Add throw ArgumentNullException.
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add(subId, info);
        // Each call builds a new dictionary, so no entries carry over between events.
        TalkingDataGA.OnEvent(mainId, dict);
    }

    /// <summary>
    /// Reports an event with its value and result
    /// </summary>
    public static void sendMessage(string mainId, string id, string value, string result, string info)
    {
        // Builds two entries, id to value and result to info. If id equals result, for example
        // both "Success", the second Add throws ArgumentException and no event is sent.
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add(id, value);
        dict.Add(result, info);
        TalkingDataGA.OnEvent(mainId, dict);
    }

    /// <summary>
    /// The analytics account of the player
    /// </summary>
    public static TDGAAccount getTdAccount(string accountId)
    {
        // Returns whatever TDGAAccount.SetAccount gives for accountId; nothing is cached here.
        return TDGAAccount.SetAccount(accountId);
    }
}
