/*
 * Holds references to the room selection screen's parts: room entries, player info, ad and
 * feedback objects, free, crown and victory chest widgets, and particle effects. It has no
 * methods. Every field is public, so Unity serializes it and it can be set in the inspector, and
 * other code reads these references to drive the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class rRoomSelection : MonoBehaviour
{
	/*Info as seen in editor that can be edited*/
	public rRoomInfo[] roomList;

	/*Elements of GameObjects*/
	public GameObject[] roomGameObjects;
	public GameObject[] roomGlowObjects;
	public Transform rooms;
	public Text playerName;
	public Text level;
	public RawImage playerPicture;

	/*Gameobjects seen*/
	public RectTransform panel;
	public RectTransform center;
	public RectTransform left;
	public RectTransform right;
	public Transform video;
	public Animation videoAnim;
	public GameObject adsNotAvailableObject;
	public GameObject adsAvailableObject;
	public GameObject feedBackObject;
	public GameObject helpShiftNotificationObject;
	public Text helpShiftNotificationCountTxt;
	public Transform Player;
	public Transform bottonElements;
	public GameObject blocker;
	public ScrollRect scrollRect;
	public Text rewardText;
	public Text rewardAmountText;
	public GameObject facebookObject;
	public GameObject startSetting;
	public Text error,trophiesTxt;

	/*Free chest refs*/
	public Image freeChestBtnBg;
	public Transform freeChestIcon;
	/// <summary>
	/// The free chest has two lock images and two chest animators, plus a separate animator for its
	/// button.
	/// </summary>
	public Image freeChestIconLock1, freeChestIconLock2;
	public Animator freeChestBtnAnim, freeChestAnim1, freeChestAnim2;

	public Text freeChestNextInTxt;
	public Text freeChestOpenTxt;
	public Text freeChestTimeLeftTxt;
	public Transform freeChestShineTransform;

	/*Crown chest refs*/
	public Image crownChestBtnBg;
	public Transform crownChestIcon;
	public Image crownChestIconLock;
	public Animator crownChestAnim;
	public Animator crownChestBtnAnim;
	public GameObject crownChestBar;
	public Image crownChestSlider;
	public Transform crownChestShineTransform;
	public Text crownChestTimeLeftTxt;
	public Text crownChestNextInTxt;
	public Text crownChestOpenTxt;
	public Text crownChestBarTxt;

	/*Victory chest refs*/
	public rChest[] victoryChestRefs;

	/// <summary>
	/// The chest arrays below are separate serialized lists. Nothing here ties their lengths or
	/// orders together, so any code that indexes them by chest slot depends on the inspector setup
	/// lining them up.
	/// </summary>
	public Transform[] chestObjects;
	public Animator[] chestAwardAnimator;
	public Animator[] chestOpenAnimator;
	public GameObject[] chestTimerGlows;
	public GameObject[] chestTimeBgs;
	public GameObject[] chestOpenBgs;
	public GameObject[] chestOpenGlows;
	public Text[] chestRoomNumberTxts;
	public GameObject[] chestEmptyBgs;
	public Text[] chestStateTxts;
	public Text[] chestTimeLeftTxts;

	public Transform[] clockPins;
	
	public GameObject[] timeLineParticles;

	/// <summary>
	/// Label texts for the crown and free chests, kept apart from their timer and open texts above.
	/// </summary>
	public Text crownChestLBLTxt, freeChestLBLTxt;

	public Transform byDefaultRoomParent;

	public GameObject[] FireParticleObject;

	/// <summary>
	/// This field is an AnimateLeftRight component, not a Unity Animator like the chest animator
	/// fields above.
	/// </summary>
	public AnimateLeftRight animator;
}
