/*
 * Holds banner colors and display strings for the battle log screens; each color channel is a 0 to
 * 255 value scaled to Unity's 0 to 1 range, so 216/255 is about 0.847.
 */
using UnityEngine;

public class kBattleLogs
{
    public static Color RED_BANNER_COLOR = new Color(216.0f / 255, 55.0f / 255, 64.0f / 255);
    public static Color GREEN_BANNER_COLOR = new Color(58.0f / 255, 165.0f / 255, 80.0f / 255);
    public static Color YELLOW_BANNER_COLOR = new Color(205.0f / 255, 118.0f / 255, 44.0f / 255);

    public const string KEY_BATTLE_LOG_HEADING = "BATTLE LOGS";
    public const string KEY_NO_LOGS = "No Battle Logs Found!";
    public const string KEY_DRAW = "Draw";
    public const string KEY_VICTORY = "Victory";
    public const string KEY_DEFEAT = "Defeat";
    public const string KEY_FORFIET = "Forfeit";
    public const string KEY_WORDS = "words";

}
