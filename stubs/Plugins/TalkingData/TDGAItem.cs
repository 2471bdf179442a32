// Stand-in of the TalkingData game analytics SDK's TDGAItem (item purchases and uses): analytics record nothing here.
public static class TDGAItem
{
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
	{
	}

	public static void OnUse(string item, int itemNumber)
	{
	}
}
