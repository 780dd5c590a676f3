/// <summary>
/// What an item is paid in, coded as in the economy file (market col 6, [FIEND PROPS] col 4).
/// </summary>
public enum InappType
{
	Gem = 0,
	Coin = 1
}
