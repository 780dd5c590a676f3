/// <summary>
/// What a price is paid in. The numbers are the price type codes of the economy file's chat packs
/// and match InappType.
/// </summary>
public enum CurrencyType
{
	Diamonds = 1,
	Coins = 2
}
