/*
 * Game-wide constants for reconnect timing, penalties, room coin amounts, build settings and
 * dialog texts; only values live here, so how each is used is decided by the code that reads it.
 */
using UnityEngine;

public class kGame {

    public const int ReconnectTimeInGamePlay    = 30;
    public const int PlayerReconnectTime        = 10;
    public const int opponentDisconnectTime     = 30;

    //GamePlay Constants
    public const int kTimeOverPenality          = 10; //Percentage
    /// <summary>
    /// Both penalties are marked as percentages: 10 for running out of time, and 0.034 per point.
    /// </summary>
    public const float kTimeOvePerPointPenality = 0.034f; //Percentage

    //Room Constants
    public const int kAllInRoomEntryFees        = 1000; //Coins
    public const int kLeaveCoins                = 500; //Coins

    //Timer Values
    public const float gameStartDelay           = 1f;

    //Booleans
    public const bool isDevelopmentBuild        = true; //if TRUE default settings will be at dev sever else in night-batch
    public const string kGameVersion            = "1.0.3";

    public const float kEconomyVersion          = 0f;
    public const float kTestEconomyVersion      = 0f;

    public const int MAX_PROBABILITY            = 10;//calculate probability

    //Dialog Const Texts
    public const string kNoInternetTitle        = "No Internet";
    /// <summary>
    /// Title and text constants come in pairs that match the title and body parameters of
    /// cCommonDialog's Show and ShowConfirmationDialog.
    /// </summary>
    public const string kNoInternetText         = "Please check your connection";
    public const string kNoAdsTitle             = "Bad Ad";
    public const string kNoAdsText              = "Oops! no ad to show right now, come back later!";
    public const string kNotEnoughCoinsTitle    = "Not Enough Coins";
    /// <summary>
    /// The coin and diamond texts are phrased as questions, which fits the Yes/No confirmation
    /// dialog rather than the single-button one.
    /// </summary>
    public const string kNotEnoughCoinsDesc     = "Do you want to purchase Coins?";
    public const string kNotEnoughDiamondsTitle = "Not Enough Diamonds";
    public const string kNotEnoughDiamondsDesc  = "Do you want to purchase Diamonds?";

    public const string kSceneName = "GamePlay";

    public const string kOpponentLeft = "Opponent Left";
    public const string kOpponentRequestRematch = "Hey! Lets rematch";
    public const string kRematchAccepted = "Rematch accepted";
}
