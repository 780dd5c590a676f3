/*
 * Runs one online match over Photon. It opens the connection through the scene's rNetwork
 * component, publishes the local player's profile as custom player properties before asking for a
 * room, and relays moves, chat, emoticons, power-ups, rematch messages and results between the
 * network objects and the cGame, cPlayer and cHud singletons. Load flags from both sides decide
 * when the game starts, and two reset methods clear them before a new match or a rematch. A
 * coroutine retries reconnecting every RETRY_TIME seconds while the player state stays
 * Disconnected and the connection is open.
 */
using ExitGames.Client.Photon;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class cNetwork : Singleton<cNetwork>
{
  /// <summary>
  /// Room request built by CreateOrJoinRoom or CreatePropertiesForRematch. The
  /// Create/JoinSelectedRoom methods reuse it, so one of those must run first.
  /// </summary>
  public mPhotonRoom photonRoom;
  public rNetwork networkRef;
  public kPhoton.OPPONENT_STATE opponentState;
  public kPhoton.PLAYER_STATE playerState;
  public UnityEvent opponentStateChangedEvent = new UnityEvent();
  public UnityEvent playerStateChangedEvent = new UnityEvent();
  /// <summary>
  /// Set by Open and cleared by Close; the reconnect loop exits once it is false.
  /// </summary>
  private bool isConnectionOpen;
  /// <summary>
  /// Counts CheckDisconnectTimeOut calls. It is reset to 0 whenever the player state changes to
  /// anything other than Disconnected.
  /// </summary>
  private int disconnectTime;
  private bool checkingInternet;
  private Coroutine reconnectCoroutine;
  public bool opponentGameLoaded;
  public bool playerGameLoaded;
  public bool playerRematchRequest;
  public int playerRematchRequestRecievedStatus;
  public int playerRematchCancelStatus;
  public bool opponentRematchRequest;
  public bool gameStarted;
  public UnityEvent GameStartEvent = new UnityEvent();
  /// <summary>
  /// -1 means no game is running. CheckGameToStart sets it to 0, and SendPlayerMove stores the
  /// count of each outgoing move.
  /// </summary>
  public int moveCount = -1;
  /// <summary>
  /// PhotonNetwork.time captured on pause and subtracted on resume.
  /// </summary>
  private double timeOnPause;
  public int timePassedInBackground;
  public int photonTime;

  public void Open()
  {
    isConnectionOpen = true;
    // Needs an object tagged PhotonView with an rNetwork component in the loaded scene. Every
    // later network call goes through networkRef, so Open must run before the others.
    networkRef = GameObject.FindGameObjectWithTag("PhotonView").GetComponent<rNetwork>();
    networkRef.photonRef.CreateConnection();
    networkRef.photonPlayerRef.Open();
  }

  public bool IsInternetAvailable()
  {
    // Reports only whether the device has a network route, not whether any host answers.
    return Application.internetReachability != NetworkReachability.NotReachable;
  }

  public void CreateOrJoinRoom(int roomId)
  {
    PhotonNetwork.playerName = Singleton<cMasterPrefs>.Instance.PlayerName;
    mPlayer player = Singleton<cPlayer>.Instance.player;
    var customProperties = new Hashtable();
    // These keys match kPhoton's KEY_ constants, including the "Tropies" spelling, so both must
    // change together.
    customProperties["Level"] = player.Level;
    customProperties["GamesWon"] = player.GamesWon;
    customProperties["GamesLost"] = player.GamesLost;
    customProperties["PictureURL"] = player.PictureURL;
    customProperties["Tropies"] = player.Trophies;
    customProperties["GamesDraw"] = player.GamesDraw;
    customProperties["KEY_PLAYER_GAME_STRING"] = Singleton<cGame>.Instance.GenerateBoardLetters();
    customProperties["KEY_PLAYER_CARDS_LEVEL_STRING"] = Singleton<cCards>.Instance.GetPlayerCardsLevel();
    customProperties["KEY_PLAYER_FIEND_PROPS"] = Singleton<cFiendsMarket>.Instance.GetPlayerProps();
    // The properties are set before the room request, so they are already on the player when the
    // room is created or joined.
    PhotonNetwork.player.SetCustomProperties(customProperties, null, false);
    photonRoom = new mPhotonRoom();
    photonRoom.RoomId = roomId;
    photonRoom.Player = PhotonNetwork.player;
    networkRef.photonRef.CreateOrJoinRoom(photonRoom);
  }

  /// <summary>
  /// Writes the same properties as CreateOrJoinRoom and also stores the room name, but sends no
  /// room request; the caller then chooses to create or to join.
  /// </summary>
  private void CreatePropertiesForRematch(int roomId, string roomName)
  {
    PhotonNetwork.playerName = Singleton<cMasterPrefs>.Instance.PlayerName;
    mPlayer player = Singleton<cPlayer>.Instance.player;
    var customProperties = new Hashtable();
    customProperties["Level"] = player.Level;
    customProperties["GamesWon"] = player.GamesWon;
    customProperties["GamesLost"] = player.GamesLost;
    customProperties["PictureURL"] = player.PictureURL;
    customProperties["Tropies"] = player.Trophies;
    customProperties["GamesDraw"] = player.GamesDraw;
    customProperties["KEY_PLAYER_GAME_STRING"] = Singleton<cGame>.Instance.GenerateBoardLetters();
    customProperties["KEY_PLAYER_CARDS_LEVEL_STRING"] = Singleton<cCards>.Instance.GetPlayerCardsLevel();
    customProperties["KEY_PLAYER_FIEND_PROPS"] = Singleton<cFiendsMarket>.Instance.GetPlayerProps();
    PhotonNetwork.player.SetCustomProperties(customProperties, null, false);
    photonRoom = new mPhotonRoom();
    photonRoom.RoomName = roomName;
    photonRoom.RoomId = roomId;
    photonRoom.Player = PhotonNetwork.player;
  }

  public void CreateRoomForRematch(int roomId, string roomName)
  {
    CreatePropertiesForRematch(roomId, roomName);
    networkRef.photonRef.CreateRoomForRematch(roomName, photonRoom);
  }

  public void JoinRoom(int roomId, string roomName)
  {
    CreatePropertiesForRematch(roomId, roomName);
    networkRef.photonRef.JoinRoom(roomName, photonRoom);
  }

  /// <summary>
  /// Uses photonRoom from the last setup call, so RoomName is set only if
  /// CreatePropertiesForRematch ran before.
  /// </summary>
  public void CreateSelectedRoom()
  {
    networkRef.photonRef.CreateRoomForRematch(photonRoom.RoomName, photonRoom);
  }

  public void JoinSelectedRoom()
  {
    networkRef.photonRef.JoinRoom(photonRoom.RoomName, photonRoom);
  }

  public void CreateOrJoinRoomSelectedRoom()
  {
    networkRef.photonRef.CreateOrJoinRoom(photonRoom);
  }

  public bool RejoinRoom()
  {
    return networkRef.photonRef.ReJoinRoom();
  }

  public void MatchFound(bool isOfflineMode)
  {
    Singleton<cPlayer>.Instance.AIMatch = isOfflineMode;
    Singleton<cAnalyticsHelper>.Instance.SendBattleAll(isOfflineMode,  string.Empty);

    // The rematch counter survives only when both sides asked for a rematch. If either flag is
    // false, the pairing counts as a fresh match.
    if (!playerRematchRequest || !opponentRematchRequest)
    {
        Singleton<cPlayer>.Instance.ResetRematchCounter();
    }

    playerRematchCancelStatus = 0;
    Singleton<cGame>.Instance.MatchFound(PhotonNetwork.isMasterClient, isOfflineMode);
  }

  public void PlayerGameLoaded()
  {
    playerGameLoaded = true;
    CheckGameToStart();
  }

  public void OpponentGameLoaded()
  {
    opponentGameLoaded = true;
    CheckGameToStart();
  }

  /// <summary>
  /// Runs after either side reports loaded, and gameStarted lets GameStartEvent fire only once. For
  /// example, if the player loads first nothing happens; when the opponent then loads, gameStarted
  /// becomes true, moveCount becomes 0 and the event fires.
  /// </summary>
  public void CheckGameToStart()
  {
    if (!gameStarted && playerGameLoaded && opponentGameLoaded)
      {
          gameStarted = true;
          moveCount = 0;
          GameStartEvent.Invoke();
      }
  }

  public void PlayerRematchRequest()
  {
    playerRematchRequest = true;
  }

  public void PlayerMatchRequestRecievedStatus(int status)
  {
    playerRematchRequestRecievedStatus = status;
    Singleton<cGame>.Instance.PlayerRematchRequestRecievedStatus();
  }

  public void OpponentRematchRequest()
  {
    // Only the first request resets state; repeats are ignored while the flag stays set. The reset
    // comes before the flag is set because ResetPhotonOnRematch clears opponentRematchRequest.
    if (!opponentRematchRequest)
    {
        ResetPhotonOnRematch();
        opponentRematchRequest = true;
    }

  }

  public void CancelRematchRequestRecieved()
  {
    // Status 1 records the cancel, and MatchFound puts it back to 0. cGame is told only if this
    // player had asked for a rematch.
    playerRematchCancelStatus = 1;
    if (playerRematchRequest)
    {
        Singleton<cGame>.Instance.CancelRematchRequestRecieved();
    }
  }

  public void SendPlayerRematchRequest()
  {
    networkRef.photonPlayerRef.SendPlayerRematchRequest();
  }

  public void SendPlayerMove(mPlayerMove playerMove)
  {
    // Recorded before sending, so moveCount always reflects the latest outgoing move.
    moveCount = playerMove.MoveCount;
    networkRef.photonPlayerRef.PlayerMove(playerMove);
  }

  public void ReceiveOpponentMove(mPlayerMove opponentMove)
  {
    Singleton<cGame>.Instance.ReceiveOpponentMove(opponentMove);
  }

  public void SendPlayerChatMessage(string chatMessage)
  {
    networkRef.photonPlayerRef.SendPlayerChatMessage(chatMessage);
  }

  public void ReceiveOpponentChatMessage(string chatMessage)
  {
    Singleton<cGame>.Instance.ReceiveOpponentChatMessage(chatMessage);
  }

  public void SendPlayerEmoticon(int emoticonId)
  {
    networkRef.photonPlayerRef.SendPlayerEmoticon(emoticonId);
  }

  public void ReceiveOpponentEmoticon(int emoticonId)
  {
    Singleton<cGame>.Instance.ReceiveOpponentEmoticon(emoticonId);
  }

  public void SendPlayerPowerUp(int powerUp)
  {
    networkRef.photonPlayerRef.SendPlayerPowerUp(powerUp);
  }

  public void RecieveOpponentPowerUp(int powerUp)
  {
    Singleton<cGame>.Instance.ReceiveOpponentPowerUp(powerUp);
  }

  public void MatchResult(int matchResult, int matchResultType)
  {
    Singleton<cGame>.Instance.OpponentMatchResult(matchResult, matchResultType);
  }

  public void JoinRoomRequestRecieved(string roomName)
  {
  }

  public void SendCancelRematch()
  {
    networkRef.photonPlayerRef.SendCancelRematch();
  }

  public void SyncGameTime(int opponentGameTime)
  {
    Singleton<cGame>.Instance.SyncGameTime(opponentGameTime);
  }

  public void OpponentStateChanged(kPhoton.OPPONENT_STATE opponentState)
  {
    this.opponentState = opponentState;
    opponentStateChangedEvent.Invoke();
  }

  public void PlayerStateChanged(kPhoton.PLAYER_STATE playerState)
  {
    this.playerState = playerState;
    // Disconnected starts the retry loop, and any other state clears the timeout counter.
    // Listeners are notified after either branch.
    if (playerState == kPhoton.PLAYER_STATE.Disconnected)
    {
        ReconnectGame();
    }
    else
    {
        disconnectTime = 0;
    }

    playerStateChangedEvent.Invoke();
  }

  public int GetMatchResult()
  {
    return (int) Singleton<cGame>.Instance.matchResult;
  }

  public int GetMatchResultType()
  {
    return (int) Singleton<cGame>.Instance.matchResultType;
  }

  public int GetPlayerGameTime()
  {
    return (int) Singleton<cHud>.Instance.GetPlayerGameTime();
  }

  public void LeaveGame()
  {
    networkRef.photonRef.LeaveRoom();
    ResetPhotonPlayer();
  }

  public void ReconnectGame()
  {
    // Stops any earlier loop, so only one retry coroutine runs at a time.
    if (reconnectCoroutine != null)
    {
        StopCoroutine(reconnectCoroutine);
    }

    reconnectCoroutine = StartCoroutine(ReconnectGameCoroutine());
  }

  public IEnumerator ReconnectGameCoroutine()
  {
    while (playerState == kPhoton.PLAYER_STATE.Disconnected && isConnectionOpen)
    {
      // Rejoining is tried first, and a plain Reconnect happens only when it returns false.
      // Without internet no attempt is made, but the loop keeps waiting.
      if (IsInternetAvailable() && !networkRef.photonRef.ReconnectAndRejoinRoom())
      {
          networkRef.photonRef.Reconnect();
      }

      // With RETRY_TIME at 1, this makes one attempt per second.
      yield return new WaitForSeconds(kPhoton.RETRY_TIME);
    }
  }

  public void ResetPhotonPlayer()
  {
    // Returns to pre-game values, so CheckGameToStart needs fresh load reports from both sides.
    moveCount = -1;
    opponentGameLoaded = false;
    playerGameLoaded = false;
    gameStarted = false;
    networkRef.photonPlayerRef.ResetPlayerState();
  }

  public void ResetPhotonOnRematch()
  {
    moveCount = -1;
    opponentGameLoaded = false;
    playerGameLoaded = false;
    gameStarted = false;
    // Unlike ResetPhotonPlayer, this also clears the received rematch status and the opponent's
    // rematch flag, but it leaves playerRematchRequest as it is.
    playerRematchRequestRecievedStatus = 0;
    opponentRematchRequest = false;
    networkRef.photonPlayerRef.ResetPlayerStateOnRematch();
  }

  public void RoomJoinedAndWaitingForOpponent()
  {
    Singleton<cGame>.Instance.RoomJoinedAndWaitingForOpponent();
  }

  public bool IsMaterClient()
  {
    return PhotonNetwork.isMasterClient;
  }

  public void CheckDisconnectTimeOut()
  {
    ++disconnectTime;
    // Disconnects only when the count equals PHOTON_DISCONNECT_TIME (4) exactly. Calls 1 to 3
    // return, and the fourth call disconnects.
    if (disconnectTime != kPhoton.PHOTON_DISCONNECT_TIME)
    {
        return;
    }

    Disconnect();
  }

  public void PingGoogleToCheckInternet()
  {
    if (!checkingInternet)
    {
        return;
    }

    StartCoroutine(PingGoogleToCheckInternetCoroutine());
  }

  /// <summary>
  /// A response error reports Offline to cGame; a success only clears checkingInternet.
  /// </summary>
  private IEnumerator PingGoogleToCheckInternetCoroutine()
  {
    WWW www = new WWW("https://google.com");
    yield return www;
    checkingInternet = false;
    if (www.error == null)
    {
        yield break;
    }

    Singleton<cGame>.Instance.GamePlayerStateChanged(GameConnectionState.Offline);
  }

  public void Disconnect()
  {
    networkRef.photonRef.Disconnect();
  }

  public void NetworkTimeOnGamePause()
  {
    timeOnPause = PhotonNetwork.time;
  }

  public void NetworkTimeOnGameResume()
  {
    // Gives whole seconds spent in the background, truncated, so 12.8 seconds becomes 12. The
    // value is meaningful only if NetworkTimeOnGamePause ran first.
    timePassedInBackground = (int)(PhotonNetwork.time - timeOnPause);
  }

  public void Close()
  {
    // Cleared first so that a running reconnect loop ends at its next check. The room is left only
    // when the client is in one, and then the client disconnects.
    isConnectionOpen = false;
    if (PhotonNetwork.inRoom)
    {
        LeaveGame();
    }

    Disconnect();
  }
}
