/*
 * Controller for the friend invite screen. Open creates a cFacebookInviteView under the given
 * parent; while it exists, the click and search handlers forward to it, and otherwise they do
 * nothing. GiveRewardForInvite is called from the Facebook request callback and pays coins per
 * invited friend up to a cap on the invite count stored in cMasterPrefs, then closes the screen.
 * As a singleton component it also hosts the view's picture download coroutines.
 */
using UnityEngine;

public class cFacebookInvite : Singleton<cFacebookInvite>
{
    #region Variables
    public cFacebookInviteView facebookInviteView;
    private cMasterPrefs masterPrefRef;
    #endregion

    #region General Methods

    public void Open(Transform parent)
    {
        facebookInviteView = new cFacebookInviteView();
        facebookInviteView.Open(parent);
        masterPrefRef = Singleton<cMasterPrefs>.Instance;
    }

    public void Close()
    {
        if (facebookInviteView != null)
        {
            facebookInviteView.Close();
        }
        facebookInviteView = null;
    }
    #endregion

    #region User Friend Invitation
    public void LoadFriendsData()
    {
        if(facebookInviteView != null)
        {
        }
    }
    public void SelectAllClicked()
    {
        if (facebookInviteView != null)
        {
            facebookInviteView.SelectAllClicked();
        }
    }
    public void SendInviteClicked()
    {
        if (facebookInviteView != null)
        {
            facebookInviteView.SendInviteClicked();
        }
    }
    public void RowSelected(rFacebookInviteRow row)
    {
        if (facebookInviteView != null)
        {
            facebookInviteView.RowSelected(row);
        }
    }
    
    public void OnInputValueChange(string value)
    {
        if (facebookInviteView != null)
        {
            facebookInviteView.OnInputValueChange(value);
        }
    }
    #endregion

    #region Give Reward
    public void GiveRewardForInvite(int inviteCount)
    {
        int coins = 0;
        // Worked case with a cap of 10, a stored count of 8 and 5 invites: the middle branch pays
        // 2 × inviteReward and stores 10. A count already at 10 pays and stores nothing. Writes go
        // through masterPrefRef, which only Open sets.
        int currentCount = Singleton<cMasterPrefs>.Instance.FacebookInviteCount;
        if (currentCount >= kFacebook.kMaxInviteCount)
        {
            coins = 0;
        }
        else if (currentCount + inviteCount > kFacebook.kMaxInviteCount)
        {
            coins = (kFacebook.kMaxInviteCount - currentCount) * kFacebook.inviteReward;
            masterPrefRef.FacebookInviteCount = kFacebook.kMaxInviteCount;
        }
        else
        {
            coins = inviteCount * kFacebook.inviteReward;
            masterPrefRef.FacebookInviteCount += inviteCount;
        }
        // The screen closes before coins are added. The coin add, HUD animation and analytics
        // event happen only when something was paid.
        Close();
        if(coins > 0)
        {
            Singleton<cPlayer>.Instance.AddCoins(coins);
            Singleton<cMainHud>.Instance.AddCoinsAnimation(coins, 1f, 0f);
            Singleton<cAnalyticsHelper>.Instance.SendCoinsAdd("INVITE FRIENDS", coins);
        }
    }
    #endregion
}
