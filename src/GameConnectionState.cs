/// <summary>
/// Connection state of a player during a match.
/// </summary>
public enum GameConnectionState
{
	None,
	Connected,
	Offline,
	Disconnected
}
