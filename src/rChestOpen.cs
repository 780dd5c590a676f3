/*
 * Holds public references for the chest opening screen. They cover the chest images and animator,
 * the card prefab and its parent, per-rarity card sprites, reward icons, the card counter, the
 * summary area, the particles and the blocker.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
public class rChestOpen : MonoBehaviour
{
    public Animator mainChestAnimator;

    public Image closeChestBoxImg;
    public Image topChestImg;
    public Image bottomChestImg;

    public GameObject openBox;
    public GameObject cardChestOpenPrefab;
    public GameObject cardsParent;

    public rChest chestBoxRefs;

    public Sprite updateBarSprite, updateArrowSprite;
    public Sprite commonCardBackSprite, commonCardTileSprite, commonCardResourceSprite;
    public Sprite epicCardBackSprite, epicCardTileSprite, rareCardBackSprite,
        rareCardTileSprite, legendaryCardBackSprite, legendaryCardTileSprite;

    public Sprite coinsRewardIconSprite, diamondsRewardIconSprite,
                  coinsIconSprite, diamondsIconSprite;

    public Animator CardsCounterAnimator;
    public Text CardsCountTxtLbl;

    public GameObject cardsSummaryParent;

    public Text youGotTxt;

    public GameObject chestBoxParticle;
    /// <summary>
    /// Unlike chestBoxParticle, the blast particle is a prefab rather than a scene object.
    /// </summary>
    public GameObject chestBoxBlastParticlePrefab;

    public GameObject blocker;
}
