/*
 * Holds the profile prefab's object references as public serialized fields. cUserProfileView
 * writes player stats into the value texts, fills profilePicture, hosts the cloned fiend under
 * fiendParent and toggles blocker.
 */
using UnityEngine;
using UnityEngine.UI;

public class rUserProfile : MonoBehaviour
{
	public GameObject Header;
	public Text HeaderLabel;

	public GameObject PlayerMenu;
    public RawImage profilePicture;
    public Text userName;

	public Text coinsLabel;
	public Text coins;
	public Text totalEarnedLabel;
	public Text totalEarned;

    public GameObject TrophiesMenu;
    public Text trophies;
    public Text level;

    public GameObject fiendParent;
    public rFiendsGesture fiendObject;

    public GameObject MiddleMenu;
    /// <summary>
    /// Each Lbl or Label field is the caption beside the value text declared after it.
    /// </summary>
    public Text totalGamesLbl;
	public Text totalGamesCount;
    public Text winPercentageLbl;
	public Text winPercentageCount;
    public Text winCountLbl;
	public Text winCount;
    public Text winStreakLbl;
	public Text winStreakCount;

    public Text maxPointsLbl;
	public Text maxPointsCount;
    public Text longestWordLbl;
	public Text longestWordCount;
    public Text accuracyLbl;
	public Text accuracyCount;
    public Text favoriteLbl;
	public Text favoriteCount;

	public GameObject BottomMenu;
	public GameObject facebookButton;
	public Text facebookText;
	public GameObject achievementsButton;
	public Text achievementText;
	public GameObject blocker;
}
