/// <summary>
/// Holds the string constants used as analytics event names, parameter keys, parameter values and
/// Adjust event tokens. The exact text of each constant is what reaches the analytics backends, so
/// editing one changes the recorded name. The class derives from MonoBehaviour, but the constants
/// are compile-time values read as kAnalytics.Name without any instance.
/// </summary>
public class kAnalytics : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Currency code sent with every Adjust revenue event by cAdjust.LogTransaction.
    /// </summary>
    public const string CURRENCY_USD = "USD";
    public const string PRODUCT_TYPE_STANDARD = "";
    public const string CART_STANDARD = "Shop";
    public const string USER_TYPE = "User Type";
    public const string PREMIUM_USER = "Premium";
    public const string FREE_USER = "Free";

    /// <summary>
    /// Constants ending in a colon read as prefixes; cAnalytics.LogEvent joins name and data with
    /// no separator, so this one with "3" gives "GameStart:RoomNumber:3".
    /// </summary>
    public const string kGameStartWithRoomNumber = "GameStart:RoomNumber:";
    public const string kRematchStartWithRoomNumber = "RematchStart:RoomNumber:";
    public const string kMatchFoundWithType = "MatchMaking:MatchType:";
    public const string kMatchFoundWithTrophies = "MatchType:Trophies:";
    public const string kMarketOpen = "MarketOpen";
    public const string kGameEndWithResult = "GameEnd:EndType:";
    public const string kSubMarketOpenWithType = "SubMarketOpen:MarketType:";
    public const string kCoinsMarketOpenWithSender = "CoinsMarketOpen:Sender:";
    public const string kGemsMarketOpenWithSender = "GemsMarketOpen:Sender:";
    public const string kAcquiredPlayerWithResult = "AcquiredPlayer:Result:";

    /// <summary>
    /// Event names are the literal strings sent; cAnalyticsHelper uses kBattleAllRooms, kGameOpen
    /// and kCardUpgrade directly, and a room constant such as kBattleSpace can be passed as
    /// SendBattleRoom's event name.
    /// </summary>
    public const string kSettingsUI = "UI - Settings";
    public const string kFacebookUI = "UI - Facebook";
    public const string kLeaderboardUI = "UI - Leaderboard";
    public const string kProfileUI = "UI- MyProfile";
    public const string kFreeChestClaim = "Free Chest Claim";
    public const string kWordChestClaim = "Word Chest Claim";
    public const string kVictoryChestClaim = "Victory Chest Claim";
    public const string kMarketChestClaimed = "Market Chest Claimed";
    public const string kBattleAllRooms = "Battle All Rooms";
    public const string kBattleJungleRoom = "Battle- Jungle Room";
    public const string kBattleSpace = "Battle - Space";
    public const string kBattleSeaWorld = "Battle - Sea World";
    public const string kPlayerProgression = "Player Progression";
    public const string kGemSource = "Gem Source";
    public const string kGemSinks = "Gem Sinks";
    public const string kGoldSource = "Gold Source";
    public const string kGoldSinks = "Gold Sinks";
    public const string kIAP1 = "IAP1";
    public const string kIAP2 = "IAP2";
    public const string kIAP3 = "IAP3";
    public const string kRateUs = "Rate Us";
    /// <summary>
    /// "Ad Impressions" here differs from ADS_NETWORK's "Ad Impression", and SendAdsImpressions
    /// uses ADS_NETWORK.
    /// </summary>
    public const string kAdImpressions = "Ad Impressions";
    /// <summary>
    /// Same text as ADS_NETWORK_HEALTH, so either constant yields the same event name.
    /// </summary>
    public const string kAdNetworkHealth = "Ad Network Health";
    public const string kGameOpen = "Game Open";
    public const string kIAPClickedSuccessGP = "IAP Clicked Success GP";
    public const string kIAPClickedFailureGP = "IAP Clicked Failure GP";
    public const string kIAPVerificationSuccessGP = "IAP Verification Success GP";
    public const string kIAPVerificationRetryGP = "IAP Verification Retry GP";
    public const string kIAPVerificationFailedGP = "IAP Verification Failed GP";
    public const string kMissions = "Missions";
    public const string kCardUpgrade = "Card Upgrade";
    public const string kTutorialStep1 = "Tutorial Step 1";
    public const string kTutorialStep2 = "Tutorial Step 2";
    public const string kTutorialStep3 = "Tutorial Step 3";

    /// <summary>
    /// Parameter keys for custom event dictionaries; cAnalyticsHelper uses kLevel, kActivatedUser,
    /// kRoom, kRarity, kTotalBattle, kMatchStatus and kTrophyDiff.
    /// </summary>
    public const string kLevel = "Level";
    public const string kActivatedUser = "ActivatedUser";
    public const string kRoom = "Room";
    public const string kRarity = "Rarity";
    public const string kTotalBattle = "Total Battle";
    public const string kMatchMaking = "Match Making";
    public const string kMarketChest = "Market Chest";
    public const string kMarketCoins = "Market Coins";
    public const string kMatchWin = "Match Winning";
    public const string kMatchStatus = "Match Status";
    public const string kTrophyDiff = "Trophy Difference";
    public const string kOpenNow = "Open Now";
    public const string kMarket = "Market";
    public const string kHud = "HUD";
    public const string kDialog = "Dialog";
    public const string kWins = "Win";
    public const string kLoss = "Loss";
    public const string kDraw = "Draw";
    /// <summary>
    /// kCoins and kGems have the same text as COINS and GEMS further down, so both pairs name the
    /// same key.
    /// </summary>
    public const string kCoins = "Coins";
    public const string kGems = "Gems";
    public const string kPieces = "Pieces";
    public const string kChat = "Chat";
    public const string kFacebook = "Facebook";
    public const string kCheckmate = "Checkmate";
    public const string kTimeover = "Timeover";
    public const string kDisconnect = "Disconnect";
    public const string kResign = "Resign";
    public const string kHacking = "Hacking";
    public const string kStalemate = "Stalemate";
    /// <summary>
    /// The two values SendBattleAll and SendBattleRoom put under kTotalBattle.
    /// </summary>
    public const string kAI = "AI";
    public const string kRealPlayer = "RealPlayer";

    /// <summary>
    /// Passed unchanged as AdjustEvent tokens; kInappSuccessAdjust is the token for every revenue
    /// event in cAdjust.LogTransaction.
    /// </summary>
    public const string kActivatedUserAdjust = "ADJUST_EVENT_TOKEN_ACTIVATED_USER";
    public const string kInappClickedAdjust = "ADJUST_EVENT_TOKEN_INAPP_CLICKED";
    public const string kInappSuccessAdjust = "ADJUST_EVENT_TOKEN_INAPP_SUCCESS";

    /// <summary>
    /// Ad event name and its keys: SendAdsImpressions sends a status under IMPRESSION,
    /// SendAdsPlacement a location under PLACEMENT.
    /// </summary>
    public const string ADS_NETWORK = "Ad Impression";
    public const string ADS_NETWORK_HEALTH = "Ad Network Health";
    public const string IMPRESSION = "Impression";
    public const string PLACEMENT = "Placement";
    public const string GAME_PLAY = "Game Play";
    public const string MAIN_MENU = "Main Menu";
    public const string SHOP = "Shop";
    public const string STATUS = "Status";
    public const string STARTED = "Started";
    public const string REWARDED = "Rewarded";
    /// <summary>
    /// AD_IMPRESSION and INAPP_CLICKED go to Adjust as event tokens, not into custom event
    /// dictionaries.
    /// </summary>
    public const string AD_IMPRESSION = "AD_IMPRESSION";
    public const string INAPP_CLICKED = "INAPP_CLICKED";
    /// <summary>
    /// Ad status values, any of which can be passed as the status argument of SendAdsImpressions.
    /// </summary>
    public const string REQUESTED = "Requested";
    public const string LOADED = "Loaded";
    public const string FAILED_TO_LOAD = "Loding Failed";
    public const string CLOSED = "Closed";
    public const string OPENED = "Opened";

    /// <summary>
    /// Event names for the currency methods in cAnalyticsHelper: earn events are sent twice per
    /// call, use events once.
    /// </summary>
    public const string COIN_EARN = "Coin Earn";
    public const string COIN_USED = "Coin Use";
    public const string GEMS_EARN = "Gems Earn";
    public const string GEMS_USED = "Gems Use";
    /// <summary>
    /// The one key SOURCE_TYPE, with text "Sink", holds the source for earn and spend events alike.
    /// </summary>
    public const string SOURCE_TYPE = "Sink";
    /// <summary>
    /// Source values; SendCoinsAdd(kAnalytics.ADS, 50) records Sink as "Ads".
    /// </summary>
    public const string ADS = "Ads";
    public const string IN_APPS = "IAP";
    public const string COINS = "Coins";
    public const string GEMS = "Gems";
}
