using UnityEngine;

public class kCardUpgrade
{
	/// <summary>
	/// Colors for card rarities, the same as kWordsBoard's, each channel in Unity's 0 to 1 range.
	/// </summary>
	public static Color COMMON_CARD_COLOR = kWordsBoard.COMMON_CARD_COLOR;
	public static Color RARE_CARD_COLOR = kWordsBoard.RARE_CARD_COLOR;
	public static Color EPIC_CARD_COLOR = kWordsBoard.EPIC_CARD_COLOR;
	public static Color LEGENDARY_CARD_COLOR = kWordsBoard.LEGENDARY_CARD_COLOR;
}
