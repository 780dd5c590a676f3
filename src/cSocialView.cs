/*
 * Opens the Social dialog stretched over its parent. Inside it, it embeds the friend invite screen
 * when the saved Facebook login flag is set, or the connect dialog otherwise. isInviteView records
 * which one opened, so Close shuts that same one before destroying the Social view.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class cSocialView
{
    #region General Methods
    public void Open()
    {
        social = Singleton<cViewStack>.Instance.CreateView("Social", null, ViewScreenType.Dialog, Layer.Lower, false);
        // Zero offsets make the view fill its parent rect.
        social.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        social.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        isInviteView = false;
        if (Singleton<cMasterPrefs>.Instance.IsFacebookLoggedIn)
        {
            Singleton<cFacebookInvite>.Instance.Open(social.transform);
            isInviteView = true;
        }
        else
        {
            Singleton<cFacebookDialog>.Instance.Open(social.transform);
        }
    }

    public void Close()
    {
        if(isInviteView)
        {
            Singleton<cFacebookInvite>.Instance.Close();
        }
        else
        {
            Singleton<cFacebookDialog>.Instance.Close();
        }
        Destroy();
    }
    public void Destroy()
    {
        if (social != null)
        {
            GameObject.Destroy(social.gameObject);
        }
    }
    #endregion

    #region Variables
    GameObject social;
    bool isInviteView;
    #endregion

}
