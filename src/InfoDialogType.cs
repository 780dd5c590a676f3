/// <summary>
/// Which info bubble to show.
/// </summary>
public enum InfoDialogType
{
	XP,
	COINS,
	GEMS,
	WORD_CHEST
}
