using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Inspector-assigned references for the fiend market; left, right and center are the markers the
/// carousel measures against.
/// </summary>
public class rFiendsMarket : MonoBehaviour
{
	public AnimateLeftRight animator;

	/*Carousel*/
	public RectTransform panel;
	public RectTransform center;
	public RectTransform left;
	public RectTransform right;
	public ScrollRect itemsScroller;
	public Transform scrollContent;

	/*Fiends*/
	public Transform fiendsContainer;
	/// <summary>
	/// Filled at runtime with the fiends cloned under fiendsContainer.
	/// </summary>
	[HideInInspector]
	public List<rFiendsGesture> fiendsList;

	/*Tabs*/
	public Transform headerBar;
	public Transform iconsBar;
	public Image hatsBtn, gogglesBtn, jewelsBtn, fiendsBtn;
	public Transform headwearIcon, eyewearIcon, neckwearIcon, fiendIcon;
	public Transform headwearIconSelected, eyewearIconSelected, neckwearIconSelected, fiendIconSelected;
	public Sprite normalTile;
	public Sprite selectedTile;

	public GameObject shareBtn;
}
