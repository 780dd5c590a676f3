/*
 * Runs the word board during a match. It keeps the 16 board tiles and a lookup of valid board
 * words to their points, checks each word the player traces, records the words made by the player
 * and the opponent, and passes every visual step to a cWordsBoardView. Open must run first,
 * because it builds the collections, the tile array and the view that nearly every other method
 * uses. A player's word goes from UserSelectedWord through scoring and recording to SendPlayerMove
 * on cGame, and opponent words arrive through OpponentWord. In Blitz mode words go into separate
 * lists, which OpenResult merges into the normal lists before it opens the results.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class cWordsBoard : Singleton<cWordsBoard>
{
	cWordsBoardView wordsBoardView;
	/// <summary>
	/// The tile indexes from the most recent UserSelectedWord call, stored as given, which is in
	/// reverse letter order.
	/// </summary>
	public int[] wordsIndexes;
	/// <summary>
	/// Maps each word to its points; each of the four word lists is created empty in Open, and the
	/// BlitzMode lists are used instead whenever CurrentGameMode is BlitzMode.
	/// </summary>
	public Dictionary<string,int> createdWordsList;
	public Dictionary<string,int> opponentWordsList;
	public Dictionary<string,int> createdWordsListBlitzMode;
	public Dictionary<string,int> opponentWordsListBlitzMode;
	private Dictionary<int,int> _opponentCardsLevelDictionary;
	public mWordTile[] wordsTiles;
	/// <summary>
	/// Maps each valid word on the board to its points; UserSelectedWord accepts only keys found
	/// here.
	/// </summary>
	public Dictionary<string,int> boardWordsDictionary;
	public cPlayer playerInstance;
	StringBuilder word;
	cTutorial tutorialInstance;
	bool _isPlayerTurn;
	cHud gamehudInstance;
	public bool IsPlayerTurn {
		get {
			return _isPlayerTurn;
		}
		set {
			_isPlayerTurn = value;
		}
	}
	public Dictionary<int,int> OpponentCardsLevelDictionary {
		get {
			return _opponentCardsLevelDictionary;
		}
		set {
			_opponentCardsLevelDictionary = value;
		}
	}
	public void Open ()
	{
		Singleton<cMatchMaking>.Instance.SetBlockerActive (true);
		gamehudInstance = Singleton<cHud>.Instance;
		tutorialInstance = Singleton<cTutorial>.Instance;
		Singleton<cGamePlayBackground>.Instance.Open (Singleton<cRoomSelection>.Instance.GetSelectedRoomIndex());
		createdWordsList = new Dictionary<string, int> ();
		opponentWordsList = new Dictionary<string, int> ();
		createdWordsListBlitzMode = new Dictionary<string, int> ();
		opponentWordsListBlitzMode = new Dictionary<string, int> ();
		wordsBoardView = new cWordsBoardView ();
		boardWordsDictionary = new Dictionary<string, int> ();
		wordsTiles = new mWordTile[16];
		playerInstance = Singleton<cPlayer>.Instance;
		wordsBoardView.Open ();
		Singleton<cGameAudio>.Instance.PlayMusic (kAudio.BackgroundMusic.BattleBackgroundMusic);
		_isPlayerTurn = false;
		// The tutorialBoardLoaded flag makes the tutorial board activate and animate only once,
		// even if Open runs again.
		if (tutorialInstance.isTutorialMode && Singleton<cGame>.Instance.tutorialBoardLoaded==false) {
			Singleton<cGame>.Instance.tutorialBoardLoaded=true;
			Singleton<cWordsBoard>.Instance.ActivateWordBoard ();
			Singleton<cWordsBoard>.Instance.BoardInitialAnimation();
		}
	}
	public IEnumerator StartHandAnimation () {
		// Yields once before asking the view to start the hand animation.
		yield return new WaitForSeconds (0);
		wordsBoardView.StartHandAnimation ();
	}
	public void SetBoardTiles ()
	{
		wordsBoardView.SetBoardLetters (wordsTiles);
	}
	public void StartHandAnimationCoroutine () {
		if (tutorialInstance.isTutorialMode && tutorialInstance.tutorialSteps == 3) {
			StartCoroutine (StartHandAnimation ());
		}
	}
	/// <summary>
	/// Letters are read from the last index back to the first, so the selection arrives reversed:
	/// indexes [5,1,0] with tiles 0='C', 1='A' and 5='T' build "CAT". This means wordIndexes[0] is
	/// the tile of the word's final letter, and the point animation starts there.
	/// </summary>
	public void UserSelectedWord (int[] wordIndexes)
	{
		wordsIndexes = wordIndexes;
		wordsBoardView.RemoveAllArrows ();
		word = new StringBuilder ();
		for (int i = wordIndexes.Length - 1; i >= 0; i--) {
			word.Append (wordsTiles [wordIndexes [i]].Letter);
		}
		string key = word.ToString ();
		if (boardWordsDictionary.ContainsKey (key)) {
			// This checks the player's normal and Blitz lists and the opponent's normal list, so a
			// match here shows "already created" and awards no points.
			if (IsWordalreadyCreated (key)) {
				wordsBoardView.PlayerAlreadyCreated ();
				wordsBoardView.DeleteAllCells ();
			} else {		
				int value;
				// The key was checked above, so this lookup finds it; value feeds the player
				// records, the word list and the move sent below.
				if (boardWordsDictionary.TryGetValue (key, out value)) {
					StartCoroutine (AnimatePoints (value, wordIndexes [0]));
					AnimateWord (key.Length);
				}
				if (playerInstance.GetPlayerLongestWord ().Length < key.Length) {
					playerInstance.SetPlayerLongestWord (key);
				}
				if (playerInstance.GetPlayerHighestPointWord () < value) {
					playerInstance.SetPlayerHighestPointWord (value);
				}
				// Words of two letters or fewer still score points, but they do not count toward
				// the correct-word total.
				if (key.Length> 2) {
				playerInstance.IncrementCorrectWords ();
				}
				// Add would throw on a duplicate key, but the IsWordalreadyCreated check above
				// keeps repeats out of both player lists.
				if (Singleton<cGame>.Instance.CurrentGameMode == GameMode.BlitzMode) {
					createdWordsListBlitzMode.Add (key, value);
				} else {
					createdWordsList.Add (key, value);
				}
				Singleton<cGameAudio>.Instance.PlaySFX (AudioForCorrectWord(key.Length));
				wordsBoardView.CorrectWord ();
				SendPlayerMove (key, value);
				wordsBoardView.AnimateWords (wordIndexes);
				if (tutorialInstance.isTutorialMode && tutorialInstance.tutorialSteps == 3) {
					wordsBoardView.TutorialWordMade (key);
				}
				// Passing true marks the gesture as coming from the player. Words of five or more
				// letters and words of three to four letters each play their own gesture, and
				// shorter words play none.
				if (gamehudInstance.fiendGesturesInstance != null) {
					if (key.Length >= 5) {
						gamehudInstance.fiendGesturesInstance.PlayFiendAnimForCatagory (FiendAnimationCatagory.LENGTH_5_PLUS, true);
					} else if (key.Length >= 3 && key.Length <= 4) {
						gamehudInstance.fiendGesturesInstance.PlayFiendAnimForCatagory (FiendAnimationCatagory.LENGTH_3_TO_4, true);
						}
				}
			}
		} else {
			// Misses of two letters or fewer are not counted as wrong words.
			if (key.Length > 2) {
				playerInstance.IncrementWrongWords ();	
			}
			wordsBoardView.IncorrectWord ();
			wordsBoardView.DeleteAllCells ();
		}	
	}
	/// <summary>
	/// Shows the points at the tile at once but adds them to the HUD total 0.4 seconds later, so it
	/// must be started with StartCoroutine.
	/// </summary>
	public IEnumerator AnimatePoints(int points,int index)
	{
		wordsBoardView.AnimatePoints (points, index);
		yield return new WaitForSeconds(0.4F);
		Singleton<cHud>.Instance.AddPlayerPoints (points);
	}
	/// <summary>
	/// The same as AnimatePoints, but for the opponent, with a 0.7 second delay.
	/// </summary>
	public IEnumerator AnimatePointsForOpponent(int points,Vector3 spawnPos)
	{
		wordsBoardView.AnimatePointsForOpponent (points, spawnPos);
		yield return new WaitForSeconds(0.7F);
		Singleton<cHud>.Instance.AddOpponentPoints (points);
	}
	public void AddPointsForOpponent(int points)
	{
		Singleton<cHud>.Instance.AddOpponentPoints (points);
	}
	public void AnimateWord (int length)
	{
		wordsBoardView.AnimateWord (length);
	}
	public void ActivateWordBoard()
	{
		wordsBoardView.ActivateWordBoard ();
	}
	/// <summary>
	/// opponentMove.Word may hold several comma-separated words. Each word not already in either
	/// opponent list gets its points from cGame, is animated and is recorded; repeats, including
	/// repeats within the same move, are skipped without notice.
	/// </summary>
	public void OpponentWord (mPlayerMove opponentMove)
	{
		string[] opponentMoveArray = opponentMove.Word.Split (new char[]{ ',' });
		wordsBoardView.RemoveAllArrows ();
		for (int i = 0; i < opponentMoveArray.Length; i++) {
			string str = opponentMoveArray [i];
			if (!opponentWordsList.ContainsKey (str)&&!opponentWordsListBlitzMode.ContainsKey (str)) {
				int point = Singleton<cGame>.Instance.GetOpponentWordPoints (str);
				wordsBoardView.PlayAnimationForWord (str,point);
				if (Singleton<cGame>.Instance.CurrentGameMode == GameMode.BlitzMode) {
					opponentWordsListBlitzMode.Add (str, point);
				} else {
					opponentWordsList.Add (str, point);
				}
				if (gamehudInstance.fiendGesturesInstance != null) {
					if (str.Length >= 5) {
						gamehudInstance.fiendGesturesInstance.PlayFiendAnimForCatagory (FiendAnimationCatagory.LENGTH_5_PLUS,false);
					} else if (str.Length >= 3 && str.Length <= 4) {
						gamehudInstance.fiendGesturesInstance.PlayFiendAnimForCatagory (FiendAnimationCatagory.LENGTH_3_TO_4,false);
						}
				}
			}
		}
	}
	public void SendPlayerMove (string word, int wordPoints)
	{
		mPlayerMove playerMove = new mPlayerMove ();
		playerMove.Word = word;
		playerMove.Points = wordPoints;
		// Both times are cast to int, which drops the fractional seconds, so 12.9 seconds is sent
		// as 12.
		playerMove.TimeLeft = (int)Singleton<cHud>.Instance.gameTime;
		playerMove.TurnTimeLeft = (int) Singleton<cHud>.Instance.turnTimeLeft;
		Singleton<cGame>.Instance.SendPlayerMove (playerMove);
	}
	public void SelectCell (int cellIndex)
	{
		wordsBoardView.SelectCell (cellIndex);
	}
	public void RemoveCells()
	{
		wordsBoardView.RemoveAllArrows ();
		wordsBoardView.RemoveCells ();
	}
	public void UnSelectCell (int cellIndex)
	{
		wordsBoardView.UnselectCell (cellIndex);
	}
	public void LowerSelectedCells (int [] wordIndexes)
	{
		wordsBoardView.RemoveAllArrows ();
		wordsBoardView.LowerSelectedCells ();
	}
	public void DeactivateWordBoard()
	{
		wordsBoardView.DeactivateWordBoard ();
	}
	public void PlayBoardReverseAnimation()
	{
		// Input is blocked before the reverse animation starts.
		SetBlockerActive (true);
		wordsBoardView.BoardReverseAnimation ();
	}
	public void ClearWord()
	{
		wordsBoardView.Clear ();
	}
	/// <summary>
	/// After this, methods that read the nulled collections throw until Open runs again; the view
	/// is null-checked, so Close can run before any Open.
	/// </summary>
	public void Close()
	{
		createdWordsList = null;
		opponentWordsList = null;
		boardWordsDictionary = null;
		wordsTiles = null;
		if (wordsBoardView != null) {
			wordsBoardView.Close ();
		}
	}
	public void SpinBoard()
	{
		wordsBoardView.SpinBoard ();
	}
	public void OpenResult()
	{
		// Guarded by game state, so results open only once. Blitz entries are copied in with the
		// indexer, so a word in both lists takes its Blitz points instead of throwing.
		if (Singleton<cGame>.Instance.gameState != GameState.Result) {
			foreach (KeyValuePair<string,int> blitzEntry in createdWordsListBlitzMode) {
				createdWordsList [blitzEntry.Key] = blitzEntry.Value;
			}
			foreach (KeyValuePair<string,int> blitzEntry in opponentWordsListBlitzMode) {
				opponentWordsList [blitzEntry.Key] = blitzEntry.Value;
			}
			Singleton<cResult>.Instance.Open (createdWordsList, opponentWordsList, boardWordsDictionary, wordsTiles);
		}
	}
	public void SetBlockerActive(bool _enable)
	{
		wordsBoardView.SetBlockerActive(_enable);
	}
	/// <summary>
	/// Checks only the normal player list, unlike IsWordalreadyCreated.
	/// </summary>
	public  bool IsAlreadyCreatedWord (string word)
	{
		if (createdWordsList.ContainsKey (word)) {
			return true;
		}
		return false;
	}
	public bool IsWordalreadyCreated (string word)
	{
		if (createdWordsList.ContainsKey (word)||createdWordsListBlitzMode.ContainsKey (word)||opponentWordsList.ContainsKey (word)) {
			return true;
		}
		return false;
	}
	public  bool IsOpponentCreatedWord (string word)
	{
		if (opponentWordsList.ContainsKey (word)) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Length 3 maps to LettersSound3, 4 to LettersSound4, 5 to LettersSound5 and anything longer
	/// to LettersSound6; lengths below 3 fall back to LettersSound3.
	/// </summary>
	public kAudio.SFX AudioForCorrectWord (int wordLength)
	{
		if (wordLength == 3) {
			return kAudio.SFX.LettersSound3;
		} else if (wordLength == 4) {
			return kAudio.SFX.LettersSound4;
		} else if (wordLength == 5) {
			return kAudio.SFX.LettersSound5;
		} else if (wordLength > 5) {
			return kAudio.SFX.LettersSound6;
		}
		return kAudio.SFX.LettersSound3;
	}
	public void BoardInitialAnimation ()
	{
		wordsBoardView.BoardInitialAnimation();
	}
	public void PlayGridFadeAnimation ()
	{
		wordsBoardView.PlayGridFadeAnimation();
	}
	public void AddFloatingText(string text)
	{
		// Null-checked so it can be called when the board has not been opened.
		if (wordsBoardView != null) {
			wordsBoardView.AddFloatingText(text);
		}
	}
	public void OpponentLeft ()
	{
		if (wordsBoardView != null) {
			wordsBoardView.OpponentLeft ();
		}
	}
	public void EnableClickOnGrid (bool isEnable)
	{
		wordsBoardView.EnableClickOnGrid(isEnable);
	}
	public void BoardReverseAnimationForTutorial ()
	{
		wordsBoardView.BoardReverseAnimationForTutorial ();
	}
	public void InitialAnimationCompleted ()
	{
		wordsBoardView.InitialAnimationCompleted();
	}
}
