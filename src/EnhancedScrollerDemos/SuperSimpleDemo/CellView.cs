/*
 * Fills one recycled scroller row from a Data item, using the scroll type it is given to decide
 * which row component on the GameObject to fetch and which Data member to read. Leaderboard rows
 * are filled inline, while word-stat and battle-log rows go through helper methods. In those
 * helpers, an empty word or an empty player name marks a placeholder row whose content is blanked
 * or hidden. Battle-log pictures start as default textures and may be replaced later by a download
 * coroutine, run on the cBattleLogs singleton, which compares its URL with the URL fields stored
 * on this cell.
 */
using System;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    /// <summary>
    /// This is our example cell view.
    /// It extends from EnhancedScrollerCellView, which is the base scroller
    /// class you will use for all your cell views. 
    /// </summary>
    public class CellView : EnhancedScrollerCellView
    {
		/// <summary>
		/// These references are looked up with GetComponent on every SetData call, because the
		/// scroller reuses the same cell object for different rows.
		/// </summary>
		private rLeaderboardItem LeadeBoardItem;
		private rRoomInfo		 roomSelection;
		private rWordStatsRow	 wordStatrowRef;
		private rBattleLogRow	 battleLogRowRef;
		/// <summary>
		/// These hold the URLs most recently requested for this cell, and FetchProfilePicture
		/// compares against them when its download finishes.
		/// </summary>
		private string			 playerPictureUrl, opponentPictureUrl;

        #region Cell View Methods

        // This function allows you to set the data for the cell
        public void SetData(Data data, ScrollTypes scrollType)
		{
			// Only the Data member that matches scrollType is read, so the other members can be
			// left unset by the caller.
			switch (scrollType)
			{
			case ScrollTypes.Leaderboard:
				LeadeBoardItem = this.gameObject.GetComponent<rLeaderboardItem>();
				LeadeBoardItem.rank.text = data.leaderBoardData.Rank.ToString();
				LeadeBoardItem.name.text = data.leaderBoardData.Name;
				LeadeBoardItem.trophies.text = data.leaderBoardData.Trophies.ToString();
				// Both branches set all three colors and playerState, so a reused cell never keeps
				// the highlight from the previous row it showed.
				if (data.leaderBoardData.Name == Singleton<cPlayer>.Instance.player.Name)
				{
					LeadeBoardItem.playerState.SetActive (true);
					LeadeBoardItem.rank.color = new Color32 (146, 59, 29, 255);
					LeadeBoardItem.name.color = new Color32 (146, 59, 29, 255);
					LeadeBoardItem.trophies.color = new Color32 (146, 59, 29, 255);
				} else {
					LeadeBoardItem.rank.color = new Color32 (242, 229, 167, 255);
					LeadeBoardItem.name.color = new Color32 (242, 229, 167, 255);
					LeadeBoardItem.trophies.color = new Color32 (242, 229, 167, 255);
					LeadeBoardItem.playerState.SetActive (false);
				}
				break;
			case ScrollTypes.RoomSelection:
				roomSelection = this.gameObject.GetComponent<rRoomInfo>();
				break;
			case ScrollTypes.ResultUsedWords:
				PopulateWordStatRow (data);
				// Only the first row filled while the reference is null is stored on the cResult
				// singleton, and later rows leave it unchanged.
				if (Singleton<cResult>.Instance.firstUsedWordStatRowRef == null) {
					Singleton<cResult>.Instance.firstUsedWordStatRowRef = wordStatrowRef;
				}
				break;
			case ScrollTypes.ResultAllWords:
				PopulateWordStatRow (data);
				// This runs after PopulateWordStatRow has filled the player points, so rows in the
				// all-words list show only the word and the enemy score.
				wordStatrowRef.playerPoints.text = string.Empty ;
				if (Singleton<cResult>.Instance.firstAllWordStatRowRef == null) {
					Singleton<cResult>.Instance.firstAllWordStatRowRef = wordStatrowRef;
				}
				break;
			case ScrollTypes.BattleLogs:
				PopulateBattleLogRow (data);
				break;

			default:
				break;
			}
        }

		private void PopulateWordStatRow(Data data)
		{
			wordStatrowRef = this.gameObject.GetComponent<rWordStatsRow>();
			// The highlight is switched off on every fill so that a reused row does not carry an
			// earlier highlight.
			wordStatrowRef.highlightBg.SetActive (false);
			// An empty or null word marks a placeholder row: it is made unclickable and all of its
			// texts are cleared.
			if (string.IsNullOrEmpty (data.wordStatData.Word)) {
				wordStatrowRef.clickableObject.SetActive(false);
				wordStatrowRef.wordTxt.text = string.Empty;
				wordStatrowRef.enemyPoints.text = string.Empty;
				wordStatrowRef.playerPoints.text = string.Empty;
			} else {
				wordStatrowRef.clickableObject.SetActive(true);
				wordStatrowRef.wordTxt.text 	 = data.wordStatData.Word;
				wordStatrowRef.enemyPoints.text  = data.wordStatData.EnemyScore.ToString();
				wordStatrowRef.playerPoints.text = data.wordStatData.PlayerScore.ToString();
			}
		}

		private void PopulateBattleLogRow(Data data)
		{
			battleLogRowRef = this.gameObject.GetComponent<rBattleLogRow>();
			// An empty player name hides the whole row content, and none of the fields below are
			// touched.
			if (string.IsNullOrEmpty (data.battleLogData.PlayerName)) {
				battleLogRowRef.parentObj.SetActive(false);
			} else {
				battleLogRowRef.parentObj.SetActive(true);
				// The defaults are a red banner and "-" scores; LOST keeps red, FORFEIT keeps
				// both, and any other result leaves the title empty.
				bool isForFeit = false;
				Color bannerColor = kBattleLogs.RED_BANNER_COLOR;
				string battleLogTitle = string.Empty;
				string playetScore = "-";
				string opponentScore = "-" ;
			   	switch (data.battleLogData.Result)
			   	{
				case BattleLogResult.FORFEIT:
					isForFeit = true;
					battleLogTitle = "Forfeit";
					break;

				case BattleLogResult.DRAW:
					bannerColor = kBattleLogs.YELLOW_BANNER_COLOR;
					battleLogTitle = "Draw";
					break;

				case BattleLogResult.WON:
					bannerColor = kBattleLogs.GREEN_BANNER_COLOR;
					battleLogTitle = "Victory";
					break;

				case BattleLogResult.LOST:
					battleLogTitle = "Defeat";
					break;

				default:
					break;
			   	}
				// banner and label
				battleLogRowRef.titleTxt.text = battleLogTitle ;
				battleLogRowRef.headerImg.color = bannerColor ;
				if (!isForFeit) {
					// Concatenating with string.Empty turns the number into decimal text, so 42
					// becomes "42".
					playetScore = string.Empty + data.battleLogData.PlayerScore;
					opponentScore = string.Empty + data.battleLogData.OpponentScore;
				} 

				// player data	
				battleLogRowRef.playerName.text = data.battleLogData.PlayerName ;      
				battleLogRowRef.playerTrophiesCountTxt.text = string.Empty + data.battleLogData.PlayerTrophies ;
				battleLogRowRef.playerScoreTxt.text = playetScore ;
				battleLogRowRef.playerWordsCountTxt.text = string.Empty + data.battleLogData.PlayerWordsCount ;
				battleLogRowRef.playerWordsLbl.text = "words" ;

				// The default texture is set before any download starts, so the row never shows a
				// picture left over from an earlier row.
				battleLogRowRef.playerImg.texture = battleLogRowRef.byDefaultPlayerTexture ;
				// The URL is recorded before the coroutine starts so that the check made when the
				// download ends compares against this row.
				playerPictureUrl = data.battleLogData.PlayerPictureUrl ;
						
				if (!string.IsNullOrEmpty(data.battleLogData.PlayerPictureUrl))
				{
					Singleton<cBattleLogs>.Instance.StartCoroutine(( FetchProfilePicture ( battleLogRowRef, false, data.battleLogData.PlayerPictureUrl) )) ;
				}   

				// opponent data	
				battleLogRowRef.opponentName.text = data.battleLogData.OpponentName ;      
				battleLogRowRef.opponentTrophiesCountTxt.text = string.Empty + data.battleLogData.OpponentTrophies ;
				battleLogRowRef.opponentScoreTxt.text = opponentScore ;
				battleLogRowRef.opponentWordsCountTxt.text = string.Empty + data.battleLogData.OpponentWordsCount ;
				battleLogRowRef.opponentWordsLbl.text = "words" ;

				battleLogRowRef.opponentImg.texture = battleLogRowRef.byDefaultOpponentTexture ;
				opponentPictureUrl = data.battleLogData.OpponentPictureUrl ;
				
				if (!string.IsNullOrEmpty(data.battleLogData.OpponentPictureUrl))
				{
					// For offline opponents, the text after the last underscore is taken as an
					// index: "offline_picture_index_3" gives 3. int.Parse throws if that text is
					// not an integer, and a null texture leaves the default picture in place.
					if (data.battleLogData.OpponentPictureUrl.Contains("offline_picture_index_"))
					{
						string[] pictureUrlParts = data.battleLogData.OpponentPictureUrl.Split('_') ;
						int opponentIndex = int.Parse(pictureUrlParts[pictureUrlParts.Length-1]) ;
						Texture opponentProfilePicture =  Singleton<cPlayer>.Instance.GetRandomOpponentPictureAtIndex(opponentIndex) ;
						if (opponentProfilePicture != null)
						{
							battleLogRowRef.opponentImg.texture = opponentProfilePicture;
							battleLogRowRef.opponentImg.SetNativeSize() ;
							// The negative x scale mirrors the picture horizontally.
							battleLogRowRef.opponentImg.transform.localScale = new Vector3(-3.5f, 3.5f, 3.5f);
						}
					}
					else
					{
						Singleton<cBattleLogs>.Instance.StartCoroutine(FetchProfilePicture( battleLogRowRef, true, data.battleLogData.OpponentPictureUrl)) ;
					}
				} 

				// letter combintion
				for (var i = 0; i < data.battleLogData.BoardLetters.Count; i++)
				{
						battleLogRowRef.boardLetters[i].text = data.battleLogData.BoardLetters[i] ;
				}
			}
		}

		/// <summary>
		/// Waits for the WWW request to finish, applies the texture only if there was no error, and
		/// disposes the request whether or not it succeeded.
		/// </summary>
		private IEnumerator FetchProfilePicture(rBattleLogRow battleLog, bool isEnemy, string url)
		{
			WWW www = new WWW(url);  
			yield return www;  
			if (string.IsNullOrEmpty(www.error)) {
				Debug.Log ("Image downloaded");
				// The texture is applied only if the row object still exists when the download
				// ends and still shows the row that asked for it.
				if (battleLog != null && url == (isEnemy ? opponentPictureUrl : playerPictureUrl)) {
					if (isEnemy) {
						battleLog.opponentImg.texture = www.texture;
						battleLog.opponentImg.SetNativeSize();
						battleLogRowRef.opponentImg.transform.localScale = new Vector3(-1.5f, 1.5f, 1.5f);
					} else {
						battleLog.playerImg.texture = www.texture;
						battleLog.playerImg.SetNativeSize();
					}
				}
			} else{
				Debug.LogError("Unable to download player Picture");
			}
			www.Dispose();
		} 

		private bool isRoomUnLocked(int unlockedLevel)
		{
			// Returns true when the player's level is at or above the required level, so level 5
			// against a requirement of 5 counts as unlocked.
			return (Singleton<cPlayer>.Instance.GetLevel() >= unlockedLevel);
		} 
		#endregion
	}
} 
