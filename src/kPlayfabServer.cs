/*
 * Holds the PlayFab title ID, the statistic name and entry limit used for leaderboards, the title
 * data keys read by cPlayfabServer, and the path where the downloaded catalog is saved.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using System.IO;

public class kPlayfabServer
{
	//Title ID
	public const string kTitleID = "YOUR_PLAYFAB_TITLE_ID";

	//Json strings for Title Data
	public const string kON = "ON";
	public const string kTrophiesLeaderBoard = "Trophies";
	public const int kMaxLeaderboardEntries = 100;
	public const string kLiveCatalogVersion = "LIVE_CATALOG_VERSION";
	/// <summary>
	/// No code here reads this key.
	/// </summary>
	public const string kTestCatalogVersion = "TEST_CATALOG_VERSION";
	public const string kTitleDataTestMode = "TEST_MODE";
	public const string kTestUsers = "TEST_USERS";
	public const string kLiveCatalogURL = "LIVE_CATALOG_URL";
	public const string kTestCatalogURL = "TEST_CATALOG_URL";

	//Path to download catalog
	public static string kEconomyFilePath = (Application.persistentDataPath + "/" + "Economy.txt");
}
