/*
 * Signs the device in to PlayFab and runs the game's server calls, handing each result to another
 * singleton through callbacks. Login uses the device's unique identifier; on success it tells
 * cGame that loading is done and pushes the saved player name as the display name. Every other
 * request first checks that the client is logged in and silently does nothing if it is not. Title
 * data fills the catalog fields, which choose between a test and a live catalog. The chosen key is
 * turned into a download URL, and the file at that URL is written to kEconomyFilePath.
 */
using UnityEngine;
using System.Collections;
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Collections.Generic;
using System.IO;

//This class handles all communication with PlayFAB Server conntroller.
public class cPlayfabServer : Singleton<cPlayfabServer>
{
	//Variables
	public bool loginCompleted  = false;
	/// <summary>
	/// Set on login success and compared against the test user list, so the test check only matches
	/// after login.
	/// </summary>
	private string playerPlayfabID = string.Empty;
	/// <summary>
	/// These five fields are filled from title data keys and stay empty when a key is absent.
	/// </summary>
	private string liveCatalogURL = string.Empty;
	private string testCatalogURL = string.Empty;
	private string testUsers = string.Empty;
	private string testMode = string.Empty;
	private string liveCatalogVersion = string.Empty;

	public void Open()
	{
		//SignIn user.
		SignInUser();
	}

	public void Close()
	{
	}

	public void SignInUser (){
		// Because CreateAccount is true, the first login from a device creates the account, and
		// later logins with the same device identifier return to it.
		var request = new LoginWithCustomIDRequest {
			TitleId = kPlayfabServer.kTitleID,
			CreateAccount = true,
			CustomId = SystemInfo.deviceUniqueIdentifier
		};
		// The result arrives later through the callbacks, and loginCompleted stays false until
		// success.
		PlayFabClientAPI.LoginWithCustomID (request, LoginSuccessCallback, LoginErrorCallback);
	}

	///// Signin callback susccess method method 
	private void LoginSuccessCallback (LoginResult result)
	{
		loginCompleted = true;
		playerPlayfabID = result.PlayFabId;

		// Loading is reported first, and the display name is pushed only after the login has
		// succeeded.
		Singleton<cGame>.Instance.LoadingCompleted ();
		UpdateUserTitleDisplayName ();
	}

	//Error callback method
	private void LoginErrorCallback (PlayFabError error)
	{
		//Show no internet dialog
		Singleton<cGame>.Instance.ShowNoInternetDialog ();
	}

	//Checks whether if player is loggedIn
	public bool IsUserLoggedIn(){
		return PlayFabClientAPI.IsClientLoggedIn();
	}

	//Validate IAP Purchase
	public void ValidateIAP(mStoreRecipt product)
	{
		ValidateGooglePlayPurchaseRequest request = new ValidateGooglePlayPurchaseRequest ();
		request.ReceiptJson = product.Receipt;
		request.Signature = product.Signature;
		request.CurrencyCode = product.CurrencyCode;
		request.PurchasePrice = product.PurchasePrice;

		if (PlayFabClientAPI.IsClientLoggedIn()) {
			// The receipt is passed as custom data so both callbacks can recover which purchase
			// they belong to. When the client is not logged in, no request is sent and neither
			// callback runs.
			PlayFabClientAPI.ValidateGooglePlayPurchase (request, ValidateIAPSuccessCallback,ValidateIAPErrorCallback,product);
		}
	}

	private void ValidateIAPSuccessCallback(ValidateGooglePlayPurchaseResult result)
	{
		//GooglePlayPurchaseResult
		mStoreRecipt itemObj = (mStoreRecipt)result.CustomData;

		//If success then purchase is success
		Singleton<cInappHelper>.Instance.PurchaseSuccess (itemObj);
	}

	private void ValidateIAPErrorCallback(PlayFabError error)
	{
		// Only these four error codes report a failure to cInappHelper. Any other error gives the
		// purchase no result from here.
		if(error.Error == PlayFabErrorCode.InvalidParams || error.Error == PlayFabErrorCode.ReceiptAlreadyUsed
		   || error.Error == PlayFabErrorCode.InvalidReceipt || error.Error == PlayFabErrorCode.ReceiptCancelled){

			//Get item and call purchase Failed
			mStoreRecipt itemObj = (mStoreRecipt)error.CustomData;

			Singleton<cInappHelper>.Instance.PurchaseFailed(itemObj,error.ErrorMessage);
		}
	}

	//Get Leaderboard Data
	public void GetLeaderboardStats()
	{
		// Requests the top kMaxLeaderboardEntries (100) entries of the Trophies statistic,
		// starting from first place.
		GetLeaderboardRequest request = new GetLeaderboardRequest ();
		request.MaxResultsCount = kPlayfabServer.kMaxLeaderboardEntries;
		request.StartPosition = 0;
		request.StatisticName = kPlayfabServer.kTrophiesLeaderBoard;

		if (PlayFabClientAPI.IsClientLoggedIn()) {
			PlayFabClientAPI.GetLeaderboard (request, LeaderboardCallBackSuccess, LeaderboardCallBackFail);
		}
	}

