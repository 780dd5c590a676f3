/*
 * Inspector links to the info dialog's background image and body text.
 */
using UnityEngine;
using UnityEngine.UI;

public class rInfoDialog : MonoBehaviour {

    public Image bgImage;
    public Text bodyTxt;
}
