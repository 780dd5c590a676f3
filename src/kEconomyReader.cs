/*
 * Holds only constants and one static read-only list: bracketed tag strings, the name "Economy",
 * starting coin and gem amounts, a login reward and loading-screen tip lines.
 */
using System.Collections.Generic;

public class kEconomyReader {


/// <summary>
/// Each tag is an exact literal including its brackets and spaces, so it matches only text written
/// exactly the same way.
/// </summary>
public const string GENERAL_SETTINGS = "[GENERAL SETTINGS]";
public const string ROOMS = "[ROOMS]";
public const string LEVEL_PROGRESS = "[LEVEL PROGRESS]";
public const string CARDS_LEVEL_PROGRESS = "[CARDS LEVEL PROGRESS]";
public const string CARDS = "[CARDS]";
public const string CARDS_DROP_TABLE = "[CARD DROP TABLE]"; 
public const string CHEST_DROP_CYCLE = "[CHEST DROP CYCLE]";
public const string OPPONENT_NAMES = "[OPPONENT NAMES]";
public const string CHAT_PACKS = "[CHAT PACKS]";
public const string LOADING_TEXT = "[LOADING FUN]";
public const string GEMS_MARKET = "[MARKET GEMS]";
public const string COINS_MARKET = "[MARKET COINS]";
public const string CHESTS_MARKET = "[MARKET CHESTS]";
public const string CHEST_UNLOCK_TIME = "[CHEST UNLOCK TIMES]";
public const string CHEST_CARD_INFO = "[CHEST NUMBER OF CARDS]";
public const string STARTER_PACKS = "[STARTER PACKS]";
public const string ENGINE_INFO = "[ENGINE INFO]";
public const string ROOMS_AI_INFO ="[ROOMS AI INFO]";
public const string FIEND_PROPS = "[FIEND PROPS]";
public const string END = "[END]";

public const string ECONOMY_FILE_NAME = "Economy";

/// <summary>
/// Plain integer constants; changing one alters every place that reads it.
/// </summary>
public const int DEFAULT_COINS = 500;
public const int DEFAULT_GEMS = 30;
public const int FACEBOOK_LOGIN_REWARD = 10;



	/// <summary>
	/// Static readonly fixes the list reference, but entries can still be added or removed at run
	/// time.
	/// </summary>
	public static readonly List<string> kLoadingTipsList = new List<string> (){
	"Assembling Alphabet...",
	"Building Board...",
	"Crossing the T's...",
	"Dissecting Dictionaries...",
	"Expelling X's...",
	"Feeding Fiends...",
	"Rarefying Runes...",
	"Minding P's and Q's...",
	"Dotting the i's...",	
	};
}
