/*
 * Wraps the Google Mobile Ads rewarded video singleton so the game can show an ad and pay for
 * watching it. Construction attaches handlers to the shared ad object and starts the first load. A
 * new load is then requested when a show is tried with nothing loaded, and again after each reward
 * or close, so an ad is usually queued. Reward and close events are passed on to the cAds
 * singleton, which adds the coins and plays the coin animation.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class cAdMob
{
    /// <summary>
    /// Taken from RewardBasedVideoAd.Instance, so every cAdMob shares one underlying ad object and
    /// its event lists.
    /// </summary>
    private RewardBasedVideoAd _rewardBasedVideo;
    private string _statusText = string.Empty;
    //---------------------------------------------------------------------------------------------------------
    #region Constructor
    public cAdMob()
    {
        this._rewardBasedVideo = RewardBasedVideoAd.Instance;
        // Handlers are attached before Initialize so the loaded or failed event of the first
        // request reaches this object.
        RegisterEventHandelers();
        this.Initialize();
    }

    private void RegisterEventHandelers()
    {
        this._rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this._rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this._rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this._rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        this._rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this._rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        this._rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
    }
    #endregion
    //---------------------------------------------------------------------------------------------------------
    #region Initialization
    public void Initialize()
    {
        // An empty unit ID only skips this first request; RequestRewardBasedVideo does not check
        // the ID itself.
        if (string.IsNullOrEmpty(kAds.REWARDED_VIDEO_ID))
        {
            UnityEngine.Debug.LogError("A valid game ID is required to initialize.");
            return;
        }
        this.RequestRewardBasedVideo();
    }
    private bool isInitialized
    {
        get
        {
            return this._rewardBasedVideo != null;
        }
    }
    private bool isReady()
    {
        return this._rewardBasedVideo.IsLoaded();
    }
    #endregion
    //---------------------------------------------------------------------------------------------------------
    #region Ad ShowMethods
    private bool ShowAd()
    {
        // With nothing loaded, a load is queued and false is returned instead of showing, so the
        // caller must try again later.
        if (!this._rewardBasedVideo.IsLoaded())
        {
            RequestRewardBasedVideo();
            return false;
        }
        this._rewardBasedVideo.Show();
        return true;
    }
    public void ShowVideoAds()
    {
        // The bool from ShowAd is dropped, so callers are not told whether an ad appeared.
        ShowAd();
    }
    public bool isVideoAdAvailable()
    {
        return this.isReady();
    }
    private void RewardCallBack()
    {
        cAds.Instance.RewardCallBack();
    }
    #endregion
    //---------------------------------------------------------------------------------------------------------
    #region Ad Request Procedure
    private AdRequest createAdRequest()
    {
        // An empty builder yields a request with no targeting or test-device settings.
        return new AdRequest.Builder().Build();
    }
    public void RequestRewardBasedVideo()
    {
        this._rewardBasedVideo.LoadAd(this.createAdRequest(), kAds.REWARDED_VIDEO_ID);
    }
    #endregion
    //---------------------------------------------------------------------------------------------------------
    #region RewardedVideoAd callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        this._statusText = "HandleRewardBasedVideoLoaded event received.";
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        this._statusText = "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message;
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        this._statusText = "HandleRewardBasedVideoOpened event received";
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        this._statusText = "HandleRewardBasedVideoStarted event received";
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        this._statusText += "HandleRewardBasedVideoClosed event received";
        // Reloading here queues the next ad; the coin animation in cAds plays only if a reward was
        // recorded first, and cAds clears that flag after playing.
        this.RequestRewardBasedVideo();
        cAds.Instance.PlayRewardAddAnimation(); //play coins add animation
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        this._statusText = "HandleRewardBasedVideoRewarded event received for "
                            + amount.ToString() + " " + type;
        // The next ad is requested before the reward is granted; RewardCallBack then adds 500
        // coins in cAds and sets the flag that the close handler's animation checks.
        this.RequestRewardBasedVideo();
        RewardCallBack();// give reward
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        this._statusText = "HandleRewardBasedVideoLeftApplication event received";
    }
    #endregion
}
