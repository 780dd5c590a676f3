/*
 * Inspector-assigned references for the market screen: the chest, gem and coin item groups and
 * labels, the starter pack panel, the shopkeeper animator, the movable header and content
 * transforms, a left-right animator and an input blocker.
 */
using UnityEngine;
using UnityEngine.UI;

public class rMarket : MonoBehaviour
{

    public GameObject ChestsItems;
    public GameObject GemsItems;
    public GameObject CoinsItems;

    public GameObject Contents;

    public Text chestLbl;
    public Text gemsLbl;
    public Text coinsLbl;

    public rStarterPack starterPackRefs;
    public Animator shopKeeperAnimator;

    public Transform movableHeaderParentTransform;
    public Transform movableParentTransform;
    public RectTransform contentTransform;

    public AnimateLeftRight animator;

    public GameObject blocker;


}
