using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-assigned references for the in-match HUD; this class holds no logic of its own.
/// </summary>
public class rHud : MonoBehaviour
{
	[Header("Player")]
	public Transform player;
	public Transform playerFiendParent;
	public Text playerName;
	/// <summary>
	/// Holds a plain number, which the view parses back.
	/// </summary>
	public Text playerTrophies;
	public Text playerPoints;
	public RawImage playerProfileImage;
	public GameObject playerDisableState;
	public Image playerActiveBg;
	public Image playerBgImage;
	public Image playerTurnImage;

	[Header("Opponent")]
	public Transform opponent;
	public Transform opponentFiendParent;
	public Text opponentName;
	public Text opponentTrophies;
	public Text opponentPoints;
	public RawImage opponentProfileImage;
	public GameObject opponentDisableState;
	public Image opponentActiveBg;
	public Image opponentBgImage;
	public Image opponentTurnImage;

	[Header("Turn")]
	public Image blitzTurnImage;
	public Image bothGoImage;
	public GameObject turnContainer;
	public Text turnTimeLeft;
	public Image turnFillBar;
	public Text gameTimeLeft;
	public Text initialisingMatchTxt;

	[Header("Chat")]
	public GameObject chatDialog;
	public GameObject chatMessageObject;
	public Transform chatContentContainer;
	public RectTransform chatScrollerRect;
	public RectTransform chatScrollBarRect;
	public RectTransform chatDialogRect;
	public GameObject playerChatMessageObject;
	public Text playerChatMessageText;
	public GameObject playerMessageBubble;
	public Transform playerBubbleBG;
	public Text playerBubbleText;
	public GameObject opponentMessageBubble;
	public Transform opponentBubbleBG;
	public Text opponentBubbleText;

	[Header("Connection")]
	public GameObject reconnecting;
	public GameObject noInternetDialog;
	public Image wifiSymbol;

	public Transform header;
	public Transform bottom;
	public GameObject blocker;
	public GameObject resignBtn;
	public Button shuffleButton;

	/// <summary>
	/// Font of the "+N" points labels made at runtime on the board.
	/// </summary>
	public Font GROBOLDRef;
}
