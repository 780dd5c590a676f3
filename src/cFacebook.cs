/*
 * Drives the Facebook Unity SDK for the player. Open runs Initilize, and its init callback either
 * fetches the profile or starts a read-permission login that fetches it on success. The profile
 * Graph call stores the player's id, name and picture URL in cPlayer. It downloads the picture on
 * a coroutine that raises playerFBDataReceived, then requests the invitable friends list into
 * PlayerFriends. The invite screen reads that list, and AppRequest sends invites whose callback
 * hands the recipient count to cFacebookInvite for rewards.
 */
using Facebook.MiniJSON;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class cFacebook : Singleton<cFacebook>
{
    #region Variables
    private Texture _playerPicture;
    /// <summary>
    /// Set only by GetUsersFriendListCallback, so it is null until the first friends response is
    /// parsed.
    /// </summary>
    private List<mFacebookInviteRow> _playerFriends;
    #endregion

    #region Properties
    public Texture PlayerPicture
    {
        get
        {
            return _playerPicture;
        }
    }
    public List<mFacebookInviteRow> PlayerFriends
    {
        get
        {
            return _playerFriends;
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Raised after the player's own picture downloads successfully; OnInitComplete subscribes the
    /// room selection handler to it.
    /// </summary>
    public UnityEngine.Events.UnityEvent playerFBDataReceived = new UnityEngine.Events.UnityEvent();
    public UnityEngine.Events.UnityEvent opponentProfilePictureDownloaded = new UnityEngine.Events.UnityEvent();
    #endregion

    #region General Methods
    public void Open()
    {
        Initilize();
    }
    public void Close()
    {

    }
    #endregion

    #region Facebook Initialization
    public void Initilize()
    {
        if (!Facebook.Unity.FB.IsInitialized)
        {
            // FB.Init calls OnInitComplete asynchronously. When the SDK is already initialized the
            // callback runs directly, so a later Open still refreshes login and data.
            Facebook.Unity.FB.Init(OnInitComplete, OnHideUnity);
        }
        else
        {
            OnInitComplete();
        }
    }
    private void OnInitComplete()
    {
        // Removing before adding keeps a single subscription, even though every Open passes
        // through here again.
        playerFBDataReceived.RemoveListener(Singleton<cRoomSelection>.Instance.PlayerFBDataReceived);
        playerFBDataReceived.AddListener(Singleton<cRoomSelection>.Instance.PlayerFBDataReceived);
        if (IsUserLogin())
        {
            GetUserInfo();
        }
        else
        {
            LoginUser();
        }
    }

    private void OnHideUnity(bool isGameShown)
    {

    }
    #endregion

    #region Login Logout
    public bool IsUserLogin()
    {
        return Facebook.Unity.FB.IsLoggedIn;
    }
    public bool IsFBInitialized()
    {
        return Facebook.Unity.FB.IsInitialized;
    }

    public void LoginUser()
    {

        Facebook.Unity.FB.LogInWithReadPermissions(kFacebook.KLOGINPERMISSION, LoginCallBackSuccess);
    }

    private void LoginCallBackSuccess(Facebook.Unity.ILoginResult loginResult)
    {
        // An error ends the flow silently, and a cancelled login does nothing, so the home button,
        // reward and profile fetch only follow a completed login.
        if (loginResult.Error != null)
        {
            return;
        }
        if (!loginResult.Cancelled)
        {
            Singleton<cMainHud>.Instance.SelectHomeButton();
            Singleton<cPlayer>.Instance.GiveFacebookReward();
            GetUserInfo();
        }
    }
    #endregion

    #region User Friends List
    private void GetUserInfo()
    {
        // Asks the Graph API for the current user with a large picture; GetUsersFbInfoCallback
        // parses the response.
        Facebook.Unity.FB.API("/me?fields=name,first_name,id,picture.type(large),email", Facebook.Unity.HttpMethod.GET, GetUsersFbInfoCallback);
    }

    private void GetUsersFbInfoCallback(Facebook.Unity.IGraphResult infoResult)
    {
        if (infoResult.Error == null)
        {
            // MiniJSON returns nested objects as Dictionary<string, object> and arrays as
            // List<object>, so each level is cast and null-checked. A response that is not an
            // object stops here without requesting friends.
            Dictionary<string, object> jsonObject = Json.Deserialize(infoResult.RawResult) as Dictionary<string, object>;
            if (jsonObject == null) { return; }
            Singleton<cPlayer>.Instance.player.UserId = GetStringFromDict(jsonObject, "id");
            Singleton<cPlayer>.Instance.SetPlayerName(GetStringFromDict(jsonObject, "name"));
            Debug.Log(Singleton<cPlayer>.Instance.player.UserId);
            if (jsonObject.ContainsKey("picture"))
            {
                // The picture URL sits at picture.data.url. It is stored even when empty, but only
                // a non-empty URL is downloaded.
                Dictionary<string, object> imgObject = jsonObject["picture"] as Dictionary<string, object>;
                if (imgObject != null && imgObject.ContainsKey("data"))
                {
                    Dictionary<string, object> dataObject = imgObject["data"] as Dictionary<string, object>;
                    string pictureUrl = GetStringFromDict(dataObject, "url");
                    Singleton<cPlayer>.Instance.SetPictureURL(pictureUrl);
                    if (!string.IsNullOrEmpty(pictureUrl))
                    {
                        DownloadImage(pictureUrl);
                    }
                }
            }
            // Friends are requested right away rather than after the picture download finishes, so
            // both run at the same time.
            GetUserFriendList();
        }
        else
        {
            Debug.Log("Error in GetUsersFbInfoCallback" + infoResult.Error);
        }
    }

    /// <summary>
    /// Returns value.ToString() for a present non-null entry, and string.Empty for a null
    /// dictionary, a missing key or a null value, so callers never get null. A numeric id 42
    /// becomes "42".
    /// </summary>
    public static string GetStringFromDict(Dictionary<string, object> dict, string key)
    {
        object value;
        if (dict != null && dict.TryGetValue(key, out value) && value != null)
        {
            return value.ToString();
        }
        return string.Empty;
    }

    public void DownloadImage(string url)
    {
        StartCoroutine(FetchProfilePicture(url));
    }
    public void DownloadOpponentPicture(string url)
    {
        StartCoroutine(FetchOpponentProfilePicture(url));
    }
    /// <summary>
    /// Yielding the WWW suspends the coroutine until the request ends. Only a success stores the
    /// texture on cPlayer.player and raises playerFBDataReceived; a failure just logs.
    /// </summary>
    private IEnumerator FetchProfilePicture(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Singleton<cPlayer>.Instance.player.Picture = www.texture;
            if (playerFBDataReceived != null)
            {
                playerFBDataReceived.Invoke();
            }
        }
        else
        {
            Debug.LogError("Unable to download player Picture");
        }
    }
    /// <summary>
    /// Same pattern for the opponent: on success the texture goes to cPlayer.opponent and
    /// opponentProfilePictureDownloaded fires.
    /// </summary>
    private IEnumerator FetchOpponentProfilePicture(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Singleton<cPlayer>.Instance.opponent.Picture = www.texture;
            opponentProfilePictureDownloaded.Invoke();
        }
        else
        {
            Debug.LogError("Unable to download Opponent Picture");
        }
    }

    public void GetUserFriendList()
    {
        // Requests up to 150 invitable friends with name, id and large picture;
        // GetUsersFriendListCallback parses the result.
        Facebook.Unity.FB.API("/me/invitable_friends?limit=150&fields=name,id,picture.type(large)", Facebook.Unity.HttpMethod.GET, GetUsersFriendListCallback);
    }
    private void GetUsersFriendListCallback(Facebook.Unity.IGraphResult infoResult)
    {
        if (infoResult.Error == null)
        {
            Dictionary<string, object> jsonObject = Json.Deserialize(infoResult.RawResult) as Dictionary<string, object>;
            if (jsonObject == null) { return; }
            if (_playerFriends == null)
            {
                _playerFriends = new List<mFacebookInviteRow>();
            }
            // Clearing before filling makes each response replace the previous list instead of
            // appending to it.
            _playerFriends.Clear();

            // Each element of data becomes one mFacebookInviteRow. A friend without picture.data
            // keeps the row's default PictureUrl.
            List<object> friendObjArray = jsonObject["data"] as List<object>;
            for (int i = 0; i < friendObjArray.Count; i++)
            {
                Dictionary<string, object> friendObject = friendObjArray[i] as Dictionary<string, object>;
                mFacebookInviteRow row = new mFacebookInviteRow();
                row.Id = GetStringFromDict(friendObject, "id");
                row.Name = GetStringFromDict(friendObject, "name");
                if (friendObject.ContainsKey("picture"))
                {
                    Dictionary<string, object> imgObject = friendObject["picture"] as Dictionary<string, object>;
                    if (imgObject != null && imgObject.ContainsKey("data"))
                    {
                        Dictionary<string, object> dataObject = imgObject["data"] as Dictionary<string, object>;
                        row.PictureUrl = GetStringFromDict(dataObject, "url");
                    }
                }
                _playerFriends.Add(row);
            }
        }
        else
        {
            Debug.Log("Error in GetUsersFriendListCallback" + infoResult.Error);
        }
    }
    #endregion

    #region Requests
    public void SendGameRequest()
    {
        // Opens the mobile app invite dialog for the store listing, with no preview image and no
        // callback.
        Facebook.Unity.FB.Mobile.AppInvite(new System.Uri("https://play.google.com/store/apps/details?id=com.example.game"),null);
    }

    public void AppRequest(List<string> to)
    {
        // Arguments in order: message, recipient ids, no filters, no excluded ids, at most
        // BULK_INVITE_COUNT recipients, empty data, title, and the result callback.
        Facebook.Unity.FB.AppRequest(
        "Check out this game ! I am loving it",
        to.ToArray(),
         null,
         null,
         kFacebook.BULK_INVITE_COUNT,
         string.Empty,
        "Lets Play with Fiends",
        appRequestCallback
        );
    }

    private void appRequestCallback(Facebook.Unity.IAppRequestResult requestResult)
    {
        if (requestResult.Error == null)
        {
            // The reward counts the recipients reported back in To, not the ids that were
            // requested. A null To or an error gives no reward.
            if (requestResult.To != null)
            {
                List<string> invitedFriends = requestResult.To.ToList<string>();
                Singleton<cFacebookInvite>.Instance.GiveRewardForInvite(invitedFriends.Count);
            }
        }
        else
        {
            Debug.Log("Error in appRequestCallback" + requestResult.Error);
        }
    }
    #endregion

}
