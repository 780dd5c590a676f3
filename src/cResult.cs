/*
 * Runs the end-of-match result screen. Open logs the match to the battle logs (skipped in early
 * tutorial steps) and credits crown chest progress. It then builds the word-stat lists, switches
 * the game state to Result and creates a new cResultView, which most later calls forward to.
 * Selecting a stats row recomputes the score breakdown for that word and colors its board tiles.
 * The screen is left through a rematch request, ExitAnimationCompleted back to pre-game play, or
 * Close/CloseAndLoadRoomSelection to room selection. Only some forwarding methods check resultView
 * for null, so the others need Open to have run first.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Keeps the row selection and rematch lock between UI callbacks; the row references are cleared by
/// both teardown paths.
/// </summary>
public class cResult : Singleton<cResult> {

    /// <summary>
    /// Replaced by a new view on every Open and null before the first one.
    /// </summary>
    public cResultView resultView;
    /// <summary>
    /// Holds one entry per word played by either side: the player's words come first, each with the
    /// opponent's score if they played it too, then the opponent-only words.
    /// </summary>
    public List<mWordStat> usedWordsList;
    public List<mWordStat> allWordsList;
    public rWordStatsRow currentWordStatRowRef;
    public rWordStatsRow firstUsedWordStatRowRef;
    public rWordStatsRow firstAllWordStatRowRef;

    /// <summary>
    /// Locks PlayerRequestRematch after its first successful request; only Open resets it.
    /// </summary>
    bool isSelected;

    /// <summary>
    /// Cached in Open; the score getters below read it, so they fail if called before Open.
    /// </summary>
    cGame gameInstance;
    cTutorial tutorialInstance;

    public void Open(Dictionary<string, int> _createdWordsList,
                    Dictionary<string, int> _opponentWordsList,
                        Dictionary<string, int> _allWordsList, mWordTile[] _boardTiles) {
        tutorialInstance = Singleton<cTutorial>.Instance;

        // Reduces to "log unless in tutorial mode at step 4 or lower": step 3 of the tutorial
        // skips logging, step 5 logs.
        if (!tutorialInstance.isTutorialMode ||
                    (tutorialInstance.isTutorialMode && tutorialInstance.tutorialSteps > 4)) {
            Singleton<cBattleLogs>.Instance.UpdateCurrentLogOnBattleComplete(_createdWordsList, _opponentWordsList);
        }

        gameInstance = Singleton<cGame>.Instance;
        gameInstance.ResetRematchValues();
        Singleton<cMainHud>.Instance.ActiveMainHud(false);
        
        usedWordsList = new List<mWordStat>();
        allWordsList = new List<mWordStat>();

        isSelected = false;

        // The stat lists are filled only when all three dictionaries are given; otherwise they
        // stay empty but the view still opens.
        if (_createdWordsList != null && _opponentWordsList != null && _allWordsList != null) {
            LoadWordsStatsData(_createdWordsList, _opponentWordsList, _allWordsList);
        }

        int playerUsedWordLength = 0;
        if (_createdWordsList != null) {
            playerUsedWordLength = _createdWordsList.Count;

            int crownChestPendingWordsCount = Singleton<cChest>.Instance.GetCrownChestPendingWordsCount();
            // Adds the smaller of the words used and the words still pending: with 3 pending, 5
            // words add 3 and 2 words add 2; when both are 3, the else branch adds 3.
            if (crownChestPendingWordsCount > 0) {
                if (playerUsedWordLength > crownChestPendingWordsCount) {
                    Singleton<cChest>.Instance.PendingCrownChestWords += crownChestPendingWordsCount;
                }
                else {
                    Singleton<cChest>.Instance.PendingCrownChestWords += playerUsedWordLength;
                }
            }
        }

        // The state changes to Result before the view is built, so the new view is created in that
        // state.
        Singleton<cGame>.Instance.gameState = GameState.Result;
        resultView = new cResultView();
        resultView.Open(playerUsedWordLength);

        SetBlockerActive(true);

        Singleton<cHud>.Instance.HideReconnectingDialog();

        // The result board only shows letters when tiles are passed in.
        if (_boardTiles != null) {
            SetStatBoardLetters(_boardTiles);
        }
    }

    /// <summary>
    /// Builds both stat lists from the dictionaries, which are expected non-null; Open checks this
    /// before calling.
    /// </summary>
    void LoadWordsStatsData(Dictionary<string, int> _createdWordsList,
                                Dictionary<string, int> _opponentWordsList,
                                    Dictionary<string, int> _allWordsList) {
        foreach (KeyValuePair<string, int> wordData in _createdWordsList) {
            mWordStat wordStat = new mWordStat();
            wordStat.Word = wordData.Key;
            wordStat.PlayerScore = wordData.Value;
            wordStat.EnemyScore = 0;

            if (_opponentWordsList.ContainsKey(wordData.Key)) {
                wordStat.EnemyScore = _opponentWordsList[wordData.Key];
            }

            usedWordsList.Add(wordStat);
        }

        // A word in both dictionaries was already merged into one entry by the first loop, so it
        // is skipped here to avoid a duplicate row.
        foreach (KeyValuePair<string, int> wordData in _opponentWordsList) {
            if (_createdWordsList.ContainsKey(wordData.Key))
                continue;

            mWordStat wordStat = new mWordStat();
            wordStat.Word = wordData.Key;
            wordStat.PlayerScore = 0;
            wordStat.EnemyScore = wordData.Value;

            usedWordsList.Add(wordStat);
        }

        // Ranks by descending value, and the Reverse below flips the list: values {a:5, b:9, c:2}
        // rank as b, a, c and end up as c, a, b. These values go into EnemyScore, and PlayerScore
        // is left at 0.
        var sortedWordsList = from entry in _allWordsList orderby entry.Value descending select entry;
        Dictionary<string, int> sortedDictionary = sortedWordsList.ToDictionary(t => t.Key, t => t.Value);

        foreach (KeyValuePair<string, int> wordData in sortedDictionary) {
            mWordStat wordStat = new mWordStat();
            wordStat.Word = wordData.Key;
            wordStat.PlayerScore = 0;
            wordStat.EnemyScore = wordData.Value;

            allWordsList.Add(wordStat);
        }

        allWordsList.Reverse();
    }

    /// <summary>
    /// Moves the highlight to the clicked row and fills the stats panel from that row's text
    /// fields. A null argument only turns off the old highlight and leaves currentWordStatRowRef
    /// pointing at that row.
    /// </summary>
    public void WordStatRowSelected(rWordStatsRow _selectedRowRef) {
        if(currentWordStatRowRef != null) {
            currentWordStatRowRef.highlightBg.SetActive(false);
        }

        if (_selectedRowRef != null) {
            currentWordStatRowRef = _selectedRowRef;
            currentWordStatRowRef.highlightBg.SetActive(true);

            if (!string.IsNullOrEmpty(currentWordStatRowRef.wordTxt.text)) {
                // The panel is updated only when the game can give the tile indexes of the word;
                // otherwise just the highlight changes.
                List<int> coloredIndexes = Singleton<cGame>.Instance.GetTilesListOfWord(currentWordStatRowRef.wordTxt.text);

                if (coloredIndexes != null) {
                    string pointsText = currentWordStatRowRef.playerPoints.text;

                    int points = 0;
                    bool isPlayerWord = true;

                    if (!string.IsNullOrEmpty(pointsText)) {
                        points = int.Parse(pointsText);
                    }

                    // An empty or zero player column means the word belongs to the opponent:
                    // player "0" and enemy "7" give isPlayerWord false and a total of "7". If the
                    // enemy column is empty too, the word stays marked as the player's.
                    if (points == 0) {
                        pointsText = currentWordStatRowRef.enemyPoints.text;

                        if (!string.IsNullOrEmpty(pointsText)) {
                            points = int.Parse(pointsText);
                            isPlayerWord = false;
                        }
                    }

                    SetCurrentStatWord(currentWordStatRowRef.wordTxt.text);
                    // For opponent words the letter, multiplier and length fields each show "-",
                    // and only the total shows a value.
                    SetLetterPointsCount(currentWordStatRowRef.wordTxt.text, isPlayerWord);
                    SetWordMultiplierCount(currentWordStatRowRef.wordTxt.text, isPlayerWord);
                    SetTotalCount(pointsText);
                    SetWordLengthCount(currentWordStatRowRef.wordTxt.text, isPlayerWord);
                    SetStatBoardColor(coloredIndexes);
                }
            }
        }
    }

    public void Rematch() {
    }

    public void PlayerRequestRematch() {
        if (!isSelected) {
            // An entry fee of -1 is replaced by kGame.kAllInRoomEntryFees before it is compared
            // with the player's coins.
            int entryFeeCoins = Singleton<cEconomyReader>.Instance.RoomList[Singleton<cGame>.Instance.currentSelectedRoomId].EntryFee;
            if (entryFeeCoins == -1) {
                entryFeeCoins = kGame.kAllInRoomEntryFees;
            }

            // When the player has enough coins, it locks further requests, stops the fiend loop
            // before playing the rematch-success animation, sends the request and logs the room
            // id. Otherwise it offers the coin market, and the delegate passed there closes the
            // result screen.
            if (entryFeeCoins <= Singleton<cPlayer>.Instance.player.TotalCoins) {
                Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.BookSelectionSfx);
                isSelected = true;

                ForceStopResultFiendsLoop();
                Singleton<cFiendGestures>.Instance.PlayFiendAnimForCatagory(FiendAnimationCatagory.REMATCH_SUCCESS, true);

                Singleton<cGame>.Instance.PlayerRematchRequest();
                Singleton<cAnalytics>.Instance.LogEvent("RematchStart:RoomNumber:", Singleton<cGame>.Instance.currentSelectedRoomId.ToString());
            }
            else {
                Singleton<cCommonDialog>.Instance.ShowMarketConfirmationDialog(
                    "Not Enough Coins",
                    "Do you want to purchase Coins?",
                    CurrencyType.Coins,
                    delegate {
                        Close();
                    },
                    null,
                    280f,
                    0f
                );
            }
        }
    }

    /// <summary>
    /// Only raises a flag on the view; the view is left to end its loop, and nothing happens before
    /// the first Open.
    /// </summary>
    public void ForceStopResultFiendsLoop() {
        if (resultView != null) {
            resultView.stopFiendsAnim = true;
        }
    }

    /// <summary>
    /// Rebuilds the gameplay HUD and word board for pre-game play. It pushes PreGamePlay onto the
    /// view stack, then removes the last state after the HUD animation starts, and closes the
    /// result view last.
    /// </summary>
    public void ExitAnimationCompleted() {
        Singleton<cMainHud>.Instance.DeavtiveMainHud();
        Singleton<cGame>.Instance.SetGameStateToPreGamePlay();
        Singleton<cHud>.Instance.ShowMainGameHud();
        Singleton<cViewStack>.Instance.PushGameState(GameState.PreGamePlay);
        Singleton<cHud>.Instance.Initialize();
        Singleton<cWordsBoard>.Instance.ActivateWordBoard();

        Singleton<cHud>.Instance.PlayInitialAnimation();
        Singleton<cViewStack>.Instance.RemoveLastState();

        resultView.Close();
    }

    public void PlayStatsShowAnimation() {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.StatSelect);
        resultView.PlayStatsShowAnimation();
    }

    public void ShowUsedWordsPanel() {
        resultView.ShowUsedWordsPanel();
    }

    public void ShowAllWordsPanel() {
        resultView.ShowAllWordsPanel();
    }
    
    int GetLetterPointsCount() {
        int letterPts = 11;
        return letterPts;

    }

    float GetWordMultiCount(string _word) {
        float wordMulti = gameInstance.GetWordMultiplayer(_word);
        return wordMulti;
    }

    int GetWordLengthBonusCount(string _word) {
        int wordBonus = gameInstance.GetWordBonusLengthPoints(_word);
        return wordBonus;
    }

    /// <summary>
    /// Adds the length bonus to the fixed 11 letter points: a bonus of 4 gives 15.
    /// </summary>
    int GetTotalCount(string _word) {
        int totalCount = GetWordLengthBonusCount(_word) + GetLetterPointsCount();
        return totalCount;
    }

    /// <summary>
    /// Sets the letter points count.
    /// </summary>
    /// <param name="_word">Word.</param>
    public void SetLetterPointsCount(string _word, bool isPlayerWord = true) {
        // Concatenating with an empty string turns the number into text, so 12 shows as "12".
        string letterPointsStr = string.Empty + gameInstance.GetLetterPoints(_word);
        if (!isPlayerWord) {
            letterPointsStr = "-";
        }
        resultView.SetLetterPointsCount(letterPointsStr);
    }

    /// <summary>
    /// Sets the word multi count.
    /// </summary>
    /// <param name="_word">Word.</param>
    public void SetWordMultiplierCount(string _word, bool isPlayerWord = true) {
        // Shows a multiplier of 2 as "x2", and 1.5 as "x1.5" with the decimal separator of the
        // current culture.
        string wordMulti = "x" + GetWordMultiCount(_word);
        if (!isPlayerWord) {
            wordMulti = "-";
        }
        resultView.SetWordMultiCount(wordMulti);
    }

    /// <summary>
    /// Sets the word length count.
    /// </summary>
    /// <param name="_word">Word.</param>
    public void SetWordLengthCount(string _word, bool isPlayerWord = true) {
        // Shows a length bonus of 3 as "+3".
        string wordBonus = "+" + GetWordLengthBonusCount(_word);
        if (!isPlayerWord) {
            wordBonus = "-";
        }
        resultView.SetWordLengthCount(wordBonus);
    }

    /// <summary>
    /// Sets the total count value
    /// </summary>
    /// <param name="totalPoints">Total points.</param>
    public void SetTotalCount(string totalPoints) {
        // Passes the points text through unchanged, so a zero or empty column is shown as is.
        string totalCount = string.Empty + totalPoints;
        resultView.SetTotalCount(totalCount);
    }

    public void SetCurrentStatWord(string _currentStatWord) {
        resultView.SetCurrentStatWord(_currentStatWord);
    }
    
    public void SetStatBoardLetters(mWordTile[] _wordTiles) {
        resultView.SetStatBoardLetters(_wordTiles);
    }

    public void SetStatBoardColor(List<int> coloredIndexes) {
        // The view's coloring routine runs as a coroutine on this component, so it spans frames
        // and stops if this object is disabled.
        StartCoroutine(resultView.SetStatBoardColor(coloredIndexes));
    }

    /// <summary>
    /// Sends the rematch cancel first, then waits one second before leaving for room selection.
    /// </summary>
    public void Close() {
        Singleton<cGame>.Instance.SendCancelRematch();
        StartCoroutine(CloseView());
    }

    /// <summary>
    /// Leaves the network game and resets the rematch values. It clears the row references, closes
    /// the result view, gameplay HUD and word board, pops the view state, restores the main HUD and
    /// loads room selection.
    /// </summary>
    public void CloseAndLoadRoomSelection() {
        Singleton<cNetwork>.Instance.LeaveGame();
        gameInstance.ResetRematchValues();
        SetBlockerActive(true);
        firstAllWordStatRowRef = firstUsedWordStatRowRef = null;
        currentWordStatRowRef = null;
        resultView.Close();

        Singleton<cHud>.Instance.Close(true);
        Singleton<cWordsBoard>.Instance.Close();
        Singleton<cViewStack>.Instance.RemoveLastState();
        Singleton<cMainHud>.Instance.ActiveMainHud(true);

        Singleton<cGame>.Instance.LoadRespectiveGameobject(GameState.RoomSelection);
    }

    private IEnumerator CloseView() {

        yield return new WaitForSeconds(1f);

        CloseAndLoadRoomSelection();
    }

    /// <summary>
    /// Does the same teardown as CloseAndLoadRoomSelection, but without resetting rematch values,
    /// restoring the main HUD or loading room selection.
    /// </summary>
    public void CloseForRematch() {
        
        SetBlockerActive(true);
        Singleton<cNetwork>.Instance.LeaveGame();
        firstAllWordStatRowRef = firstUsedWordStatRowRef = null;
        currentWordStatRowRef = null;
        resultView.Close();

        Singleton<cHud>.Instance.Close(true);
        Singleton<cWordsBoard>.Instance.Close();
        Singleton<cViewStack>.Instance.RemoveLastState();
    }

    /// <summary>
    /// Does nothing when no view exists yet, and the same holds for the two methods below that
    /// check resultView.
    /// </summary>
    public void SetBlockerActive(bool _enable) {
        if (resultView != null) {
            resultView.SetBlockerActive(_enable);
        }
    }

    public void SetStatOpenAnimEnable(bool _enable) {
        resultView.SetStatOpenAnimEnable(_enable);
    }

    public void ShowRematchMessage(string text) {
        if (resultView != null) {
            resultView.ShowRematchMessage(text);
        }
    }

    public void DisableRematchButton() {
        if (resultView != null) {
            resultView.DisableRematchButton();
        }
    }
}
