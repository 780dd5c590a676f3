// Stand-in for the Facebook SDK's FB: sign-in and Graph answers read from the JSON file named by FB_GRAPH_FILE; with no file, login is cancelled.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        static JsonNode graph;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        static FB()
        {
            PlayerLoop.restarted += () => { graph = null; IsInitialized = false; IsLoggedIn = false; };
        }

        /// <summary>The SDK keeps a login on the device across launches, as it keeps its access token; here in the prefs.</summary>
        const string TokenKey = "FB_ACCESS_TOKEN";

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            PlayerLoop.Later(() =>
            {
                IsInitialized = true;
                if (PlayerPrefs.HasKey(TokenKey)) ReadGraph();
                if (onInitComplete != null) onInitComplete();
            });
        }

        /// <summary>Logs in as the user in the FB_GRAPH_FILE file: null, or why not.</summary>
        static string ReadGraph()
        {
            try { graph = JsonNode.Parse(File.ReadAllText(Environment.GetEnvironmentVariable("FB_GRAPH_FILE"))); IsLoggedIn = graph is JsonObject; }
            catch (Exception e) { return e.Message; }
            return IsLoggedIn ? null : "FB_GRAPH_FILE holds no JSON object";
        }

        /// <summary>Logs in as the user in the FB_GRAPH_FILE file; with no such file the user cancels.</summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            PlayerLoop.Later(() =>
            {
                var result = new Result();
                string path = Environment.GetEnvironmentVariable("FB_GRAPH_FILE");
                if (string.IsNullOrEmpty(path) || !File.Exists(path)) result.Cancelled = true;
                else if ((result.Error = ReadGraph()) == null) PlayerPrefs.SetString(TokenKey, "kept");
                if (callback != null) callback(result);
            });
        }

        /// <summary>Answers "/me" and "/me/invitable_friends" with those sections of the file, whatever fields are asked.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            PlayerLoop.Later(() =>
            {
                var result = new Result();
                string path = query.Split('?')[0];
                JsonNode section = !IsLoggedIn ? null : path == "/me" ? graph["me"] : path == "/me/invitable_friends" ? graph["invitable_friends"] : null;
                if (section == null) result.Error = IsLoggedIn ? "No answer for " + path : "Not logged in";
                else result.RawResult = section.ToJsonString();
                if (callback != null) callback(result);
            });
        }

        /// <summary>Sends the request to the recipients it was given and reports them.</summary>
        public static void AppRequest(string message, string[] to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            Debug.Log("[Facebook] AppRequest \"" + title + "\" to " + (to == null ? 0 : to.Length) + ": " + message);
            PlayerLoop.Later(() =>
            {
                var result = new Result();
                if (!IsLoggedIn) result.Error = "Not logged in";
                else result.To = to ?? new string[0];
                if (callback != null) callback(result);
            });
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl)
            {
                Debug.Log("[Facebook] AppInvite " + appLinkUrl);
            }
        }

        class Result : ILoginResult, IGraphResult, IAppRequestResult
        {
            public string Error { get; set; }
            public bool Cancelled { get; set; }
            public string RawResult { get; set; }
            public IEnumerable<string> To { get; set; }
        }
    }

    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }

    public interface IAppRequestResult : IResult
    {
        IEnumerable<string> To { get; }
    }
}
