/// <summary>
/// The kinds of bag items and what each one is (its name text and icon)
/// </summary>
public class BagManager
{
    /// <summary>
    /// The server names bag items by these numbers (promotion rewards "type:amount;type:amount")
    /// </summary>
    public enum BagItemType
    {
        Res_Coins_2k,
        Res_Coins_5k,
        Res_Coins_10k,
        Res_Coins_20k,
        Res_Coins_50k,
        Res_Supplies_2k,
        Res_Supplies_5k,
        Res_Supplies_10k,
        Res_Supplies_20k,
        Res_Supplies_50k,
        BuildSpeed_5m,
        BuildSpeed_30m,
        BuildSpeed_1h,
        CoinsSpeed_1h_2,
        CoinsSpeed_2h_2,
        CoinsSpeed_6h_2,
        CoinsSpeed_1d_2,
        SupplieSpeed_1h_2,
        SupplieSpeed_2h_2,
        SupplieSpeed_6h_2,
        SupplieSpeed_1d_2,
        Unit_Jetpack,
        Unit_ArmouredFightingVehicle,
        Unit_AttackHelicopter,
        Unit_BombRobot,
        Card_ArtilleryStrike
    }

    public class BagItemInfo
    {
        public BagItemType type;
        public string nameKey;
        public string spriteName;
    }

    public static BagItemInfo GetItemInfoByType(BagItemType type)
    {
        BagItemInfo info = new BagItemInfo();
        info.type = type;
        info.nameKey = "BAG_ITEM_" + type.ToString().ToUpper();
        info.spriteName = "HD_bag_item_" + type.ToString();
        return info;
    }
}
