/// <summary>
/// Fixed strings for the chest-opening screen. The _KEY values are literal display text, such as
/// currency labels, card rarity names and headings. LEVEL_KEY carries a {0} placeholder that
/// string.Format fills. The _ANIM_KEY values name animations. LEGENDARY_TRAIL_ANIM_KEY is the only
/// one that ends with an underscore.
/// </summary>
public class kChestOpen
{
	public const string DIAMONDS_KEY = "DIAMONDS";
	public const string YOUR_DIAMONDS_KEY = "Your Diamonds:";
	public const string COINS_KEY = "COINS";
	public const string YOUR_COINS_KEY = "Your Coins:";
	public const string COMMON_CARD_KEY = "Common Card";
	public const string EPIC_CARD_KEY = "Epic Card";
	public const string RARE_CARD_KEY = "Rare Card";
	public const string LEGENDARY_CARD_KEY = "Legendary Card";
	public const string RESOURCE_CARD_KEY = "Resource Card";
	public const string LEVEL_KEY = "Level {0}";
	public const string UPGRADE_AVAILABLE_KEY = "Upgrade Available!";
	public const string YOU_GOT_KEY = "You Got:";
	public const string CHEST_COMING_ANIM_KEY = "Chest_Coming";
	public const string CARD_OPEN_ANIM_KEY = "Card_Open";
	public const string CARD_OPEN_LEGENDARY_ANIM_KEY = "Card_Open_Legendary";
	public const string CARD_OPEN_EPIC_ANIM_KEY = "Card_Open_Epic";
	public const string OPEN_CHEST_POP_ANIM_KEY = "Open_Chest_Popping";
	public const string COUNTING_CARD_POP_ANIM_KEY = "Counting_Card_Pop";
	public const string LEVEL_INCREASE_ANIM_KEY = "Level_Increase";
	public const string CARD_OPEN_SKIP_ANIM_KEY = "Card_Open_Skip";
	public const string FREE_ANIM_KEY = "Free";
	public const string LEGENDARY_TRAIL_ANIM_KEY = "Legendary_Trail_";
	public const string CARD_SUMMARY_KEY = "Card_Summary";
}
