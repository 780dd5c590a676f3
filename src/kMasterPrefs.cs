/*
 * Holds compile-time constants only: string keys, sentinel values that mark unset data, and
 * default numbers, with no methods, fields or state of its own. Most key strings are spelled
 * exactly like their constant names, so a key seen in stored data maps straight back to its
 * constant. The exceptions are KEY_CARD_LEVEL and the two pending-victory keys whose text ends in
 * an underscore. C# copies const values into each assembly that uses them at build time, so a
 * changed literal takes effect elsewhere only after those assemblies are rebuilt.
 */
using UnityEngine;

public class kMasterPrefs {

	/// <summary>
	/// The numeric sentinels are -1, so they mark "not set" reliably only for values that can never
	/// really be -1. A genuine -1 compares equal to the sentinel and reads as unset.
	/// </summary>
	public const float FLOAT_NOT_INITILIZED						= -1f;
	public const int INT_NOT_INITILIZED							= -1;
	/// <summary>
	/// The string sentinel is fixed text rather than null or empty, so checks against it must
	/// compare by value. A real value equal to this text would be taken as unset.
	/// </summary>
	public const string STRING_NOT_INITILIZED					= "STRING_NOT_INITILIZED";

    public const string KEY_CURRENT_CHEST_DROP_INDEX            = "KEY_CURRENT_CHEST_DROP_INDEX";

	/// <summary>
	/// These are plain strings with no type attached, so nothing here stops one key from being read
	/// as an int in one place and as a string in another. The reader picks the type.
	/// </summary>
	public const string KEY_PLAYER_PLAYFAB_ID					= "KEY_PLAYER_PLAYFAB_ID";
	public const string KEY_PLAYER_ID							= "KEY_PLAYER_ID";
	public const string KEY_PLAYER_NAME							= "KEY_PLAYER_NAME";
	public const string KEY_PLAYER_RANK							= "KEY_PLAYER_RANK";
	public const string KEY_TOTAL_COINS							= "KEY_TOTAL_COINS";
	public const string KEY_TOTAL_WORDS							= "KEY_TOTAL_WORDS";
	public const string KEY_TOTAL_GAMES							= "KEY_TOTAL_GAMES";
	public const string KEY_WIN_PERCENTAGE						= "KEY_WIN_PERCENTAGE";
	public const string KEY_MAXIMUM_POINTS						= "KEY_MAXIMUM_POINTS";
	public const string KEY_LONGEST_WORD						= "KEY_LONGEST_WORD";
	public const string KEY_ACCURACY							= "KEY_ACCURACY";
	public const string KEY_FAVORITE_WORD						= "KEY_FAVORITE_WORD";
	public const string KEY_WRONG_WORD							= "KEY_WRONG_WORD";
	public const string KEY_CORRECT_WORD						= "KEY_CORRECT_WORD";
	public const string KEY_CURRENT_CHESS_SET_ID				= "KEY_CURRENT_CHESS_SET_ID";
	public const string KEY_OPP_PROFILE_PIC_INDEX				= "KEY_OPP_PROFILE_PIC_INDEX";
	public const string KEY_TOTAL_GEMS							= "KEY_TOTAL_GEMS";
	public const string KEY_HACK_ATTEMPTED						= "KEY_HACK_ATTEMPTED";
	public const string KEY_PLAYER_XP							= "KEY_PLAYER_XP";
	public const string KEY_PLAYER_TROPHIES						= "KEY_PLAYER_TROPHIES";
	public const string KEY_PLAYER_LEVEL						= "KEY_PLAYER_LEVEL";
    public const string KEY_CANVAS_NAME                         = "KEY_CANVAS_NAME";
	public const string KEY_GAMES_WON							= "KEY_GAMES_WON";
	public const string KEY_GAMES_LOST							= "KEY_GAMES_LOST";
	public const string KEY_GAMES_DRAW							= "KEY_GAMES_DRAW";
	public const string KEY_CHAMPIONSHIPS_WON					= "KEY_CHAMPIONSHIPS_WON";
	public const string KEY_TOURNAMENTS_WON						= "KEY_TOURNAMENTS_WON";
	public const string KEY_TOTAL_WINNING_COINS					= "KEY_TOTAL_WINNING_COINS";
	public const string KEY_TOTAL_AI_GAMES						= "KEY_TOTAL_AI_GAMES";
	public const string KEY_WINNING_STREAK						= "KEY_WINNING_STREAK";
	public const string KEY_CUR_WINNING_STREAK					= "KEY_CUR_WINNING_STREAK";
	public const string KEY_CHECK_MATE_WINS						= "KEY_CHECK_MATE_WINS";
	public const string KEY_PICTURE_URL							= "KEY_PICTURE_URL";
	public const string KEY_SERVER_TIME							= "KEY_SERVER_TIME";


