/*
 * Holds public references for the chest info panel: the chest animator, labels for gold, cards,
 * unlock time and gem costs, containers for each chest state, and the guaranteed-card slots. It
 * has no methods, so other code reads and toggles these fields.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using DG.Tweening;

public class rChestInfo : MonoBehaviour
{
    public Animator chestAnimator;
    public rChest chestBoxRefs;

    public Text title;

    public Text goldLbl;
    public Text goldRangeTxt;

    public Text cardsLbl;
    public Text cardsXcountTxt;

    public GameObject inprogressContainer;
    public GameObject openContainer;
    public GameObject marketChestContainer;

    public GameObject currentInProgressContainer;
    public GameObject otherInProgressContainer;
    public GameObject guranteeContainer;

    public Text inprogressMsgLbl;

    public Text unlockTakesLbl;
    public Text unlockTimeRequiredTxt;
    public Text openNowTxtLbl;
    public Text gemsCostTxt;
    public Text marketChestGemsCostTxt;

    public Text startUnlockLbl;
    public Text startUnlockTimeTxt;

    public Transform pin;

    public Text containsAlteastLbl;

    /// <summary>
    /// References for each guaranteed-card slot: its parent object, image, count text and label.
    /// </summary>
    public GameObject[] guranteeCardsParents;
    public Image[] guranteeCardImgs;
    public Text[] guranteeCardxCount;
    public Text[] guranteeCardLbl;

    /// <summary>
    /// Sprites for showing a rare, legendary or epic guaranteed card.
    /// </summary>
    public Sprite RareCardSprite;
    public Sprite LegendaryCardSprite;
    public Sprite EpicCardSprite;
    
    public GameObject blocker;
}
