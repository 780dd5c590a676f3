using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-assigned references for the main menu header and footer; this class holds no logic of
/// its own.
/// </summary>
public class rMainHud : MonoBehaviour
{
	/*Header*/
	public Transform header;
	public Text totalCoins;
	public Text totalGems;
	public Text totalLevel;
	public Text totalXp;
	public Slider xpSlider;
	public Transform xpInfoParent;
	public Transform coinsInfoParent;
	public Transform gemsInfoParent;

	/*Footer buttons*/
	public Transform footer;
	public Image homeBtnBg, cardsBtnBg, shopBtnBg, fiendsBtnBg, fbBtnBg;
	public Transform homeBtnIcon, cardsBtnIcon, shopBtnIcon, fiendsBtnIcon, fbBtnIcon;
	public Transform glowFooterBtns;
	public Sprite unseletedBtnSprite;
	public Sprite seletedBtnSprite;
	/// <summary>
	/// Carries a TweenFading that blinks while the shop has news.
	/// </summary>
	public GameObject shopNotificationObject;

	/*Fly-in effects. The item arrays are passed by ref, so they stay fields, and their length must
	  not change after the first use.*/
	public Transform xpAnimParent;
	public Transform[] xpAnimationItems;
	public Transform coinAnimParent;
	public Transform coinIconTransform;
	public Transform[] coinAnimationItems;
	public Transform gemsAnimParent;
	public Transform gemsIconTransform;
	public Transform[] gemsAnimationItems;

	public GameObject blocker;
}
