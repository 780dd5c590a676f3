/*
 * Singleton holding the current social view: Open creates and opens a cSocialView, and Close
 * closes it and drops the reference.
 */
using UnityEngine;

public class cSocial : Singleton<cSocial>
{
    #region Variables
    public cSocialView socialView;
    #endregion

    #region General Methods
    public void Open()
    {
        socialView = new cSocialView();
        socialView.Open();
    }

    public void Close()
    {
        if (socialView != null)
        {
            socialView.Close();
        }
        socialView = null;
    } 
    #endregion
}
