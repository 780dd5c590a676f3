/*
 * Inspector references for one card tile: images, texts, containers, a slider, and sprite sets per
 * rarity (normal, black, glow, plus a lock-room variant for legendary). eCard reads this component
 * from its own object and passes it to cCards.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class rCardItem : MonoBehaviour {

	public Image cardImage;
	public Text cardText;
	public Text progressText;
	public Image infoGlowImage;
	public Image upgradeGlowImage;
	public Image arrow;
	public Image upgradeShine;
	public Image progressBar;
	public GameObject cardContainer;
	public GameObject bottomContainer;
	public Sprite blueArrowRef;
	public Sprite greenArrowRef;
	public Sprite blueFillBarRef;
	public Sprite greenFillBarRef;
	public Sprite commonCardRef;
	public Sprite rareCardRef;
	public Sprite epicCardRef;
	public Sprite legendaryCardRef;
	public Sprite legendaryGlowRef;
	public Sprite commonGlowRef;
	public Sprite rareGlowRef;
	public Sprite epicGlowRef;
	public Sprite rareCardBlackRef;
	public Sprite epicCardBlackRef;
	public Sprite commonCardBlackRef;
	public Sprite legendaryCardBlackRef;
	public Slider progress;
	public Sprite legendaryCardLockRoomRef;
	public Text upgradeText;
	public Text upgradeCostText;
	public Text infoText;
	public Text levelText;
	public Text multiplierText;
	public Text roomNumText;
	public Image epicCardGlow;
	public Image legendaryCardGlow;
	public Image legendaryCardShine;
	public GameObject UpgradeContainer;
	public GameObject InfoContainer;
	public GameObject levelContainer;
	public GameObject unlockAtContainer;
	public GameObject selectedState;
	/// <summary>
	/// The card data this tile shows.
	/// </summary>
	public mCard dataModel;
	/// <summary>
	/// A DOTween sequence stored on the tile for its upgrade animation.
	/// </summary>
	public Sequence upgradeCardAnimSeq;
}
