/*
 * Holds serialized references to the matchmaking screen's UI and scene objects: player and
 * opponent panels, status and prize text, bet coin piles, warrior animators and title sprites. It
 * has no methods, so other code must read these fields. Because they are public, Unity serializes
 * each one and fills it from the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;


public class rMatchMaking : MonoBehaviour {
	/// <summary>
	/// Header only adds a label above the following fields in the Inspector and has no effect at
	/// runtime.
	/// </summary>
	[Header("Player Panel")]
	public Text playerName;
	public Text playerTrophies;
	public RawImage playerPicture;
	public Text playerLevel;

	[Header("Opponent Panel")]
	public Text opponentName;
	public Text opponentTrophies;
	public RawImage opponentPicture;
	public RawImage opponentRandomPicture;
	public Text opponentLevel;

	[Header("Rooms")]
	public Text matchmakingStatus;
	public Text prizeText;
	public Transform playerInfo;
	public Transform opponentInfo;
	public Transform logo;
	public Transform vs;
	public Transform prize;
	
	[Header("Bet Coins")]
	public TweenRotation coinsGlow;
	public GameObject instantGlow;
	public Transform playerBetCoins;
	public Transform playerCoinsEndPosition;
	/// <summary>
	/// Unity serializes public arrays like this one, so its length and entries come from the
	/// Inspector.
	/// </summary>
	public Transform[] playerBetCoinsList;
	public Image[] playerBetCoinsimagesList;
	public Transform opponentBetCoins;
	public Transform opponentCoinsEndPosition;
	public Transform[] opponentBetCoinsList;
	public Image[] opponentBetCoinsimagesList;

	[Header("Warriors")]
	public GameObject playerFiendParent;
	public GameObject opponentFiendParent;
	public Animator[] opponentFiendsAnimators;
	public GameObject instantRoundGlow;

	[Header("References")]
	public Sprite[] titleSprites;

	public Transform playerObject;
	public Transform opponentObject;

	public Transform[] betCoinsPiles;
	public Image[] betCoinsImagesList;

	public Transform opponentPilesEndPoint;
	public Transform playerPilesEndPoint;

	public GameObject prizeGlow;

	public Transform closeBtn;

	public Image titleBG;

	public GameObject blocker;
}
