/// <summary>
/// Holds fixed texts for the market screen: unlock prefixes that end in a space, plus the
/// purchase-confirm and share-revert dialog texts.
/// </summary>
public class kFiendsMarket
{
    public const string kUnlockAtLevel = "Unlock at level ";
    public const string kUnlockAtRoom = "Unlock at room ";
    public const string kPurchaseConfirmTitle = "CONFIRM";
    public const string kPurchaseConfirmDescription = "Are you sure you want to purchase this item ?";
    public const string kShareDialogMessage = "You do not own some of these item(s). Should we revert the changes before sharing?";
}
