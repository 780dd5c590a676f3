/*
 * Holds the coins-button click handler for the info dialog.
 */
using UnityEngine;

public class eInfoDialog : MonoBehaviour {

    public void CoinsButtonClicked()
    {
    }
}
