/*
 * Inspector references read by cChatView. Center, left and right are the markers used to measure
 * item distances.
 */
using UnityEngine;
using UnityEngine.UI;

public class rChat : MonoBehaviour {

	public RectTransform panel;
	public RectTransform center;
	public RectTransform left;
	public RectTransform right;
	public ScrollRect scrollRect;
	public Transform contentsContainer;
	public GameObject chatMessageGameObject;
	public GameObject coinsIcon;
	public GameObject gemsIcon;
	public GameObject buyButton;
	public GameObject ownedButton;
	public Transform bottomElements;
	public Text ownedText;
	public Text price;
}
