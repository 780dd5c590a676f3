/*
 * Holds constant label strings, animation key strings and colours for the room-selection screen,
 * with no behaviour.
 */
using UnityEngine;

public class kRoomSelection
{
    public const string NEXT_IN_KEY = "Next in:";
    public const string OPEN_KEY = "OPEN";
    public const string EMPTY_KEY = "EMPTY";
    public const string UNLOCK_KEY = "UNLOCK";
    public const string PRIZE_KEY = "Prize:";
    public const string ENTRY_FREE_KEY = "Entry Fee:";
    public const string CHEST_POPPING_ANIM_KEY = "Chest_Popping";
    public const string VICTORY_CHEST_AWARD_ANIM_KEY = "victory_chest_award_";
    /// <summary>
    /// Unity Color takes red, green, blue and alpha as floats from 0 to 1. These are static fields,
    /// not const, because C# const cannot hold a struct such as Color.
    /// </summary>
    public static Color SHARP_YELLOW_COLOR = new Color(1f, 0.9647059f, 0f, 1f);
    public static Color DULL_YELLOW_COLOR = new Color(0.9764706f, 0.7372549f, 0.44705883f, 1f);
    public static Color CHEST_LOCKED_HEADING_COLOR = new Color(0.003921569f, 0.2627451f, 0.41960785f, 1f);
    public static Color CHEST_OPEN_HEADING_COLOR = new Color(0.41960785f, 0f, 0.08235294f, 1f);
    public static Color CHEST_ICON_DARK_COLOR = new Color(0f, 0f, 0f, 0.6666667f);
    public static Color CHEST_LOCKED_BTN_COLOR = new Color(1f, 1f, 1f, 0.29411766f);
    public static Color CHEST_OPEN_BTN_COLOR = new Color(1f, 0.8117647f, 0.29411766f, 1f);
}
