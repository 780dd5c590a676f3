using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace _BriroTor.Core
{
	/// <summary>
	/// Makes the 4x4 board and answers its words and points. A board is its game string: 16 letters,
	/// row by row, so both players build the same board from the same string. A word is traced over
	/// neighbouring tiles (the 8 around a tile), using no tile twice.
	/// </summary>
	public class cLetterGenerator
	{
		const int BOARD_SIZE = 4;
		const int MIN_WORD_LENGTH = 3;

		/// <summary>
		/// The first tutorial board. ACE, ONE, CANS and NACHO, the words the tutorial asks for, can be
		/// traced on it.
		/// </summary>
		public const string TUTORIAL_BOARD = "SNOWEAHRICLDPUGM";
		static readonly string[] tutorialWords = { "ACE", "ONE", "CANS", "NACHO" };

		/// <summary>
		/// Draw weights of A to Z, out of 10000. E is drawn less often than in English.
		/// </summary>
		static readonly int[] letterWeights = {
			880, 207, 480, 380, 500, 181, 248, 340, 780, 20, 110, 580, 320,
			700, 760, 340, 20, 790, 760, 740, 400, 101, 129, 29, 178, 27 };
		const int TOTAL_LETTER_WEIGHT = 10000;

		/// <summary>
		/// Length bonus by word length; words of 9 letters or more get the last value.
		/// </summary>
		static readonly int[] lengthBonus = { 0, 0, 0, 0, 1, 2, 3, 5, 7, 10 };

		/// <summary>
		/// The board of the last GetWordsTiles or GetPossibleWordDictionary call.
		/// </summary>
		string currentBoard;

		/// <summary>
		/// 16 letters drawn from the weighted table, or the tutorial board while the first tutorial
		/// board is being made.
		/// </summary>
		public string GenerateBoardLetters()
		{
			if (Singleton<cTutorial>.Instance.isTutorialMode && !Singleton<cGame>.Instance.tutorialBoardLoaded) {
				return TUTORIAL_BOARD;
			}
			StringBuilder letters = new StringBuilder();
			for (int i = 0; i < BOARD_SIZE * BOARD_SIZE; i++) {
				int roll = UnityEngine.Random.Range(0, TOTAL_LETTER_WEIGHT);
				int letter = 0;
				while (roll >= letterWeights[letter]) {
					roll -= letterWeights[letter];
					letter++;
				}
				letters.Append((char)('A' + letter));
			}
			return letters.ToString();
		}

		/// <summary>
		/// The letter's share (0 to 1) of the letters drawn for a board.
		/// </summary>
		public float GetLetterFrequency(char ch)
		{
			int letter = char.ToUpperInvariant(ch) - 'A';
			if (letter < 0 || letter >= letterWeights.Length) {
				return 0;
			}
			return (float)letterWeights[letter] / TOTAL_LETTER_WEIGHT;
		}

		/// <summary>
		/// The board's tiles in board order, each with its upper-case letter.
		/// </summary>
		public mWordTile[] GetWordsTiles(string gameString)
		{
			currentBoard = gameString.ToUpperInvariant();
			mWordTile[] tiles = new mWordTile[currentBoard.Length];
			for (int i = 0; i < tiles.Length; i++) {
				tiles[i] = new mWordTile();
				tiles[i].Letter = currentBoard[i].ToString();
			}
			return tiles;
		}

		/// <summary>
		/// Every dictionary word of three letters or more that can be traced on the board, with the
		/// player's points for it. The tutorial board also holds the tutorial's words.
		/// </summary>
		public Dictionary<string, int> GetPossibleWordDictionary(string gameString)
		{
			currentBoard = gameString.ToUpperInvariant();
			Dictionary<string, int> boardWords = new Dictionary<string, int>();
			List<string> words = Singleton<cWordDictionary>.Instance.Words;
			for (int i = 0; i < words.Count; i++) {
				AddBoardWord(boardWords, words[i]);
			}
			if (currentBoard == TUTORIAL_BOARD) {
				for (int i = 0; i < tutorialWords.Length; i++) {
					AddBoardWord(boardWords, tutorialWords[i]);
				}
			}
			return boardWords;
		}

		void AddBoardWord(Dictionary<string, int> boardWords, string word)
		{
			if (word.Length >= MIN_WORD_LENGTH && !boardWords.ContainsKey(word) && TraceWord(currentBoard, word) != null) {
				boardWords.Add(word, GetWordPoints(GetLettersPoints(word), GetExtraLengthPoints(word), GetScoreMultiplayer(word)));
			}
		}

		/// <summary>
		/// The 1-based tile numbers of the word on the current board, in letter order, or null.
		/// </summary>
		public List<int> GetTilesListOfWord(string word)
		{
			return TraceWord(currentBoard, word);
		}

		static List<int> TraceWord(string board, string word)
		{
			if (board == null || string.IsNullOrEmpty(word)) {
				return null;
			}
			bool[] usedTiles = new bool[board.Length];
			List<int> tiles = new List<int>();
			for (int i = 0; i < board.Length; i++) {
				if (TraceFrom(board, word, i, usedTiles, tiles)) {
					return tiles;
				}
			}
			return null;
		}

		/// <summary>
		/// Tries to go on with the word's next letter at the tile, then at each unused neighbour.
		/// </summary>
		static bool TraceFrom(string board, string word, int tile, bool[] usedTiles, List<int> tiles)
		{
			if (usedTiles[tile] || board[tile] != word[tiles.Count]) {
				return false;
			}
			usedTiles[tile] = true;
			tiles.Add(tile + 1);
			if (tiles.Count == word.Length) {
				return true;
			}
			int row = tile / BOARD_SIZE;
			int col = tile % BOARD_SIZE;
			for (int r = row - 1; r <= row + 1; r++) {
				for (int c = col - 1; c <= col + 1; c++) {
					int next = r * BOARD_SIZE + c;
					if (r >= 0 && r < BOARD_SIZE && c >= 0 && c < BOARD_SIZE && next < board.Length
						&& TraceFrom(board, word, next, usedTiles, tiles)) {
						return true;
					}
				}
			}
			usedTiles[tile] = false;
			tiles.RemoveAt(tiles.Count - 1);
			return false;
		}

		/// <summary>
		/// The word's total: letter points plus length bonus, times the word multiplier.
		/// </summary>
		static int GetWordPoints(int letterPoints, int lengthPoints, float multiplier)
		{
			return (int)System.Math.Round((letterPoints + lengthPoints) * multiplier);
		}

		public int GetExtraLengthPoints(string word)
		{
			return lengthBonus[System.Math.Min(word.Length, lengthBonus.Length - 1)];
		}

		/// <summary>
		/// Sum of the player's tile scores, as the board shows them: the first card's score, times
		/// the second card's score when that card is Epic.
		/// </summary>
		public int GetLettersPoints(string word)
		{
			int points = 0;
			for (int i = 0; i < word.Length; i++) {
				List<mCard> cards = Singleton<cCards>.Instance.GetCards(word[i].ToString());
				int score = (int)cards[0].CurrentScore;
				if (cards.Count > 1 && cards[1].Type == CardType.Epic) {
					score *= (int)cards[1].CurrentScore;
				}
				points += score;
			}
			return points;
		}

		/// <summary>
		/// Product of the scores of the player's owned Legendary cards, one for each letter of the
		/// word that has one; 1 when there is none.
		/// </summary>
		public float GetScoreMultiplayer(string word)
		{
			float multiplier = 1;
			for (int i = 0; i < word.Length; i++) {
				List<mCard> cards = Singleton<cCards>.Instance.GetCards(word[i].ToString());
				for (int j = 0; j < cards.Count; j++) {
					if (cards[j].Type == CardType.Legendary) {
						multiplier *= cards[j].CurrentScore;
					}
				}
			}
			return multiplier;
		}

		/// <summary>
		/// The opponent's total for the word, from the opponent's card scores as its board shows them:
		/// the first card's score, times an Epic second card's score above 1; Legendary scores above 1
		/// multiply the word.
		/// </summary>
		public int GetOpponentWordPoints(string word)
		{
			Dictionary<int, int> opponentCards = Singleton<cWordsBoard>.Instance.OpponentCardsLevelDictionary;
			int letterPoints = 0;
			float multiplier = 1;
			for (int i = 0; i < word.Length; i++) {
				List<mCard> cards = Singleton<cCards>.Instance.GetCardsForOpponent(word[i].ToString());
				int score = opponentCards[cards[0].CardId];
				if (cards.Count > 1 && cards[1].Type == CardType.Epic && opponentCards[cards[1].CardId] > 1) {
					score *= opponentCards[cards[1].CardId];
				}
				letterPoints += score;
				for (int j = 1; j < cards.Count; j++) {
					if (cards[j].Type == CardType.Legendary && opponentCards[cards[j].CardId] > 1) {
						multiplier *= opponentCards[cards[j].CardId];
					}
				}
			}
			return GetWordPoints(letterPoints, GetExtraLengthPoints(word), multiplier);
		}
	}
}
