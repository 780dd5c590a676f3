using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace _BriroTor.Core
{
	/// <summary>
	/// The computer opponent. While the match timer runs and it is the computer's turn, or the blitz
	/// round, it plays an unused word of the board after a short think, until its letter budget is
	/// spent. The room's mEngineInfo chances (in percent) pick the word lengths and the words it
	/// misses; a missed word is never played.
	/// </summary>
	public class cEngine : Singleton<cEngine>
	{
		const int MIN_THINK_SECONDS = 2;
		const int MAX_THINK_SECONDS = 4;

		int maxLetters;
		mEngineInfo engineHelper;
		HashSet<string> missedWords = new HashSet<string>();
		Coroutine engineCoroutine;

		public mEngineInfo EngineHelper {
			set {
				engineHelper = value;
			}
		}

		public void Open()
		{
			Close();
			missedWords.Clear();
			maxLetters = 0;
		}

		/// <summary>
		/// Runs before the letter budget and the helper are set, so the budget and the helper are
		/// read only after the first think.
		/// </summary>
		public void StartEngine()
		{
			Close();
			engineCoroutine = StartCoroutine(PlayWords());
		}

		/// <summary>
		/// The number of letters the computer may play in the match.
		/// </summary>
		public void SetEngineMaxLetter(int maxLetter)
		{
			maxLetters = maxLetter;
		}

		public void Close()
		{
			if (engineCoroutine != null) {
				StopCoroutine(engineCoroutine);
				engineCoroutine = null;
			}
		}

		IEnumerator PlayWords()
		{
			while (true) {
				yield return new WaitForSeconds(UnityEngine.Random.Range(MIN_THINK_SECONDS, MAX_THINK_SECONDS + 1));
				if (IsEngineTurn()) {
					string word = ChooseWord();
					if (word != null) {
						maxLetters -= word.Length;
						mPlayerMove move = new mPlayerMove();
						move.Word = word;
						Singleton<cWordsBoard>.Instance.OpponentWord(move);
					}
				}
			}
		}

		bool IsEngineTurn()
		{
			cWordsBoard wordsBoard = Singleton<cWordsBoard>.Instance;
			return engineHelper != null && maxLetters > 0
				&& wordsBoard.boardWordsDictionary != null && wordsBoard.createdWordsList != null
				&& Singleton<cHud>.Instance.IsGameTimerOn()
				&& (Singleton<cGame>.Instance.CurrentGameMode == GameMode.BlitzMode || !wordsBoard.IsPlayerTurn);
		}

		/// <summary>
		/// Picks a length by the Words chances among the lengths that still have unused words within
		/// the budget, then a word of that length. Returns null when there is none or the word is
		/// missed.
		/// </summary>
		string ChooseWord()
		{
			cWordsBoard wordsBoard = Singleton<cWordsBoard>.Instance;
			// Groups by length: 3 to 8 letters, then 9 letters or more.
			List<string>[] wordsByLength = new List<string>[7];
			foreach (string word in wordsBoard.boardWordsDictionary.Keys) {
				if (word.Length < 3 || word.Length > maxLetters || missedWords.Contains(word)
					|| wordsBoard.IsWordalreadyCreated(word) || wordsBoard.opponentWordsListBlitzMode.ContainsKey(word)) {
					continue;
				}
				int group = System.Math.Min(word.Length, 9) - 3;
				if (wordsByLength[group] == null) {
					wordsByLength[group] = new List<string>();
				}
				wordsByLength[group].Add(word);
			}

			int total = 0;
			int firstGroup = -1;
			for (int i = 0; i < wordsByLength.Length; i++) {
				if (wordsByLength[i] != null) {
					total += System.Math.Max(WordsProbability(i + 3), 0);
					if (firstGroup < 0) {
						firstGroup = i;
					}
				}
			}
			if (firstGroup < 0) {
				return null;
			}
			// With no chance for any length left, the shortest length is played.
			int chosen = firstGroup;
			int roll = UnityEngine.Random.Range(0, total);
			for (int i = 0; i < wordsByLength.Length && total > 0; i++) {
				if (wordsByLength[i] != null) {
					int chance = System.Math.Max(WordsProbability(i + 3), 0);
					if (roll < chance) {
						chosen = i;
						break;
					}
					roll -= chance;
				}
			}

			List<string> words = wordsByLength[chosen];
			string chosenWord = words[UnityEngine.Random.Range(0, words.Count)];
			if (IsMissed(chosenWord)) {
				missedWords.Add(chosenWord);
				return null;
			}
			return chosenWord;
		}

		/// <summary>
		/// A word is missed by its length's chance; a plural whose singular is on the board and a
		/// word whose reverse is on the board are also missed by their own chances.
		/// </summary>
		bool IsMissed(string word)
		{
			Dictionary<string, int> boardWords = Singleton<cWordsBoard>.Instance.boardWordsDictionary;
			char[] letters = word.ToCharArray();
			System.Array.Reverse(letters);
			string reverse = new string(letters);
			return Chance(MissingWordsProbability(word.Length))
				|| (word.EndsWith("S") && boardWords.ContainsKey(word.Substring(0, word.Length - 1)) && Chance(engineHelper.MissingWordWithSProbability))
				|| (reverse != word && boardWords.ContainsKey(reverse) && Chance(engineHelper.MissingReverseWordProbability));
		}

		bool Chance(int percent)
		{
			return UnityEngine.Random.Range(0, 100) < percent;
		}

		int WordsProbability(int length)
		{
			switch (length) {
			case 3: return engineHelper.Words3Probability;
			case 4: return engineHelper.Words4Probability;
			case 5: return engineHelper.Words5Probability;
			case 6: return engineHelper.Words6Probability;
			case 7: return engineHelper.Words7Probability;
			case 8: return engineHelper.Words8Probability;
			default: return engineHelper.Words9PlusProbability;
			}
		}

		int MissingWordsProbability(int length)
		{
			switch (length) {
			case 3: return engineHelper.Missing3WordsProbability;
			case 4: return engineHelper.Missing4WordsProbability;
			case 5: return engineHelper.Missing5WordsProbability;
			case 6: return engineHelper.Missing6WordsProbability;
			case 7: return engineHelper.Missing7WordsProbability;
			case 8: return engineHelper.Missing8WordsProbability;
			default: return engineHelper.Missing9PlusWordsProbability;
			}
		}
	}
}
