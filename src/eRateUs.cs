/*
 * Forwards rate-us dialog clicks to cRateUs and passes the star index through unchanged.
 */
using UnityEngine;


public class eRateUs : MonoBehaviour
{
    public void Close()
    {
        Singleton<cRateUs>.Instance.Close();
    }

    public void StarClickedClicked(int index)
    {
        Singleton<cRateUs>.Instance.UpdateStars(index);
    }

    public void RateUsClicked()
    {
        Singleton<cRateUs>.Instance.Rate();
    }

    public void EmailUsClicked()
    {
        // Opens the help chat before it closes the rating dialog.
        Singleton<cHelpShift>.Instance.ShowChat();
        Singleton<cRateUs>.Instance.Close();
    }
}
