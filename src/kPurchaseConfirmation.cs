/*
 * Format templates whose {0} placeholder takes a value at display time.
 */
using UnityEngine;

public class kPurchaseConfirmation{

	public const string TITLE_KEY = "Get {0}?";
	public const string DESCRIPTION_GOLD_KEY = "And get {0} Gold?";

}
