/// <summary>
/// Kind of item in a market slot.
/// </summary>
public enum MarketItemType
{
	Gems,
	Coins,
	Chests
}
