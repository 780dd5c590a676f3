/// <summary>
/// Match result from the sender's side. Sent as an int with every move: the receiver ignores -1 and
/// reads 0 as its loss and 1 as its win, so the numbers must not change.
/// </summary>
public enum MatchResult
{
	None = -1,
	PlayerWon = 0,
	PlayerLost = 1,
	Draw = 2
}