	public const string KEY_FACEBOOK_REWARD_ON_LOGIN			= "KEY_FACEBOOK_REWARD_ON_LOGIN";
	public const string KEY_FACEBOOK_INVITE_COUNT				= "KEY_FACEBOOK_INVITE_COUNT";
	public const string KEY_PLAYER_FACEBOOK_ID					= "KEY_PLAYER_FACEBOOK_ID";
	public const string KEY_PLAYER_FACEBOOK_NAME				= "KEY_PLAYER_FACEBOOK_NAME";
	public const string KEY_PLAYER_FACEBOOK_PICTURE_URL			= "KEY_PLAYER_FACEBOOK_PICTURE_URL";
	public const string KEY_IS_FB_LOGGED_IN						= "KEY_IS_FB_LOGGED_IN";
	public const string KEY_INVITE_FRIENDS_LIST					= "KEY_INVITE_FRIENDS_LIST";


	/// <summary>
	/// Unlike the pending-victory keys, these have no trailing separator. Anything appended joins
	/// the name directly: KEY_AI_OPPONENT_ID followed by 3 gives KEY_AI_OPPONENT_ID3.
	/// </summary>
	public const string KEY_AI_OPPONENT_COUNT					= "KEY_AI_OPPONENT_COUNT";
	public const string KEY_AI_OPPONENT_ID						= "KEY_AI_OPPONENT_ID";
	public const string KEY_AI_OPPONENT_NAME					= "KEY_AI_OPPONENT_NAME";
	public const string KEY_AI_OPPONENT_LEVEL					= "KEY_AI_OPPONENT_LEVEL";
	public const string KEY_AI_OPPONENT_TROPHIES				= "KEY_AI_OPPONENT_TROPHIES";
	public const string KEY_AI_OPPONENT_WON						= "KEY_AI_OPPONENT_WON";
	public const string KEY_AI_OPPONENT_LOST					= "KEY_AI_OPPONENT_LOST";
	public const string KEY_AI_OPPONENT_DRAW					= "KEY_AI_OPPONENT_DRAW";
	public const string KEY_AI_OPPONENT_CHECKMATE				= "KEY_AI_OPPONENT_CHECKMATE";
	public const string KEY_AI_OPPONENT_STREAK					= "KEY_AI_OPPONENT_STREAK";

	public const string KEY_PLAYER_LETTER_SCORE_INDEX			= "KEY_PLAYER_LETTER_SCORE_INDEX";
	public const string KEY_PLAYER_LETTER_SCORE					= "KEY_PLAYER_LETTER_SCORE";
	public const string KEY_PLAYER_LETTER_SCORE_COUNT			= "KEY_PLAYER_LETTER_SCORE_COUNT";

	public const string KEY_EYEWEAR_INDEX						= "KEY_EYEWEAR_INDEX";
	public const string KEY_HEADWEAR_INDEX						= "KEY_HEADWEAR_INDEX";
	public const string KEY_NECKWEAR_INDEX						= "KEY_NECKWEAR_INDEX";
	public const string KEY_FIEND_INDEX							= "KEY_FIEND_INDEX";

	public const string KEY_PENDING_PURCHASE_COUNT				= "KEY_PENDING_PURCHASE_COUNT";
	public const string KEY_PENDING_PURCHASE_AVAILABLE			= "KEY_PENDING_PURCHASE_AVAILABLE";
	/// <summary>
	/// The spelling of the literal is the key itself. Retyping it with different spelling makes a
	/// different key, so refer to the constant instead of copying the text.
	/// </summary>
	public const string KEY_RECIPT_IAP							= "KEY_RECIPT_IAP";
	public const string KEY_SIGNATURE_IAP						= "KEY_SIGNATURE_IAP";
	public const string KEY_CURRENCY_CODE_IAP					= "KEY_CURRENCY_CODE_IAP";
	public const string KEY_PURCHASE_PRICE_IAP					= "KEY_PURCHASE_PRICE_IAP";
	public const string KEY_PRODUCT_ID_IAP						= "KEY_PRODUCT_ID_IAP";

	/// <summary>
	/// DEFAULT_VALUE_NEGATIVE_ONE equals INT_NOT_INITILIZED, and DEFAULT_VALUE_TROPHIES equals
	/// DEFAULT_VALUE_ZERO. Once stored, a value cannot show which constant produced it.
	/// </summary>
	public const int DEFAULT_VALUE_ONE							= 1;
	public const int DEFAULT_VALUE_ZERO							= 0;
	public const int DEFAULT_VALUE_NEGATIVE_ONE					= -1;
	public const int DEFAULT_VALUE_TROPHIES						= 0;
	/// <summary>
	/// The id default is 1 while the index default is 0, so the two constants are not
	/// interchangeable when seeding either kind of value.
	/// </summary>
	public const int DEFAULT_CHESS_SET_ID						= 1;
	public const int DEFAULT_CHESS_SET_INDEX					= 0;
	/// <summary>
	/// The text ends with an underscore, so appending a suffix keeps a separator: "Guest_" followed
	/// by 42 gives "Guest_42".
	/// </summary>
	public const string DEFAULT_GUEST							= "Guest_";

