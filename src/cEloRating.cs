namespace _BriroTor.Core
{
	/// <summary>
	/// Standard Elo rating: the trophies a match moves, with K = 32. The amount is always positive;
	/// the caller adds or deducts it.
	/// </summary>
	public class cEloRating : Singleton<cEloRating>
	{
		const int K_FACTOR = 32;

		public int TrophiesCalculate(int playerTrophies, int opponentTrophies, bool playerWon)
		{
			double expected = 1.0 / (1.0 + System.Math.Pow(10.0, (opponentTrophies - playerTrophies) / 400.0));
			double trophies = playerWon ? K_FACTOR * (1.0 - expected) : K_FACTOR * expected;
			return (int)System.Math.Round(trophies);
		}
	}
}