	/**
	 * ::For Checking Response::
	 *
	 * Success -> LeaderboardCallBackSuccess () is called
	 * Error -> LeaderboardCallBackFail () is called
	 */
	public void LeaderboardCallBackSuccess(GetLeaderboardResult result)
	{
		List<PlayerLeaderboardEntry> playerLeaderboard = result.Leaderboard;
		List<mLeaderboard> leaderBoardScores = new List<mLeaderboard> ();

		// An empty leaderboard still produces an empty list that is passed on.
		for(int i = 0; i < playerLeaderboard.Count; i ++){
			mLeaderboard leaderBoard = new mLeaderboard();
			leaderBoard.Name = playerLeaderboard[i].DisplayName;
			// Position counts from zero, so Position 4 becomes Rank 5.
			leaderBoard.Rank = playerLeaderboard[i].Position + 1;
			leaderBoard.Trophies = playerLeaderboard[i].StatValue;
			leaderBoardScores.Add (leaderBoard);
		}

		//Load data
		Singleton<cLeaderboard>.Instance.LoadLeaderboardData (leaderBoardScores);
	}

	public void LeaderboardCallBackFail(PlayFabError error)
	{
		Debug.Log ("LeaderboardCallBackFail " + error);
	}

	//Push User Trophies
	public void UpdateUserTrophies(int trophies)
	{
		//Create statistics list
		List<StatisticUpdate> updates = new List<StatisticUpdate>();
		// Uses the same statistic name that GetLeaderboardStats reads, so the pushed value is what
		// the leaderboard ranks.
		StatisticUpdate stats = new StatisticUpdate ();
		stats.StatisticName = kPlayfabServer.kTrophiesLeaderBoard;
		stats.Value = trophies;
		updates.Add (stats);

		//Update PlayerStatisitcs
		UpdatePlayerStatisticsRequest request = new UpdatePlayerStatisticsRequest ();
		request.Statistics = updates;

		if (PlayFabClientAPI.IsClientLoggedIn()) {
			PlayFabClientAPI.UpdatePlayerStatistics (request, UpdateUserTrophiesSuccess, UpdateUserTrophiesFail);
		}
	}

	public void UpdateUserTrophiesSuccess(UpdatePlayerStatisticsResult result)
	{
	}

	public void UpdateUserTrophiesFail(PlayFabError error)
	{
		Debug.Log ("UserTrohpies Fail :: " + error.ToString ());
	}

	//Push UserLevel
	public void UpdateUserLevel(int level)
	{
		//Create statistics list
		var updates = new List<StatisticUpdate>();
		StatisticUpdate stats = new StatisticUpdate ();
		// The statistic name is a literal here, not one of the kPlayfabServer constants.
		stats.StatisticName = "Level";
		stats.Value = level;
		updates.Add (stats);

		//Update PlayerStatisitcs
		UpdatePlayerStatisticsRequest request = new UpdatePlayerStatisticsRequest ();
		request.Statistics = updates;

		if (PlayFabClientAPI.IsClientLoggedIn()) {
			PlayFabClientAPI.UpdatePlayerStatistics (request, UpdateLevelSuccess, UpdateLevelFail);
		}
	}

	public void UpdateLevelSuccess(UpdatePlayerStatisticsResult result)
	{
	}

	public void UpdateLevelFail(PlayFabError error)
	{
	}

	///// Update UserInfo
	public void UpdateUserInfo ()
	{
	}

	///// Update UserInfo
	public void UpdateUserTitleDisplayName ()
	{
		//Update Display Name
		UpdateUserTitleDisplayNameRequest request = new UpdateUserTitleDisplayNameRequest ();
		// The name is read from cMasterPrefs at call time.
		request.DisplayName = cMasterPrefs.Instance.PlayerName;

		if (PlayFabClientAPI.IsClientLoggedIn()) {
			PlayFabClientAPI.UpdateUserTitleDisplayName (request, UpdateUserTitleDisplayNameSuccess, UpdateUserTitleDisplayNameFail);
		}
	}

	public void UpdateUserTitleDisplayNameSuccess(UpdateUserTitleDisplayNameResult result)
	{
	}

	public void UpdateUserTitleDisplayNameFail(PlayFabError error)
	{
		Debug.Log ("UpdateUserTitleDisplayNameFail with Error :: " + error.ToString ());
	}

	///// Get user Data
	public void GetUserTitleData()
	{
		GetTitleDataRequest request = new GetTitleDataRequest ();
		if (PlayFabClientAPI.IsClientLoggedIn()) {
			PlayFabClientAPI.GetTitleData (request, GetUserTitleDataSuccess, GetUserTitleDataFail);
		}
	}

