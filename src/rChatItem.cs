/*
 * Per-item references that cChatView fills and animates.
 */
using UnityEngine;
using UnityEngine.UI;

public class rChatItem : MonoBehaviour {

	public Text[] chatMessageText;
	public GameObject[] chatBubblesObjects;
	public Text title;
}