	public const string KEY_MUSIC								= "KEY_MUSIC";
	public const string KEY_SFX									= "KEY_SFX";
	public const string KEY_VIBRATION							= "KEY_VIBRATION";
	public const string KEY_IGNORE_CHAT							= "KEY_IGNORE_CHAT";
	public const string KEY_NOTIFICATION						= "KEY_NOTIFICATION";
	public const string KEY_GAME_MODE_3D						= "KEY_GAME_MODE_3D";
	public const string KEY_GAME_TYPE							= "KEY_GAME_TYPE";

	public const string KEY_IS_TUTORIAL_COMPLETED				= "KEY_IS_TUTORIAL_COMPLETED";

	public const string KEY_CHAT_PACK_ID						= "KEY_CHAT_PACK_ID";
	public const string KEY_CHAT_PACK_COUNT						= "KEY_CHAT_PACK_COUNT";
	public const string KEY_CHESTS_COUNT						= "KEY_CHESTS_COUNT";

	/// <summary>
	/// These chest keys differ from the KEY_PENDING_CHEST_ keys further down only by the PENDING_
	/// part, so each group names its own separate set of entries.
	/// </summary>
	public const string KEY_CHEST_TYPE							= "KEY_CHEST_TYPE";
	public const string KEY_CHEST_LEVEL							= "KEY_CHEST_LEVEL";
	public const string KEY_CHEST_UNLOCK_END_TIME				= "KEY_CHEST_UNLOCK_END_TIME";
	public const string KEY_CHEST_UNLOCK_TIME_REQUIRED			= "KEY_CHEST_UNLOCK_TIME_REQUIRED";
	public const string KEY_CHEST_ROOM_ID						= "KEY_CHEST_ROOM_ID";
	public const string KEY_CHEST_STATE							= "KEY_CHEST_STATE";
	public const string KEY_CHEST_WORDS_COUNT					= "KEY_CHEST_WORDS_COUNT";
	public const string KEY_PENDING_CROWN_CHEST_WORDS_COUNT		= "KEY_PENDING_CROWN_CHEST_WORDS_COUNT";

	/// <summary>
	/// The count key has no trailing underscore, unlike the per-item prefixes below it, so
	/// appending an index to it never produces one of their keys.
	/// </summary>
	public const string KEY_PENDING_VICTORY_CHEST_ROOM_IDS_COUNT            = "KEY_PENDING_VICTORY_CHEST_ROOM_IDS_COUNT";

	/// <summary>
	/// The value carries a trailing underscore that the constant name lacks. Appending an index
	/// gives "KEY_PENDING_VICTORY_CHEST_ROOM_ID_2" for index 2, and searching stored data for the
	/// bare constant name as a whole word will not find it.
	/// </summary>
	public const string KEY_PENDING_VICTORY_CHEST_ROOM_ID                   = "KEY_PENDING_VICTORY_CHEST_ROOM_ID_";
	public const string KEY_PENDING_VICTORY_CHEST_TYPE_COUNT                = "KEY_PENDING_VICTORY_CHEST_TYPE_COUNT";
	/// <summary>
	/// The count key on the line above begins with this prefix text,
	/// "KEY_PENDING_VICTORY_CHEST_TYPE_". A prefix search meant for indexed type entries also
	/// matches "KEY_PENDING_VICTORY_CHEST_TYPE_COUNT", so such a search has to exclude it.
	/// </summary>
	public const string KEY_PENDING_VICTORY_CHEST_TYPE                      = "KEY_PENDING_VICTORY_CHEST_TYPE_";

    
    /// <summary>
    /// The stored text is "KEY_LEVEL", not the constant's own name. It also differs from
    /// KEY_PLAYER_LEVEL, so card and player levels use distinct keys.
    /// </summary>
    public const string KEY_CARD_LEVEL							= "KEY_LEVEL";
	public const string KEY_CARD_SCORE							= "KEY_CARD_SCORE";
	public const string KEY_CARDS_COUNT							= "KEY_CARDS_COUNT";
    public const string KEY_CARD_ID								= "KEY_CARD_ID";

    public const string KEY_UNLOCKED							= "KEY_UNLOCKED";
	public const string KEY_PROP_ID								= "KEY_PROP_ID";
	public const string KEY_PROP_TYPE							= "KEY_PROP_TYPE";

