/*
 * Holds Inspector-assigned references to a player stats panel's UI, such as the profile picture,
 * win/loss/draw counts, streak, rank, level bar and XP; it has no logic, so other code must fill
 * these.
 */
using UnityEngine;
using UnityEngine.UI;

public class rPlayer : MonoBehaviour {

	public Transform parent;
	public RawImage playerProfilePic;

	public Text gamesWon;
	public Text gamesWonText;

	public Text gamesLost;
	public Text gamesLostText;

	public Text winPercentage;
	public Text winPercentageText;

	public Text totalWinningCoins;

	public Text winningStreak;
	public Text winningStreakText;

	public Text level;
	public Text rank;
	public Text rankText;

	public Text PlayerName;

	public Text gamesDraw;
	public Text gamesDrawText;

	public Text checkmate;
	public Text checkmateText;

	public Text totalMatches;
	public Text totalMatchesText;

	public Text tropies;

	public GameObject levelBarObject;
	public Slider levelSlider;

	public Text xp;
}
