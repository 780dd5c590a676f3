/*
 * Builds parameter dictionaries for game, battle, currency and ad events and hands them to the
 * cAnalytics singleton, mostly as custom events; InappEvent and SendAdsImpressions also reach
 * Adjust. Player level and activation state are read from the cPlayer singleton at the moment of
 * sending. Optional string arguments are added only when non-empty, so an empty default leaves
 * that key out of the payload. Each key is added once per dictionary, which keeps Dictionary.Add
 * from throwing on duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

public class cAnalyticsHelper : Singleton<cAnalyticsHelper>
{
    public cAnalyticsHelper(){}

   public void SendPlayClicked()
    {
    }

    #region LEVEL HELPER
    public void SendGameOpen()
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        // Read at send time, so the event reflects the player's current level rather than a cached
        // one.
        eventData.Add(kAnalytics.kLevel, Singleton<cPlayer>.Instance.GetLevel());
        eventData.Add(kAnalytics.kActivatedUser, Singleton<cPlayer>.Instance.IsActivatedUser());
        Singleton<cAnalytics>.Instance.LogCustomEvent(kAnalytics.kGameOpen, eventData);
    }

    public void SendCardUpgrade(int roomId, string rarity)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        // The room id goes out as a string, not a number.
        eventData.Add(kAnalytics.kRoom, roomId.ToString());
        eventData.Add(kAnalytics.kRarity, rarity);
        Singleton<cAnalytics>.Instance.LogCustomEvent(kAnalytics.kCardUpgrade, eventData);
    }

    public void SendBattleAll(bool isRealPlayer, string matchStatus = "")
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        // The same Total Battle key carries either RealPlayer or AI, so one event counts both
        // opponent kinds.
        if (isRealPlayer)
        {
            eventData.Add(kAnalytics.kTotalBattle, kAnalytics.kRealPlayer);
        }
        else
        {
            eventData.Add(kAnalytics.kTotalBattle, kAnalytics.kAI);
        }

        if (!string.IsNullOrEmpty(matchStatus))
        {
            eventData.Add(kAnalytics.kMatchStatus, matchStatus);
        }
        Singleton<cAnalytics>.Instance.LogCustomEvent(kAnalytics.kBattleAllRooms, eventData);
    }

    public void SendBattleRoom(string room , bool isRealPlayer , string matchStatus = "", string trophyDiff = "")
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add(kAnalytics.kLevel, Singleton<cPlayer>.Instance.GetLevel());
        if (isRealPlayer)
        {
            eventData.Add(kAnalytics.kTotalBattle, kAnalytics.kRealPlayer);
        }
        else
        {
            eventData.Add(kAnalytics.kTotalBattle, kAnalytics.kAI);
        }

        if (!string.IsNullOrEmpty(matchStatus))
        {
            eventData.Add(kAnalytics.kMatchStatus, matchStatus);
        }

        if (!string.IsNullOrEmpty(trophyDiff))
        {
            eventData.Add(kAnalytics.kTrophyDiff, trophyDiff);
        }
        // The room argument itself is the event name, for example kBattleSpace, with level and
        // match details as parameters.
        Singleton<cAnalytics>.Instance.LogCustomEvent(room, eventData);
    }

    #endregion
  
    #region AskFriend and RateUS

    public void SendRateUS()
    {
    }

    public void SendAskFriend()
    {
    }
    #endregion

    #region Credidt and Debit
    public void SendCoinsAdd(string source, int amount)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        Dictionary<string, object> eventCoins = new Dictionary<string, object>();

        eventData.Add(kAnalytics.COINS, amount);
        eventCoins.Add(kAnalytics.COINS, amount);

        eventData.Add(kAnalytics.SOURCE_TYPE, source);
        // Two Coin Earn events go out per call, first with only the amount, then with the source
        // added; SendCoinsAdd("Ads", 50) logs {Coins: 50} and then {Coins: 50, Sink: "Ads"}.
        Singleton<cAnalytics>.Instance.LogCustomEvent(kAnalytics.COIN_EARN, eventCoins);
        Singleton<cAnalytics>.Instance.LogCustomEvent(kAnalytics.COIN_EARN, eventData);
    }

    public void InappEvent(int amount)
    {
        // Logs the INAPP_CLICKED token to Adjust, then a revenue event whose value is amount
        // passed through unchanged.
        Singleton<cAnalytics>.Instance.LogAdjustEvent(kAnalytics.INAPP_CLICKED);
        Singleton<cAnalytics>.Instance.LogAdjustTransaction(amount);
    }

    public void SendCoinsUsed(string source, int amount, string rarity = "")
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add(kAnalytics.SOURCE_TYPE, source);
        eventData.Add(kAnalytics.COINS, amount);
        // A null or empty rarity leaves the key out, so the payload has two entries instead of
        // three.
        if (!string.IsNullOrEmpty(rarity))
        {
            eventData.Add(kAnalytics.kRarity, rarity);
        }
        Singleton<cAnalytics>.Instance.LogCustomEvent(kAnalytics.COIN_USED, eventData);
    }


    public void SendGemsAdd(string source, int amount)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        Dictionary<string, object> eventGem = new Dictionary<string, object>();

        eventData.Add(kAnalytics.GEMS, amount);
        eventGem.Add(kAnalytics.GEMS, amount);

        eventData.Add(kAnalytics.SOURCE_TYPE, source);
        Singleton<cAnalytics>.Instance.LogCustomEvent(kAnalytics.GEMS_EARN, eventGem);
        // Mirrors SendCoinsAdd: {Gems: amount} and then {Gems: amount, Sink: source}, both under
        // Gems Earn.
        Singleton<cAnalytics>.Instance.LogCustomEvent(kAnalytics.GEMS_EARN, eventData);
    }

    public void SendGemsUsed(string source, int amount, string rarity = "")
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add(kAnalytics.SOURCE_TYPE, source);
        eventData.Add(kAnalytics.GEMS, amount);
        if (!string.IsNullOrEmpty(rarity))
        {
            eventData.Add(kAnalytics.kRarity, rarity);
        }
        Singleton<cAnalytics>.Instance.LogCustomEvent(kAnalytics.GEMS_USED, eventData);
    }

    #endregion

    #region Other Ad Analytics
    public void SendAdsImpressions(string status)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add(kAnalytics.IMPRESSION, status);
        // The custom event is named "Ad Impression" (ADS_NETWORK), while Adjust gets the separate
        // AD_IMPRESSION token.
        Singleton<cAnalytics>.Instance.LogCustomEvent(kAnalytics.ADS_NETWORK, eventData);
        Singleton<cAnalytics>.Instance.LogAdjustEvent(kAnalytics.AD_IMPRESSION);
    }

    public void SendAdsPlacement(string location)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add(kAnalytics.PLACEMENT, location);
        // Shares the "Ad Impression" event name with SendAdsImpressions; only the parameter key,
        // Placement or Impression, tells the two apart.
        Singleton<cAnalytics>.Instance.LogCustomEvent(kAnalytics.ADS_NETWORK, eventData);
    }

    #endregion
       
}
