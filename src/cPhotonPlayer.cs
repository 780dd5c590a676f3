/*
 * Runs the in-room exchange with a single opponent through RPCs on the shared PhotonView: moves,
 * chat, emoticons, power-ups, rematch requests and a half-second heartbeat. Open must be called
 * first, because it fetches the cNetwork, PhotonView and cPhoton references the other methods use.
 * Moves are queued, and the head move is resent every two seconds until the opponent's heartbeat
 * reports the same move count, which serves as the acknowledgement. Missing heartbeats drive the
 * opponent-offline check. While the player is alone in a room, a one-second wait coroutine falls
 * back to an offline match.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cPhotonPlayer:MonoBehaviour
{
	static PhotonView photonViewRef;
	/// <summary>
	/// Seconds since the opponent's last heartbeat or preload message.
	/// PlayerConnectivityPingCoroutine grows it, and it is reset to zero whenever one of those
	/// messages arrives.
	/// </summary>
	private float opponentPingDelay = 0;
	private const float WAIT_OPPONENT_MOVE_TIME = 2.00f;
	
	private mPlayerMove playerMove;
	private mPlayerMove opponentMove;
	/// <summary>
	/// Moves not yet acknowledged by the opponent, oldest first. Only the head is being sent at any
	/// time.
	/// </summary>
	private Queue<mPlayerMove> playerMoveQueue;
	private Coroutine playerConnectivityPingCoroutine;
	private Coroutine playerMoveCoroutine;
	private Coroutine playerInfoCoroutine;
	private bool isMatchStarted;
	private Coroutine waitForOpponentCoroutine;
	
	private cNetwork network;
	private cPhoton photonRef;
	private kPhoton.OPPONENT_STATE opponentState = kPhoton.OPPONENT_STATE.None;
	
	private int googlePingTime = 0;
	private Coroutine pingGooleCoroutine;
	/// <summary>
	/// Set by the check-for-opponent methods when a match that had already started is resumed, so
	/// that the next opponent heartbeat syncs game time once.
	/// </summary>
	private bool isSyncGameTime = false;
	
	#region Photon Player Methods
	
	public void Open ()
	{
		network = Singleton<cNetwork>.Instance;
		photonViewRef = network.networkRef.photonViewRef;
		photonRef = network.networkRef.photonRef;
		playerMoveQueue = new Queue<mPlayerMove> ();
		opponentMove = new mPlayerMove ();
	}
	
	public void MatchFound (bool isOfflineMode)
	{
		// Closes the room and marks the match started. With a second player present, it records
		// the opponent, starts the heartbeat if it is not running and forces online mode whatever
		// the caller passed. When the player is alone, the caller's flag is passed on unchanged.
		if (waitForOpponentCoroutine != null) {
			StopCoroutine (waitForOpponentCoroutine);
			waitForOpponentCoroutine = null;
		}

		PhotonNetwork.room.open = false;
		this.isMatchStarted = true;
		if (PhotonNetwork.room.playerCount > 1) {	
			network.photonRoom.Opponent = GetOpponent ();
			
			if (playerConnectivityPingCoroutine == null)
				playerConnectivityPingCoroutine = StartCoroutine (PlayerConnectivityPingCoroutine ());

			isOfflineMode = false;
		}
		
		Singleton<cNetwork>.Instance.MatchFound (isOfflineMode);
	}
	
	public void PlayerMove (mPlayerMove playerMove)
	{
		playerMoveQueue.Enqueue (playerMove);

		// Count is 1 only when the queue was empty before this move, so a sender starts only then.
		// Later moves wait until RPCPlayerMoveReceived acknowledges the head and restarts the
		// sender.
		if (playerMoveQueue.Count <= 1)
			playerMoveCoroutine = StartCoroutine (PlayerMoveCoroutine ());
	}
	
	IEnumerator PlayerMoveCoroutine ()
	{
		// Reads the head once and resends that same move every WAIT_OPPONENT_MOVE_TIME seconds.
		// The loop never ends by itself and is stopped by RPCPlayerMoveReceived or a reset.
		playerMove = playerMoveQueue.Peek ();
		while (true) {
			if (network.IsInternetAvailable ()) {
				photonViewRef.RPC ("RPCPlayerMove", 
			                   PhotonTargets.Others,
			                   PhotonNetwork.player.ID,
			                   playerMove.Word,
			                   playerMove.PointsString,
			                   playerMove.MoveCount,
			                   playerMove.TimeLeft,
			                   playerMove.TurnTimeLeft);
			}
			yield return new WaitForSeconds (WAIT_OPPONENT_MOVE_TIME);
		}
	}

	[PunRPC]
	void RPCPlayerMove (int playerID, string word, string pointsString, int moveCount, int timeLeft, int turnTimeLeft)
	{
		if (playerID != PhotonNetwork.player.ID) {
			opponentMove = new mPlayerMove ();
			opponentMove.MoveCount = moveCount;
			opponentMove.TimeLeft = timeLeft;
			opponentMove.TurnTimeLeft = turnTimeLeft;

			if (word == null || pointsString == null)
				return;

			// Words and points arrive as parallel comma-separated lists, so "CAT,DOG" with "5,7"
			// forwards CAT for 5 and then DOG for 7. Lists of different lengths, or any
			// non-integer point value, forward nothing, but MoveCount and the times are already
			// stored by then.
			string[] wordArray = word.Split (new char[] { ',' });
			string[] pointsArray = pointsString.Split (new char[] { ',' });

			if (pointsArray.Length != wordArray.Length)
				return;

			int[] pointsValues = new int[pointsArray.Length];
			for (int i = 0; i < pointsArray.Length; i++) {
				if (!int.TryParse (pointsArray [i], out pointsValues [i]))
					return;
			}
			
			// The same opponentMove instance is forwarded each time, with Word and Points
			// overwritten between calls.
			for (int i = 0; i < wordArray.Length; i++) {
				opponentMove.Word = wordArray [i];
				opponentMove.Points = pointsValues [i];
				Singleton<cNetwork>.Instance.ReceiveOpponentMove (opponentMove);
			}
		}
	}
	
	[PunRPC]
	void RPCPlayerMoveReceived (int playerId, int opponentMoveCount, int opponentGameTime, int matchResult, int matchResultType)
	{
		if (playerId != PhotonNetwork.player.ID) {
			// The opponent's heartbeat carries its move count. When that count equals the head
			// move's MoveCount, the move has arrived: resending stops, the head is removed, and
			// the next queued move, if any, starts sending.
			if (playerMoveQueue != null && playerMoveQueue.Count > 0 && playerMoveQueue.Peek ().MoveCount == opponentMoveCount) {
				Debug.Log ("Latest move RECEIEVED");
				StopCoroutine (playerMoveCoroutine);
				playerMoveQueue.Dequeue ();
				if (playerMoveQueue.Count >= 1)
					playerMoveCoroutine = StartCoroutine (PlayerMoveCoroutine ());
				
				Singleton<cGame>.Instance.PrevMoves = String.Empty;
			}
			
			if (opponentState != kPhoton.OPPONENT_STATE.Connected) {
				OpponentStateChanged (kPhoton.OPPONENT_STATE.Connected);
			}
			
			// Only the first heartbeat after a resume syncs the clock, because the flag is cleared
			// here.
			if (isSyncGameTime) {
				isSyncGameTime = false;
				network.SyncGameTime (opponentGameTime);
			}
			
			if (photonRef.playerState != kPhoton.PLAYER_STATE.JoinedRoom) {
				photonRef.PlayerStateChanged (kPhoton.PLAYER_STATE.JoinedRoom);
			}

			if (!network.opponentGameLoaded)	//To cross check if game preload is received or not
				network.OpponentGameLoaded ();
			
			network.MatchResult (matchResult, matchResultType);
			
			// Any heartbeat shows the opponent is reachable, so the silence counter restarts.
			opponentPingDelay = 0;
		}
	}
	#endregion
	
	#region Chat
	public void SendPlayerChatMessage (String chatMessage)
	{
		photonViewRef.RPC ("RPCReceiveOpponentChatMessage", PhotonTargets.Others, PhotonNetwork.player.ID, chatMessage);
	}
	
	[PunRPC]
	public void RPCReceiveOpponentChatMessage (int playerId, String chatMessage)
	{
		if (playerId != PhotonNetwork.player.ID)
			network.ReceiveOpponentChatMessage (chatMessage);
	}
	#endregion
	#region Emoticon
	public void SendPlayerEmoticon (int emoticonId)
	{
		photonViewRef.RPC ("RPCReceiveOpponentEmoticon", PhotonTargets.Others, PhotonNetwork.player.ID, emoticonId);
	}
	
	[PunRPC]
	public void RPCReceiveOpponentEmoticon (int playerId, int emoticonId)
	{
		if (playerId != PhotonNetwork.player.ID)
			network.ReceiveOpponentEmoticon (emoticonId);
	}
	#endregion
	#region Rematch

	//to handle the rematch if opponent lefts the game
	public void RPCSendJoinRoomRequest (string roomName)
	{
		photonViewRef.RPC ("RPCSendJoinRoomRequestRecieved", PhotonTargets.Others, PhotonNetwork.player.ID, roomName);
	}

	[PunRPC]
	public void RPCSendJoinRoomRequestRecieved (int playerId, string roomName)
	{
		if (playerId != PhotonNetwork.player.ID && !String.IsNullOrEmpty (roomName))
			network.JoinRoomRequestRecieved (roomName);
	}
	#endregion

	#region PowerUp

	public void SendPlayerPowerUp (int powerUp)
	{
		photonViewRef.RPC ("RPCPowerUp", PhotonTargets.Others, PhotonNetwork.player.ID, powerUp);
	}
	
	[PunRPC]
	public void RPCPowerUp (int playerId, int powerUp)
	{
		if (playerId != PhotonNetwork.player.ID)
			network.RecieveOpponentPowerUp (powerUp);
	}

	#endregion

	
	#region Connectivity Check
	
	public  IEnumerator PlayerConnectivityPingCoroutine ()
	{
		while (true) {
			// Every half second, the silence counter grows unless the opponent is already
			// Disconnected. Once the counter reaches OPPONENT_OFFLINE_TIME while the opponent is
			// Connected, an internet check is requested. While in the room, this side then sends
			// its own heartbeat: the full move and result state once the game has started, or
			// otherwise only whether loading has finished.
			yield return new WaitForSeconds (0.5f);
			
			//Check Opponent State
			if (opponentState != kPhoton.OPPONENT_STATE.Disconnected) {
				opponentPingDelay = opponentPingDelay + 0.5f;
				if (opponentPingDelay >= kPhoton.OPPONENT_OFFLINE_TIME && opponentState == kPhoton.OPPONENT_STATE.Connected) {
					PingGoogleToCheckInternet ();
				}
			}
			
			//Broadcast PreLoad State to ping if internet is available
			if (network.playerState == kPhoton.PLAYER_STATE.JoinedRoom) {
				if (network.gameStarted)
					photonViewRef.RPC ("RPCPlayerMoveReceived", PhotonTargets.Others, PhotonNetwork.player.ID, network.moveCount, network.GetPlayerGameTime (), network.GetMatchResult (), network.GetMatchResultType ());
				else {
					photonViewRef.RPC ("RPCPreLoadState", PhotonTargets.Others, PhotonNetwork.player.ID, network.playerGameLoaded ? 1 : 0);
				}
			}
		}
	}
	
	[PunRPC]
	public void RPCPreLoadState (int playerId, int opponentGameLoaded)
	{
		if (playerId != PhotonNetwork.player.ID) {
			opponentPingDelay = 0;
			if (opponentGameLoaded == 1)
				network.OpponentGameLoaded ();
		}
	}
	
	void PingGoogleToCheckInternet ()
	{
		// Starts a check only if none is already running.
		if (network.IsInternetAvailable ()) {
			googlePingTime++;
			if (pingGooleCoroutine == null) {
				googlePingTime = 0;
				pingGooleCoroutine = StartCoroutine (PingGoogleToCheckInternetCoroutine ());
			}
		}
	}
	
	IEnumerator PingGoogleToCheckInternetCoroutine ()
	{
		// The request tells whose link is down. If it fails, this player goes Offline. If it
		// succeeds, the silence is put down to the opponent, who goes Offline instead.
		WWW www = new WWW ("https://google.com");
		
		yield return www;
		
		if (www.error != null) {
			photonRef.PlayerStateChanged (kPhoton.PLAYER_STATE.Offline);
		} else {
			OpponentStateChanged (kPhoton.OPPONENT_STATE.Offline);
		}
		
		// Clearing the handle lets a fresh check start the next time the opponent goes quiet.
		StopGoogleCoroutine ();
	}
	
	void StopGoogleCoroutine ()
	{
		StopCoroutine (pingGooleCoroutine);
		pingGooleCoroutine = null;
		googlePingTime = 0;
		pingGooleCoroutine = null;
	}
	
	#endregion
	
	#region Rematch
	
	public void SendPlayerRematchRequest ()
	{
		if (network.playerRematchRequest) {
			// Sends this side's flag followed by whether the opponent's request was seen. The
			// receiver reads these as the opponent's request and as confirmation that its own
			// request arrived.
			photonViewRef.RPC ("RPCRematchRequest", PhotonTargets.Others, PhotonNetwork.player.ID,
			                   network.playerRematchRequest ? 1 : 0, network.opponentRematchRequest ? 1 : 0);
		}
	}
	
	[PunRPC]
	public void RPCRematchRequest (int playerId, int opponentRematchRequest, int playerRematchRequest)
	{
		// Parameter names are from the receiver's view: the sender's own flag arrives as
		// opponentRematchRequest.
		if (opponentRematchRequest == 1) {
			network.OpponentRematchRequest ();
		}
		network.PlayerMatchRequestRecievedStatus (playerRematchRequest);
	}
	
	public void SendCancelRematch ()
	{
		// Always sends 0, the only value RPCCancelRematchRequest acts on.
		photonViewRef.RPC ("RPCCancelRematchRequest", PhotonTargets.Others, PhotonNetwork.player.ID, 0);
	}
	
	[PunRPC]
	public void RPCCancelRematchRequest (int playerId, int opponentRematchRequest)
	{
		if (opponentRematchRequest == 0) {
			network.CancelRematchRequestRecieved ();
		}
	}
	
	#endregion

	#region Connectivity Ping Events

	public void OnPhotonPlayerConnected (PhotonPlayer player)
	{
		Debug.Log ("OnPhotonPlayerConnected :: " + player.name);
		opponentPingDelay = 0;
		OpponentStateChanged (kPhoton.OPPONENT_STATE.Connected);
		// A returning opponent restarts the heartbeat only if a match had started and the
		// heartbeat was stopped. The matching opponent check then runs for either a rematch or a
		// normal game.
		if (isMatchStarted && playerConnectivityPingCoroutine == null)
			playerConnectivityPingCoroutine = StartCoroutine (PlayerConnectivityPingCoroutine ());
		if (network.playerRematchRequest && network.opponentRematchRequest)
			CheckForRematchOpponent ();
		else
			CheckForOpponent ();
	}
	
	public void OnPhotonPlayerDisconnected (PhotonPlayer player)
	{
		Debug.Log ("OnPhotonPlayerDisconnected :: " + player.name);
		OpponentStateChanged (kPhoton.OPPONENT_STATE.Disconnected);
		if (playerConnectivityPingCoroutine != null) {
			StopCoroutine (playerConnectivityPingCoroutine);
			playerConnectivityPingCoroutine = null;
		}
	}
	
	public void CheckForOpponent ()
	{
		// There are three cases. Resuming a started match only resets the silence counter and
		// requests a time sync. If a second player is present and active, the match starts; if
		// that player is inactive, this side hides the room and leaves. A lone player starts
		// waiting, with at most one wait coroutine at a time.
		if (isMatchStarted) {
			opponentPingDelay = 0;
			isSyncGameTime = true;
		} else if (PhotonNetwork.room.playerCount > 1) {
			if (!this.GetOpponent ().isInactive) {
				MatchFound (false);
			} else {
				PhotonNetwork.room.visible = false;
				photonRef.LeaveRoom ();
			}
		} else if (waitForOpponentCoroutine == null) {
			network.RoomJoinedAndWaitingForOpponent ();
			waitForOpponentCoroutine = StartCoroutine (WaitForOpponent ());
		}
	}
	
	public IEnumerator WaitForOpponent ()
	{
		int waitTime = 0;
		int maxOpponentWaitTime = kPhoton.OPPONENT_WAIT_TIME;
		
		while (true) {
			// Seconds are counted only while online, in the room and alone, so time spent offline
			// does not move toward the fallback. The offline match starts once OPPONENT_WAIT_TIME
			// + 1 seconds have been counted.
			if (network.IsInternetAvailable () && PhotonNetwork.inRoom && PhotonNetwork.room.playerCount == 1) {
				if (waitTime > maxOpponentWaitTime) {
					MatchFound (true); //offline match
					break;
				}
				waitTime++;
			}
			yield return new WaitForSeconds (1.00f);
		}
	}
	
	public PhotonPlayer GetOpponent ()
	{
		// Assumes at least one other player is present, which both callers check through
		// playerCount first.
		return PhotonNetwork.otherPlayers [0];
	}
	
	public void OpponentStateChanged (kPhoton.OPPONENT_STATE opponentState)
	{
		this.opponentState = opponentState;
		Singleton<cNetwork>.Instance.OpponentStateChanged (opponentState);
	}
	
	public void ResetPlayerState ()
	{
		isMatchStarted = false;	
		// The queue and moves are replaced rather than cleared, so nothing from the last match is
		// left to resend.
		playerMoveQueue = new Queue<mPlayerMove> ();
		playerMove = new mPlayerMove ();
		opponentMove = new mPlayerMove ();
		opponentPingDelay = 0;
		OpponentStateChanged (kPhoton.OPPONENT_STATE.None);
		if (playerMoveCoroutine != null) {
			StopCoroutine (playerMoveCoroutine);
			playerMoveCoroutine = null;
		}
		if (playerConnectivityPingCoroutine != null) {
			StopCoroutine (playerConnectivityPingCoroutine); 
			playerConnectivityPingCoroutine = null;
		}
		if (waitForOpponentCoroutine != null) {
			StopCoroutine (waitForOpponentCoroutine);
			waitForOpponentCoroutine = null;
		}
	}

	public void ResetPlayerStateOnRematch ()
	{
		// Unlike ResetPlayerState, this leaves opponentState and the connectivity ping untouched.
		isMatchStarted = false;	
		playerMoveQueue = new Queue<mPlayerMove> ();
		playerMove = new mPlayerMove ();
		opponentMove = new mPlayerMove ();
		opponentPingDelay = 0;
		if (playerMoveCoroutine != null) {
			StopCoroutine (playerMoveCoroutine);
			playerMoveCoroutine = null;
		}
		if (waitForOpponentCoroutine != null) {
			StopCoroutine (waitForOpponentCoroutine);
			waitForOpponentCoroutine = null;
		}
	}

	//Rematch opponent check
	public void CheckForRematchOpponent ()
	{
		if (isMatchStarted) {
			opponentPingDelay = 0;
			isSyncGameTime = true;
		} else if (PhotonNetwork.room.playerCount > 1) {
			if (!this.GetOpponent ().isInactive) {
				MatchFound (false);
			} else {
				PhotonNetwork.room.visible = false;
				photonRef.LeaveRoom ();
			}
		} else if (waitForOpponentCoroutine == null) {
			network.RoomJoinedAndWaitingForOpponent ();
			waitForOpponentCoroutine = StartCoroutine (WaitForRematchOpponent ());
		}
	}
	
	public IEnumerator WaitForRematchOpponent ()
	{
		int waitTime = 0;
		// With this limit of 4, waitTime is checked before it grows, so the offline fallback fires
		// on the sixth counted pass, when waitTime is 5.
		int maxOpponentWaitTime = 4;
		
		while (true) {
			if (network.IsInternetAvailable () && PhotonNetwork.inRoom && PhotonNetwork.room.playerCount == 1) {
				if (waitTime > maxOpponentWaitTime) {
					MatchFound (true); //offline match
					break;
				}
				waitTime++;
			}
			yield return new WaitForSeconds (1.00f);
		}
	}

	#endregion
}
