using UnityEngine;

/// <summary>
/// Asks a player who keeps winning to rate the game. Four or five stars open the store page;
/// fewer open the feedback dialog, whose "Email us" leads to support chat. Once rated, the
/// player is never asked again.
/// </summary>
public class cRateUs : Singleton<cRateUs>
{
    /// <summary>
    /// Wins counted before each prompt.
    /// </summary>
    private const int VICTORIES_TO_ASK = 3;

    private GameObject rateUs;
    private rRateUs rateUsRefs;
    private int selectedStars;

    public bool RateUsCompleted
    {
        get { return Singleton<cMasterPrefs>.Instance.RateUsCompleted; }
    }

    public int RateUsVictoriesCount
    {
        get { return Singleton<cMasterPrefs>.Instance.RateUsVictoriesCount; }
        set { Singleton<cMasterPrefs>.Instance.RateUsVictoriesCount = value; }
    }

    /// <summary>
    /// Opens the prompt after enough wins; the count starts again, so "Later" asks again after as
    /// many more.
    /// </summary>
    public void CheckAndOpenRateUs()
    {
        if (RateUsCompleted || RateUsVictoriesCount < VICTORIES_TO_ASK || rateUs != null)
        {
            return;
        }
        RateUsVictoriesCount = 0;

        rateUs = Singleton<cViewStack>.Instance.CreateView("RateUs", Close, ViewScreenType.Dialog, Layer.Top);
        rateUs.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        rateUs.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        rateUsRefs = rateUs.GetComponent<rRateUs>();

        rateUsRefs.rateUsHeading.text = kRateUs.KEY_RATE_HEADING;
        rateUsRefs.rateUsBody.text = kRateUs.KEY_RATE_BODY;
        rateUsRefs.rateUsBtnTxt.text = kRateUs.KEY_RATE_US;
        rateUsRefs.rateLaterBtnTxt.text = kRateUs.KEY_LATER;
        rateUsRefs.feedbackHeading.text = kRateUs.KEY_FEEDBACK_HEADING;
        rateUsRefs.feedbackBody.text = kRateUs.KEY_FEEDBACK_BODY;
        rateUsRefs.emailUsBtnTxt.text = kRateUs.KEY_EMAIL_US;
        rateUsRefs.feedbackLaterBtnTxt.text = kRateUs.KEY_LATER;

        rateUsRefs.rateUsDialog.gameObject.SetActive(true);
        rateUsRefs.feedbackDialog.gameObject.SetActive(false);
        UpdateStars(-1);
    }

    /// <summary>
    /// index is the star's place, 0 for the first: that star and those before it light up. -1
    /// clears them all.
    /// </summary>
    public void UpdateStars(int index)
    {
        if (rateUsRefs == null)
        {
            return;
        }
        selectedStars = index + 1;
        for (int i = 0; i < rateUsRefs.rateUsStars.Length; i++)
        {
            rateUsRefs.rateUsStars[i].SetActive(i <= index);
        }
    }

    /// <summary>
    /// Does nothing until a star is chosen.
    /// </summary>
    public void Rate()
    {
        if (rateUsRefs == null || selectedStars == 0)
        {
            return;
        }
        Singleton<cMasterPrefs>.Instance.RateUsCompleted = true;
        Singleton<cAnalyticsHelper>.Instance.SendRateUS();
        if (selectedStars >= 4)
        {
            Application.OpenURL(kFacebook.kAppUrl);
            Close();
        }
        else
        {
            rateUsRefs.rateUsDialog.gameObject.SetActive(false);
            rateUsRefs.feedbackDialog.gameObject.SetActive(true);
        }
    }

    public void Close()
    {
        if (rateUs != null)
        {
            Singleton<cViewStack>.Instance.PopView(rateUs);
            Object.Destroy(rateUs);
        }
        rateUs = null;
        rateUsRefs = null;
    }
}
