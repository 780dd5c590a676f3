/*
 * Shared constants for the word board: fixed RGBA colors for the four card rarities and for normal
 * points text, plus the opponent status messages.
 */
using UnityEngine;
	
public class kWordsBoard
{
	public static Color RARE_CARD_COLOR = new Color(0, 0.49803922F, 0.59607846F, 1);
	public static Color COMMON_CARD_COLOR = new Color(0.11764706F, 0.59607846F, 0, 1);
	public static Color EPIC_CARD_COLOR = new Color(1, 0.2784314F, 0.92156863F, 1);
	public static Color LEGENDARY_CARD_COLOR = new Color(1, 0.4509804F, 0.03137255F, 1);
	/// <summary>
	/// The components run from 0 to 1, with alpha 1, so the text is fully opaque.
	/// </summary>
	public static Color POINTS_NORMAL_COLOR = new Color(0.2F,0.1764706F,0.1764706F,1);
	public const string kOpponentsTurn = "Opponent's Turn";
	public const string kOpponentLeft = "Opponent Left";
}
