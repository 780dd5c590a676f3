/*
 * Component holding the invite prefab's UI references as public fields; cFacebookInviteView
 * fetches it to fill labels, reward total and scroll content.
 */
using UnityEngine;

using UnityEngine.UI;

public class rFacebookInvite : MonoBehaviour
{
    public GameObject Header;
    public Text HeaderLabel;

    public Text selectAll;

    public InputField searchFriend;

    public Image tickImage;
    public Sprite selectedTick;

    public Text totalReward;
    public Text totalCoins;

    public Text sendInviteLabel;

    public GameObject blocker;

    public ScrollRect scroller;
    public RectTransform content;

    public GameObject movableParent;
}
