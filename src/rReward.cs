/*
 * Inspector links for the reward display: coin and gem stack images, per-item transforms and
 * images, reward and prize texts, and two move targets for each currency, one toward a destination
 * and one toward the avatar.
 */
using UnityEngine;
using UnityEngine.UI;

public class rReward : MonoBehaviour
{
    public Transform coinsPrizeMoveDestination;
    public Transform gemsPrizeMoveDestination;

    public Transform coinsPrizeMoveToAvatar;
    public Transform gemsPrizeMoveToAvatar;

    public GameObject coinsStackImage;
    public GameObject gemsStackImage;
    public Transform[] gems;
    public Transform[] coins;
    public Image[] gemsImages;
    public Image[] coinsImages;
    public Text rewardText;
    public Text prizeValue;
}
