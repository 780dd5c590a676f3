/// <summary>
/// How a fiend prop unlocks, coded as in the economy file's [FIEND PROPS] col 2: at a player level
/// or at a room ID.
/// </summary>
public enum PropUnlockType
{
	Level = 0,
	Room = 1
}
