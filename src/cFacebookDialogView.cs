/*
 * View for the connect-to-Facebook dialog. Open builds the FacebookDialog view through cViewStack,
 * parents it centered under the given transform and sets its labels. The connect button hands off
 * to cFacebook.Open to start init and login, and Close plays the menu sound before destroying the
 * view object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class cFacebookDialogView
{
    #region Variables
    GameObject facebookDialog;
    rFacebookDialog facebookDialogRefs;
    #endregion

    #region General Methods
    public void Open(Transform parent)
    {
        facebookDialog = Singleton<cViewStack>.Instance.CreateView("FacebookDialog", null, ViewScreenType.Dialog, Layer.Lower, false);
        facebookDialogRefs = facebookDialog.GetComponent<rFacebookDialog>();
        facebookDialog.transform.SetParent(parent);
        facebookDialog.transform.localPosition = new Vector3(0, 0, 0);
        Init();
    }
    private void Init()
    {
        facebookDialogRefs.HeaderLabel.text = "Invite your friends and get gift";
        facebookDialogRefs.connectToFBText.text = "Connect to facebook";
        facebookDialogRefs.freeChectLabel.text = "+ FREE EPIC CHEST";
    }
    public void Close()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.GeneralMenuSound);
        Destroy();
    }
    public void Destroy()
    {
        if (facebookDialog != null)
        {
            UnityEngine.Object.Destroy(facebookDialog);
        }

    }
    /// <summary>
    /// Needs Open to have run first, since facebookDialogRefs is only set there.
    /// </summary>
    public void SetBlockerActive(bool enabled)
    {
        facebookDialogRefs.blocker.SetActive(enabled);
    }
    #endregion

    #region Facebook
    public void ConnectToFacebookClicked()
    {
        Singleton<cFacebook>.Instance.Open();
    }
    #endregion
}
