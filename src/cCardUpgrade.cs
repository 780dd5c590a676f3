/// <summary>
/// Runs a card upgrade screen and forwards its taps and animation events to the view. Every
/// forwarder does nothing once the view is closed.
/// </summary>
public class cCardUpgrade : Singleton<cCardUpgrade>
{
    public cCardUpgradeView cardUpgradeView;

    private System.Action closeCallback;

    public void Open(rCardItem card, System.Action onClose)
    {
        closeCallback = onClose;
        cardUpgradeView = new cCardUpgradeView();
        cardUpgradeView.Open(card);
    }

    /// <summary>
    /// The callback runs after the view is gone, and only once.
    /// </summary>
    public void Close()
    {
        if (cardUpgradeView != null)
        {
            cardUpgradeView.Close();
        }
        cardUpgradeView = null;
        System.Action callback = closeCallback;
        closeCallback = null;
        if (callback != null)
        {
            callback();
        }
        // In the tutorial the finished upgrade moves it on to its next prompt.
        if (Singleton<cTutorial>.Instance.isTutorialMode)
        {
            Singleton<cTutorial>.Instance.ExecuteTutorialNextStep();
        }
    }

    public void ScreenTapped()
    {
        if (cardUpgradeView != null)
        {
            cardUpgradeView.ScreenTapped();
        }
    }

    public void PlayBlastParticle()
    {
        if (cardUpgradeView != null)
        {
            cardUpgradeView.PlayBlastParticle();
        }
    }

    public void PlayFlyingParticle()
    {
        if (cardUpgradeView != null)
        {
            cardUpgradeView.PlayFlyingParticle();
        }
    }

    public void FillLevelBar()
    {
        if (cardUpgradeView != null)
        {
            StartCoroutine(cardUpgradeView.FillLevelBar());
        }
    }

    public void IncrementScore()
    {
        if (cardUpgradeView != null)
        {
            StartCoroutine(cardUpgradeView.IncrementScore());
        }
    }

    public void SetEnableBlocker(bool enable)
    {
        if (cardUpgradeView != null)
        {
            cardUpgradeView.SetEnableBlocker(enable);
        }
    }
}
