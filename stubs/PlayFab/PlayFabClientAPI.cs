// Stand-in for PlayFab's PlayFabClientAPI: the game backend kept in memory, answering in a later frame.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Purchasing;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        static string playFabId;
        static string displayName;
        static readonly Dictionary<string, int> statistics = new Dictionary<string, int>();

        static PlayFabClientAPI()
        {
            PlayerLoop.restarted += () => playFabId = null;
        }

        public static bool IsClientLoggedIn()
        {
            return playFabId != null;
        }

        /// <summary>The PlayFabId is made from the custom id, so the same id gives the same player.</summary>
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (string.IsNullOrEmpty(request.CustomId)) { Fail(PlayFabErrorCode.InvalidParams, "CustomId is required", errorCallback, customData); return; }
            // Here the id is the first eight bytes of the custom id's SHA-256, written as sixteen
            // hex digits, rather than an id the PlayFab server assigns. CreateAccount is not read,
            // so a login never fails for a missing account.
            string id = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(request.CustomId)), 0, 8);
            PlayerLoop.Later(() => playFabId = id);
            Answer(new LoginResult { PlayFabId = id }, resultCallback, customData);
        }

        /// <summary>
        /// This call, like the statistics and leaderboard calls below, never calls errorCallback
        /// and needs no login first. PlayFab, by contrast, rejects these calls from a client that
        /// has not logged in.
        /// </summary>
        public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            displayName = request.DisplayName;
            Answer(new UpdateUserTitleDisplayNameResult { DisplayName = request.DisplayName }, resultCallback, customData);
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            foreach (StatisticUpdate update in request.Statistics)
                statistics[update.StatisticName] = update.Value;
            Answer(new UpdatePlayerStatisticsResult(), resultCallback, customData);
        }

        /// <summary>This player is the only one with statistics, so the board holds at most its own entry.</summary>
        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            var result = new GetLeaderboardResult { Leaderboard = new List<PlayerLeaderboardEntry>() };
            int value;
            if (request.StartPosition == 0 && request.MaxResultsCount != 0 && statistics.TryGetValue(request.StatisticName, out value))
                result.Leaderboard.Add(new PlayerLeaderboardEntry { PlayFabId = playFabId, DisplayName = displayName, Position = 0, StatValue = value });
            Answer(result, resultCallback, customData);
        }

        /// <summary>
        /// The table is always empty here, while PlayFab returns the key-value data set for the
        /// title.
        /// </summary>
        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Answer(new GetTitleDataResult { Data = new Dictionary<string, string>() }, resultCallback, customData);
        }

        /// <summary>No content is stored, so every key is unknown.</summary>
        public static void GetContentDownloadUrl(GetContentDownloadUrlRequest request, Action<GetContentDownloadUrlResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            Fail(PlayFabErrorCode.ContentNotFound, "No content for key " + request.Key, errorCallback, customData);
        }

        /// <summary>Accepts, once, only a receipt the store issued for a paid purchase.</summary>
        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            switch (IssuedReceipts.Redeem(request.ReceiptJson, request.Signature))
            {
                case true: Answer(new ValidateGooglePlayPurchaseResult(), resultCallback, customData); break;
                case false: Fail(PlayFabErrorCode.ReceiptAlreadyUsed, "Receipt already used", errorCallback, customData); break;
                default: Fail(PlayFabErrorCode.InvalidReceipt, "Receipt is not valid", errorCallback, customData); break;
            }
        }

        static void Answer<T>(T result, Action<T> resultCallback, object customData) where T : PlayFabResultCommon
        {
            result.CustomData = customData;
            PlayerLoop.Later(() => { if (resultCallback != null) resultCallback(result); });
        }

        static void Fail(PlayFabErrorCode code, string message, Action<PlayFabError> errorCallback, object customData)
        {
            var error = new PlayFabError { Error = code, ErrorMessage = message, CustomData = customData };
            PlayerLoop.Later(() => { if (errorCallback != null) errorCallback(error); });
        }
    }

    public enum PlayFabErrorCode { InvalidParams, InvalidReceipt, ReceiptAlreadyUsed, ReceiptCancelled, ContentNotFound }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public object CustomData;

        public override string ToString()
        {
            return Error + ": " + ErrorMessage;
        }
    }
}
