/*
 * Holds the tutorial prefab's object references as public serialized fields, read by cTutorialView
 * through GetComponent.
 */
using UnityEngine;
using UnityEngine.UI;
public class rTutorial : MonoBehaviour {

	public GameObject FiendMessage;
    public Image charachter;
    public Text messageText;
    public Image bubbleImage;
	public RectTransform bubbleImageTransform;
    public Text generalText;
    public Transform generalTextTransform;
	public Image darkBg;
	public Button bubbleButton;
	public Transform hand;
	public Image handImage;
}
