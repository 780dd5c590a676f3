using UnityEngine;
using DG.Tweening;

// This script attached on input panel of Room Selection Scene and control all the user input related functions of Select screen
public class eRoomSelection : MonoBehaviour
{
    /// <summary>
    /// Triggers when user press start gesture
    /// </summary>
    public void StartDrag()
    {
        Singleton<cRoomSelection>.Instance.StartDrag();
    }

    /// <summary>
    ///  Triggers when user leave gesture
    /// </summary>
    public void EndDrag()
    {
        Singleton<cRoomSelection>.Instance.EndDrag();
    }

    /// <summary>
    /// Description: To open the settings panel 
    /// Returns: No returns
    /// Triggers:on clicking settings button"
    /// </summary>
    public void SettingsClicked()
    {
        // While the tutorial runs this button does nothing at all, so no sound, analytics event or
        // panel opens.
        if (Singleton<cTutorial>.Instance.isTutorialMode)
            return;

        // The tutorial pointer hand is hidden before the settings panel opens, so it is not left
        // over the dialog.
        Singleton<cTutorial>.Instance.DeactivateHand();
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.GeneralMenuSound);
        Singleton<cAnalytics>.Instance.LogEvent("UI - Settings", string.Empty);
        // Passing false tells the settings panel it is opened from the room selection screen
        // rather than from gameplay.
        Singleton<cSettings>.Instance.Open(false);
    }

    /// <summary>
    /// Description: To open fackbook option 
    /// Returns: No returns
    /// Triggers:on clicking Facebook button"
    /// </summary>
    public void FBClicked()
    {
        if (Singleton<cTutorial>.Instance.isTutorialMode)
            return;

        Singleton<cTutorial>.Instance.DeactivateHand();
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.GeneralMenuSound);
        Singleton<cAnalytics>.Instance.LogEvent("UI - Facebook", string.Empty); 
        // The Facebook action also plays the button press sound, so this click plays two sounds in
        // a row.
        FacebookClicked();
    }

    /// <summary>
    /// Description: To open leaderboard option 
    /// Returns: No returns
    /// Triggers:on clicking leaderboard button"
    /// </summary>
    public void LeaderBoardClicked()
    {
        if (Singleton<cTutorial>.Instance.isTutorialMode)
            return;

        Singleton<cTutorial>.Instance.DeactivateHand();
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.GeneralMenuSound);
        Singleton<cAnalytics>.Instance.LogEvent("UI - Leaderboard", string.Empty);
        Singleton<cRoomSelection>.Instance.OpenLeaderboard();
    }

    /// <summary>
    /// Description: To Open Feedback Section
    /// Return: No Return
    /// Triggers: On User Click The Feedback Button
    /// </summary>
    public void FeedbackClicked()
    {
        if (Singleton<cTutorial>.Instance.isTutorialMode)
            return;

        Singleton<cTutorial>.Instance.DeactivateHand();
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        // Unlike the other buttons, feedback logs no analytics event here.
        Singleton<cRoomSelection>.Instance.FeedbackClicked();
    }

    /// <summary>
    /// Description:  To Open Facebook
    /// Returns:No Returns
    /// Triggers:When User clicked on facebook
    /// </summary>
    public void FacebookClicked()
    {
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
        // This method has no tutorial check; only FBClicked guards it.
        Singleton<cRoomSelection>.Instance.FacebookClicked();
    }

    /// <summary>
    /// Description: To show a video ad
    /// </summary>
    public void ShowVideo()
    {
        
        if (Singleton<cTutorial>.Instance.isTutorialMode)
            return;

        Singleton<cTutorial>.Instance.DeactivateHand();
        // No sound or analytics event is played before the ad is requested.
        Singleton<cRoomSelection>.Instance.ShowAds();
    }

    public void MarketClicked()
    {
        if (Singleton<cTutorial>.Instance.isTutorialMode)
            return;

        Singleton<cTutorial>.Instance.DeactivateHand();
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.GeneralMenuSound);
        // The market opens by changing the game state instead of calling the room selection
        // controller.
        Singleton<cGame>.Instance.gameState = GameState.MainMarket;
        Singleton<cAnalytics>.Instance.LogEvent("MarketOpen", string.Empty);
       
    }

    /// <summary>
    /// Description: To open the player profile panel 
    /// Returns: No returns
    /// Triggers:on clicked on player profile button
    /// </summary>
    public void PlayerPictureClicked()
    {
        if (Singleton<cTutorial>.Instance.isTutorialMode)
            return;

        Singleton<cTutorial>.Instance.DeactivateHand();
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.GeneralMenuSound);
        Singleton<cAnalytics>.Instance.LogEvent("UI- MyProfile", string.Empty);
        Singleton<cRoomSelection>.Instance.UserProfileClicked();
    }

 
    /// <summary>
    /// Wipes every PlayerPrefs key for this app, not only player progress, then saves so the wipe
    /// persists at once.
    /// </summary>
    public void DeletePlayerState()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();

       
    }

   
    //Once got triggered when user clicked on free chest
    public void FreeChestClicked()
    {
        // Chest clicks have no tutorial check, so they also work during the tutorial.
        Singleton<cRoomSelection>.Instance.ClaimFreeChest();   
    }


    //Once got triggered when user clicked on crown chest
    public void CrownChestClicked()
    {
        Singleton<cRoomSelection>.Instance.ClaimCrownChest();
    }

    /// <summary>
    /// The index is the slot of the victory chest that was clicked and is passed on unchanged.
    /// </summary>
    public void OpenChestClicked(int index)
    {
        Singleton<cRoomSelection>.Instance.VictoryChestClicked(index);
    }

	public void VideoAnimationCompleted()
	{	
		Singleton<cRoomSelection>.Instance.VideoAnimationCompleted();
	}
}
