/*
 * Loads the game's economy configuration from the "Economy" text resource into typed lists and
 * dictionaries held by a singleton. Open must run before any collection property is read: it first
 * creates empty collections, then parses the resource. The text is comma-separated: a line whose
 * first cell names a section (such as "[ROOMS]") is followed by a header row, which is skipped,
 * and then data rows until a row whose first cell is "[END]". Each data row is sent by section
 * name to a loader that converts its cells with the shared converters and appends one object.
 * Properties expose the results, substituting null or built-in defaults when nothing was loaded.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class cEconomyReader : Singleton<cEconomyReader>
{
    // source
    private int _defaultCoins = -1;
    private int _defaultGems = -1;
    private int _facebookLoginReward = -1;
    
    /// <summary>
    /// Each collection below stays null until InitlizeLists runs, and its loader fills it in file
    /// row order.
    /// </summary>
    private List<mRoom> _roomList;
    private List<mLevel> _levelProgressList;
    /// <summary>
    /// Keyed by card level and rarity joined with a hyphen; level 3 with rarity 2 gives the key
    /// "3-2".
    /// </summary>
    private Dictionary<string, mCardsLevelProgress> _cardsLevelProgressDictionary;
    private List<mCard> _cardList;
    /// <summary>
    /// Keyed by the chest type's string form, a hyphen and the room id, built in
    /// LoadChestsMetaData.
    /// </summary>
    private Dictionary<string, mChestMetaData> _chestMetaDataDictionary;
    private List<mChestDropInfo> _chestsDropInfoList;
    private List<mAIOpponent> _aiOpponentList;
    private List<mChat> _chatPacksList;
    private List<string> _loadingTextList;
    private List<mInapp> _gemsMarketItemList;
    private List<mInapp> _coinsMarketItemList;
    private List<mMarketChest> _chestsMarketItemList;
    private List<mChestUnlockInfo> _chestUnlockInfoList;
    private List<mChestCardInfo> _chestsCardInfoList;
    private List<mStarterPack> _starterPacksList;
    private List<mEngineInfo> _engineInfoList;
    private List<mRoomAIInfo> _roomAIInfo;
    private List<mFiendPropItem> _fiendPropItemList;

    // properties
    public List<mRoom> RoomList { get { if (_roomList.Count > 0) return _roomList; else return null; } }
    public List<mEngineInfo> EngineInfoList { get { if (_engineInfoList.Count > 0) return _engineInfoList; else return null; } }
    public List<mRoomAIInfo> RoomAIInfo { get { if (_roomAIInfo.Count > 0) return _roomAIInfo; else return null; } }
    public List<mFiendPropItem> FiendPropItemList { get { if (_fiendPropItemList.Count > 0) return _fiendPropItemList; else return null; } }
    public List<mChestUnlockInfo> ChestUnlockInfoList { get { if (_chestUnlockInfoList.Count > 0) return _chestUnlockInfoList; else return null; } }
    public List<mChestCardInfo> ChestsCardInfoList { get { if (_chestsCardInfoList.Count > 0) return _chestsCardInfoList; else return null; } }
    public List<mStarterPack> StarterPacksList { get { if (_starterPacksList.Count > 0) return _starterPacksList; else return null; } }
    public List<mLevel> LevelProgressList { get { if (_levelProgressList.Count > 0) return _levelProgressList; else return null; } }
    public Dictionary<string, mCardsLevelProgress> CardsLevelProgressDictionary { get { if (_cardsLevelProgressDictionary.Count > 0) return _cardsLevelProgressDictionary; else return null; } }
    public List<mCard> CardList { get { if (_cardList.Count > 0) return _cardList; else return null; } }
    public Dictionary<string, mChestMetaData> ChestMetaDataDictionary { get { if (_chestMetaDataDictionary.Count > 0) return _chestMetaDataDictionary; else return null; } }
    public List<mChestDropInfo> ChestsDropInfoList { get { if (_chestsDropInfoList.Count > 0) return _chestsDropInfoList; else return null; } }
    /// <summary>
    /// Unlike the neighbouring properties, these two return the list even when it is empty.
    /// </summary>
    public List<mAIOpponent> AIOpponentList { get { return _aiOpponentList; } }
    public List<mChat> ChatPackList { get { return _chatPacksList; } }
    /// <summary>
    /// Falls back to kEconomyReader.kLoadingTipsList when the file supplied no loading tips.
    /// </summary>
    public List<string> LoadingTextList { get { if (_loadingTextList.Count < 1) return kEconomyReader.kLoadingTipsList; else return _loadingTextList; } }
    public List<mInapp> GemsMarketItems { get { if (_gemsMarketItemList.Count > 0) return _gemsMarketItemList; else return null; } }
    public List<mInapp> CoinMarketItems { get { if (_coinsMarketItemList.Count > 0) return _coinsMarketItemList; else return null; } }
    public List<mMarketChest> ChestMarketItems { get { if (_chestsMarketItemList.Count > 0) return _chestsMarketItemList; else return null; } }
    /// <summary>
    /// A cell of 0, empty or "-" stores 0, which is not negative, so the 500 default is used only
    /// when no general settings row was read.
    /// </summary>
    public int DefaultCoin { get { if (_defaultCoins < 0) return 500; else return _defaultCoins; } }
    /// <summary>
    /// Default of 10 applies only while the field still holds the -1 sentinel.
    /// </summary>
    public int FacebookLoginReward { get { if (_facebookLoginReward < 0) return 10; else return _facebookLoginReward; } }
    /// <summary>
    /// Default of 30 applies only while the field still holds the -1 sentinel.
    /// </summary>
    public int DefaultGems { get { if (_defaultGems < 0) return 30; else return _defaultGems; } }


    /// <summary>
    /// The collections must exist before LoadEconomy appends to them. Calling Open again replaces
    /// every collection with a fresh one before reparsing, so rows are not duplicated. The three
    /// int settings are not reset and are overwritten only if a general settings row is read again.
    /// </summary>
    public void Open()
    {
        InitlizeLists();
        LoadEconomy();
    }
    /// <summary>
    /// Creates one empty collection for each section, so the properties never meet a null
    /// collection once Open has run.
    /// </summary>
    private void InitlizeLists()
    {
        _roomList = new List<mRoom>();
        _levelProgressList = new List<mLevel>();
        _cardsLevelProgressDictionary = new Dictionary<string, mCardsLevelProgress>();
        _cardList = new List<mCard>();
        _chestMetaDataDictionary = new Dictionary<string, mChestMetaData>();
        _chestsDropInfoList = new List<mChestDropInfo>();
        _aiOpponentList = new List<mAIOpponent>();
        _chatPacksList = new List<mChat>();
        _loadingTextList = new List<string>();
        _gemsMarketItemList = new List<mInapp>();
        _coinsMarketItemList = new List<mInapp>();
        _chestsMarketItemList = new List<mMarketChest>();
        _chestUnlockInfoList = new List<mChestUnlockInfo>();
        _chestsCardInfoList = new List<mChestCardInfo>();
        _starterPacksList = new List<mStarterPack>();
        _engineInfoList = new List<mEngineInfo>();
        _roomAIInfo = new List<mRoomAIInfo>();
        _fiendPropItemList = new List<mFiendPropItem>();
    }
    public void Close()
    {

    }
    private void LoadEconomy()
    {
        // If no resource of that name exists, or it is not a TextAsset, ta is null and the if
        // below is skipped, leaving every collection empty.
        TextAsset ta = Resources.Load("Economy") as TextAsset;
        if (ta)
        {
            StringReader sr = new StringReader(ta.text);
            if (sr != null)
            {
                string line;
                // Each line read by this outer loop is treated as a section header, and only its
                // first cell is kept as the section id.
                while ((line = sr.ReadLine()) != null)
                {
                    string[] row = line.Split(',');
                    string sectionID = row[0];
                    // Reset for every section so that the column header row after each section
                    // line is dropped.
                    bool skippedFirst = false;
                    // Reads from the same reader as the outer loop, consuming the section's rows
                    // up to "[END]". If the text ends without "[END]", this loop and then the
                    // outer loop both stop at end of input.
                    while ((line = sr.ReadLine()) != null)
                    {
                        string[] elements = line.Split(',');
                        // The first cell must be exactly "[END]"; surrounding spaces or different
                        // case make the line be read as data.
                        if (elements[0].Equals("[END]"))
                            break;
                        else
                        {
                            if (!skippedFirst)
                                skippedFirst = true;
                            else
                            {
                                // An unknown section id is checked on every data row, so it logs
                                // one error per row. Its rows are still consumed up to "[END]", so
                                // later sections parse normally.
                                if (sectionID == "[GENERAL SETTINGS]")
                                    LoadGeneralSettings(elements);
                                else if (sectionID == "[ROOMS]")
                                    LoadRooms(elements);
                                else if (sectionID == "[LEVEL PROGRESS]")
                                    LoadLevelProgress(elements);
                                else if (sectionID == "[CARDS LEVEL PROGRESS]")
                                    LoadCardsLevelProgress(elements);
                                else if (sectionID == "[CARDS]")
                                    LoadCards(elements);
                                else if (sectionID == "[CARD DROP TABLE]")
                                    LoadChestsMetaData(elements);
                                else if (sectionID == "[CHEST DROP CYCLE]")
                                    LoadChestsDropCycle(elements);
                                else if (sectionID == "[OPPONENT NAMES]")
                                    LoadAIOpponent(elements);
                                else if (sectionID == "[CHAT PACKS]")
                                    LoadChatPacks(elements);
                                else if (sectionID == "[LOADING FUN]")
                                    LoadLoadingText(elements);
                                else if (sectionID == "[MARKET GEMS]")
                                    LoadGemsMarket(elements);
                                else if (sectionID == "[MARKET COINS]")
                                    LoadCoinsMarket(elements);
                                else if (sectionID == "[MARKET CHESTS]")
                                    LoadMarketChests(elements);
                                else if (sectionID == "[CHEST UNLOCK TIMES]")
                                    LoadChestUnlockTime(elements);
                                else if (sectionID == "[CHEST NUMBER OF CARDS]")
                                    LoadChestCardInfo(elements);
                                else if (sectionID == "[STARTER PACKS]")
                                    LoadStarterPackItem(elements);
                                else if (sectionID == "[ENGINE INFO]")
                                    LoadEngineInfo(elements);
                                else if (sectionID == "[ROOMS AI INFO]")
                                    LoadRoomsAIInfo(elements);
                                else if (sectionID == "[FIEND PROPS]")
                                    LoadFiendsPropsItems(elements);
                                else
                                    Debug.LogError("Invalid SectionID : " + sectionID);
                            }
                        }
                    }
                }
            }
        }
        // Runs after parsing ends, whether or not the asset was found.
        Resources.UnloadAsset(ta);
    }

    // converters
    private float toFloat(string val)
    {
        // An empty cell or "-" counts as zero. Invariant culture makes "1.5" parse the same on
        // every device locale. Any other unparsable text throws a FormatException, which aborts
        // the rest of the load.
        if (val.Length == 0 || val == "-")
            return 0;
        return float.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
    }
    private int toInt(string val)
    {
        // An empty cell or "-" gives 0. int.Parse accepts surrounding whitespace but throws on
        // text such as "2.5", which stops loading.
        if (val.Length == 0 || val == "-")
            return 0;
        return int.Parse(val);
    }
    private char toChar(string val)
    {
        // An empty cell or "-" gives the null character. Convert.ToChar on a string needs exactly
        // one character and throws otherwise.
        if (val.Length == 0 || val == "-")
            return '\0';
        return System.Convert.ToChar(val);
    }
    private bool toBool(string val)
    {
        // An empty cell or "-" gives false. bool.Parse accepts "true" or "false" in any letter
        // case and throws on other text.
        if (val.Length == 0 || val == "-")
            return false;
        return bool.Parse(val);
    }

    // data loaders
    private void LoadGeneralSettings(string[] elements)
    {
        // If a section has several data rows, each one overwrites these values, so the last row
        // wins.
        _defaultCoins = toInt(elements[0]);
        _defaultGems = toInt(elements[1]);
        _facebookLoginReward = toInt(elements[2]);
    }
    private void LoadRooms(string[] elements)
    {
        // Rooms are kept in row order, so a room's list index follows the file and not its ID
        // cell.
        mRoom aObj = new mRoom();
        aObj.ID = toInt(elements[0]);
        aObj.Name = elements[1];
        aObj.TrophiesWon = toInt(elements[2]);
        aObj.TrophiesLost = toInt(elements[3]);
        aObj.EntryFee = toInt(elements[4]);
        aObj.Prize = toInt(elements[5]);
        aObj.TrophiesRequired = toInt(elements[6]);
        aObj.BaseTime = toInt(elements[7]);
        aObj.AIDifficultyLevel = toInt(elements[8]);
        _roomList.Add(aObj);
    }
    private void LoadLevelProgress(string[] elements)
    {
        mLevel aObj = new mLevel();
        aObj.ID = toInt(elements[0]);
        aObj.XPPerLevel = toInt(elements[1]);
        aObj.TotalXPRequired = toInt(elements[2]);
        _levelProgressList.Add(aObj);
    }
    private void LoadCardsLevelProgress(string[] elements)
    {
        mCardsLevelProgress aObj = new mCardsLevelProgress();
        aObj.Level = toInt(elements[0]);
        aObj.NoOfCardsRequired = toInt(elements[1]);
        aObj.CoinsRequired = toInt(elements[2]);
        aObj.Rarity = toInt(elements[3]);
        aObj.XPGain = toInt(elements[4]);
        aObj.Score = toFloat(elements[5]);
        // Dictionary.Add throws on a duplicate key, so two rows with the same level and rarity
        // abort loading.
        string aKey = aObj.Level + "-" + aObj.Rarity;
        _cardsLevelProgressDictionary.Add(aKey, aObj);
    }
    private void LoadCards(string[] elements)
    {
        mCard aObj = new mCard();
        aObj.CardId = toInt(elements[0]);
        aObj.CardName = elements[1];
        aObj.Type = (CardType)toInt(elements[2]);
        aObj.RoomId = toInt(elements[3]);
        aObj.InitialScore = toInt(elements[4]);
        aObj.ScoreUpgrade = toFloat(elements[5]);
        // Every card starts at level 1 with no copies owned, and its current score is its initial
        // score.
        aObj.CurrentScore = aObj.InitialScore;
        aObj.Level = 1;
        aObj.NoOfCards = 0;
        _cardList.Add(aObj);
    }
    private void LoadChestsMetaData(string[] elements)
    {
        mChestMetaData aObj = new mChestMetaData();
        aObj.Type = (ChestsType)toInt(elements[0]);
        aObj.RoomID = toInt(elements[1]);
        aObj.RoomName = elements[2];
        aObj.CoinsMin = toInt(elements[3]);
        aObj.CoinsMax = toInt(elements[4]);
        aObj.NoOfCards = toInt(elements[5]);
        aObj.GuaranteeRare = toInt(elements[6]);
        aObj.GuaranteeEpic = toInt(elements[7]);
        aObj.GuaranteeLegendary = toInt(elements[8]);
        aObj.ExtraRareChance = toFloat(elements[9]);
        aObj.ExtraEpicChance = toFloat(elements[10]);
        aObj.ExtraLegendaryChance = toFloat(elements[11]);
        // A repeated chest type and room pair makes Add throw and stops loading.
        string aKey = aObj.Type + "-" + aObj.RoomID;
        _chestMetaDataDictionary.Add(aKey, aObj);
    }
    private void LoadChestsDropCycle(string[] elements)
    {
        mChestDropInfo aObj = new mChestDropInfo();
        aObj.Order = toInt(elements[0]);
        aObj.Type = (ChestsType)toInt(elements[1]);
        aObj.OpeningTime = toInt(elements[2]);
        _chestsDropInfoList.Add(aObj);
    }
    private void LoadAIOpponent(string[] elements)
    {
        mAIOpponent aObj = new mAIOpponent();
        // IDs follow row order: the first opponent gets "AI0", the second "AI1", and so on.
        aObj.ID = "AI" + _aiOpponentList.Count;
        aObj.Name = elements[0];
        aObj.Level = toInt(elements[1]);
        int minNumber = toInt(elements[2]);
        int maxNumber = toInt(elements[3]);
        // The integer form of Random.Range excludes the maximum: min 100 and max 200 give 100 to
        // 199, and equal bounds return the minimum. The roll happens once per load, so trophies
        // stay fixed until Open runs again.
        aObj.Trophies = UnityEngine.Random.Range(minNumber, maxNumber);
        _aiOpponentList.Add(aObj);
    }
    private void LoadChatPacks(string[] elements)
    {
        mChat aObj = new mChat();
        aObj.ChatPackID = toInt(elements[0]);
        aObj.Title = elements[1];
        aObj.PriceType = toInt(elements[2]);
        aObj.Price = toInt(elements[3]);
        // Cell 4 holds the message count and the messages follow it. A count of 3 copies cells 5,
        // 6 and 7. A row with fewer cells than the count implies throws IndexOutOfRangeException.
        int count = toInt(elements[4]);
        string[] temp = new string[count];
        for (int i = 0; i < temp.Length; ++i)
            temp[i] = elements[i + 5];
        aObj.Messages = temp;
        _chatPacksList.Add(aObj);
    }
    private void LoadLoadingText(string[] elements)
    {
        // Only the first cell is kept, and Split(',') has already cut the line, so a tip that
        // contains a comma is cut at its first comma.
        _loadingTextList.Add(elements[0]);
    }
    private void LoadGemsMarket(string[] elements)
    {
        // The gem and coin market loaders read the same eight columns and differ only in the list
        // they append to.
        mInapp aObj = new mInapp();
        aObj.ID = toInt(elements[0]);
        aObj.Amount = toInt(elements[1]);
        aObj.Title = elements[2];
        aObj.BundleName = elements[3];
        aObj.BannerType = (IAPBannerType)toInt(elements[4]);
        aObj.ProductType = (IAPProductType)toInt(elements[5]);
        aObj.IAPType = (InappType)toInt(elements[6]);
        aObj.Price = toFloat(elements[7]);
        _gemsMarketItemList.Add(aObj);
    }
    private void LoadCoinsMarket(string[] elements)
    {
        // The columns match LoadGemsMarket exactly; only the destination list differs.
        mInapp aObj = new mInapp();
        aObj.ID = toInt(elements[0]);
        aObj.Amount = toInt(elements[1]);
        aObj.Title = elements[2];
        aObj.BundleName = elements[3];
        aObj.BannerType = (IAPBannerType)toInt(elements[4]);
        aObj.ProductType = (IAPProductType)toInt(elements[5]);
        aObj.IAPType = (InappType)toInt(elements[6]);
        aObj.Price = toFloat(elements[7]);
        _coinsMarketItemList.Add(aObj);
    }
    private void LoadMarketChests(string[] elements)
    {
        mMarketChest aObj = new mMarketChest();
        aObj.RoomID = toInt(elements[0]);
        // Type and Price are appended in pairs, so index i of each list describes the same chest
        // offer. Each row supplies three such offers for one room.
        aObj.Type.Add((ChestsType)toInt(elements[1]));
        aObj.Price.Add(toInt(elements[2]));
        aObj.Type.Add((ChestsType)toInt(elements[3]));
        aObj.Price.Add(toInt(elements[4]));
        aObj.Type.Add((ChestsType)toInt(elements[5]));
        aObj.Price.Add(toInt(elements[6]));
        _chestsMarketItemList.Add(aObj);
    }
    private void LoadChestUnlockTime(string[] elements)
    {
        // Each row appends one unlock time entry, tagged with a name and a chest type, in file
        // order.
        mChestUnlockInfo aObj = new mChestUnlockInfo();
        aObj.Name = elements[0];
        aObj.Type = (ChestsType)toInt(elements[1]);
        aObj.UnlockTime = toInt(elements[2]);
        _chestUnlockInfoList.Add(aObj);
    }
    private void LoadChestCardInfo(string[] elements)
    {
        // Each row gives the number of cards for one chest type, kept in file order.
        mChestCardInfo aObj = new mChestCardInfo();
        aObj.ChestName = elements[0];
        aObj.Type = (ChestsType)toInt(elements[1]);
        aObj.CardsCount = toInt(elements[2]);
        _chestsCardInfoList.Add(aObj);
    }
    private void LoadStarterPackItem(string[] elements)
    {
        mStarterPack aObj = new mStarterPack();
        aObj.RoomId = toInt(elements[0]);
        aObj.CoinsCount = toInt(elements[1]);
        aObj.GemsCount = toInt(elements[2]);
        aObj.OfferXCount = toInt(elements[3]);
        aObj.ChestXCount = toInt(elements[4]);
        aObj.PackChestType = (ChestsType)toInt(elements[5]);
        aObj.ExpireTimeRequired = toInt(elements[6]);
        // Price and bundle name are kept as the raw cell text; no number conversion is applied.
        aObj.PriceValue = elements[7];
        aObj.BundleName = elements[8];
        _starterPacksList.Add(aObj);
    } 
    private void LoadEngineInfo(string[] elements)
    {
        mEngineInfo aObj = new mEngineInfo();
        // Cell 0 is not read. The probabilities start at cell 1, so a row needs at least 27 cells.
        aObj.MissingReverseWordProbability = toInt(elements[1]);
        aObj.MissingWordWithSProbability = toInt(elements[2]);
        aObj.MissingCommonWords2Probability = toInt(elements[3]);
        aObj.MissingCommonWords3Probability = toInt(elements[4]);
        aObj.MissingCommonWords4Probability = toInt(elements[5]);
        aObj.MissingCommonWords5Probability = toInt(elements[6]);
        aObj.MissingCommonWords6Probability = toInt(elements[7]);
        aObj.MissingCommonWords7Probability = toInt(elements[8]);
        aObj.MissingCommonWords8Probability = toInt(elements[9]);
        aObj.MissingCommonWords9PlusProbability = toInt(elements[10]);
        aObj.Missing2WordsProbability = toInt(elements[11]);
        aObj.Missing3WordsProbability = toInt(elements[12]);
        aObj.Missing4WordsProbability = toInt(elements[13]);
        aObj.Missing5WordsProbability = toInt(elements[14]);
        aObj.Missing6WordsProbability = toInt(elements[15]);
        aObj.Missing7WordsProbability = toInt(elements[16]);
        aObj.Missing8WordsProbability = toInt(elements[17]);
        aObj.Missing9PlusWordsProbability = toInt(elements[18]);
        aObj.Words2Probability = toInt(elements[19]);
        aObj.Words3Probability = toInt(elements[20]);
        aObj.Words4Probability = toInt(elements[21]);
        aObj.Words5Probability = toInt(elements[22]);
        aObj.Words6Probability = toInt(elements[23]);
        aObj.Words7Probability = toInt(elements[24]);
        aObj.Words8Probability = toInt(elements[25]);
        aObj.Words9PlusProbability = toInt(elements[26]);
        _engineInfoList.Add(aObj);
    }
    private void LoadRoomsAIInfo(string[] elements)
    {
        mRoomAIInfo aObj = new mRoomAIInfo();
        aObj.RoomID = toInt(elements[0]);
        aObj.MinimumLetters = toInt(elements[1]);
        aObj.MaximumLetters = toInt(elements[2]);
        // Letter bounds are integers and the multiplier is parsed as a float with invariant
        // culture.
        aObj.Multiplier = toFloat(elements[3]);
        _roomAIInfo.Add(aObj);
    }
    private void LoadFiendsPropsItems(string[] elements)
    {
        mFiendPropItem aObj = new mFiendPropItem();
        aObj.PropType = (PropType)toInt(elements[0]);
        aObj.ItemID = toInt(elements[1]);
        aObj.UnlockType = (PropUnlockType)toInt(elements[2]);
        aObj.UnlockValue = toInt(elements[3]);
        aObj.PriceType = (InappType)toInt(elements[4]);
        aObj.Price = toInt(elements[5]);
        // Purchase state is not read from the file; every prop starts as not purchased after each
        // load.
        aObj.IsPurchased = false;
        _fiendPropItemList.Add(aObj);
    }
}
