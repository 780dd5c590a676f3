/*
 * Opens a profile dialog through the view stack, fills its labels from either the local player or
 * the opponent record, and scales it in and out with DOTween. Open must run first, because it
 * creates the view and caches the reference component that the load methods, the exit animation
 * and Close all read. PlayExitAnimation pops the view, shrinks it and only then calls Close, which
 * drops the social data listener and destroys the dialog object.
 */
using UnityEngine;
using Data;
using DG.Tweening;

/// <summary>
/// Builds and animates the profile dialog for the local player or the current opponent, refilling
/// the local player's one when social profile data arrives while it is open.
/// </summary>
public class cPlayerView  {
	rPlayer playerRefs;
	GameObject playerProfile;
    /// <summary>
    /// Set by Open and cleared by PlayExitAnimation, so a second exit request does not pop or
    /// destroy the dialog again.
    /// </summary>
    bool isOpen = false;
	public cPlayerView()
	{

	}

    public void Open(bool isPlayerProfile)
    {
        isOpen = true;
        // Subscribed on every open of the local player's profile; Close removes it, so a dialog left
        // unclosed keeps refilling on later data arrivals.
        if(isPlayerProfile)
            Singleton<cFacebook>.Instance.playerFBDataReceived.AddListener(PlayerFBDataRecieved);
        // Everything after this reads playerProfile or playerRefs, so no load method can run
        // before Open has set them here.
        playerProfile = Singleton<cViewStack>.Instance.CreateView("PlayerProfile", Singleton<cPlayer>.Instance.Close, ViewScreenType.Dialog, Layer.Top, false);
        playerRefs = playerProfile.GetComponent<rPlayer>();
        // Starts from zero scale so the tween below grows the dialog from nothing after its labels
        // are filled.
        playerRefs.parent.localScale = Vector3.zero;
        if(isPlayerProfile){
            LoadPlayerData();
        }
        else
            LoadOpponentData();
        // Scales from 0 to 1 over 0.3 seconds; OutBack overshoots slightly before settling.
        DOTween.Sequence().Append(playerRefs.parent.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack)).Play();
    }

	public void LoadPlayerData()
	{
		mPlayer playerData = Singleton<cPlayer>.Instance.player;
        playerRefs.PlayerName.text   = playerData.Name;
        playerRefs.level.text        = playerData.Level.ToString();
        playerRefs.rank.text         = playerData.Rank.ToString();
        playerRefs.gamesWon.text     = playerData.GamesWon.ToString();
        playerRefs.gamesLost.text    = playerData.GamesLost.ToString();
        playerRefs.winningStreak.text    = playerData.WinningStreaks.ToString();
        // Total counts draws as well, e.g. 5 won, 3 lost and 2 drawn gives 10.
        playerRefs.totalMatches.text    = (playerData.GamesWon + playerData.GamesLost + playerData.GamesDraw).ToString();
        playerRefs.tropies.text    = playerData.Trophies.ToString();
        playerRefs.gamesDraw.text    = playerData.GamesDraw.ToString();
        playerRefs.rankText.text    = "Rank :";
        playerRefs.winPercentageText.text    = "Win Percentage :";
        playerRefs.gamesDrawText.text    = "Draw Matches";
        playerRefs.gamesWonText.text    = "Matches Won";
        playerRefs.gamesLostText.text    = "Matches Lost";
        playerRefs.checkmateText.text    = "Checkmate";
        playerRefs.winningStreakText.text    = "Winning Streak";
        playerRefs.totalMatchesText.text    = "Total Matches";

        playerRefs.levelSlider.minValue = 0;
        playerRefs.levelSlider.maxValue = Singleton<cLevelProgression>.Instance.XPForLevel();
        // Slider value is the level's XP minus the XP still required, e.g. 500 and 200 give 300,
        // shown below as "300/500".
        playerRefs.levelSlider.value = Singleton<cLevelProgression>.Instance.XPForLevel() - Singleton<cLevelProgression>.Instance.XPRequiredForNextLevel();
        playerRefs.xp.text = playerRefs.levelSlider.value + "/" + playerRefs.levelSlider.maxValue;

        // Guard avoids dividing by zero; draws are left out, so 7 won and 3 lost give 70 %, and 2
        // won and 1 lost truncate 66.6 to 66 %. With no decided games the label keeps its prefab
        // text.
        if(playerData.GamesWon > 0 || playerData.GamesLost > 0)
        {
            playerRefs.winPercentage.text = ((int)(((float)playerData.GamesWon / (playerData.GamesWon + playerData.GamesLost)) * 100)).ToString() + " %";
        }
        // Without a picture the dialog keeps whatever texture the prefab already shows.
        if(playerData.Picture!=null)
        {
        	playerRefs.playerProfilePic.texture = playerData.Picture;
        }
        
	}

    public void LoadOpponentData()
    {
        mPlayer playerData = Singleton<cPlayer>.Instance.opponent;
        playerRefs.PlayerName.text   = playerData.Name;
        playerRefs.level.text        = playerData.Level.ToString();
        playerRefs.rank.text         = playerData.Rank.ToString();
        playerRefs.gamesWon.text     = playerData.GamesWon.ToString();
        playerRefs.gamesLost.text    = playerData.GamesLost.ToString();
        playerRefs.winningStreak.text    = playerData.WinningStreaks.ToString();
        playerRefs.totalMatches.text    = (playerData.GamesWon + playerData.GamesLost + playerData.GamesDraw).ToString();
        playerRefs.tropies.text    = playerData.Trophies.ToString();
        playerRefs.gamesDraw.text    = playerData.GamesDraw.ToString();
        playerRefs.rankText.text    = "Rank :";
        playerRefs.winPercentageText.text    = "Win Percentage :";
        playerRefs.gamesDrawText.text    = "Draw Matches";
        playerRefs.gamesWonText.text    = "Matches Won";
        playerRefs.gamesLostText.text    = "Matches Lost";
        playerRefs.checkmateText.text    = "Checkmate";
        playerRefs.winningStreakText.text    = "Winning Streak";
        playerRefs.totalMatchesText.text    = "Total Matches";
        // The opponent view hides the level bar instead of filling its XP slider.
        playerRefs.levelBarObject.SetActive(false);

        if(playerData.GamesWon > 0 || playerData.GamesLost > 0)
        {
            playerRefs.winPercentage.text = ((int)(((float)playerData.GamesWon / (playerData.GamesWon + playerData.GamesLost)) * 100)).ToString() + " %";
        }
        if(playerData.Picture!=null)
        {
            playerRefs.playerProfilePic.texture = playerData.Picture;
        }
        
    }

    /// <summary>
    /// Reloads the local player's data; only the local player's profile listens for it.
    /// </summary>
    public void PlayerFBDataRecieved()
    {
        LoadPlayerData();
    }

    public void PlayExitAnimation()
	{
        if (isOpen)
        {
            isOpen = false;
            Singleton<cViewStack>.Instance.PopView(playerProfile);
            // The view leaves the stack at once, while Close waits until the 0.3 second shrink has
            // finished.
            DOTween.Sequence().Append(playerRefs.parent.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack)).AppendCallback(Close).Play();
        }
	}

	public void Close()
	{
        // Runs for both profile kinds, including the opponent dialog, which never added this
        // listener.
        Singleton<cFacebook>.Instance.playerFBDataReceived.RemoveListener(PlayerFBDataRecieved);
		// playerRefs was taken from the created view object, so this destroys the whole dialog.
		Object.Destroy(playerRefs.gameObject);
	}
}
