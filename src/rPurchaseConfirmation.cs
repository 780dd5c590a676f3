/*
 * Inspector references to the confirmation dialog's texts, item image and blocker, which
 * cPurchaseConfirmationView fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class rPurchaseConfirmation : MonoBehaviour
{
    public Text titleTxt;
    public Text descriptionTxt;
    public Text costTxt;
    public Image itemImg;

    public GameObject blocker;
}
