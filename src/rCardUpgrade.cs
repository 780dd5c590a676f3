using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-assigned references for the card upgrade screen; this class holds no logic of its own.
/// </summary>
public class rCardUpgrade : MonoBehaviour
{
	/// <summary>
	/// Needs the states "UpgradeCardAnim" and "UpgradeSkip".
	/// </summary>
	public Animator cardUpgradeAnimator;

	public Image cardBgImg;
	public Image frontGlow;
	public Image cardShine;
	public Image cardGlow1;
	public Image cardGlow2;

	/*Passed by ref to recolour them, so they stay fields*/
	public ParticleSystem levelBarParticle;
	public ParticleSystem flyingParticle;
	public ParticleSystem blastParticle;

	public Text cardNameTxt;
	public Text characterTxt;
	public Text levelTxt;
	public Text barCountTxt;
	public Text originalCount;
	public Text addCount;
	public Text upgradeAvailbleLbl;
	public Text upgradeHeadingLbl;

	public Sprite commonCardTileSprite, rareCardTileSprite, epicCardTileSprite, legendaryCardTileSprite;
	public Sprite commonCardFrontGlowSprite, rareCardFrontGlowSprite, epicCardFrontGlowSprite, legendaryCardFrontGlowSprite;

	public GameObject blocker;
}
