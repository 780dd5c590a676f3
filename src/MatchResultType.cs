/// <summary>
/// Why a match ended. Sent as an int with every move; the receiver knows only 0, 3 and 4.
/// </summary>
public enum MatchResultType
{
	None = -1,
	PlayerTimeOver = 0,
	Disconnected = 3,
	Hacking = 4
}
