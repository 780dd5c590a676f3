/*
 * Display strings and text colors for chest screens: keys for the word and bonus chests, a title
 * per chest kind, reward labels, unlock prompts and an animation key.
 */
using UnityEngine;

public class kChestInfo
{
	/// <summary>
	/// The constant names say crown and free, while the values read word and bonus chest.
	/// </summary>
	public const string CROWN_CHEST_KEY = "WORD CHEST";
	public const string FREE_CHEST_KEY = "BONUS CHEST";
	public const string GOLDEN_CHEST_TITLE = "Schmancy Chest";
	public const string SILVER_CHEST_TITLE = "Swanky Chest";
	public const string MEGICAL_CHEST_TITLE = "Grand Chest";
	public const string GIANT_CHEST_TITLE = "Jumbo Chest";
	public const string SUPER_MEGICAL_CHEST_TITLE = "Super Grand Chest";
	public const string EPIC_CHEST_TITLE = "Epic Chest";
	public const string LEGENDARY_CHEST_TITLE = "Legendary Chest";
	public const string WOODEN_CHEST_TITLE = "Wooden Chest";
	/// <summary>
	/// Color is a struct, so these are static fields rather than const, and any code can reassign
	/// them. Channels are 0 to 1 floats, so 252f / 255f turns byte 252 into about 0.988.
	/// </summary>
	public static Color EPICS_TEXT_COLOR = new Color (252f / 255f,203f / 255f,1f,1f);
	public static Color RARES_TEXT_COLOR = new Color (152f / 255f,232f / 255f,1f,1f);
	public static Color LEGEND_TEXT_COLOR = new Color (1f, 167f / 255f, 111f / 255f,1f);
	public const string GOLD_KEY = "Gold";
	public const string CARDS_KEY = "Cards";
	public const string UNLOCKING_TAKES_KEY="Unlocking Takes:";
	public const string UNLOCK_INPROGRESS_KEY="Another unlock is still in progress!";
	public const string OPEN_NOW_KEY="Open Now";
	public const string START_UNLOCK_KEY="Start Unlock";
	public const string CONTAINS_ATLEAST_KEY="Contains at least:";
	public const string LEGENDERIES_KEY="Legendaries";
	public const string RARES_KEY="Rares";
	public const string EPICS_KEY="Epics";
	public const string CHEST_COMING_INFO_ANIM_KEY="Chest_Coming_Info";


}
