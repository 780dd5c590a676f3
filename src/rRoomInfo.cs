/*
 * Serialized UI references for one room button; eRoomInfo reads roomId from it at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class rRoomInfo : MonoBehaviour
{
	public int roomId;
	public Text prize;
	public Text entryFees;
	public Button roomButton;
	public GameObject locked, unlocked;
	public Image lockImage;
	public Text trophiesUnlock, trophiesWinText, trophiesloseText;
}
