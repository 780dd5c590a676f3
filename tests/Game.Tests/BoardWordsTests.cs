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
	public void WordsAcrossNeighboursGiveTheirTilesInLetterOrder()
	{
		Assert.Equal(new List<int> { 1, 2, 6, 5 }, Trace(ALPHABET_BOARD, "ABFE"));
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

	[Fact]
	public void TrophiesFollowEloWithK32()
	{
		Assert.Equal(29, Singleton<cEloRating>.Instance.TrophiesCalculate(1000, 1400, true));
	}
}
