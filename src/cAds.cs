using UnityEngine;

public class cAds : Singleton<cAds> {
    cAdMob _ads;
    /// <summary>
    /// Set when coins are paid and cleared when the animation plays, so a closed ad animates only
    /// after a reward.
    /// </summary>
    bool rewardRcvd;
    int reward = 500;//coins for watching rewarded ad
    public cAds()
    {
    }

    /// <summary>
    /// Must run before Init, ShowRewardedAd or IsRewardedAdAvailable. After close, _ads is null.
    /// </summary>
    public void Open()
    {
        _ads = new cAdMob();
        rewardRcvd = false;
    }

    public void close()
    {
        _ads = null;
    }

    public void Init()
    {
        _ads.Initialize();
    }

    /// <summary>
    /// Shows the rewarded ad if its ready
    /// </summary>
    public void ShowRewardedAd()
    {
        _ads.ShowVideoAds();
    }

    //optional: use it to process reward if necessary
    public void RewardCallBack()
    {
        rewardRcvd = true;
        // Coins are credited here. The close handler only animates them.
        cPlayer.Instance.AddCoins(reward);
        
    }

    /// <summary>
    /// Plays the currency add animation after close rewarded ad
    /// </summary>
    public void PlayRewardAddAnimation()
    {
        if (rewardRcvd)
        {
            rewardRcvd = false;
            cMainHud.Instance.AddCoinsAnimation(reward, 1f);
        }
    }

    /// <summary>
    /// Checks if rewarded ad is available
    /// </summary>
    /// <returns>success</returns>
    public bool IsRewardedAdAvailable()
    {
        return _ads.isVideoAdAvailable();
    }
}
