// Stand-in of the TalkingData game analytics SDK's TDGAAccount (the player's account and level): analytics record nothing here.
public class TDGAAccount
{
	public static TDGAAccount SetAccount(string accountId)
	{
		return new TDGAAccount();
	}

	public void SetLevel(int level)
	{
	}
}
