/*
 * Inspector-assigned references for the word board: letter grid, tile rows, tile and praise
 * sprites, fonts, texts and overlay objects. The class declares fields only, with no behaviour of
 * its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class rWordsBoard : MonoBehaviour
{
    public GameObject[] lettersGrid;
    public Text selectingWord;
    public GameObject addopponentword;
    public GameObject addplayerword;
    public GameObject wordsGrid;
    public Transform boardTransform;
    public GameObject animatedWordsCont;
    public Font rareFont, normalFont;
    public GameObject blocker;
    public RuntimeAnimatorController legendaryAnimator;
    /// <summary>
    /// Tile sprites for the selected states and the rarity tiers.
    /// </summary>
    public Sprite legendaryTile, selectedTile, legendarySelectedTile, normalTile,
        commonTile, rareTile, epicTile;

    public GameObject[] tileRows;
    public Image gridAlpha;
    public GameObject board;
    public GameObject wordMaking;
    public GameObject scoreParticleRef;
    public GameObject Arrows;
    public Image animatedTextSprite;
    public Sprite awesome, excellent, extraordinary, fantastic, good, great, magnificent;
    public Text floatingText, opponentLeft;
    /// <summary>
    /// Press-state tile sprites, plus one more selected-state sprite for the epic tier.
    /// </summary>
    public Sprite normalPressTile, epicPressTile, legendaryPressTile,
        epicSelectedTile;
    public Image handImage;
}
