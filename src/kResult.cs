/*
 * Shared constants for the result screen: background and text colors for selected and unselected
 * tabs, display strings for outcomes, buttons and the score breakdown, and a letter highlight
 * color.
 */
using UnityEngine;


public class kResult {

	/// <summary>
	/// Each channel is written as a 0–255 value over 255 to fit Color's 0–1 range, with alpha fully
	/// opaque.
	/// </summary>
	public static Color SELECTED_TAB_BG_COLOR = new Color(245f/255f,205/255f,76/255f,1f);
	public static Color SELECTED_TAB_TEXT_COLOR = new Color(108f/255f,0/255f,12/255f,1f);

	public static Color UNSELECTED_TAB_BG_COLOR = new Color(198f/255f,134f/255f,58/255f,1f);
	public static Color UNSELECTED_TAB_TEXT_COLOR = new Color(242f/255f,219/255f,123/255f,1f);

	/// <summary>
	/// Each _KEY value is the literal text itself.
	/// </summary>
	public const string YOU_WIN_KEY = "YOU WIN";
	public const string YOU_LOSE_KEY = "YOU LOSE";
	public const string DRAW_KEY = "DRAW";
	public const string REMATCH_KEY = "REMATCH";
	public const string HOME_KEY = "HOME";
	public const string SLOT_FULL_KEY = "Chest Slots Full!";
	public const string STATS_KEY = "Stats";
	public const string USED_WORDS_KEY = "Used Words";
	public const string ALL_WORDS_KEY = "All Words";
	public const string LETTER_POINTS_KEY = "Letter Points:";
	public const string WORDS_MUL_KEY = "Words Multiplier:";
	public const string WORD_LENGTH_KEY = "Length Bonus:";
	public const string TOTAL_KEY = "Total";

	public static Color LETTER_HIGHLIGHT_COLOR = new Color(7f/255f,217/255f,1,1f);
}
