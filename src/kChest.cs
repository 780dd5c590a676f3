/*
 * Fixed numbers for chests: indexes for four chest parts, unlock durations per chest kind, and
 * counts for the free and crown chests.
 */
using UnityEngine;

public class kChest
{
	/// <summary>
	/// Indexes 0 to 3 follow the box, lid, top, bottom order of the image fields in rChest.
	/// </summary>
	public const int BOX_INDEX = 0;
	public const int LID_INDEX = 1;
	public const int TOP_INDEX = 2;
	public const int BOTTOM_INDEX = 3;
	public const int FREE_CHEST_UNLOCK_TIME_REQUIRED = 14400;// 4 hours
	public const int TOTAL_FREE_CHESTS = 2;
	public const int CROWN_CHEST_UNLOCK_TIME_REQUIRED = 86400;// 24 hours
	public const int TOTAL_CROWN_CHESTS = 2;
	public const int TOTAL_WORDS_COUNT_CROWN_CHEST = 75;
	/// <summary>
	/// These per-kind durations presumably share the unit of the values above, where 14400 = 4 ×
	/// 3600, which reads as seconds.
	/// </summary>
	public const int WOODEN_CHEST_UNLOCK_TIME_REQUIRED = 10;
	public const int SILVER_CHEST_UNLOCK_TIME_REQUIRED = 300;
	public const int GOLDEN_CHEST_UNLOCK_TIME_REQUIRED = 20;
	public const int MAGICAL_CHEST_UNLOCK_TIME_REQUIRED = 25;
	public const int GIANT_CHEST_UNLOCK_TIME_REQUIRED = 30;
	public const int SUPER_MAGICAL_CHEST_UNLOCK_TIME_REQUIRED = 35;
	public const int EPIC_CHEST_UNLOCK_TIME_REQUIRED = 40;
	public const int LEGENDARY_CHEST_UNLOCK_TIME_REQUIRED =45 ;
}
