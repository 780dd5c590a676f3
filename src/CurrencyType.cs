/// <summary>
/// What a price is paid in. The numbers are the price type codes of the economy file's chat packs.
/// </summary>
public enum CurrencyType
{
	Coins = 0,
	Diamonds = 1
}
