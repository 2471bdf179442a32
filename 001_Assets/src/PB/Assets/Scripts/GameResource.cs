using System;

/// <summary>
/// An amount of one of the player's resources: a price, a reward or a harvest.
/// </summary>
[Serializable]
public class GameResource
{
	public enum ResourceType
	{
		None,
		Coins,
		Supplies,
		Medals,
		AllianceMoney
	}

	public int amount;
	public ResourceType type;

	public GameResource()
	{
	}

	public GameResource(int amount, ResourceType type)
	{
		this.amount = amount;
		this.type = type;
	}

	public static GameResource None()
	{
		return new GameResource(0, ResourceType.None);
	}

	/// <summary>
	/// The NGUI text tag of the resource's icon.
	/// </summary>
	public string GetTypeNguiIcon()
	{
		switch (type)
		{
			case ResourceType.Coins:
				return StringHelper.coinsTag;
			case ResourceType.Supplies:
				return StringHelper.steelTag;
			case ResourceType.Medals:
				return StringHelper.medalsTag;
			case ResourceType.AllianceMoney:
				return StringHelper.allianceTag;
		}
		return string.Empty;
	}

	public override string ToString()
	{
		return amount + GetTypeNguiIcon();
	}
}
