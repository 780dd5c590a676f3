// Stand-in for Google Mobile Ads' rewarded video: LoadAd loads an ad in a later frame; Show plays it through opening, started, rewarded and closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance = new RewardBasedVideoAd();
        bool loaded;

        public static RewardBasedVideoAd Instance { get { return instance; } }

        static RewardBasedVideoAd()
        {
            PlayerLoop.restarted += () => instance = new RewardBasedVideoAd();
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        /// <summary>
        /// The reward is fixed here at an amount of 1 of type "Reward", while the real SDK reports
        /// the reward set up for the ad unit.
        /// </summary>
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        /// <summary>
        /// This stub never raises this event; the real SDK raises it when a tap on the ad takes the
        /// user out of the app.
        /// </summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public bool IsLoaded()
        {
            return loaded;
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            PlayerLoop.Later(() =>
            {
                if (string.IsNullOrEmpty(adUnitId)) { if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" }); return; }
                loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        /// <summary>Plays the loaded ad to the end; with none loaded nothing happens.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("[AdMob] rewarded video shown");
            PlayerLoop.Later(() =>
            {
                if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
                if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
                if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "Reward", Amount = 1 });
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }
}
