/*
 * Holds the references for one revealed card: its animators, images, level bar and texts. It also
 * groups objects for resource and letter cards and holds the legendary-card particles.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class rChestOpenCard : MonoBehaviour
{
    public Animator cardAnimator;
    public Animator levelAnimator;
    public Animator resourceBarAnimator;

    public Image cardBackImg, cardFrontImg, cardItemIcon, arrowImg, fillBarImg;
    public Text letterLblTxt, xCountTxt, levelTxt, barTxt, cardNameTxt;
    public Slider levelBar;


    public Text resourcePlusCountTxtLbl, yourResourceTxtLbl, resourceLbl, resourceCountTxt;
    public Image resourceIconImg;
    public Text upgradeAvailbleTxtLbl;

    public GameObject[] ResouceCardRelatedObjects;
    public GameObject[] LetterCardRelatedObjects;
    public GameObject[] DescriptionInfoObjects;
    public Image rotatingGlow1, rotatingGlow2;

    public GameObject legendaryGatherParticle, legendaryBlastParticle,
            legendaryTrailParticle, cardParticleObject;
    public ParticleSystem cardParticleSystem;

    /// <summary>
    /// These counts are plain public fields, and this class does not keep CardCurrentCount within
    /// CardMaxCount.
    /// </summary>
    public int CardCurrentCount;
    public int CardMaxCount;

    /// <summary>
    /// Starts false until the inspector or other code sets it.
    /// </summary>
    public bool isResourceCard = false;
}
