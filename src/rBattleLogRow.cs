/*
 * Inspector links for one battle log row, with text and picture slots for each side's name,
 * trophies, score and word count, plus a Text array for board letters.
 */
using UnityEngine;
using UnityEngine.UI;

public class rBattleLogRow : MonoBehaviour {

    public GameObject parentObj;
    public Image headerImg;
    public Text titleTxt;
    public Text playerName;
    public RawImage playerImg;
    public Text playerTrophiesCountTxt;
    public Text playerScoreTxt;
    public Text playerWordsCountTxt;
    public Text playerWordsLbl;
    public Text opponentName;
    public RawImage opponentImg;
    public Text opponentTrophiesCountTxt;
    public Text opponentScoreTxt;
    public Text opponentWordsCountTxt;
    public Text opponentWordsLbl;
    public Text[] boardLetters;
    /// <summary>
    /// Default textures, one for each of the two RawImage picture slots.
    /// </summary>
    public Texture byDefaultPlayerTexture;
    public Texture byDefaultOpponentTexture;

}
