/*
 * Shows the player's profile dialog. Open creates it through the view stack, slides it up from
 * 1000 units below, fills the stat texts from cPlayer and clones the chosen fiend with its worn
 * props. Close slides it back down and then destroys it. startSeq holds whichever slide is running
 * and is killed before a new one starts so the two never fight over the position.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class cUserProfileView : MonoBehaviour
{
	private GameObject userProfile;
	private rUserProfile userProfileRefs;
    Sequence startSeq;
    cMasterPrefs masterPrefRefs;
    GameObject fiendObject;
    rFiendsGesture fiendRef;

	public void Open()
	{
		userProfile =  Singleton<cViewStack>.Instance.CreateView("UserProfile", null, ViewScreenType.Dialog, Layer.Medium, false);
        userProfileRefs = userProfile.GetComponent<rUserProfile>();
		// Starts 1000 units below center so the slide below brings it to 0 in 0.4 s.
		userProfile.transform.localPosition = new Vector3(0, -1000, 0);
        masterPrefRefs = Singleton<cMasterPrefs>.Instance;

        if (startSeq != null) startSeq.Kill();

        startSeq = DOTween.Sequence();
        startSeq.Append(userProfile.transform.DOLocalMoveY(0f, 0.4f).SetEase(Ease.OutBack))
				.Play();

        UpdateValues();

        LoadFiendData();
    }

    private void LoadFiendData()
    {
        var fiendItemRefs = Singleton<cBackground>.Instance.GetFiendMarketItemsRefs();

        // FiendIndex picks which fiend prefab in the market list is cloned into fiendParent; the
        // clone is reset to unit scale and zero local position.
        fiendObject = MonoBehaviour.Instantiate(fiendItemRefs.fiendsList[masterPrefRefs.FiendIndex].gameObject);
        fiendObject.transform.SetParent(userProfileRefs.fiendParent.transform);
        fiendObject.transform.localScale = Vector3.one;
        fiendObject.transform.localPosition = Vector3.zero;

        fiendRef = fiendObject.GetComponent<rFiendsGesture>();

        SetProps(fiendItemRefs);
    }

    private void SetProps(rFiendMarketItems fiendItemRefs)
    {
        // An index of -1 means nothing is worn in that slot and hides the prop; any other value
        // selects the sprite from the matching list, e.g. EyewearIndex 2 shows eyewearImages[2].
        if (masterPrefRefs.EyewearIndex != -1)
        {
            fiendRef.props.eyewear.sprite = fiendItemRefs.eyewearImages[masterPrefRefs.EyewearIndex];
            fiendRef.props.eyewear.gameObject.SetActive(true);
        }
        else fiendRef.props.eyewear.gameObject.SetActive(false);

        if (masterPrefRefs.HeadwearIndex != -1)
        {
            fiendRef.props.headwear.sprite = fiendItemRefs.headwearImages[masterPrefRefs.HeadwearIndex];
            fiendRef.props.headwear.gameObject.SetActive(true);
        }
        else fiendRef.props.headwear.gameObject.SetActive(false);

        if (masterPrefRefs.NeckwearIndex != -1)
        {
            fiendRef.props.neckwear.sprite = fiendItemRefs.neckwearImages[masterPrefRefs.NeckwearIndex];
            fiendRef.props.neckwear.gameObject.SetActive(true);
        }
        else fiendRef.props.neckwear.gameObject.SetActive(false);
    }

    public void UpdateValues()
	{
        // Prefixing with "" turns each value into its string form for the label.
        userProfileRefs.userName.text = "" + Singleton<cPlayer>.Instance.GetPlayerUserName();
		userProfileRefs.coins.text = "" + Singleton<cPlayer>.Instance.GetCoins();
		userProfileRefs.totalEarned.text = "" + Singleton<cPlayer>.Instance.GetWinningCoins();
		userProfileRefs.totalGamesCount.text = "" + Singleton<cPlayer>.Instance.GetTotalPlayedGames();
		userProfileRefs.winPercentageCount.text = "" + Singleton<cPlayer>.Instance.GetPlayerWinPercentage();
		userProfileRefs.winCount.text = "" + Singleton<cPlayer>.Instance.GetPlayerGamesWon();
		userProfileRefs.winStreakCount.text = "" + Singleton<cPlayer>.Instance.GetPlayerWinStreak();
		userProfileRefs.maxPointsCount.text = "" + Singleton<cPlayer>.Instance.GetPlayerMaxPoints();
		userProfileRefs.longestWordCount.text = "" + Singleton<cPlayer>.Instance.GetPlayerLongestWord();
		userProfileRefs.accuracyCount.text = "" + Singleton<cPlayer>.Instance.GetPlayerAccuracy();
		userProfileRefs.favoriteCount.text = "" + Singleton<cPlayer>.Instance.GetPlayerHighestPointWord();
		userProfileRefs.trophies.text = "" + Singleton<cPlayer>.Instance.GetPlayerTrophies();
		userProfileRefs.level.text = "" + Singleton<cPlayer>.Instance.GetLevel();

        setProfilePicture();
	}

    void setProfilePicture()
    {
        // With no picture, the profilePicture object keeps whatever active state the prefab gives
        // it.
        if (Singleton<cPlayer>.Instance.player.Picture != null)
        {
            userProfileRefs.profilePicture.gameObject.SetActive(true);
            userProfileRefs.profilePicture.texture = Singleton<cPlayer>.Instance.player.Picture;
        }
    }

	public void Close()
    {
        if (startSeq != null) startSeq.Kill();
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.GeneralMenuSound);
        startSeq = DOTween.Sequence();
        // OnComplete is attached to the whole sequence, so particles come back only after the 0.4
        // s slide, the 0.5 s pause and Destroy, about 0.9 s after Close.
        startSeq.Append(userProfile.transform.DOLocalMoveY(-1000f, 0.4f).SetEase(Ease.InBack))
				.OnComplete(() =>
				{
					Singleton<cRoomSelection>.Instance.SetParticleEnable(true);
				})
				.AppendInterval(0.5f)
				.AppendCallback(Destroy).Play();
	}

	public void Destroy()
	{
        // userProfileRefs is set only by Open, so the check skips a view that was never opened.
        if (userProfileRefs != null)
        {
            MonoBehaviour.Destroy(userProfileRefs.gameObject);
        }
	}

	public void SetBlockerActive(bool enabled){
		userProfileRefs.blocker.SetActive(enabled);
	}
}
