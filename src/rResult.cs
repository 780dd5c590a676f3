/*
 * Holds the UI references for a match result screen in public fields that Unity serializes, so
 * they can be set in the Inspector: banners, result text, trophy, coin and word rewards, rematch,
 * home and stats buttons, the word score breakdown, a word grid, panels, effects and a rematch
 * message. It declares no methods, so other code reads and updates these fields.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class rResult : MonoBehaviour
{
	public Animator chestAnimator;

	public rChest chestBoxRefs;

	public Image slotFullImg;

	public Text slotFullTxt;

	public Image bannerImg;

	public Image rightBannerImg;

	public Sprite lostBannerSprite;

	public Text resultTxt;

	public Transform trophiesObj;

	public Image trophiesIcon;

	public Text trophiesCountTxt;

	public Transform coinsObj;

	public Image coinsIcon;

	public Text coinsCountTxt;

	public Transform wordsObj;

	public Image wordsIcon;

	public Text wordsCountTxt;

	public Transform rematchBtn;

	public Text rematchTxtLbl;

	public Transform homeBtn;

	public Text homeTxtLbl;

	public Transform statsBtn;

	public Text statsTxtLbl;

	public Transform statsDetails;

	public Image usedWordsBtn;

	public Text usedWordsTxtLbl;

	public Image allWordsBtn;

	public Text allWordsTxtLbl;

	public Text currentWordTxt;

	public Text letterPointsTxtLbl;

	public Text letterPointsCountTxt;

	public Text wordMulTxtLbl;

	public Text wordMulCountTxt;

	public Text wordLengthTxtLbl;

	public Text wordLengthCountTxt;

	public Text totalTxtLbl;

	public Text totalCountTxt;

	public Transform wordsGridObj;

	/// <summary>
	/// Separate arrays for the word grid backgrounds, letters and scores; their sizes are set
	/// wherever the fields are filled, not here.
	/// </summary>
	public Image[] wordGridBgs;

	public Text[] wordGridCharactersTxt;

	public Text[] wordGridScoreTxt;

	public Transform usedWordsPanel;

	public Transform allWordsPanel;

	public rWordStatsRow wordStatsRowRef;

	public GameObject blocker;

	public GameObject glowObj;

	public GameObject starsParticleObj;

	public Transform butterflyObj;

	public GameObject rematchMessage;

	public Text rematchText;
}
