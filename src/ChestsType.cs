/// <summary>
/// Chest kinds. The numbers are the economy file codes and line up with mChest.ChestLevel and
/// mChest.ChestType; names are stored in PlayerPrefs, so keep the spelling.
/// </summary>
public enum ChestsType
{
	Free = 1,
	Silver = 2,
	Golden = 3,
	WordChest = 4,
	Megical = 5,
	GaintChest = 6,
	SuperMegical = 7,
	Epic = 8,
	Legendary = 9,
	Wooden = 10
}