	public const string KEY_PACKS_COUNT							= "KEY_PACKS_COUNT";
	public const string KEY_PACK_EXPIRE_END_TIME				= "KEY_PACK_EXPIRE_END_TIME";
	public const string KEY_PACK_EXPIRE_TIME_REQUIRED			= "KEY_PACK_EXPIRE_TIME_REQUIRED";
	public const string KEY_PACK_ROOM_ID						= "KEY_PACK_ROOM_ID";
	public const string KEY_PACK_OFFER_X_COUNT					= "KEY_PACK_OFFER_X_COUNT";
	public const string KEY_PACK_COINS_COUNT					= "KEY_PACK_COINS_COUNT";
	public const string KEY_PACK_GEMS_COUNT						= "KEY_PACK_GEMS_COUNT";
	public const string KEY_PACK_CHEST_X_COUNT					= "KEY_PACK_CHEST_X_COUNT";
	public const string KEY_PACK_CHEST_TYPE						= "KEY_PACK_CHEST_TYPE";
	public const string KEY_PACK_PRICE_VALUE					= "KEY_PACK_PRICE_VALUE";
	public const string KEY_PACK_IS_PURCHASED					= "KEY_PACK_IS_PURCHASED";
	public const string KEY_PACK_BUNDLE_NAME					= "KEY_PACK_BUNDLE_NAME";

	/// <summary>
	/// The count key sits beside per-chest keys that have no separator of their own. Any per-item
	/// text appended to them joins the name directly, as with the AI opponent keys.
	/// </summary>
	public const string KEY_PENDING_CHESTS_COUNT				= "KEY_PENDING_CHESTS_COUNT";
    public const string KEY_PENDING_CHEST_TYPE					= "KEY_PENDING_CHEST_TYPE";
	public const string KEY_PENDING_CHEST_LEVEL					= "KEY_PENDING_CHEST_LEVEL";
	public const string KEY_PENDING_CHEST_ROOM_ID				= "KEY_PENDING_CHEST_ROOM_ID";
	public const string KEY_PENDING_CHEST_STATE					= "KEY_PENDING_CHEST_STATE";

	public const string KEY_RATE_US_COMPELETED					= "KEY_RATE_US_COMPELETED";
	public const string KEY_RATE_US_VICTORY_COUNT				= "KEY_RATE_US_VICTORY_COUNT";
	public const string KEY_RATE_US_UNLOCK_ROOMS_COUNT			= "KEY_RATE_US_UNLOCK_ROOMS_COUNT";

	/// <summary>
	/// Player and opponent keys come in matching pairs that differ only in PLAYER_ or OPPONENT_.
	/// Renaming one side keeps the layout symmetric only if its partner changes too.
	/// </summary>
	public const string KEY_BATTLE_LOGS_COUNT					= "KEY_BATTLE_LOGS_COUNT";
	public const string KEY_BATTLE_LOG_PLAYER_NAME				= "KEY_BATTLE_LOG_PLAYER_NAME";
	public const string KEY_BATTLE_LOG_PLAYER_TROPHIES			= "KEY_BATTLE_LOG_PLAYER_TROPHIES";
	public const string KEY_BATTLE_LOG_PLAYER_WORDS_COUNT		= "KEY_BATTLE_LOG_PLAYER_WORDS_COUNT";
	public const string KEY_BATTLE_LOG_PLAYER_SCORE				= "KEY_BATTLE_LOG_PLAYER_SCORE";
	public const string KEY_BATTLE_LOG_PLAYER_PICTURE_URL		= "KEY_BATTLE_LOG_PLAYER_PICTURE_URL";
	public const string KEY_BATTLE_LOG_OPPONENT_NAME			= "KEY_BATTLE_LOG_OPPONENT_NAME";
	public const string KEY_BATTLE_LOG_OPPONENT_TROPHIES		= "KEY_BATTLE_LOG_OPPONENT_TROPHIES";
	public const string KEY_BATTLE_LOG_OPPONENT_WORDS_COUNT		= "KEY_BATTLE_LOG_OPPONENT_WORDS_COUNT";
	public const string KEY_BATTLE_LOG_OPPONENT_SCORE			= "KEY_BATTLE_LOG_OPPONENT_SCORE";
	public const string KEY_BATTLE_LOG_OPPONENT_PICTURE_URL		= "KEY_BATTLE_LOG_OPPONENT_PICTURE_URL";
	/// <summary>
	/// These last two keys describe the whole battle entry rather than either side, so they have no
	/// PLAYER_ or OPPONENT_ part.
	/// </summary>
	public const string KEY_BATTLE_LOG_BOARD_LETTERS			= "KEY_BATTLE_LOG_BOARD_LETTERS";
	public const string KEY_BATTLE_LOG_RESULT					= "KEY_BATTLE_LOG_RESULT";

}
