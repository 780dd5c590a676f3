/// <summary>
/// Outcome of one battle log entry. Stored in PlayerPrefs by name and read back with Enum.Parse, so
/// the names must not change.
/// </summary>
public enum BattleLogResult
{
	WON,
	LOST,
	DRAW,
	FORFEIT
}
