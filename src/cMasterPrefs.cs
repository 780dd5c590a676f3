/*
 * Keeps the player's profile, settings, stats and inventory in a singleton backed by cPlayerPrefs,
 * and caches each value in a field once it has been read. Open must run before any other member,
 * because every getter and setter goes through the _playerPrefs reference it sets. Scalar
 * properties use a sentinel (-1 or "STRING_NOT_INITILIZED") to mean "not read yet": the first get
 * loads the value from storage and each set writes storage at once. List properties load when
 * their cached list is empty and are stored as a count key plus one key per index or id. Several
 * defaults come from cEconomyReader, and a few setters also push the new value to cPlayfabServer.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Linq;
using PlayFab.ClientModels;

/// <summary>
/// Every property here goes through the shared _playerPrefs instance, so Open has to be called
/// before anything else. Once a scalar has been loaded, its cached field is the value callers see;
/// a write to storage made elsewhere, through cPlayerPrefs directly, is not picked up.
/// </summary>
public class cMasterPrefs : Singleton<cMasterPrefs>{

    /// <summary>
    /// Left null until PendingPurchase is first read. The getter tests for null, not for an empty
    /// list, so an empty loaded list is kept and storage is not read again.
    /// </summary>
    private List<mStoreRecipt> _pendingPurchase;

    /// <summary>
    /// Set only by Open; every getter and setter below dereferences it.
    /// </summary>
    private cPlayerPrefs _playerPrefs;
    /// <summary>
    /// For string fields, "STRING_NOT_INITILIZED" means "not read from storage yet". Getters whose
    /// storage default is string.Empty hold their value after the first read. Getters whose storage
    /// default is the sentinel itself go back to storage on each read until a real value has been
    /// stored.
    /// </summary>
    private string _playerName = "STRING_NOT_INITILIZED";
    private string _userId = "STRING_NOT_INITILIZED";
    /// <summary>
    /// For int fields, -1 means "not read yet". If the stored value is itself -1, the getter reads
    /// storage again on every access, because the cached field still looks unread.
    /// </summary>
    private int _totalCoins = -1;
    private int _totalWords = -1;
    private int _totalGems = -1;
    private int _hackAttempted = -1;
    private int _playerXP = -1;
    private int _trophies = -1;
    private int _playerLevel = -1;
    private int _canvasName = -1;
    private int _gamesWon = -1;
    private int _gamesLost = -1;
    private int _gamesDraw = -1;
    private int _championshipsWon = -1;
    private int _tournamentsWon = -1;
    private int _totalWinningCoins = -1;
    private int _totalAIGames = -1;
    private int _winningStreak = -1;
    private int _currentWinningStreak = -1;
    private int _checkmateWins = -1;
    private int _totalGames = -1;
    private int _winPercentage = -1;
    private int _maxPoints = -1;
    private string _longestWord = "STRING_NOT_INITILIZED";
    private int _accuracy = -1;
    private int _highestPointWord = -1;
    private int _wrongWordsCount = -1;
    private int _correctWordsCount = -1;
    private string _pictureURL = "STRING_NOT_INITILIZED";
    /// <summary>
    /// For list fields, an empty list means "not loaded". So a list that is genuinely empty is
    /// reloaded from storage on each access to its property.
    /// </summary>
    private List<mAIOpponent> _aiOpponents = new List<mAIOpponent>();
    private List<int> _purchasedChatPacks = new List<int>();
    private List<string> _facebookInviteFriendIds = new List<string>();
    private int _currentChessSetID = -1;
    private int _opponentProfilePicIndex = -1;
    private int _photonServerTime = -1;
    private string _playerPlayFabID = "STRING_NOT_INITILIZED";
    private List<mChest> _chestList = new List<mChest>();
    private List<mCard> _cardList = new List<mCard>();
    private List<mFiendPropItem> _propItemList = new List<mFiendPropItem>();
    private List<mStarterPack> _packsList = new List<mStarterPack>();
    private List<mChest> _pendingChestsList = new List<mChest>();
    private int _pendingCrownChestWordsCount = -1;
    private List<int> _pendingVictoryChestRoomIDs = new List<int>();
    private List<ChestsType> _pendingVictoryChestType = new List<ChestsType>();
    private List<mBattleLog> _battleLogsList = new List<mBattleLog>();
    /// <summary>
    /// The bool settings below are re-read from storage on every get, so these initial values only
    /// matter until the first read.
    /// </summary>
    private bool _music = true;
    private bool _sfx = true;
    private bool _vibration = true;
    private bool _notification = true;    
    private bool _gameMode3D = true;
    private int _gameType = -1;
    private int _currentChestDropIndex = -1;

    private bool _ignoreChat = false;
    private bool _isTutorialCompleted = false;
    private bool _isFacebookRewardGiven = false;
    private bool _isFacebookLoggedIn = false;
    private int _facebookInviteCount = 0;

    private bool _rateUsCompleted = false;
    private string _facebookID = "STRING_NOT_INITILIZED";
    private string _facebookName = "STRING_NOT_INITILIZED";
    private string _facebookPictureURL = "STRING_NOT_INITILIZED";
    private int _rateUsVictoriesCount = -1;
    private int _rateUsUnlockRoomsCount = -1;
    private int _playerLetterScoreIndex = -1;
    private List<int> _playerLetterScore = new List<int>();
    private int _headwearIndex = -1;
    private int _eyewearIndex = -1;
    private int _neckwearIndex = -1;
    private int _fiendIndex = -1;
    /// <summary>
    /// Fixed number of board letters saved and loaded for each battle log. SaveBattleLog indexes
    /// BoardLetters[0..15], so every saved log must carry at least 16 letters.
    /// </summary>
    private int boardLettersCount = 16;


    /// <summary>
    /// Must run before any property or method here; until it does, _playerPrefs is null and every
    /// access throws.
    /// </summary>
    public void Open(){
        _playerPrefs = Singleton<cPlayerPrefs>.Instance;
    }

    public void Close() { }

    /// <summary>
    /// The int properties that follow share one pattern. The get loads the stored value once, using
    /// the given default when the key is absent, and the set updates both the field and storage.
    /// Example: with nothing stored, the first read of this property returns 0 and caches it;
    /// setting 3 then writes 3 under its key.
    /// </summary>
    public int CurrentChestDropIndex{
        get{
            if (_currentChestDropIndex == -1){
                _currentChestDropIndex = _playerPrefs.GetInt("KEY_CURRENT_CHEST_DROP_INDEX", 0);
            }
            return _currentChestDropIndex;
        }
        set{
            _currentChestDropIndex = value;
            _playerPrefs.SetInt("KEY_CURRENT_CHEST_DROP_INDEX", _currentChestDropIndex);
        }
    }

    /// <summary>
    /// Storage falls back to the sentinel here, so while no id has been saved this getter reads
    /// storage on every call and returns "STRING_NOT_INITILIZED". Callers can compare against that
    /// string to detect a missing id.
    /// </summary>
    public string PlayerPlayFabID{
        get{
            if (_playerPlayFabID.Equals("STRING_NOT_INITILIZED")){
                _playerPlayFabID = _playerPrefs.GetString("KEY_PLAYER_PLAYFAB_ID", "STRING_NOT_INITILIZED");
            }
            return _playerPlayFabID;
        }
        set{
            _playerPlayFabID = value;
            _playerPrefs.SetString("KEY_PLAYER_PLAYFAB_ID", _playerPlayFabID);
        }
    }

    /// <summary>
    /// Returns the live cached list. Changes made straight to that list are only stored once
    /// SavePendingPurchases runs, directly, through this setter or through the Add/Remove helpers.
    /// </summary>
    public List<mStoreRecipt> PendingPurchase{
        get{
            if (_pendingPurchase == null){
                _pendingPurchase = GetPendingPurchase();
            }
            return _pendingPurchase;
        }
        set{
            _pendingPurchase = value;
            SavePendingPurchases (_pendingPurchase);
        }
    }

    /// <summary>
    /// Like PlayerPlayFabID, the three Facebook string getters fall back to the sentinel, so until
    /// a value is stored they return "STRING_NOT_INITILIZED" and check storage again on each read.
    /// </summary>
    public string FacebookID
    {
        get
        {
            if (_facebookID.Equals("STRING_NOT_INITILIZED"))
            {
                _facebookID = _playerPrefs.GetString("KEY_PLAYER_FACEBOOK_ID", "STRING_NOT_INITILIZED");
            }
            return _facebookID;
        }
        set
        {
            _facebookID = value;
            _playerPrefs.SetString("KEY_PLAYER_FACEBOOK_ID", _facebookID);
        }
    }

    public string FacebookName
    {
        get
        {
            if (_facebookName.Equals("STRING_NOT_INITILIZED"))
            {
                _facebookName = _playerPrefs.GetString("KEY_PLAYER_FACEBOOK_NAME", "STRING_NOT_INITILIZED");
            }
            return _facebookName;
        }
        set
        {
            _facebookName = value;
            _playerPrefs.SetString("KEY_PLAYER_FACEBOOK_NAME", _facebookName);
        }
    }

    public string FacebookPictureURL
    {
        get
        {
            if (_facebookPictureURL.Equals("STRING_NOT_INITILIZED"))
            {
                _facebookPictureURL = _playerPrefs.GetString("KEY_PLAYER_FACEBOOK_PICTURE_URL", "STRING_NOT_INITILIZED");
            }
            return _facebookPictureURL;
        }
        set
        {
            _facebookPictureURL = value;
            _playerPrefs.SetString("KEY_PLAYER_FACEBOOK_PICTURE_URL", _facebookPictureURL);
        }
    }

    /// <summary>
    /// Falls back to string.Empty, so after the first read the value stays cached even when no name
    /// was ever saved.
    /// </summary>
    public string PlayerName{
        get{
            if(_playerName.Equals("STRING_NOT_INITILIZED"))
            {
                _playerName = _playerPrefs.GetString("KEY_PLAYER_NAME", string.Empty);
            }
            return _playerName;
        }
        set{
            _playerName = value; 
            _playerPrefs.SetString("KEY_PLAYER_NAME", _playerName);

            // Each rename is saved locally first and then sent to the PlayFab display name through
            // cPlayfabServer, so the server call sees the updated local value.
            Singleton<cPlayfabServer>.Instance.UpdateUserTitleDisplayName();
        }
    }
 
    /// <summary>
    /// A new player with no stored coins starts with cEconomyReader.DefaultCoin rather than 0. That
    /// default is only used while the key is absent.
    /// </summary>
    public int TotalCoins{
        get{
            if(_totalCoins == -1){ 
                _totalCoins = _playerPrefs.GetInt("KEY_TOTAL_COINS", Singleton<cEconomyReader>.Instance.DefaultCoin);    //Coins
            }
            return _totalCoins;
        }
        set{
            _totalCoins = value;
            _playerPrefs.SetInt("KEY_TOTAL_COINS", _totalCoins);
        }
    }

    public int TotalWords
    {
        get
        {
            if (_totalWords == -1)
            {
                _totalWords = _playerPrefs.GetInt("KEY_TOTAL_WORDS", 0);
            }
            return _totalWords;
        }
        set
        {
            _totalWords = value;
            _playerPrefs.SetInt("KEY_TOTAL_WORDS", _totalWords);
        }
    }

    public int TotalGames
    {
        get
        {
            if (_totalGames == -1)
            {
                _totalGames = _playerPrefs.GetInt("KEY_TOTAL_GAMES", 0);
            }
            return _totalGames;
        }
        set
        {
            _totalGames = value;
            _playerPrefs.SetInt("KEY_TOTAL_GAMES", _totalGames);
        }
    }


    public int WinPercentage
    {
        get
        {
            if (_winPercentage == -1)
            {
                _winPercentage = _playerPrefs.GetInt("KEY_WIN_PERCENTAGE", 0);
            }
            return _winPercentage;
        }
        set
        {
            _winPercentage = value;
            _playerPrefs.SetInt("KEY_WIN_PERCENTAGE", _winPercentage);
        }
    }


    public int MaxPoints
    {
        get
        {
            if (_maxPoints == -1)
            {
                _maxPoints = _playerPrefs.GetInt("KEY_MAXIMUM_POINTS", 0);
            }
            return _maxPoints;
        }
        set
        {
            _maxPoints = value;
            _playerPrefs.SetInt("KEY_MAXIMUM_POINTS", _maxPoints);
        }
    }


    public string LongestWord
    {
        get
        {
            if (_longestWord == "STRING_NOT_INITILIZED")
            {
                _longestWord = _playerPrefs.GetString("KEY_LONGEST_WORD", string.Empty);
            }
            return _longestWord;
        }
        set
        {
            _longestWord = value;
            _playerPrefs.SetString("KEY_LONGEST_WORD", _longestWord);
        }
    }


    public int Accuracy
    {
        get
        {
            if (_accuracy == -1)
            {
                _accuracy = _playerPrefs.GetInt("KEY_ACCURACY", 0);
            }
            return _accuracy;
        }
        set
        {
            _accuracy = value;
            _playerPrefs.SetInt("KEY_ACCURACY", _accuracy);
        }
    }

    public int HighestPointWord
    {
        get
        {
            if (_highestPointWord == -1)
            {
                _highestPointWord = _playerPrefs.GetInt("KEY_FAVORITE_WORD", 0);
            }
            return _highestPointWord;
        }
        set
        {
            _highestPointWord = value;
            _playerPrefs.SetInt("KEY_FAVORITE_WORD", _highestPointWord);
        }
    }


    public int WrongWordsCount
    {
        get
        {
            if (_wrongWordsCount == -1)
            {
                _wrongWordsCount = _playerPrefs.GetInt("KEY_WRONG_WORD", 0);
            }
            return _wrongWordsCount;
        }
        set
        {
            _wrongWordsCount = value;
            _playerPrefs.SetInt("KEY_WRONG_WORD", _wrongWordsCount);
        }
    }


    public int CorrectWordsCount
    {
        get
        {
            if (_correctWordsCount == -1)
            {
                _correctWordsCount = _playerPrefs.GetInt("KEY_CORRECT_WORD", 0);
            }
            return _correctWordsCount;
        }
        set
        {
            _correctWordsCount = value;
            _playerPrefs.SetInt("KEY_CORRECT_WORD", _correctWordsCount);
        }
    }

    public int CurrentChessSetID
    {
        get
        {
            if (_currentChessSetID == -1){
                // Falls back to 1 rather than 0, so a player with no stored choice gets chess set
                // 1.
                _currentChessSetID = _playerPrefs.GetInt("KEY_CURRENT_CHESS_SET_ID", 1);    //Default chess set ID
            }
            return _currentChessSetID;
        }
        set
        {
            _currentChessSetID = value;
            _playerPrefs.SetInt("KEY_CURRENT_CHESS_SET_ID", _currentChessSetID);
        }
    }

    public int OpponentRandomProfilePicIndex
    {
        get
        {
            if (_opponentProfilePicIndex == -1){
                _opponentProfilePicIndex = _playerPrefs.GetInt("KEY_OPP_PROFILE_PIC_INDEX", 0);
            }
            return _opponentProfilePicIndex;
        }
        set
        {
            _opponentProfilePicIndex = value;
            _playerPrefs.SetInt("KEY_OPP_PROFILE_PIC_INDEX", _opponentProfilePicIndex);
        }
    }

    
    /// <summary>
    /// Same pattern as TotalCoins: the starting balance comes from cEconomyReader.DefaultGems while
    /// no gems value has been stored.
    /// </summary>
    public int TotalGems{
        get{
            if(_totalGems == -1){ 
                _totalGems = _playerPrefs.GetInt("KEY_TOTAL_GEMS", Singleton<cEconomyReader>.Instance.DefaultGems);    //Gems
            }
            return _totalGems;
        }
        set{
            _totalGems = value;
            _playerPrefs.SetInt("KEY_TOTAL_GEMS", _totalGems);
        }
    }

    
    public int HackAttempted{
        get{
            if(_hackAttempted == -1){ 
                _hackAttempted = _playerPrefs.GetInt("KEY_HACK_ATTEMPTED", 0);
            }
            return _hackAttempted;
        }
        set{
            _hackAttempted = value;
            _playerPrefs.SetInt("KEY_HACK_ATTEMPTED", _hackAttempted);
        }
    }
    
    public int PlayerXP{
        get{
            if(_playerXP == -1){ 
                _playerXP = _playerPrefs.GetInt("KEY_PLAYER_XP", 0);    //XP
            }
            return _playerXP;
        }
        set{
            _playerXP = value;
            _playerPrefs.SetInt("KEY_PLAYER_XP", _playerXP);
        }
    }
    
    public int Trophies{
        get{
            if(_trophies == -1){ 
                _trophies = _playerPrefs.GetInt("KEY_PLAYER_TROPHIES", 0);  
            }
            return _trophies;
        }
        set{
            _trophies = value;
            _playerPrefs.SetInt("KEY_PLAYER_TROPHIES", _trophies);

            // Saved locally first, then sent to the server, so a failure on the server call does
            // not undo the local change.
            Singleton<cPlayfabServer>.Instance.UpdateUserTrophies(_trophies);
        }
    }
    
    public int PlayerLevel{
        get{
            if(_playerLevel == -1){ 
                // Players start at level 1 when nothing is stored. The setter below also sends
                // every level change to cPlayfabServer.
                _playerLevel = _playerPrefs.GetInt("KEY_PLAYER_LEVEL", 1); //Default  
            }
            return _playerLevel;
        }
        set{
            _playerLevel = value;
            _playerPrefs.SetInt("KEY_PLAYER_LEVEL", _playerLevel);

            Singleton<cPlayfabServer>.Instance.UpdateUserLevel(_playerLevel);
        }
    }

    /// <summary>
    /// An empty cached list triggers LoadAIOpponents, which may re-randomise trophies and save.
    /// Reading this property can therefore write to storage.
    /// </summary>
    public List<mAIOpponent> AIOpponent{
        get{
            if(_aiOpponents.Count == 0) { LoadAIOpponents(); }
            return _aiOpponents;
        }
        set{
            _aiOpponents = value;
            SaveAIOpponents();
        }
    }

    /// <summary>
    /// LoadChatPacks appends to the current list without clearing it, and it is only called while
    /// that list is empty, so loading never doubles entries.
    /// </summary>
    public List<int> PurchasedChatPacks{
        get{
            if (_purchasedChatPacks.Count == 0) { LoadChatPacks(); }
            return _purchasedChatPacks;
        }
        set{
            _purchasedChatPacks = value;
            SaveChatPacks();
        }
    }

    public List<string> FacebookInviteFriendIds
    {
        get{
            if (_facebookInviteFriendIds.Count == 0) { LoadFacebookInviteFriendIds(); }
            return _facebookInviteFriendIds;
        }
        set{
            _facebookInviteFriendIds = value;
            SaveFacebookInviteFriendId();
        }
    }
    
    public int GamesWon{
        get{
            if(_gamesWon == -1){ 
                _gamesWon = _playerPrefs.GetInt("KEY_GAMES_WON", 0);
            }
            return _gamesWon;
        }
        set{
            _gamesWon = value;
            _playerPrefs.SetInt("KEY_GAMES_WON", _gamesWon);
        }
    }
    
    public int GamesLost{
        get{
            if(_gamesLost == -1){ 
                _gamesLost = _playerPrefs.GetInt("KEY_GAMES_LOST", 0);
            }
            return _gamesLost;
        }
        set{
            _gamesLost = value;
            _playerPrefs.SetInt("KEY_GAMES_LOST", _gamesLost);
        }
    }
    
    public int GamesDraw{
        get{
            if(_gamesDraw == -1){ 
                _gamesDraw = _playerPrefs.GetInt("KEY_GAMES_DRAW", 0);
            }
            return _gamesDraw;
        }
        set{
            _gamesDraw = value;
            _playerPrefs.SetInt("KEY_GAMES_DRAW", _gamesDraw);
        }
    }

    public int TotalWinningCoins{
        get{
            if(_totalWinningCoins == -1){ 
                _totalWinningCoins = _playerPrefs.GetInt("KEY_TOTAL_WINNING_COINS", 0);
            }
            return _totalWinningCoins;
        }
        set{
            _totalWinningCoins = value;
            _playerPrefs.SetInt("KEY_TOTAL_WINNING_COINS", _totalWinningCoins);
        }
    }
    
    public int ChampionshipsWon{
        get{
            if(_championshipsWon == -1){ 
                _championshipsWon = _playerPrefs.GetInt("KEY_CHAMPIONSHIPS_WON", 0);
            }
            return _championshipsWon;
        }
        set{
            _championshipsWon = value;
            _playerPrefs.SetInt("KEY_CHAMPIONSHIPS_WON", _championshipsWon);
        }
    }

    public int TournamentWon{
        get{
            if(_tournamentsWon == -1){ 
                _tournamentsWon = _playerPrefs.GetInt("KEY_TOURNAMENTS_WON", 0);
            }
            return _tournamentsWon;
        }
        set{
            _tournamentsWon = value;
            _playerPrefs.SetInt("KEY_TOURNAMENTS_WON", _tournamentsWon);
        }
    }
    
    public int WinningStreaks{
        get{
            if(_winningStreak == -1){ 
                _winningStreak = _playerPrefs.GetInt("KEY_WINNING_STREAK", 0);
            }
            return _winningStreak;
        }
        set{
            _winningStreak = value;
            _playerPrefs.SetInt("KEY_WINNING_STREAK", _winningStreak);
        }
    }
    
    public int CurrentWinningStreak{
        get{
            if(_currentWinningStreak == -1){ 
                _currentWinningStreak = _playerPrefs.GetInt("KEY_CUR_WINNING_STREAK", 0);
            }
            return _currentWinningStreak;
        }
        set{
            _currentWinningStreak = value;
            _playerPrefs.SetInt("KEY_CUR_WINNING_STREAK", _currentWinningStreak);
        }
    }

    public string PictureURL{
        get{
            if(_pictureURL.Equals("STRING_NOT_INITILIZED")){
                _pictureURL = _playerPrefs.GetString("KEY_PICTURE_URL", string.Empty);
            }
            return _pictureURL;
        }
        set{
            _pictureURL = value;
            _playerPrefs.SetString("KEY_PICTURE_URL", _pictureURL);
        }
    }

    public int CheckMateWins
    {
        get
        {
            if (_checkmateWins == -1)
            {
                _checkmateWins = _playerPrefs.GetInt("KEY_CHECK_MATE_WINS", 0);
            }
            return _checkmateWins;
        }
        set
        {
            _checkmateWins = value;
            _playerPrefs.SetInt("KEY_CHECK_MATE_WINS", _checkmateWins);
        }
    }

    public int TotalAIGames
    {
        get
        {
            if (_totalAIGames == -1)
            {
                _totalAIGames = _playerPrefs.GetInt("KEY_TOTAL_AI_GAMES", 0);    
            }
            return _totalAIGames;
        }
        set
        {
            _totalAIGames = value;
            _playerPrefs.SetInt("KEY_TOTAL_AI_GAMES", _totalAIGames);
        }
    }

    public int PhotonServerTime
    {
        get
        {
            if (_photonServerTime == -1)
            {
                _photonServerTime = _playerPrefs.GetInt("KEY_SERVER_TIME", 0);
            }
            return _photonServerTime;
        }
        set
        {
            _photonServerTime = value;
            _playerPrefs.SetInt("KEY_SERVER_TIME", _photonServerTime);
        }
    }

    /// <summary>
    /// The bool properties read storage on every get and ignore the cached field. A value written
    /// to cPlayerPrefs elsewhere is therefore seen right away. Music, Sfx, Vibration and
    /// Notification default to true; the tutorial, Facebook, chat and rate-us flags default to
    /// false.
    /// </summary>
    public bool Music{
        get{
            _music = _playerPrefs.GetBool("KEY_MUSIC", true); 
            return _music;
        }
        set{
            _music = value;
            _playerPrefs.SetBool("KEY_MUSIC", _music);
        }
    }

    public bool IsTutorialCompleted {
        get{
            _isTutorialCompleted = _playerPrefs.GetBool("KEY_IS_TUTORIAL_COMPLETED", false);
            return _isTutorialCompleted;
        }
        set{
            _isTutorialCompleted = value;
            _playerPrefs.SetBool("KEY_IS_TUTORIAL_COMPLETED", _isTutorialCompleted);
        }
    }

    public bool IsFacebookLoggedIn{
        get{
            _isFacebookLoggedIn = _playerPrefs.GetBool("KEY_IS_FB_LOGGED_IN", false); 
            return _isFacebookLoggedIn;
        }
        set{
            _isFacebookLoggedIn = value;
            _playerPrefs.SetBool("KEY_IS_FB_LOGGED_IN", _isFacebookLoggedIn);
        }
    }

    public bool IsFacebookRewardGiven{
        get{
            _isFacebookRewardGiven = _playerPrefs.GetBool("KEY_FACEBOOK_REWARD_ON_LOGIN", false); 
            return _isFacebookRewardGiven;
        }
        set{
            _isFacebookRewardGiven = value;
            _playerPrefs.SetBool("KEY_FACEBOOK_REWARD_ON_LOGIN", _isFacebookRewardGiven);
        }
    }

    /// <summary>
    /// Unlike the other ints, this one is re-read from storage on every get instead of being cached
    /// behind the -1 sentinel.
    /// </summary>
    public int FacebookInviteCount{
        get{
            _facebookInviteCount = _playerPrefs.GetInt("KEY_FACEBOOK_INVITE_COUNT", 0); 
            return _facebookInviteCount;
        }
        set{
            _facebookInviteCount = value;
            _playerPrefs.SetInt("KEY_FACEBOOK_INVITE_COUNT", _facebookInviteCount);
        }
    }

    public bool Sfx{
        get{
            _sfx = _playerPrefs.GetBool("KEY_SFX", true);
            return _sfx;
        }
        set{
            _sfx = value;
            _playerPrefs.SetBool("KEY_SFX", _sfx);
        }
    }

    public bool Vibration{
        get{
            _vibration = _playerPrefs.GetBool("KEY_VIBRATION", true);
            return _vibration;
        }
        set{
            _vibration = value;
            _playerPrefs.SetBool("KEY_VIBRATION", _vibration);
        }
    }

    public bool IgnoreChat{
        get{
            _ignoreChat = _playerPrefs.GetBool("KEY_IGNORE_CHAT", false); 
            return _ignoreChat;
        }
        set{
            _ignoreChat = value;
            _playerPrefs.SetBool("KEY_IGNORE_CHAT", _ignoreChat);
        }
    }

    public bool Notification{
        get{
            _notification = _playerPrefs.GetBool("KEY_NOTIFICATION", true);
            return _notification;
        }
        set{
            _notification = value;
            _playerPrefs.SetBool("KEY_NOTIFICATION", _notification);
        }
    }

    /// <summary>
    /// The chest list getter and the other list getters below return the live list. In-place edits
    /// persist only after the matching save runs, through a setter or an Update method.
    /// </summary>
    public List<mChest> ChestList{
        get{
            if (_chestList.Count == 0) { LoadChests(); }
            return _chestList;
        }
        set{
            _chestList = value;
            SaveChests();
        }
    }

    public List<mCard> CardList{
        get{
            if (_cardList.Count == 0) { LoadCards(); }
            return _cardList;
        }
        set{
            _cardList = value;
            SaveCards();
        }
    }

    public List<mFiendPropItem> PropItemsList{
        get {
            if (_propItemList.Count == 0) { LoadPropItems(); }
            return _propItemList;
        }
        set{
            _propItemList = value;
            SavePropItems();
        }
    }

    public List<mStarterPack> PacksList{
        get{
            if (_packsList.Count == 0) { LoadStarterPacks(); }
            return _packsList;
        }
        set{
            _packsList = value;
            SavePacks();
        }
    }

    public List<mChest> PendingChestsList{
        get{
            if (_pendingChestsList.Count == 0) { LoadPendingChests(); }
            return _pendingChestsList;
        }
        set{
            _pendingChestsList = value;
            SavePendingChests();
        }
    }

    /// <summary>
    /// Holds the ring of up to five recent letter scores kept by UpdatePlayerScore. The setter
    /// rewrites the count and every entry.
    /// </summary>
    public List<int> PlayerLetterScore{
        get{
            if (_playerLetterScore.Count == 0) { LoadPlayerLetterScore(); }
            return _playerLetterScore;
        }
        set{
            _playerLetterScore = value;
            SavePlayerLetterScore();
        }
    }

    public int PlayerLetterScoreIndex{
        get { 
            if (_playerLetterScoreIndex == -1){
                _playerLetterScoreIndex = _playerPrefs.GetInt("KEY_PLAYER_LETTER_SCORE_INDEX", 0);
            }
            return _playerLetterScoreIndex;
        }
        set{
            _playerLetterScoreIndex = value;
            _playerPrefs.SetInt("KEY_PLAYER_LETTER_SCORE_INDEX", _playerLetterScoreIndex);
        }
    }

    /// <summary>
    /// The three wear indexes default to -1 in storage, which matches the unread sentinel. While
    /// nothing is stored, each get reads storage again and returns -1.
    /// </summary>
    public int EyewearIndex
    {
        get
        {
            if (_eyewearIndex == -1)
            {
                _eyewearIndex = _playerPrefs.GetInt("KEY_EYEWEAR_INDEX", -1);    //Player Eyewear
            }
            return _eyewearIndex;
        }
        set
        {
            _eyewearIndex = value;
            _playerPrefs.SetInt("KEY_EYEWEAR_INDEX", _eyewearIndex);
        }
    }

    public int NeckwearIndex
    {
        get
        {
            if (_neckwearIndex == -1)
            {
                _neckwearIndex = _playerPrefs.GetInt("KEY_NECKWEAR_INDEX", -1);    //Player Neckwear
            }
            return _neckwearIndex;
        }
        set
        {
            _neckwearIndex = value;
            _playerPrefs.SetInt("KEY_NECKWEAR_INDEX", _neckwearIndex);
        }
    }

    public int HeadwearIndex
    {
        get
        {
            if (_headwearIndex == -1)
            {
                _headwearIndex = _playerPrefs.GetInt("KEY_HEADWEAR_INDEX", -1);    //Player Headwear
            }
            return _headwearIndex;
        }
        set
        {
            _headwearIndex = value;
            _playerPrefs.SetInt("KEY_HEADWEAR_INDEX", _headwearIndex);
        }
    }


    /// <summary>
    /// Unlike the wear indexes, this falls back to 0, so a player with no stored choice gets fiend
    /// index 0.
    /// </summary>
    public int FiendIndex
    {
        get
        {
            if (_fiendIndex == -1)
            {
                _fiendIndex = _playerPrefs.GetInt("KEY_FIEND_INDEX", 0);    //Player Fiend
            }
            return _fiendIndex;
        }
        set
        {
            _fiendIndex = value;
            _playerPrefs.SetInt("KEY_FIEND_INDEX", _fiendIndex);
        }
    }


    public List<mBattleLog> BattleLogList{
        get{
            if (_battleLogsList.Count == 0) { LoadBattleLogs(); }
            return _battleLogsList;
        }
        set{
            _battleLogsList = value;
            SaveBattleLogs();
        }
    }

    /// <summary>
    /// Rebuilds the AI opponent list from indexed keys, gives each opponent's trophies a random
    /// shift, and falls back to the economy defaults when nothing was stored. Fields with no stored
    /// key keep the value a fresh mAIOpponent starts with.
    /// </summary>
    public void LoadAIOpponents(){
        // The fallback for the count is the current list size, which is 0 when this is reached
        // through the AIOpponent getter. A direct call on a filled list would instead fall back to
        // that list's size.
        int opponentCount = _playerPrefs.GetInt("KEY_AI_OPPONENT_COUNT", _aiOpponents.Count);

        _aiOpponents = new List<mAIOpponent>();
        mAIOpponent aiOpponent = null;

        for (int i = 0; i < opponentCount; i++){
            aiOpponent = new mAIOpponent();

            aiOpponent.Name = _playerPrefs.GetString("KEY_AI_OPPONENT_NAME" + i, aiOpponent.Name);
            aiOpponent.ID = _playerPrefs.GetString("KEY_AI_OPPONENT_ID" + i, aiOpponent.ID);
            aiOpponent.Level = _playerPrefs.GetInt("KEY_AI_OPPONENT_LEVEL" + i, aiOpponent.Level);
            aiOpponent.Trophies = _playerPrefs.GetInt("KEY_AI_OPPONENT_TROPHIES" + i, aiOpponent.Trophies);
            aiOpponent.GamesWon = _playerPrefs.GetInt("KEY_AI_OPPONENT_WON" + i, aiOpponent.GamesWon);
            aiOpponent.GamesLost = _playerPrefs.GetInt("KEY_AI_OPPONENT_LOST" + i, aiOpponent.GamesLost);
            aiOpponent.GamesDraw = _playerPrefs.GetInt("KEY_AI_OPPONENT_DRAW" + i, aiOpponent.GamesDraw);
            aiOpponent.Checkmate = _playerPrefs.GetInt("KEY_AI_OPPONENT_CHECKMATE" + i, aiOpponent.Checkmate);
            aiOpponent.WinningStreak = _playerPrefs.GetInt("KEY_AI_OPPONENT_STREAK" + i, aiOpponent.WinningStreak);                

            _aiOpponents.Add(aiOpponent);           
        }

        // Runs on every load, before the fallback check, and saves its result. Stored trophies
        // therefore drift a little each time the list is loaded. When nothing was stored the list
        // is empty here, so the call only writes a count of 0.
        RandomizeAIOpponentTrophies();

        // The defaults from cEconomyReader replace the list after the random step has run, so on
        // first use they are saved with their configured trophies, not randomised ones.
        if (opponentCount < 1){
            _aiOpponents = Singleton<cEconomyReader>.Instance.AIOpponentList;
            SaveAIOpponents();
        }
    }

    /// <summary>
    /// Moves each opponent's trophies to a random value near the current one and saves the whole
    /// list.
    /// </summary>
    private void RandomizeAIOpponentTrophies()
    {
        for (int i = 0; i < _aiOpponents.Count; i++)
        {
            // UnityEngine.Random.Range with ints includes the lower bound and excludes the upper
            // one. Example: 1000 trophies becomes a value from 950 to 1049.
            _aiOpponents[i].Trophies = UnityEngine.Random.Range(_aiOpponents[i].Trophies - 50, _aiOpponents[i].Trophies + 50);
        }
        SaveAIOpponents();
    }


    /// <summary>
    /// Writes the count, then nine keys per opponent under suffix i. If the list shrinks,
    /// higher-index keys stay in storage, but the count keeps them from being loaded again.
    /// </summary>
    private void SaveAIOpponents(){
        _playerPrefs.SetInt("KEY_AI_OPPONENT_COUNT", _aiOpponents.Count);
        mAIOpponent aiOpponent = null;

        for (int i = 0; i < _aiOpponents.Count; i++){
            aiOpponent = _aiOpponents[i];

            _playerPrefs.SetInt("KEY_AI_OPPONENT_TROPHIES" + i, aiOpponent.Trophies);
            _playerPrefs.SetInt("KEY_AI_OPPONENT_LEVEL" + i, aiOpponent.Level);
            _playerPrefs.SetString("KEY_AI_OPPONENT_NAME" + i, aiOpponent.Name);
            _playerPrefs.SetString("KEY_AI_OPPONENT_ID" + i, aiOpponent.ID);
            _playerPrefs.SetInt("KEY_AI_OPPONENT_WON" + i, aiOpponent.GamesWon);
            _playerPrefs.SetInt("KEY_AI_OPPONENT_LOST" + i, aiOpponent.GamesLost);
            _playerPrefs.SetInt("KEY_AI_OPPONENT_DRAW" + i, aiOpponent.GamesDraw);
            _playerPrefs.SetInt("KEY_AI_OPPONENT_CHECKMATE" + i, aiOpponent.Checkmate);
            _playerPrefs.SetInt("KEY_AI_OPPONENT_STREAK" + i, aiOpponent.WinningStreak);  
        }
    }


    /// <summary>
    /// Replaces the opponent at the given position in the cached list and rewrites every opponent.
    /// The index must be below the current list count, or the list indexer throws.
    /// </summary>
    public void UpdateAIOpponent(mAIOpponent opponent, int index){
        _aiOpponents[index] = opponent;
        SaveAIOpponents();
    }


    /// <summary>
    /// Reads a count and then one int per index; a missing pack id falls back to 0.
    /// </summary>
    private void LoadChatPacks(){
        int count = _playerPrefs.GetInt("KEY_CHAT_PACK_COUNT", _purchasedChatPacks.Count);

        for (int i = 0; i < count; i++){
            _purchasedChatPacks.Add(_playerPrefs.GetInt("KEY_CHAT_PACK_ID" + i, 0));
        }
    }


    /// <summary>
    /// Skips ids that are already present, so a repeated purchase neither adds a duplicate nor
    /// triggers a save. This works on the cached field directly, so PurchasedChatPacks should have
    /// been read first for the stored packs to be included.
    /// </summary>
    public void AddChatPack(int chatPackId){
        if (!_purchasedChatPacks.Contains(chatPackId)) {
            _purchasedChatPacks.Add(chatPackId);
            SaveChatPacks();
        }
    }


    /// <summary>
    /// Public so callers that edit PurchasedChatPacks in place can store the result. It writes the
    /// count and then each id under its index.
    /// </summary>
    public void SaveChatPacks(){
        _playerPrefs.SetInt("KEY_CHAT_PACK_COUNT", _purchasedChatPacks.Count);
        for (int i = 0; i < _purchasedChatPacks.Count; i++){
            _playerPrefs.SetInt("KEY_CHAT_PACK_ID" + i, _purchasedChatPacks[i]);
        }
    }


    public void SavePendingPurchases(List<mStoreRecipt> storeRecipt)
    {
        //save the count of the pending purchase so it reteives the correct count
        _playerPrefs.SetInt("KEY_PENDING_PURCHASE_COUNT", storeRecipt.Count);

        //Save the key value pair of pending purchase
        for (int i = 0; i < storeRecipt.Count; i++)
        {
            _playerPrefs.SetString("KEY_RECIPT_IAP" + i, storeRecipt[i].Receipt);
            _playerPrefs.SetString("KEY_SIGNATURE_IAP" + i, storeRecipt[i].Signature);
            _playerPrefs.SetString("KEY_CURRENCY_CODE_IAP" + i, storeRecipt[i].CurrencyCode);
            // The price goes through an int key. GetPendingPurchase casts it back to uint, so a
            // value that fits in int comes back unchanged.
            _playerPrefs.SetInt("KEY_PURCHASE_PRICE_IAP" + i, (int)storeRecipt[i].PurchasePrice);
            _playerPrefs.SetString("KEY_PRODUCT_ID_IAP" + i, storeRecipt[i].ProductID);
        }
    }

    /// <summary>
    /// Builds a new list from the stored count and per-index keys. Missing strings come back empty
    /// and a missing price comes back as 0. Called by the PendingPurchase getter the first time it
    /// is read.
    /// </summary>
    public List<mStoreRecipt> GetPendingPurchase()
    {
        List<mStoreRecipt> purchaseList = new List<mStoreRecipt>();

        int purchaseCount = _playerPrefs.GetInt("KEY_PENDING_PURCHASE_COUNT", 0);

        mStoreRecipt storeRecipt = null;
        for (int i = 0; i < purchaseCount; i++)
        {
            storeRecipt = new mStoreRecipt();
            storeRecipt.Receipt = _playerPrefs.GetString("KEY_RECIPT_IAP" + i, string.Empty);
            storeRecipt.Signature = _playerPrefs.GetString("KEY_SIGNATURE_IAP" + i, string.Empty);
            storeRecipt.CurrencyCode = _playerPrefs.GetString("KEY_CURRENCY_CODE_IAP" + i, string.Empty);
            storeRecipt.PurchasePrice = (uint) _playerPrefs.GetInt("KEY_PURCHASE_PRICE_IAP" + i, 0);
            storeRecipt.ProductID = _playerPrefs.GetString("KEY_PRODUCT_ID_IAP" + i, string.Empty);
            purchaseList.Add(storeRecipt);
        }

        return purchaseList;
    }

    /// <summary>
    /// Reads through the PendingPurchase property so the stored list is loaded into
    /// _pendingPurchase before Add runs. Without that step, the field could still be null on first
    /// use.
    /// </summary>
    public void AddPendingPurchase(mStoreRecipt recipt)
    {
        // Duplicate detection uses List.Contains, so it depends on how mStoreRecipt defines
        // equality.
        if (!PendingPurchase.Contains(recipt))
        {
            _pendingPurchase.Add(recipt);
            SavePendingPurchases(_pendingPurchase);
        }
    }    

    /// <summary>
    /// Like AddPendingPurchase, this goes through the property first so the list is loaded, then
    /// rewrites every stored entry after removing the receipt.
    /// </summary>
    public void RemovePendingPurchase(mStoreRecipt recipt)
    {
        if (PendingPurchase.Contains(recipt))
        {
            _pendingPurchase.Remove(recipt);
            SavePendingPurchases(_pendingPurchase);
        }
    }

    /// <summary>
    /// Saving an empty list writes a count of 0. The old per-index keys stay in storage but are no
    /// longer read.
    /// </summary>
    public void RemoveAllPendingPurchases()
    {
        _pendingPurchase = new List<mStoreRecipt>();
        SavePendingPurchases(_pendingPurchase);
    }

    public int CanvasName{
        get{
            if(_canvasName == -1){
                _canvasName = _playerPrefs.GetInt("KEY_CANVAS_NAME", 0);
            }
            return _canvasName;
        }
        set{
            _canvasName = value;
            _playerPrefs.SetInt("KEY_CANVAS_NAME", _canvasName);
        }
    }

    /// <summary>
    /// Starts from the card list supplied by cEconomyReader, then overlays the stored level, score
    /// and card count for each card. Keys are built from CardId, not from the card's position, so
    /// order changes in the economy data do not mix up saved progress.
    /// </summary>
    public void LoadCards(){
        _cardList = Singleton<cEconomyReader>.Instance.CardList;
        for (int i = 0; i < _cardList.Count; i++){
            // Each stored value falls back to the card's current value. Example: card 7 with no
            // "KEY_LEVEL7" key keeps the level it came with from cEconomyReader.
            _cardList[i].Level = _playerPrefs.GetInt("KEY_LEVEL" + _cardList[i].CardId, _cardList[i].Level);
            _cardList[i].CurrentScore = _playerPrefs.GetFloat("KEY_CARD_SCORE" + _cardList[i].CardId, _cardList[i].CurrentScore);
            _cardList[i].NoOfCards = _playerPrefs.GetInt("KEY_CARDS_COUNT" + _cardList[i].CardId, _cardList[i].NoOfCards);
        }
    }


    /// <summary>
    /// No count key is written here, because loading always starts from cEconomyReader's list and
    /// looks cards up by id.
    /// </summary>
    public void SaveCards(){
        for (int i = 0; i < _cardList.Count; i++) {
            _playerPrefs.SetInt("KEY_LEVEL" + _cardList[i].CardId, _cardList[i].Level);
            _playerPrefs.SetFloat("KEY_CARD_SCORE" + _cardList[i].CardId, _cardList[i].CurrentScore);
            _playerPrefs.SetInt("KEY_CARDS_COUNT" + _cardList[i].CardId, _cardList[i].NoOfCards);
        }
    }


    private void SaveCard(mCard card){
        _playerPrefs.SetInt("KEY_LEVEL" + card.CardId, card.Level);
        _playerPrefs.SetFloat("KEY_CARD_SCORE" + card.CardId, card.CurrentScore);
        _playerPrefs.SetInt("KEY_CARDS_COUNT" + card.CardId, card.NoOfCards);
    }


    /// <summary>
    /// Finds every cached card whose CardId matches and copies five fields into it. Only Level,
    /// CurrentScore and NoOfCards reach storage through SaveCard; InitialScore and ScoreUpgrade
    /// change in memory only. This loops over the cached field, so CardList should have been read
    /// first, or there is nothing to match.
    /// </summary>
    public void UpdateCard(mCard card, int cardID){
        for (int i = 0; i < _cardList.Count; i++){
            if (_cardList[i].CardId == cardID){
                _cardList[i].InitialScore = card.InitialScore;
                _cardList[i].ScoreUpgrade = card.ScoreUpgrade;
                _cardList[i].Level = card.Level;
                _cardList[i].NoOfCards = card.NoOfCards;
                _cardList[i].CurrentScore = card.CurrentScore;

                SaveCard(_cardList[i]);
            }
        }
    }


    /// <summary>
    /// Starts from cEconomyReader's prop items and sets IsPurchased from a bool keyed by ItemID.
    /// Items with no stored key are marked not purchased.
    /// </summary>
    public void LoadPropItems(){
        _propItemList = Singleton<cEconomyReader>.Instance.FiendPropItemList;
        for (int i = 0; i < _propItemList.Count; i++){
            _propItemList[i].IsPurchased = _playerPrefs.GetBool("KEY_PROP_ID" + _propItemList[i].ItemID, false);
        }
    }


    public void SavePropItems(){
        for (int i = 0; i < _propItemList.Count; i++){
            _playerPrefs.SetBool("KEY_PROP_ID" + _propItemList[i].ItemID, _propItemList[i].IsPurchased);
        }
    }


    private void SavePropItem(mFiendPropItem propItem){
        _playerPrefs.SetBool("KEY_PROP_ID" + propItem.ItemID, propItem.IsPurchased);
    }


    /// <summary>
    /// Copies only IsPurchased onto the cached item with the same ItemID and saves that one key.
    /// PropItemsList should have been read first so the cached list is filled.
    /// </summary>
    public void UpdatePropItem(mFiendPropItem propItem){
        for (int i = 0; i < _propItemList.Count; i++){
            if (_propItemList[i].ItemID == propItem.ItemID){
                _propItemList[i].IsPurchased = propItem.IsPurchased;

                SavePropItem(_propItemList[i]);
            }
        }
    }


    /// <summary>
    /// On first run, creates and saves eight default chest slots. Otherwise it rebuilds the list
    /// from the stored count and per-index keys.
    /// </summary>
    public void LoadChests() {
        // When nothing is stored, the fallback count is the current list size, which is 0 when
        // this is reached from the ChestList getter.
        int chestCount = _playerPrefs.GetInt("KEY_CHESTS_COUNT", _chestList.Count);

        _chestList = new List<mChest>();

        // The default slots are positions 0–3 for two Free and two Crown chests, all locked, and
        // positions 4–7 for four empty Victory chests. chestCount stays below 1, so the loop below
        // does not run, and these defaults are what the list holds.
        if (chestCount < 1) {
            _chestList.Add(new mChest(mChest.ChestState.Lock, mChest.ChestType.Free, 0, kChest.FREE_CHEST_UNLOCK_TIME_REQUIRED)); //0
            _chestList.Add(new mChest(mChest.ChestState.Lock, mChest.ChestType.Free, 0, kChest.FREE_CHEST_UNLOCK_TIME_REQUIRED));//1
            _chestList.Add(new mChest(mChest.ChestState.Lock, mChest.ChestType.Crown, 0, kChest.CROWN_CHEST_UNLOCK_TIME_REQUIRED));//2
            _chestList.Add(new mChest(mChest.ChestState.Lock, mChest.ChestType.Crown, 0, kChest.CROWN_CHEST_UNLOCK_TIME_REQUIRED));//3
            _chestList.Add(new mChest(mChest.ChestState.Empty, mChest.ChestType.Victory, 1345342121, 50));//4
            _chestList.Add(new mChest(mChest.ChestState.Empty, mChest.ChestType.Victory, 1345342121, 50));//5
            _chestList.Add(new mChest(mChest.ChestState.Empty, mChest.ChestType.Victory, 1345342121, 50));//6
            _chestList.Add(new mChest(mChest.ChestState.Empty, mChest.ChestType.Victory, 1345342121, 50));//7

            // Slots 0 and 2 are skipped, so only the second Free chest (1) and the second Crown
            // chest (3) get an end time. Example: with the current epoch time T, slot 1 ends at T
            // + FREE_CHEST_UNLOCK_TIME_REQUIRED.
            int currentTime = Utils.GetCurrentEpochTime();
            for (int i = 0; i < _chestList.Count; i++) {
                if (i == 0 || i == 2) { continue; }

                if (_chestList[i].Type == mChest.ChestType.Free || _chestList[i].Type == mChest.ChestType.Crown){
                    _chestList[i].UnlockEndTime = currentTime + _chestList[i].UnlockTimeRequired;
                }
            }
            SaveChests();
        }

        // Each field falls back to the value a fresh mChest starts with. Enum fields are stored as
        // their names and parsed back with Enum.Parse, which throws if a stored name is not a
        // member of the enum.
        mChest chest = null;
        for (int i = 0; i < chestCount; i++) {
            chest = new mChest();

            chest.Type = (mChest.ChestType)Enum.Parse(typeof(mChest.ChestType), _playerPrefs.GetString("KEY_CHEST_TYPE" + i, chest.Type.ToString()));
            chest.State = (mChest.ChestState)Enum.Parse(typeof(mChest.ChestState), _playerPrefs.GetString("KEY_CHEST_STATE" + i, chest.State.ToString()));
            chest.Level = (mChest.ChestLevel)Enum.Parse(typeof(mChest.ChestLevel), _playerPrefs.GetString("KEY_CHEST_LEVEL" + i, chest.Level.ToString()));
            chest.UnlockEndTime = _playerPrefs.GetInt("KEY_CHEST_UNLOCK_END_TIME" + i, chest.UnlockEndTime);
            chest.UnlockTimeRequired = _playerPrefs.GetInt("KEY_CHEST_UNLOCK_TIME_REQUIRED" + i, chest.UnlockTimeRequired);
            chest.WordsCount = _playerPrefs.GetInt("KEY_CHEST_WORDS_COUNT" + i, chest.WordsCount);
            chest.RoomId = _playerPrefs.GetInt("KEY_CHEST_ROOM_ID" + i, chest.RoomId);

            _chestList.Add(chest);
        }
    }

    /// <summary>
    /// Stores the count and seven keys per position. Enums are written as names, which LoadChests
    /// reads back with Enum.Parse.
    /// </summary>
    private void SaveChests() {
        _playerPrefs.SetInt("KEY_CHESTS_COUNT", _chestList.Count);

        mChest chest = null;

        for (int i = 0; i < _chestList.Count; i++) {
            chest = _chestList[i];

            _playerPrefs.SetString("KEY_CHEST_TYPE" + i, chest.Type.ToString());
            _playerPrefs.SetString("KEY_CHEST_STATE" + i, chest.State.ToString());
            _playerPrefs.SetString("KEY_CHEST_LEVEL" + i, chest.Level.ToString());
            _playerPrefs.SetInt("KEY_CHEST_UNLOCK_END_TIME" + i, chest.UnlockEndTime);
            _playerPrefs.SetInt("KEY_CHEST_UNLOCK_TIME_REQUIRED" + i, chest.UnlockTimeRequired);
            _playerPrefs.SetInt("KEY_CHEST_WORDS_COUNT" + i, chest.WordsCount);
            _playerPrefs.SetInt("KEY_CHEST_ROOM_ID" + i, chest.RoomId);
        }
    }

    /// <summary>
    /// Replaces the chest at the given index and rewrites every slot. The index must already exist
    /// in the cached list.
    /// </summary>
    public void UpdateChest(mChest chest, int index) {
        _chestList[index] = chest;
        SaveChests();
    }


    public int PendingCrownChestWordsCount{
        get{
            if (_pendingCrownChestWordsCount == -1){
                _pendingCrownChestWordsCount = _playerPrefs.GetInt("KEY_PENDING_CROWN_CHEST_WORDS_COUNT", 0);
            }
            return _pendingCrownChestWordsCount;
        }
        set{
            _pendingCrownChestWordsCount = value;
            _playerPrefs.SetInt("KEY_PENDING_CROWN_CHEST_WORDS_COUNT", _pendingCrownChestWordsCount);
        }
    }

    /// <summary>
    /// Loads lazily inside the getter: the stored count, then one room id per index, with 1 as the
    /// fallback for a missing id. The setter replaces the list and stores its count and every
    /// entry.
    /// </summary>
    public List<int> PendingVictoryChestRoomIDs
    {
        get
        {
            if (_pendingVictoryChestRoomIDs.Count == 0)
            {
                int count = _playerPrefs.GetInt("KEY_PENDING_VICTORY_CHEST_ROOM_IDS_COUNT", 0);
                for (int i = 0; i < count; i++)
                {
                    int roomId = _playerPrefs.GetInt("KEY_PENDING_VICTORY_CHEST_ROOM_ID_" + i, 1);
                    _pendingVictoryChestRoomIDs.Add(roomId);
                }
            }
            return _pendingVictoryChestRoomIDs;
        }
        set
        {
            _pendingVictoryChestRoomIDs = value;
            _playerPrefs.SetInt("KEY_PENDING_VICTORY_CHEST_ROOM_IDS_COUNT", _pendingVictoryChestRoomIDs.Count);
            for (int i = 0; i < _pendingVictoryChestRoomIDs.Count; i++)
            {
                _playerPrefs.SetInt("KEY_PENDING_VICTORY_CHEST_ROOM_ID_" + i, _pendingVictoryChestRoomIDs[i]);
            }
        }
    }

    /// <summary>
    /// Same layout as PendingVictoryChestRoomIDs, but entries are stored as ChestsType names. A
    /// missing entry falls back to Silver.
    /// </summary>
    public List<ChestsType> PendingVictoryChestType
    {
        get
        {
            if (_pendingVictoryChestType.Count == 0)
            {
                int count = _playerPrefs.GetInt("KEY_PENDING_VICTORY_CHEST_TYPE_COUNT", 0);
                for (int i = 0; i < count; i++)
                {
                    ChestsType chestType = (ChestsType)Enum.Parse(typeof(ChestsType), _playerPrefs.GetString("KEY_PENDING_VICTORY_CHEST_TYPE_" + i, ChestsType.Silver.ToString()));
                    _pendingVictoryChestType.Add(chestType);
                }
            }
            return _pendingVictoryChestType;
        }
        set
        {
            _pendingVictoryChestType = value;
            _playerPrefs.SetInt("KEY_PENDING_VICTORY_CHEST_TYPE_COUNT", _pendingVictoryChestType.Count);
            for (int i = 0; i < _pendingVictoryChestType.Count; i++)
            {
                _playerPrefs.SetString("KEY_PENDING_VICTORY_CHEST_TYPE_" + i, _pendingVictoryChestType[i].ToString());
            }
        }
    }



    /// <summary>
    /// Mirrors LoadChests. When no count is stored, it takes cEconomyReader.StarterPacksList and
    /// saves it. The loop below then runs zero times, so that list is what remains.
    /// </summary>
    public void LoadStarterPacks() {
        int packCount = _playerPrefs.GetInt("KEY_PACKS_COUNT", _packsList.Count);


        _packsList = new List<mStarterPack>();

        if (packCount < 1) {
            _packsList = Singleton<cEconomyReader>.Instance.StarterPacksList;
            SavePacks();
        }

        mStarterPack starterPack = null;
        for (int i = 0; i < packCount; i++) {
            starterPack = new mStarterPack();

            // Each pack field falls back to the value a fresh mStarterPack starts with. The chest
            // type is stored as a ChestsType name and parsed back with Enum.Parse.
            starterPack.ExpireEndTime = _playerPrefs.GetInt("KEY_PACK_EXPIRE_END_TIME" + i, starterPack.ExpireEndTime);
            starterPack.ExpireTimeRequired = _playerPrefs.GetInt("KEY_PACK_EXPIRE_TIME_REQUIRED" + i, starterPack.ExpireTimeRequired);
            starterPack.RoomId = _playerPrefs.GetInt("KEY_PACK_ROOM_ID" + i, starterPack.RoomId);
            starterPack.OfferXCount = _playerPrefs.GetInt("KEY_PACK_OFFER_X_COUNT" + i, starterPack.OfferXCount);
            starterPack.CoinsCount = _playerPrefs.GetInt("KEY_PACK_COINS_COUNT" + i, starterPack.CoinsCount);
            starterPack.GemsCount = _playerPrefs.GetInt("KEY_PACK_GEMS_COUNT" + i, starterPack.GemsCount);
            starterPack.ChestXCount = _playerPrefs.GetInt("KEY_PACK_CHEST_X_COUNT" + i, starterPack.ChestXCount);
            starterPack.PackChestType = (ChestsType)Enum.Parse(typeof(ChestsType), _playerPrefs.GetString("KEY_PACK_CHEST_TYPE" + i, starterPack.PackChestType.ToString()));
            starterPack.PriceValue = _playerPrefs.GetString("KEY_PACK_PRICE_VALUE" + i, starterPack.PriceValue);
            starterPack.IsPurchased = _playerPrefs.GetBool("KEY_PACK_IS_PURCHASED" + i, starterPack.IsPurchased);
            starterPack.BundleName = _playerPrefs.GetString("KEY_PACK_BUNDLE_NAME" + i, starterPack.BundleName);

            _packsList.Add(starterPack);
        }
    }

    /// <summary>
    /// Writes the count and eleven keys per pack under its position. Load and save must use the
    /// same key names for a pack to come back intact.
    /// </summary>
    private void SavePacks() {
        _playerPrefs.SetInt("KEY_PACKS_COUNT", _packsList.Count);

        mStarterPack starterPack = null;

        for (int i = 0; i < _packsList.Count; i++) {
            starterPack = _packsList[i];

            _playerPrefs.SetInt("KEY_PACK_EXPIRE_END_TIME" + i, starterPack.ExpireEndTime);
            _playerPrefs.SetInt("KEY_PACK_EXPIRE_TIME_REQUIRED" + i, starterPack.ExpireTimeRequired);
            _playerPrefs.SetInt("KEY_PACK_ROOM_ID" + i, starterPack.RoomId);
            _playerPrefs.SetInt("KEY_PACK_OFFER_X_COUNT" + i, starterPack.OfferXCount);
            _playerPrefs.SetInt("KEY_PACK_COINS_COUNT" + i, starterPack.CoinsCount);
            _playerPrefs.SetInt("KEY_PACK_GEMS_COUNT" + i, starterPack.GemsCount);
            _playerPrefs.SetInt("KEY_PACK_CHEST_X_COUNT" + i, starterPack.ChestXCount);
            _playerPrefs.SetString("KEY_PACK_CHEST_TYPE" + i, starterPack.PackChestType.ToString());
            _playerPrefs.SetString("KEY_PACK_PRICE_VALUE" + i, starterPack.PriceValue);
            _playerPrefs.SetBool("KEY_PACK_IS_PURCHASED" + i, starterPack.IsPurchased);
            _playerPrefs.SetString("KEY_PACK_BUNDLE_NAME" + i, starterPack.BundleName);
        }
    }


    /// <summary>
    /// Replaces the pack at the given position and rewrites every pack. The index must be in range
    /// for the cached list.
    /// </summary>
    public void UpdatePack(mStarterPack pack, int index) {
        _packsList[index] = pack;
        SavePacks();
    }


    /// <summary>
    /// Loads only type, state, level and room id for each pending chest. Other mChest fields keep
    /// the values a fresh chest starts with. No defaults are created when nothing is stored.
    /// </summary>
    public void LoadPendingChests() {
        int chestCount = _playerPrefs.GetInt("KEY_PENDING_CHESTS_COUNT", _pendingChestsList.Count);

        _pendingChestsList = new List<mChest>();

        mChest chest = null;
        for (int i = 0; i < chestCount; i++) {
            chest = new mChest();

            chest.Type = (mChest.ChestType)Enum.Parse(typeof(mChest.ChestType), _playerPrefs.GetString("KEY_PENDING_CHEST_TYPE" + i, chest.Type.ToString()));
            chest.State = (mChest.ChestState)Enum.Parse(typeof(mChest.ChestState), _playerPrefs.GetString("KEY_PENDING_CHEST_STATE" + i, chest.State.ToString()));
            chest.Level = (mChest.ChestLevel)Enum.Parse(typeof(mChest.ChestLevel), _playerPrefs.GetString("KEY_PENDING_CHEST_LEVEL" + i, chest.Level.ToString()));
            chest.RoomId = _playerPrefs.GetInt("KEY_PENDING_CHEST_ROOM_ID" + i, chest.RoomId);

            _pendingChestsList.Add(chest);
        }
    }

    /// <summary>
    /// Writes only the four fields that LoadPendingChests reads back, under the
    /// "KEY_PENDING_CHEST_" prefix, which is separate from the main chest slots.
    /// </summary>
    private void SavePendingChests() {
        _playerPrefs.SetInt("KEY_PENDING_CHESTS_COUNT", _pendingChestsList.Count);

        mChest chest = null;

        for (int i = 0; i < _pendingChestsList.Count; i++) {
            chest = _pendingChestsList[i];

            _playerPrefs.SetString("KEY_PENDING_CHEST_TYPE" + i, chest.Type.ToString());
            _playerPrefs.SetString("KEY_PENDING_CHEST_STATE" + i, chest.State.ToString());
            _playerPrefs.SetString("KEY_PENDING_CHEST_LEVEL" + i, chest.Level.ToString());
            _playerPrefs.SetInt("KEY_PENDING_CHEST_ROOM_ID" + i, chest.RoomId);
        }
    }

    public void UpdatePendingChest(mChest chest, int index) {
        _pendingChestsList[index] = chest;
        SavePendingChests();
    }

    /// <summary>
    /// The count is stored under "KEY_INVITE_FRIENDS_LIST" itself, and the ids under that name with
    /// the index appended. Example: the first id goes under "KEY_INVITE_FRIENDS_LIST0".
    /// </summary>
    private void LoadFacebookInviteFriendIds(){
        int count = _playerPrefs.GetInt("KEY_INVITE_FRIENDS_LIST", _facebookInviteFriendIds.Count);

        for (int i = 0; i < count; i++){
            _facebookInviteFriendIds.Add(_playerPrefs.GetString("KEY_INVITE_FRIENDS_LIST" + i, string.Empty));
        }
    }

    /// <summary>
    /// Goes through the property so stored ids are loaded before the duplicate check. An id that is
    /// already present is neither added nor saved again.
    /// </summary>
    public void AddFacebookInviteFriendId(string friendId){
        if (!FacebookInviteFriendIds.Contains(friendId)) {
            _facebookInviteFriendIds.Add(friendId);
            SaveFacebookInviteFriendId();
        }
    }

    /// <summary>
    /// Checks each id against the growing list, so ids repeated inside friendIds are added only
    /// once. All additions are saved in one pass at the end, and only if something new was added.
    /// </summary>
    public void AddFacebookInviteFriendIdList(List<string> friendIds){
        bool isAdded = false;
        for(int i = 0; i < friendIds.Count; i++){
            if (!FacebookInviteFriendIds.Contains(friendIds[i])){
                _facebookInviteFriendIds.Add(friendIds[i]);
                isAdded = true;
            }
        }

        if(isAdded){
            SaveFacebookInviteFriendId();
        }
    }

    /// <summary>
    /// Public so callers that change FacebookInviteFriendIds in place can store the whole list. It
    /// writes the count and then every id.
    /// </summary>
    public void SaveFacebookInviteFriendId(){
        _playerPrefs.SetInt("KEY_INVITE_FRIENDS_LIST", _facebookInviteFriendIds.Count);
        for (int i = 0; i < _facebookInviteFriendIds.Count; i++){
            _playerPrefs.SetString("KEY_INVITE_FRIENDS_LIST" + i, _facebookInviteFriendIds[i]);
        }
    }

    public bool RateUsCompleted
    {
        get{
            _rateUsCompleted = _playerPrefs.GetBool("KEY_RATE_US_COMPELETED", false);
            return _rateUsCompleted;
        }
        set{
            _rateUsCompleted = value;
            _playerPrefs.SetBool("KEY_RATE_US_COMPELETED", _rateUsCompleted);
        }
    }

    public int RateUsVictoriesCount{
        get{
            if(_rateUsVictoriesCount == -1){ 
                _rateUsVictoriesCount = _playerPrefs.GetInt("KEY_RATE_US_VICTORY_COUNT", 0);
            }
            return _rateUsVictoriesCount;
        }
        set{
            _rateUsVictoriesCount = value;
            _playerPrefs.SetInt("KEY_RATE_US_VICTORY_COUNT", _rateUsVictoriesCount);
        }
    }

    public int RateUsUnlockRoomsCount{
        get{
            if(_rateUsUnlockRoomsCount == -1){ 
                // Falls back to 1 rather than 0 when nothing has been stored yet.
                _rateUsUnlockRoomsCount = _playerPrefs.GetInt("KEY_RATE_US_UNLOCK_ROOMS_COUNT", 1);
            }
            return _rateUsUnlockRoomsCount;
        }
        set{
            _rateUsUnlockRoomsCount = value;
            _playerPrefs.SetInt("KEY_RATE_US_UNLOCK_ROOMS_COUNT", _rateUsUnlockRoomsCount);
        }
    }

    /// <summary>
    /// Records one letter score in a ring of five slots. PlayerLetterScoreIndex only ever grows,
    /// and its remainder after dividing by 5 picks the slot.
    /// </summary>
    public void UpdatePlayerScore(int letterCount){
        // Example: an index of 7 gives slot 2. Once five scores exist, slot 2 is overwritten.
        int index = PlayerLetterScoreIndex % 5;

        // While fewer than five scores exist, the new score is appended. This lands at position
        // index only while the list count equals PlayerLetterScoreIndex; for example, with count 3
        // and index 3 the score goes to position 3.
        if(PlayerLetterScore.Count >= 5){
            PlayerLetterScore[index] = letterCount;
        }else {
            PlayerLetterScore.Add(letterCount);
        }
        // Saves just the touched slot and the count instead of the whole ring, then advances the
        // persisted index, so the next call writes the next slot.
        _playerPrefs.SetInt("KEY_PLAYER_LETTER_SCORE" + index, PlayerLetterScore[index]);
        _playerPrefs.SetInt("KEY_PLAYER_LETTER_SCORE_COUNT", PlayerLetterScore.Count);
        PlayerLetterScoreIndex++;
    }

    /// <summary>
    /// Rebuilds the list from the stored count and per-index scores; a missing score falls back to
    /// 0.
    /// </summary>
    private void LoadPlayerLetterScore() {
        int scoreCount = _playerPrefs.GetInt("KEY_PLAYER_LETTER_SCORE_COUNT", _playerLetterScore.Count);

        _playerLetterScore = new List<int>();

        int score = -1;
        for (int i = 0; i < scoreCount; i++) {
            score = _playerPrefs.GetInt("KEY_PLAYER_LETTER_SCORE" + i, 0);

            _playerLetterScore.Add(score);
        }
    }

    private void SavePlayerLetterScore(){
        _playerPrefs.SetInt("KEY_PLAYER_LETTER_SCORE_COUNT", _playerLetterScore.Count);

        for (int i = 0; i < _playerLetterScore.Count; i++){
            _playerPrefs.SetInt("KEY_PLAYER_LETTER_SCORE" + i, _playerLetterScore[i]);
        }
    }

    /// <summary>
    /// Leaves an empty list when nothing is stored, so the BattleLogList getter calls this again on
    /// each access until a log is saved.
    /// </summary>
    public void LoadBattleLogs() {
        int battleLogCount = _playerPrefs.GetInt("KEY_BATTLE_LOGS_COUNT", _battleLogsList.Count);

        _battleLogsList = new List<mBattleLog>();

        if (battleLogCount < 1){
            return;
        }

        mBattleLog battleLog = null;
        for (int i = 0; i < battleLogCount; i++) {
            battleLog = new mBattleLog();

            // String and numeric fields fall back to the values a fresh mBattleLog starts with.
            // The result is stored as a BattleLogResult name and parsed with Enum.Parse.
            battleLog.PlayerName = _playerPrefs.GetString("KEY_BATTLE_LOG_PLAYER_NAME" + i, battleLog.PlayerName);
            battleLog.PlayerTrophies = _playerPrefs.GetInt("KEY_BATTLE_LOG_PLAYER_TROPHIES" + i, battleLog.PlayerTrophies);
            battleLog.PlayerWordsCount = _playerPrefs.GetInt("KEY_BATTLE_LOG_PLAYER_WORDS_COUNT" + i, battleLog.PlayerWordsCount);
            battleLog.PlayerScore = _playerPrefs.GetInt("KEY_BATTLE_LOG_PLAYER_SCORE" + i, battleLog.PlayerScore);
            battleLog.PlayerPictureUrl = _playerPrefs.GetString("KEY_BATTLE_LOG_PLAYER_PICTURE_URL" + i, battleLog.PlayerPictureUrl);
            battleLog.OpponentName = _playerPrefs.GetString("KEY_BATTLE_LOG_OPPONENT_NAME" + i, battleLog.OpponentName);
            battleLog.OpponentTrophies = _playerPrefs.GetInt("KEY_BATTLE_LOG_OPPONENT_TROPHIES" + i, battleLog.OpponentTrophies);
            battleLog.OpponentWordsCount = _playerPrefs.GetInt("KEY_BATTLE_LOG_OPPONENT_WORDS_COUNT" + i, battleLog.OpponentWordsCount);
            battleLog.OpponentScore = _playerPrefs.GetInt("KEY_BATTLE_LOG_OPPONENT_SCORE" + i, battleLog.OpponentScore);
            battleLog.OpponentPictureUrl = _playerPrefs.GetString("KEY_BATTLE_LOG_OPPONENT_PICTURE_URL" + i, battleLog.OpponentPictureUrl);
        

            battleLog.BoardLetters = new List<string>();

            // Always reads exactly boardLettersCount letters, defaulting to empty strings. Keys
            // join the log index and the letter index as text; for example, log 0, letter 3 reads
            // "KEY_BATTLE_LOG_BOARD_LETTERS03".
            for (int j = 0; j < boardLettersCount; j++){
                string letter = string.Empty;

                letter = _playerPrefs.GetString("KEY_BATTLE_LOG_BOARD_LETTERS" +i+ j, letter);

                battleLog.BoardLetters.Add(letter);
            }

            battleLog.Result = (BattleLogResult) Enum.Parse(typeof(BattleLogResult), _playerPrefs.GetString("KEY_BATTLE_LOG_RESULT" + i, battleLog.Result.ToString()));

            _battleLogsList.Add(battleLog);
        }
    }

    /// <summary>
    /// Writes the count, then every log through SaveBattleLog using its position as the key suffix.
    /// </summary>
    private void SaveBattleLogs() {
        _playerPrefs.SetInt("KEY_BATTLE_LOGS_COUNT", _battleLogsList.Count);

        mBattleLog battleLog = null;

        for (int i = 0; i < _battleLogsList.Count; i++) {
            battleLog = _battleLogsList[i];

            SaveBattleLog(battleLog, i);
        }
    }

    /// <summary>
    /// Writes one log's fields under suffix i. Its position in the list must therefore stay the
    /// same between save and load.
    /// </summary>
    private void SaveBattleLog(mBattleLog battleLog, int i){
        _playerPrefs.SetString("KEY_BATTLE_LOG_PLAYER_NAME" + i, battleLog.PlayerName);
        _playerPrefs.SetInt("KEY_BATTLE_LOG_PLAYER_TROPHIES" + i, battleLog.PlayerTrophies);
        _playerPrefs.SetInt("KEY_BATTLE_LOG_PLAYER_WORDS_COUNT" + i, battleLog.PlayerWordsCount);
        _playerPrefs.SetInt("KEY_BATTLE_LOG_PLAYER_SCORE" + i, battleLog.PlayerScore);
        _playerPrefs.SetString("KEY_BATTLE_LOG_PLAYER_PICTURE_URL" + i, battleLog.PlayerPictureUrl);
        _playerPrefs.SetString("KEY_BATTLE_LOG_OPPONENT_NAME" + i, battleLog.OpponentName);
        _playerPrefs.SetInt("KEY_BATTLE_LOG_OPPONENT_TROPHIES" + i, battleLog.OpponentTrophies);
        _playerPrefs.SetInt("KEY_BATTLE_LOG_OPPONENT_WORDS_COUNT" + i, battleLog.OpponentWordsCount);
        _playerPrefs.SetInt("KEY_BATTLE_LOG_OPPONENT_SCORE" + i, battleLog.OpponentScore);
        _playerPrefs.SetString("KEY_BATTLE_LOG_OPPONENT_PICTURE_URL" + i, battleLog.OpponentPictureUrl);

        // Uses the same joined log-and-letter key as LoadBattleLogs. It reads BoardLetters[0]
        // through BoardLetters[15].
        for (int j = 0; j < boardLettersCount; j++){
            _playerPrefs.SetString("KEY_BATTLE_LOG_BOARD_LETTERS" + i + j, battleLog.BoardLetters[j]);
        }

        _playerPrefs.SetString("KEY_BATTLE_LOG_RESULT" + i, battleLog.Result.ToString());
    }

    /// <summary>
    /// Replaces the log at the given position and saves only that log's keys; the stored count is
    /// not changed. The index must already exist in the cached list.
    /// </summary>
    public void UpdateCurrentLog(mBattleLog currentLog, int index) {
        _battleLogsList[index] = currentLog;
        SaveBattleLog(_battleLogsList[index], index);
    }


}
