/*
 * Starts the app in two phases. Open runs PreLoadingData to open the local singletons (prefs,
 * economy, dictionary, audio, view stack, analytics, starter pack, chests, metadata). It then
 * either shows the no-internet dialog or creates the loading view. LoadingStart later opens the
 * game, server, network, ads, player and UI singletons. Close marks loading finished and closes
 * the view, so it expects Open to have reached the view creation.
 */
using UnityEngine;

public class cLoading : Singleton<cLoading>
{
	// Loading View
	private cLoadingView loadingView;

	public bool loadingCompleted;

	/// <summary>
	/// Open Loading View.
	/// </summary>
	public void Open()
	{
		// This runs before the internet check, so local data and audio are already open when the
		// no-internet dialog appears.
		PreLoadingData();

		if (!Singleton<cNetwork>.Instance.IsInternetAvailable())
		{
			Singleton<cGame>.Instance.ShowNoInternetDialog();
			// On this path loadingView is not assigned, and Close dereferences it.
			return;
		}

		loadingView = new cLoadingView();
		loadingView.Open();
	}

	private void PreLoadingData()
	{
		Singleton<cMasterPrefs>.Instance.Open();

		if (!Singleton<cMasterPrefs>.Instance.IsTutorialCompleted)
		{
			// When the tutorial is not completed, every stored preference is wiped and
			// cMasterPrefs is opened again so it reloads from the cleared store.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();

			Singleton<cMasterPrefs>.Instance.Open();
		}

		Singleton<cEconomyReader>.Instance.Open();
		Singleton<cWordDictionary>.Instance.Open();
		Singleton<cGameAudio>.Instance.Open();
		Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.OpeningSfx);

		// Initialize ViewStack at low.
		Singleton<cViewStack>.Instance.Open();
		// Analytics must be open before the tutorial-start event on the next statement is logged.
		Singleton<cAnalytics>.Instance.Open();

        if (!Singleton<cMasterPrefs>.Instance.IsTutorialCompleted) Singleton<cAnalytics>.Instance.LogEvent("New Tutorial:Start_0", string.Empty);

		Singleton<cStarterPack>.Instance.Open();
		Singleton<cChest>.Instance.Open();
		Singleton<cGameMetaData>.Instance.Open();
	}

	/// <summary>
	/// Loading initiate.
	/// </summary>
	public void LoadingStart()
	{
		Singleton<cGame>.Instance.Open();
		Singleton<cPlayfabServer>.Instance.Open(); // first connect to playfab
		Singleton<cNetwork>.Instance.Open();
		Singleton<cInappHelper>.Instance.LoadInAppData();
		Singleton<cAds>.Instance.Open();
		Singleton<cPlayer>.Instance.LoadPlayerData();

		Singleton<cBackground>.Instance.Open();
		Singleton<cMainHud>.Instance.Open();
		Singleton<cMarket>.Instance.Open(MarketType.None);
		Singleton<cCards>.Instance.Open(true);
		Singleton<cHelpShift>.Instance.Open();

		// The tutorial flag is read again here, after the prefs reload in PreLoadingData.
		if (!Singleton<cMasterPrefs>.Instance.IsTutorialCompleted)
			Singleton<cTutorial>.Instance.Open();

		if (Singleton<cMasterPrefs>.Instance.IsFacebookLoggedIn)
			Singleton<cFacebook>.Instance.Open();
		Singleton<cAnalyticsHelper>.Instance.SendGameOpen();
		Singleton<cBattleLogs>.Instance.Open(false);
	}

	/// <summary>
	/// Close Loading View.
	/// </summary>
	public void Close()
	{
		// The flag is set before the view closes, so anything checking it sees true during the
		// close.
		loadingCompleted = true;

		loadingView.Close();
	}

	public void LoadingAnimationCompleted()
	{
		Singleton<cGame>.Instance.LoadingFadeOutAnimationCompleted();
	}

}
