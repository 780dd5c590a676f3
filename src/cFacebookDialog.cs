using UnityEngine;

/// <summary>
/// Owns the Facebook connect prompt while it is open and forwards its button to the view.
/// </summary>
public class cFacebookDialog : Singleton<cFacebookDialog>
{
    public cFacebookDialogView facebookDialogView;

    public void Open(Transform parent)
    {
        facebookDialogView = new cFacebookDialogView();
        facebookDialogView.Open(parent);
    }

    public void Close()
    {
        if (facebookDialogView != null)
        {
            facebookDialogView.Close();
        }
        facebookDialogView = null;
    }

    public void ConnectToFacebookClicked()
    {
        if (facebookDialogView != null)
        {
            facebookDialogView.ConnectToFacebookClicked();
        }
    }
}
