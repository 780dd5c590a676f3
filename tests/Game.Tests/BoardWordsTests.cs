using System.Collections.Generic;
using _BriroTor.Core;
using Xunit;

public class BoardWordsTests
{
	// A B C D
	// E F G H
	// I J K L
	// M N O P
	const string ALPHABET_BOARD = "ABCDEFGHIJKLMNOP";

	static List<int> Trace(string board, string word)
	{
		cLetterGenerator generator = new cLetterGenerator();
		generator.GetWordsTiles(board);
		return generator.GetTilesListOfWord(word);
	}

	[Fact]
	public void TilesAreTheBoardLettersInOrderAndUpperCase()
	{
		mWordTile[] tiles = new cLetterGenerator().GetWordsTiles("abcdefghijklmnop");
		Assert.Equal(16, tiles.Length);
		Assert.Equal("A", tiles[0].Letter);
		Assert.Equal("P", tiles[15].Letter);
	}

	[Theory]
	[InlineData("AFKP", new[] { 1, 6, 11, 16 })]	// along a diagonal
	[InlineData("ABFE", new[] { 1, 2, 6, 5 })]
	public void WordsAcrossNeighboursGiveTheirTilesInLetterOrder(string word, int[] tiles)
	{
		Assert.Equal(tiles, Trace(ALPHABET_BOARD, word));
	}

	[Theory]
	[InlineData("ABA")]		// needs tile 1 twice
	[InlineData("ACE")]		// A and C are not neighbours
	[InlineData("DEF")]		// D ends a row, E starts the next: not neighbours
	public void WordsThatCannotBeTracedGiveNull(string word)
	{
		Assert.Null(Trace(ALPHABET_BOARD, word));
	}

	[Fact]
	public void AWordMayUseTwoTilesOfTheSameLetter()
	{
		Assert.Equal(new List<int> { 1, 2, 3 }, Trace("ABAXXXXXXXXXXXXX", "ABA"));
	}

	[Fact]
	public void TheTutorialWordsCanBeTracedOnTheTutorialBoard()
	{
		foreach (string word in new[] { "ACE", "ONE", "CANS", "NACHO" }) {
			List<int> tiles = Trace(cLetterGenerator.TUTORIAL_BOARD, word);
			Assert.NotNull(tiles);
			for (int i = 0; i < word.Length; i++) {
				Assert.Equal(word[i], cLetterGenerator.TUTORIAL_BOARD[tiles[i] - 1]);
			}
		}
	}

	[Fact]
	public void LetterFrequenciesAreSharesOfOne()
	{
		cLetterGenerator generator = new cLetterGenerator();
		float total = 0;
		for (char c = 'A'; c <= 'Z'; c++) {
			total += generator.GetLetterFrequency(c);
		}
		Assert.Equal(1f, total, 3);
	}

	/// <summary>
	/// The board dictionary needs the word list and the player's cards (economy and saved prefs).
	/// </summary>
	[Fact]
	public void TheBoardDictionaryHoldsTracedWordsWithTheirTotals()
	{
		Singleton<cMasterPrefs>.Instance.Open();
		Singleton<cEconomyReader>.Instance.Open();
		Singleton<cCards>.Instance.Open();
		Singleton<cWordDictionary>.Instance.Open();
		cLetterGenerator generator = new cLetterGenerator();

		Dictionary<string, int> words = generator.GetPossibleWordDictionary(cLetterGenerator.TUTORIAL_BOARD);

		Assert.Contains("NACHO", words.Keys);	// not in the word list: added for the tutorial
		Assert.Contains("WORLD", words.Keys);
		Assert.DoesNotContain("ANON", words.Keys);	// A, N and O are neighbours, but it needs the one N twice
		foreach (KeyValuePair<string, int> word in words) {
			Assert.True(word.Key.Length >= 3);
			Assert.NotNull(generator.GetTilesListOfWord(word.Key));
			int total = (int)System.Math.Round((generator.GetLettersPoints(word.Key) + generator.GetExtraLengthPoints(word.Key)) * generator.GetScoreMultiplayer(word.Key));
			Assert.Equal(total, word.Value);
		}
	}

	[Fact]
	public void AnEpicCardMultipliesItsLetterAndALegendaryCardTheWord()
	{
		Singleton<cMasterPrefs>.Instance.Open();
		Singleton<cEconomyReader>.Instance.Open();
		Singleton<cCards>.Instance.Open();
		cCards cards = Singleton<cCards>.Instance;
		mCard epic = cards.GetCards(CardType.Epic, int.MaxValue)[0];
		mCard legendary = cards.GetCards(CardType.Legendary, int.MaxValue)[0];
		mCard epicLetter = cards.GetCardsForOpponent(epic.CardName)[0];
		mCard legendaryLetter = cards.GetCardsForOpponent(legendary.CardName)[0];
		mCard[] changed = { epic, legendary, epicLetter, legendaryLetter };
		float[] scores = { epic.CurrentScore, legendary.CurrentScore, epicLetter.CurrentScore, legendaryLetter.CurrentScore };
		int[] counts = { epic.NoOfCards, legendary.NoOfCards, epicLetter.NoOfCards, legendaryLetter.NoOfCards };
		try {
			epicLetter.CurrentScore = 3;
			epic.NoOfCards = 1;
			epic.CurrentScore = 2;
			legendary.NoOfCards = 1;
			legendary.CurrentScore = 4;
			cLetterGenerator generator = new cLetterGenerator();

			Assert.Equal(12, generator.GetLettersPoints(epic.CardName + epic.CardName));
			Assert.Equal(4f, generator.GetScoreMultiplayer(legendary.CardName));
		} finally {
			for (int i = 0; i < changed.Length; i++) {
				changed[i].CurrentScore = scores[i];
				changed[i].NoOfCards = counts[i];
			}
		}
	}

	[Theory]
	[InlineData(1000, 1400, true, 29)]
	[InlineData(1000, 1400, false, 3)]
	public void TrophiesFollowEloWithK32(int player, int opponent, bool won, int trophies)
	{
		Assert.Equal(trophies, Singleton<cEloRating>.Instance.TrophiesCalculate(player, opponent, won));
	}
}
