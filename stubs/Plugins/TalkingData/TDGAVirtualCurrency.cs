// Stand-in of the TalkingData game analytics SDK's TDGAVirtualCurrency (charges and rewards): analytics record nothing here.
public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
	}

	public static void OnChargeSuccess(string orderId)
	{
	}

	public static void OnReward(double virtualCurrencyAmount, string reason)
	{
	}
}