	//Success
	public void GetUserTitleDataSuccess(GetTitleDataResult result)
	{
		//Iterate through Title data
		foreach (KeyValuePair<string,string> data in result.Data) {
			// Keys must match the constants exactly, and keys that match none are ignored. The
			// catalog check runs only after the loop, so it sees every value.
			if (data.Key.Equals (kPlayfabServer.kLiveCatalogURL)) {
				liveCatalogURL = data.Value.ToString ();
			} else if (data.Key.Equals (kPlayfabServer.kTestCatalogURL)) {
				testCatalogURL = data.Value.ToString ();
			} else if (data.Key.Equals (kPlayfabServer.kTestUsers)) {
				testUsers = data.Value.ToString ();
			} else if (data.Key.Equals (kPlayfabServer.kLiveCatalogVersion)) {
				liveCatalogVersion = data.Value.ToString ();
			} else if (data.Key.Equals (kPlayfabServer.kTitleDataTestMode)) {
				testMode = data.Value.ToString ();
			}
		}

		//Now check for catalog
		CheckForCatalogDownload();
	}

	//Fail
	public void GetUserTitleDataFail(PlayFabError error)
	{
		Debug.Log ("GetUserTitleDataFail with Error :: " + error.ToString ());
	}

	//Check For Catalog Update
	private void CheckForCatalogDownload()
	{
		float currentVersion;
		// Parsing with the invariant culture reads "1.5" as 1.5 under any device locale. A missing
		// or non-numeric version leaves 0, so the live catalog is skipped.
		float.TryParse (liveCatalogVersion, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out currentVersion);
		// The test catalog wins only when testMode is exactly "ON" and the player is listed.
		// Otherwise the live catalog loads only for a version above 0, and in any other case
		// nothing downloads.
		if (testMode.Equals (kPlayfabServer.kON) && CheckPlayerIsTestPlayer ()) {
			//First check if test mode is on and is test player
			DownloadCatalog (testCatalogURL);	
		} else if(currentVersion > 0) {
			DownloadCatalog (liveCatalogURL);
		}
	}

	//Now download cataLog
	private void DownloadCatalog(string catalogURL)
	{
		StartCoroutine (DownLoadCataLogFromServer (catalogURL));
	}

	/// <summary>
	/// Checks the whether if Player is TestPlayer
	/// </summary>
	/// <returns><c>true</c>, if player is test player <c>false</c> otherwise.</returns>
	private bool CheckPlayerIsTestPlayer()
	{
		// testUsers is a comma-separated list of PlayFab IDs, with no trimming. In "A, B" the
		// second entry is " B" and does not match "B".
		string[] testPlayerList = testUsers.Split (',');
		for (int i = 0; i < testPlayerList.Length; i++) {
			if (testPlayerList [i].Equals (playerPlayfabID)) {
				return true;
			}
		}
		return false;
	}

	///// Download cataLog from server 
	public IEnumerator DownLoadCataLogFromServer (string catalogURL)
	{
		// Waits one frame before sending the request.
		yield return null;

		GetContentDownloadUrlRequest request = new GetContentDownloadUrlRequest ();
		// The value stored under the catalog URL key is sent as the content key, and PlayFab
		// answers with the actual download URL.
		request.Key = catalogURL;

		if (PlayFabClientAPI.IsClientLoggedIn()) {
			PlayFabClientAPI.GetContentDownloadUrl (request, DownLoadCataLogFromServerSuccess, DownLoadCataLogFromServerFail);
		}
	}

	//Success
	public void DownLoadCataLogFromServerSuccess (GetContentDownloadUrlResult result)
	{
		// A second coroutine downloads the file at the returned URL.
		StartCoroutine (DownLoadFileAndWriteToFile (result.URL));
	}

	//Fail
	public void DownLoadCataLogFromServerFail (PlayFabError error)
	{
		Debug.Log ("DownLoadCataLogFromServerFail with Error :: " + error.ToString ());
	}

	///// Download File from Server and write to Application path.
	public IEnumerator DownLoadFileAndWriteToFile (string URL)
	{
		//Download file
		WWW www = new WWW (URL);
		// On a download error the coroutine ends without a message and leaves any earlier file
		// untouched.
		yield return www;

		if (!string.IsNullOrEmpty (www.error))
			yield break;

		string data = www.text;

		Debug.Log (data);

		//format data
		data = string.Format("{0}", data);
		Debug.Log (data);		//print the formatted data

		// Order matters here: the two-character pairs must be replaced before the lone literal
		// backslash-n. Otherwise "\n\r" would become a newline followed by a leftover "\r".
		data = data.Replace("\\n\\r", "\n");		//fix the spacing issues
		data = data.Replace("\\r\\n", "\n");
		data = data.Replace("\\n", "\n");
		// All double quotes are removed, so the text "a\nb" with its quotes becomes a, a newline,
		// then b.
		data = data.Replace("\"", string.Empty);

		// write txt file to Application path location
		//This function will download the catalog in the default application path
		if(!kPlayfabServer.kEconomyFilePath.Equals(string.Empty))
		{
			// Passing false overwrites the file, so each successful download replaces the whole
			// file.
			StreamWriter streamWriter = new StreamWriter (kPlayfabServer.kEconomyFilePath, false);		//false to overwrite files each time
			streamWriter.Write (data);
			streamWriter.Close ();
			Debug.Log ("Download Success");
		}
		else
		{
			Debug.Log("kPlayfabServer.kEconomyFilePath is empty");
		}
	}
}
