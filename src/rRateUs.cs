/*
 * Inspector links for two panels: a rating dialog with star objects and rate and later buttons,
 * and a feedback dialog with email and later buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class rRateUs : MonoBehaviour
{
    public Image rateUsDialog;
    public Text rateUsHeading;
    public Text rateUsBody;
    public Text rateUsBtnTxt;
    public Text rateLaterBtnTxt;
    public GameObject[] rateUsStars;
    public Image feedbackDialog;
    public Text feedbackHeading;
    public Text feedbackBody;
    public Text emailUsBtnTxt;
    public Text feedbackLaterBtnTxt;
}
