/// <summary>
/// Card rarity, plus the coin and gem rewards. Common to Legendary are the rarity codes of the
/// economy file ([CARDS] col 2, [CARDS LEVEL PROGRESS] col 3).
/// </summary>
public enum CardType
{
	None = 0,
	Common = 1,
	Rare = 2,
	Epic = 3,
	Legendary = 4,
	Coins = 5,
	Gems = 6
}
