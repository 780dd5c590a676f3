/*
 * Routes analytics calls to three wrappers: plain string events go to cGameAnalytics, custom
 * events with optional parameter dictionaries go to cUnityAnalytics, and Adjust events and revenue
 * go to cAdjust. The wrappers are created only in Open, so Open must run before any Log method.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class cAnalytics : Singleton<cAnalytics> {
    private cUnityAnalytics _unityAnalytics;
    private cGameAnalytics _gameAnalytics;
    private cAdjust _adjustAnalytics;
    public cAnalytics(){}

    public void Open()
    {
        Initilize();
    }

    public void Close()
    {

    }

    private void Initilize()
    {
        _adjustAnalytics = new cAdjust();
        _unityAnalytics = new cUnityAnalytics();
        _gameAnalytics = new cGameAnalytics();
    }

    public void LogEvent(string eventName, string data = "")
    {
        _gameAnalytics.LogEvent(GetEventString(eventName, data));
    }

    public void LogAdjustEvent(string name)
    {
        _adjustAnalytics.LogEvent(name);
    }

    public void LogAdjustTransaction(int price)
    {
        _adjustAnalytics.LogTransaction(price);
    }

    public void LogCustomEvent(string eventName, Dictionary<string, object> customData)
    {
        _unityAnalytics.LogEvent(eventName, customData);
    }

    public void LogCustomEvent(string eventName)
    {
        _unityAnalytics.LogEvent(eventName);
    }

    public void LogTransaction(string productId, float price, string recipt = null, string signature= null)
    {
    }

    private string GetEventString(string name, string data)
    {
        // Plain concatenation with no separator, so prefix constants carry their own trailing
        // colon; "GameEnd:EndType:" with "Draw" gives "GameEnd:EndType:Draw".
        return name + data;   
    }
}
