/// <summary>
/// Which market tab to open; None opens the default one.
/// </summary>
public enum MarketType
{
	None,
	Coins,
	Gems
}
