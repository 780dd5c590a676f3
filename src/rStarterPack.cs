/*
 * Inspector references for the starter-pack panel: background, offer and banner images, coin, gem
 * and chest icons with their counts, price, remaining-time and offer labels, plus a particle
 * object, an animator, a grayscale material and a banner sprite array.
 */
using UnityEngine;
using UnityEngine.UI;

public class rStarterPack : MonoBehaviour
{
    public Image bg;
    public Image offerIcon;
    public Image banner;

    public Image coinsIcon;
    public Text coinsCountTxt;

    public Image gemsIcon;
    public Text gemsCountTxt;

    public Image chestGlowIcon;
    public Image chestBoxIcon;
    public Text chestXCountTxt;
    public Text chestNameTxt;

    public Text priceTxt;
    public Text remainingTimeTxt;

    public Text oneTimeLblTxt;
    public Text offerLblTxt;
    public Text countXOfferTxt;

    public GameObject chestParticleObject;
    public Animator moveAnimator;
    public Material grayScaleMaterial;
    public Sprite[] roomBannerSprites;
}
