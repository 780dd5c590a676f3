/*
 * Holds the local player's profile as an mPlayer loaded from cMasterPrefs, and most mutators write
 * each changed field straight back to those prefs. It also builds the opponent model from one of
 * three sources: Photon room custom properties, a stored AI profile or randomly generated
 * silhouette, or the tutorial trainer. Betting runs in two steps: BetCoinsAndTrophies or
 * BetAllcoins takes the stake up front and remembers it, then AddDoubleBetCoins, AddBetCoins or
 * AddCalculatedTrophies returns it. LoadPlayerData must run before anything that reads player, and
 * LoadProfilePictures before any picture lookup or LoadAIData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cPlayer : Singleton<cPlayer>
{
    /// <summary>
    /// The local profile; null until LoadPlayerData runs, and nearly every method dereferences it.
    /// </summary>
    public mPlayer player;
    /// <summary>
    /// Stake already removed from TotalCoins; kept here until a payout method returns it and zeroes
    /// it.
    /// </summary>
    private int betCoins;
    /// <summary>
    /// Trophies actually taken by the last bet, capped at what the player had, so
    /// AddCalculatedTrophies can give back exactly that amount.
    /// </summary>
    private int calculatedTrophiesOnLoss;
    private cPlayerView playerView;
    /// <summary>
    /// Replaced by each Load*Data method and set to null by RemoveOpponentInfo.
    /// </summary>
    public mPlayer opponent;

    private string kProfileicturesPath = "ProfilePictures";
    /// <summary>
    /// Index 0 serves as the silhouette picture, the last entry as the trainer picture, and AI
    /// profiles use indices in between.
    /// </summary>
    public Texture[] profilePictures;

    private string kTempProfileicturesPath = "TempProfilePictures";
    public Texture[] tempProfilePictures;

    /// <summary>
    /// Shared index into profilePictures and the prefs AIOpponent list; 0 when the opponent is a
    /// silhouette.
    /// </summary>
    public int aiProfileIndex;
    private int rematchCounter;
    /// <summary>
    /// True when LoadAIData generated the opponent; the AI stat updates are skipped then because no
    /// stored profile backs it.
    /// </summary>
    private bool isSilhouette = false;
    public bool AIMatch = false;

    /// <summary>
    /// Stored AI profile chosen by LoadAIData; UpdateOpponentData and IncremantAIGamesDraw pass it
    /// back through UpdateAIOpponent at aiProfileIndex.
    /// </summary>
    private mAIOpponent aiOpponentData;

    public void Open(bool isPlayerProfile)
    {
        // A new view is created on every call.
        this.playerView = new cPlayerView();
        this.playerView.Open(isPlayerProfile);
    }

    public void LoadPlayerData()
    {
        // A fresh mPlayer is filled field by field from prefs, so any earlier in-memory changes
        // not written to prefs are lost.
        this.player = new mPlayer();

        cMasterPrefs prefs = Singleton<cMasterPrefs>.Instance;
        
        // An empty stored name gets a generated guest name, written to prefs so later launches
        // keep the same name.
        if (prefs.PlayerName == string.Empty)
        {
            prefs.PlayerName = this.GetGuestName();
        }
        this.player.Name = prefs.PlayerName;
        this.player.Level = prefs.PlayerLevel;
        this.player.XP = prefs.PlayerXP;
        this.player.TotalCoins = prefs.TotalCoins;
        this.player.TotalWords = prefs.TotalWords;
        this.player.TotalGems = prefs.TotalGems;
        this.player.GamesWon = prefs.GamesWon;
        this.player.GamesLost = prefs.GamesLost;
        this.player.GamesDraw = prefs.GamesDraw;
        this.player.TotalWinningCoins = prefs.TotalWinningCoins;
        this.player.WinningStreaks = prefs.WinningStreaks;
        this.player.CurrentWinningStreaks = prefs.CurrentWinningStreak;
        this.player.PictureURL = prefs.PictureURL;
        this.player.Trophies = prefs.Trophies;
        this.player.TotalGames = prefs.TotalGames;
        this.player.WinPercentage = prefs.WinPercentage;
        this.player.MaxPoints = prefs.MaxPoints;
        this.player.LongestWord = prefs.LongestWord;
        this.player.Accuracy = prefs.Accuracy;
        this.player.HighestPointWord = prefs.HighestPointWord;
        this.player.WrongWordsCount = prefs.WrongWordsCount;
        this.player.CorrectWordsCount = prefs.CorrectWordsCount;
        this.player.FiendIndex = prefs.FiendIndex;
        this.player.EyewearIndex = prefs.EyewearIndex;
        this.player.HeadwearIndex = prefs.HeadwearIndex;
        this.player.NeckwearIndex = prefs.NeckwearIndex;

        this.AIMatch = false;

        if (!string.IsNullOrEmpty(this.player.PictureURL))
        {
            Singleton<cFacebook>.Instance.DownloadImage(this.player.PictureURL);
        }

        this.LoadProfilePictures();

        // Logged on every load once TotalGames exceeds 3: with 4 games the event fires, with 3 it
        // does not.
        if(this.player.TotalGames > 3)
        {
            Singleton<cAnalytics>.Instance.LogEvent("Activated", string.Empty);
        }
    }

    /// <summary>
    /// Reloads both picture arrays and, on first use, seeds the rotating AI picture index.
    /// </summary>
    public void LoadProfilePictures()
    {
        this.profilePictures = Resources.LoadAll<Texture>(this.kProfileicturesPath);
        this.tempProfilePictures = Resources.LoadAll<Texture>(this.kTempProfileicturesPath);

        // Zero marks the index as unset. Random.Range with ints excludes the max, so 1..Length-1
        // is chosen and the silhouette at 0 is skipped; with 10 pictures the seed is 1 to 9.
        if(Singleton<cMasterPrefs>.Instance.OpponentRandomProfilePicIndex == 0)
        {
            Singleton<cMasterPrefs>.Instance.OpponentRandomProfilePicIndex = UnityEngine.Random.Range(1, this.profilePictures.Length);
        }
    }

    private string GetPlayerID()
    {
        // Integer Random.Range excludes the upper bound, giving 10000000 to 99999998, always eight
        // digits.
        return UnityEngine.Random.Range(10000000, 99999999).ToString();
    }

    private string GetGuestName()
    {
        return "Guest_" + this.GetPlayerID();
    }

    public int GetTotalPlayedGames()
    {
        // Summed from the three outcome counters, which can differ from the stored TotalGames set
        // through SetPlayerTotalGames.
        return this.player.GamesWon + this.player.GamesLost + this.player.GamesDraw;
    }

    /// <summary>
    /// Builds the opponent only from the Photon opponent's custom properties; a missing key leaves
    /// the field at its default.
    /// </summary>
    public void LoadOpponentData()
    {
        this.opponent = new mPlayer();

        PhotonPlayer photonPlayer = Singleton<cNetwork>.Instance.photonRoom.Opponent;
        
        this.opponent.Name = photonPlayer.name;

        object propertyValue;
        // The key strings must match what the sending side sets, including "Tropies" as spelled
        // below.
        if (photonPlayer.customProperties.TryGetValue("Level", out propertyValue))
        {
            // The unboxing cast throws InvalidCastException if the property was not stored as a
            // boxed int.
            this.opponent.Level = (int)propertyValue;
        }

        if (photonPlayer.customProperties.TryGetValue("Tropies", out propertyValue))
        {
            this.opponent.Trophies = (int)propertyValue;
        }

        if (photonPlayer.customProperties.TryGetValue("GamesWon", out propertyValue))
        {
            this.opponent.GamesWon = (int)propertyValue;
        }

        if (photonPlayer.customProperties.TryGetValue("GamesLost", out propertyValue))
        {
            this.opponent.GamesLost = (int)propertyValue;
        }

        if (photonPlayer.customProperties.TryGetValue("GamesDraw", out propertyValue))
        {
            this.opponent.GamesDraw = (int)propertyValue;
        }

        if (photonPlayer.customProperties.TryGetValue("PictureURL", out propertyValue))
        {
            this.opponent.PictureURL = propertyValue.ToString();
        }

        if (!string.IsNullOrEmpty(this.opponent.PictureURL))
        {
            Singleton<cFacebook>.Instance.DownloadOpponentPicture(this.opponent.PictureURL);
        }
    }

    public void LoadAIData()
    {
        this.opponent = new mPlayer();

        // Coin flip: 0 picks the next stored AI profile, 1 generates a silhouette opponent.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            this.isSilhouette = false;
            // The index is persisted and advanced per AI match so profiles rotate. With 10
            // pictures, 8 becomes 9, which reaches Length-1 and wraps to 1, so only 1..8 are used
            // and the last picture is never an AI face.
            Singleton<cMasterPrefs>.Instance.OpponentRandomProfilePicIndex++;
            this.aiProfileIndex = Singleton<cMasterPrefs>.Instance.OpponentRandomProfilePicIndex;

            if(this.aiProfileIndex >= this.profilePictures.Length - 1)
            {
                Singleton<cMasterPrefs>.Instance.OpponentRandomProfilePicIndex = 1;
                this.aiProfileIndex = Singleton<cMasterPrefs>.Instance.OpponentRandomProfilePicIndex;
            }

            // AIOpponent needs at least aiProfileIndex+1 entries or this indexer fails.
            this.aiOpponentData = Singleton<cMasterPrefs>.Instance.AIOpponent[this.aiProfileIndex];

            this.opponent.Name = this.aiOpponentData.Name;
            this.opponent.Level = this.aiOpponentData.Level;
            this.opponent.Trophies = this.aiOpponentData.Trophies;

            // A profile with no recorded wins gets random display stats (20..29 won, 20..29 lost,
            // 0..4 draws and streak); these are not stored back into aiOpponentData.
            if (this.aiOpponentData.GamesWon <= 0)
            {
                this.opponent.GamesWon = UnityEngine.Random.Range(20, 30);
                this.opponent.GamesLost = UnityEngine.Random.Range(20, 30);
                this.opponent.GamesDraw = UnityEngine.Random.Range(0, 5);
                this.opponent.WinningStreaks = UnityEngine.Random.Range(0, 5);
            }
            else
            {
                this.opponent.GamesWon = this.aiOpponentData.GamesWon;
                this.opponent.GamesLost = this.aiOpponentData.GamesLost;
                this.opponent.GamesDraw = this.aiOpponentData.GamesDraw;
                this.opponent.WinningStreaks = this.aiOpponentData.WinningStreak;
            }
        }
        else
        {
            this.isSilhouette = true;
            this.aiProfileIndex = 0;

            // Level follows the player's but is held to 5..10: level 3 gives 5, level 12 gives 10.
            this.opponent.Level = Mathf.Clamp(this.player.Level, 5, 10);
            this.opponent.Trophies = UnityEngine.Random.Range(600, 750);
            this.opponent.Name = Utils.GetRandomGuestName();
            // Each stat is drawn within about ten of the player's and folded positive: 4 wins
            // gives Range(-6, 14), so -6..13, then Abs makes it 0..13.
            this.opponent.GamesWon = Mathf.Abs(UnityEngine.Random.Range(player.GamesWon - 10, player.GamesWon + 10));
            this.opponent.GamesLost = Mathf.Abs(UnityEngine.Random.Range(player.GamesLost - 10, player.GamesLost + 10));
            this.opponent.GamesDraw = Mathf.Abs(UnityEngine.Random.Range(player.GamesDraw - 10, player.GamesDraw + 10));
            this.opponent.WinningStreaks = Mathf.Abs(UnityEngine.Random.Range(0, 5));
            this.opponent.TotalWinningCoins = Mathf.Abs(UnityEngine.Random.Range(player.TotalWinningCoins - 1000, player.TotalWinningCoins + 1000));
        }

        // The explicit cast throws if the loaded texture is not a Texture2D.
        this.opponent.Picture = (Texture2D)this.profilePictures[this.aiProfileIndex];
    }

    /// <summary>
    /// Any index may be drawn, including the silhouette at 0 and the trainer at the end.
    /// </summary>
    public Texture GetRandomOpponentProfilePicture()
    {
        int randomIndex = UnityEngine.Random.Range(0, this.profilePictures.Length);
        return this.profilePictures[randomIndex];
    }

    /// <summary>
    /// Returns null rather than throwing when the index is out of range.
    /// </summary>
    public Texture GetRandomOpponentPictureAtIndex(int index)
    {
        if(index >= 0 && index < this.profilePictures.Length)
        {
            return this.profilePictures[index];
        }

        return null;
    }

    public string GetRandomOpponentProfileName()
    {
        int randomIndex = UnityEngine.Random.Range(0, Singleton<cMasterPrefs>.Instance.AIOpponent.Count);
        return Singleton<cMasterPrefs>.Instance.AIOpponent[randomIndex].Name;
    }

    public Texture GetSilhouettePicture()
    {
        return this.profilePictures[0];
    }

    public Texture GetTrainerJoePicture()
    {
        return this.profilePictures[this.profilePictures.Length - 1];
    }

    public Texture GetCurrentOpponentProfilePicture()
    {
        return this.profilePictures[this.aiProfileIndex];
    }

    /// <summary>
    /// The master client's picture is always element 0 and the other side's is element 1. On the
    /// master, isPlayer true gives 0; on the joiner, isPlayer true gives 1. So both devices show
    /// the same picture for the same person.
    /// </summary>
    public Texture GetTempProfilePicture(bool isPlayer)
    {
        if(Singleton<cGame>.Instance.isMasterClient == isPlayer)
        {
            return this.tempProfilePictures[0];
        }
        else
        {
            return this.tempProfilePictures[1];
        }
    }

    /// <summary>
    /// Stores a new trophy count on the current AI profile and saves it; silhouette opponents are
    /// ignored.
    /// </summary>
    public void UpdateOpponentData(int trophies)
    {
        if(!this.isSilhouette)
        {
            this.aiOpponentData.Trophies = trophies;
            Singleton<cMasterPrefs>.Instance.UpdateAIOpponent(this.aiOpponentData, this.aiProfileIndex);
        }
    }

    public void LoadOpponentDataInTutorial()
    {
        cTutorial tutorial = Singleton<cTutorial>.Instance;
        this.opponent = new mPlayer();
        this.opponent.Name = tutorial.trainerName;
        this.opponent.Level = tutorial.trainerLevel;
        this.opponent.Trophies = tutorial.trainerTrophies;
        this.opponent.Picture = (Texture2D)this.GetTrainerJoePicture();
    }

    public void SetPlayerName(string name)
    {
        this.player.Name = name;
        Singleton<cMasterPrefs>.Instance.PlayerName = name;
    }

    public void SetPictureURL(string pictureURL)
    {
        this.player.PictureURL = pictureURL;
        Singleton<cMasterPrefs>.Instance.PictureURL = pictureURL;
    }

    public void RemoveOpponentInfo()
    {
        this.opponent = null;
    }

    /// <summary>
    /// The logged-in flag is set on every call, but the reward chest is only scheduled while
    /// IsFacebookRewardGiven is false.
    /// </summary>
    public void GiveFacebookReward()
    {
        Singleton<cMasterPrefs>.Instance.IsFacebookLoggedIn = true;

        if (Singleton<cMasterPrefs>.Instance.IsFacebookRewardGiven) return;

        this.StartCoroutine(this.FacebookRewardCoroutine());
    }

    public IEnumerator FacebookRewardCoroutine()
    {
        // After a half-second delay the reward is marked as given before the chest view opens.
        yield return new WaitForSeconds(0.5f);
        Singleton<cMasterPrefs>.Instance.IsFacebookRewardGiven = true;
        mChest reward = this.GetFacebookRewardChest();
        Singleton<cRoomSelection>.Instance.ShowChestOpenView(reward);
    }

    public mChest GetFacebookRewardChest()
    {
        // A fixed reward: an already open Victory chest at Epic level, tied to room 1.
        return new mChest(mChest.ChestState.Open, mChest.ChestType.Victory, 0, 0)
        {
            RoomId = 1,
            Level = mChest.ChestLevel.Epic
        };
    }

    public void AddCoins(int coins)
    {
        this.player.TotalCoins += coins;
        Singleton<cMasterPrefs>.Instance.TotalCoins = this.player.TotalCoins;
    }

    /// <summary>
    /// Unlike DeductTrophies, no floor at zero is applied to the coin balance.
    /// </summary>
    public void DeductCoins(int coins)
    {
        this.player.TotalCoins -= coins;
        Singleton<cMasterPrefs>.Instance.TotalCoins = this.player.TotalCoins;
    }

    public void AddWords(int words)
    {
        this.player.TotalWords += words;
        Singleton<cMasterPrefs>.Instance.TotalWords = this.player.TotalWords;
    }

    public void AddGems(int gems)
    {
        this.player.TotalGems += gems;
        Singleton<cMasterPrefs>.Instance.TotalGems = this.player.TotalGems;
    }

    public void DeductGems(int gems)
    {
        this.player.TotalGems -= gems;
        Singleton<cMasterPrefs>.Instance.TotalGems = this.player.TotalGems;
    }

    public void AddXP(int xp)
    {
        this.player.XP += xp;
        Singleton<cMasterPrefs>.Instance.PlayerXP = this.player.XP;
    }

    public void AddTrophies(int trophies)
    {
        this.player.Trophies += trophies;
        Singleton<cMasterPrefs>.Instance.Trophies = this.player.Trophies;
    }

    public void DeductTrophies(int trophies)
    {
        // Floors at zero: 30 trophies minus 50 stores 0, not -20.
        this.player.Trophies -= trophies;

        if (this.player.Trophies < 0)
        {
            this.player.Trophies = 0;
        }
        Singleton<cMasterPrefs>.Instance.Trophies = this.player.Trophies;
    }

    public void AddWinningCoins(int coins)
    {
        this.player.TotalWinningCoins += coins;
        Singleton<cMasterPrefs>.Instance.TotalWinningCoins = this.player.TotalWinningCoins;
    }

    public void IncrementWrongWords()
    {
        this.player.WrongWordsCount++;
        Singleton<cMasterPrefs>.Instance.WrongWordsCount = this.player.WrongWordsCount;
    }

    public void IncrementCorrectWords()
    {
        this.player.CorrectWordsCount++;
        Singleton<cMasterPrefs>.Instance.CorrectWordsCount = this.player.CorrectWordsCount;
    }

    public void IncrementGamesWon()
    {
        this.player.GamesWon++;
        Singleton<cMasterPrefs>.Instance.GamesWon = this.player.GamesWon;

        // Current streak grows with each win; the best streak follows when exceeded, e.g. best 3
        // and current 3 becomes current 4 and best 4.
        this.player.CurrentWinningStreaks++;

        if(this.player.WinningStreaks < this.player.CurrentWinningStreaks)
        {
            this.SetWinningStreak(this.player.CurrentWinningStreaks);
        }
        Singleton<cMasterPrefs>.Instance.CurrentWinningStreak = this.player.CurrentWinningStreaks;
    }

    public void IncrementGamesDraw()
    {
        this.player.GamesDraw++;
        // The prefs counter is incremented on its own rather than copied from player; a draw
        // leaves both streak values unchanged.
        Singleton<cMasterPrefs>.Instance.GamesDraw++;
    }

    public void IncrementGamesLost()
    {
        this.player.GamesLost++;
        Singleton<cMasterPrefs>.Instance.GamesLost = this.player.GamesLost;

        // A loss resets only the current streak; the best streak is kept.
        this.player.CurrentWinningStreaks = 0;
        Singleton<cMasterPrefs>.Instance.CurrentWinningStreak = this.player.CurrentWinningStreaks;
    }

    public void IncremantAIGamesWon()
    {
        if(!this.isSilhouette)
        {
            // Only this in-memory record changes here, with no UpdateAIOpponent call in this
            // method.
            this.aiOpponentData.GamesWon++;
        }
    }

    public void IncremantAIGamesLost()
    {
        if (!this.isSilhouette)
        {
            this.aiOpponentData.GamesLost++;
        }
    }

    public void IncremantAIGamesDraw()
    {
        if (!this.isSilhouette)
        {
            this.aiOpponentData.GamesDraw++;
            Singleton<cMasterPrefs>.Instance.UpdateAIOpponent (this.aiOpponentData, this.aiProfileIndex);
        }
    }

    public void SetWinningStreak(int winningStreak)
    {
        this.player.WinningStreaks = winningStreak;
        Singleton<cMasterPrefs>.Instance.WinningStreaks = this.player.WinningStreaks;
    }

    public void LevelUp()
    {
        this.player.Level++;
        Singleton<cMasterPrefs>.Instance.PlayerLevel = this.player.Level;
    }

    /// <summary>
    /// Takes the entry stake. Coins are deducted and remembered, and the trophies at risk are
    /// capped at the current count before deducting. With 20 trophies and a bet of 30, 20 is
    /// remembered for a refund and the balance ends at 0.
    /// </summary>
    public void BetCoinsAndTrophies(int coins, int trophies)
    {
        Singleton<cAnalyticsHelper>.Instance.SendCoinsUsed("Match Making", coins, string.Empty);

        this.DeductCoins(coins);
        this.betCoins = coins;
        
        this.calculatedTrophiesOnLoss = trophies;

        if (this.player.Trophies < trophies)
        {
            this.calculatedTrophiesOnLoss = this.player.Trophies;
        }

        this.DeductTrophies(trophies);
    }

    public void BetAllcoins()
    {
        // The stake becomes the whole balance; trophies and calculatedTrophiesOnLoss are left
        // untouched.
        this.betCoins = this.player.TotalCoins;
        this.DeductCoins(this.betCoins);
    }

    public int GetBetPrize()
    {
        // Doubles the current stake without changing any state.
        return this.betCoins * 2;
    }

    public int GetCalculatedTrophiesOnLoss()
    {
        return this.calculatedTrophiesOnLoss;
    }

    public void AddDoubleBetCoins()
    {
        // In a room whose EntryFee is -1, outside tutorial mode, 500 is added to the stake before
        // payout. GetSelectedRoom must return a room here.
        if (Singleton<cRoomSelection>.Instance.GetSelectedRoom().EntryFee == -1 && !Singleton<cTutorial>.Instance.isTutorialMode)
        {
            this.betCoins += 500;
        }

        // With a 100 stake in such a room, the stake becomes 600: 600 is counted as winning coins,
        // 1200 is paid, and the stake is cleared.
        this.AddWinningCoins(this.betCoins);

        this.betCoins = this.GetBetPrize();
        Singleton<cAnalyticsHelper>.Instance.SendCoinsAdd("Match Winning", this.betCoins);
        this.AddCoins(this.betCoins);
        this.betCoins = 0;
    }

    /// <summary>
    /// Returns the stake as is, with no doubling or bonus, and clears it.
    /// </summary>
    public void AddBetCoins()
    {
        Singleton<cAnalyticsHelper>.Instance.SendCoinsAdd("Match Winning", this.betCoins);
        this.AddCoins(this.betCoins);
        this.betCoins = 0;
    }

    /// <summary>
    /// Restores the trophies BetCoinsAndTrophies took and clears the amount, so a second call adds
    /// nothing.
    /// </summary>
    public void AddCalculatedTrophies()
    {
        this.AddTrophies(this.calculatedTrophiesOnLoss);
        this.calculatedTrophiesOnLoss = 0;
    }

    public void SetPlayerTotalGames(int totalGames)
    {
        this.player.TotalGames = totalGames;
        Singleton<cMasterPrefs>.Instance.TotalGames = this.player.TotalGames;
    }

    public void SetPlayerWinPercentage()
    {
        // Float division truncated to int: 2 won out of 3 gives 66. At least one recorded game is
        // needed, since 0/0 yields NaN before the cast.
        this.player.WinPercentage = (int)(((float)this.player.GamesWon / (float)this.GetTotalPlayedGames()) * 100);
        Singleton<cMasterPrefs>.Instance.WinPercentage = this.player.WinPercentage;
    }

    public void SetPlayerMaxPoints(int maxPoints)
    {
        // Compared against the prefs value, which matches player.MaxPoints after load; only a
        // strictly higher score is kept.
        if (Singleton<cMasterPrefs>.Instance.MaxPoints < maxPoints)
        {
            this.player.MaxPoints = maxPoints;
            Singleton<cMasterPrefs>.Instance.MaxPoints = this.player.MaxPoints;
        }
    }

    public void SetPlayerLongestWord(string longestWord)
    {
        // Only a strictly longer word replaces the stored one, so ties keep the earlier word;
        // LongestWord must not be null.
        if(this.player.LongestWord.Length < longestWord.Length)
        {
            this.player.LongestWord = longestWord;
            Singleton<cMasterPrefs>.Instance.LongestWord = this.player.LongestWord;
        }
    }

    public void SetPlayerAccuracy()
    {
        int totalWords = this.player.CorrectWordsCount + this.player.WrongWordsCount;
        // Same truncation as the win percentage: 7 correct out of 9 gives 77. Needs at least one
        // counted word.
        this.player.Accuracy = (int)(((float)this.player.CorrectWordsCount / (float)totalWords) * 100);
        Singleton<cMasterPrefs>.Instance.Accuracy = this.player.Accuracy;
    }

    public void SetPlayerHighestPointWord(int highestPoint)
    {
        // Overwrites unconditionally, unlike MaxPoints and LongestWord, so any check that the
        // value is higher happens in the caller.
        this.player.HighestPointWord = highestPoint;
        Singleton<cMasterPrefs>.Instance.HighestPointWord = this.player.HighestPointWord;
    }

    public int GetWinningCoins()
    {
        return this.player.TotalWinningCoins;
    }

    public int GetXP()
    {
        return this.player.XP;
    }

    public int GetCoins()
    {
        return this.player.TotalCoins;
    }

    public int GetTotalWords()
    {
        return this.player.TotalWords;
    }

    public int GetGems()
    {
        return this.player.TotalGems;
    }

    public int GetLevel()
    {
        return this.player.Level;
    }

    public string IsActivatedUser()
    {
        // Based on the stored TotalGames, not the sum of outcome counters.
        if (this.GetPlayerTotalGames() >= 3)
        {
            return "Yes";
        }
        return "No";
    }

    public int GetPlayerTrophies()
    {
        return this.player.Trophies;
    }

    public int GetPlayerGamesWon()
    {
        return this.player.GamesWon;
    }

    public int GetPlayerWinStreak()
    {
        return this.player.WinningStreaks;
    }

    public int GetPlayerTotalGames()
    {
        return this.player.TotalGames;
    }

    public int GetPlayerWinPercentage()
    {
       return this.player.WinPercentage;
    }

    public int GetPlayerMaxPoints()
    {
        return this.player.MaxPoints;
    }

    public string GetPlayerLongestWord()
    {
        return this.player.LongestWord;
    }

    public int GetPlayerAccuracy()
    {
        return this.player.Accuracy;
    }

    public int GetPlayerHighestPointWord()
    {
        return this.player.HighestPointWord;
    }

    public string GetPlayerUserName()
    {
        return this.player.Name;
    }

    public void Close()
    {
        if (this.playerView != null)
        {
            this.playerView.PlayExitAnimation();            
        }
    }

    /// <summary>
    /// Keeps the last room in list order whose requirement is met, so the result depends on
    /// RoomList being sorted by TrophiesRequired. With thresholds 0, 100 and 300 and 150 trophies,
    /// it picks the second room; it returns null if none qualify.
    /// </summary>
    public mRoom GetMaxUnlockedRoom()
    {
        List<mRoom> roomList = Singleton<cEconomyReader>.Instance.RoomList;

        mRoom lastUnlockedRoom = null;

        for (int i = 0; i < roomList.Count; i++)
        {
            if (roomList[i].TrophiesRequired <= this.player.Trophies)
            {
                lastUnlockedRoom = roomList[i];
            }
        }
        return lastUnlockedRoom;
    }

    public string GetTrophiesDifferenceString()
    {
        string tropyDif = string.Empty;

        // An empty string is returned when either side has no profile loaded.
        if(this.player == null || this.opponent == null)
        {
            return tropyDif;
        }

        int playerTrophies  = player.Trophies;
        int opponentTrophies = this.opponent.Trophies;

        int tropyDifVal = Mathf.Abs(playerTrophies - opponentTrophies);

        // Boundaries fall into the lower bucket: 10 and 20 give "10-20", 21 gives "20-30", 50
        // gives "40-50" and 51 gives ">50".
        if (tropyDifVal < 10)
        {
            tropyDif = "<10";
        }
        else if (tropyDifVal >= 10 && tropyDifVal <= 20)
        {
            tropyDif = "10-20";
        }
        else if (tropyDifVal > 20 && tropyDifVal <= 30)
        {
            tropyDif = "20-30";
        }
        else if (tropyDifVal > 30 && tropyDifVal <= 40)
        {
            tropyDif = "30-40";
        }
        else if (tropyDifVal > 40 && tropyDifVal <= 50)
        {
            tropyDif = "40-50";
        }
        else if (tropyDifVal > 50)
        {
            tropyDif = ">50";
        }

        return tropyDif;
    }

    public string GetRoomNameForRematch()
    {
        // The counter is bumped before use, so the first rematch after a reset uses 1.
        rematchCounter++;
        // The creator joins player then opponent name and the joiner, in GetJoinRoomNameForRematch,
        // joins opponent then player, so both devices build the same room name as long as their
        // counters advance together. Spaces are stripped; "Ann B" vs "Cy" on the first rematch
        // gives "AnnBCy1" on both sides.
        string roomName = this.player.Name + this.opponent.Name + this.rematchCounter;
        return roomName.Replace(" ", string.Empty);
    }

    /// <summary>
    /// The joiner's side of the shared naming scheme, with the name order reversed to match the
    /// creator.
    /// </summary>
    public string GetJoinRoomNameForRematch()
    {
        rematchCounter++;
        string roomName = this.opponent.Name + this.player.Name + this.rematchCounter;
        return roomName.Replace(" ", string.Empty);
    }

    public void ResetRematchCounter()
    {
        // Both devices need to reset at the same point, or their counters drift and the room names
        // stop matching.
        this.rematchCounter = 0;
    }

    /// <summary>
    /// Parses a comma-separated "fiend,eyewear,headwear,neckwear" string onto the opponent.
    /// "2,1,-1,3" sets those four values, fields after the fourth are ignored, and a short or
    /// non-numeric string such as "2,x,1,1" resets all four to 0, -1, -1, -1.
    /// </summary>
    public void SetOpponentPropData(string fiendString)
    {
        if (this.opponent == null) return;

        string[] fiendCSV = string.IsNullOrEmpty(fiendString) ? new string[0] : fiendString.Split(',');
        int fiendIndex = 0;
        int eyewearIndex = -1;
        int headwearIndex = -1;
        int neckwearIndex = -1;

        // The short-circuit order matters: the length check runs first, so indices 0 to 3 are only
        // read when four fields exist.
        if (fiendCSV.Length < 4
            || !Int32.TryParse(fiendCSV[0], out fiendIndex)
            || !Int32.TryParse(fiendCSV[1], out eyewearIndex)
            || !Int32.TryParse(fiendCSV[2], out headwearIndex)
            || !Int32.TryParse(fiendCSV[3], out neckwearIndex))
        {
            this.opponent.FiendIndex = 0;
            this.opponent.EyewearIndex = -1;
            this.opponent.HeadwearIndex = -1;
            this.opponent.NeckwearIndex = -1;
            return;
        }

        this.opponent.FiendIndex = fiendIndex;
        this.opponent.EyewearIndex = eyewearIndex;
        this.opponent.HeadwearIndex = headwearIndex;
        this.opponent.NeckwearIndex = neckwearIndex;
    }
}
