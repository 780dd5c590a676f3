/*
 * Holds the shared Photon settings: the connection states cNetwork tracks, the room and timing
 * limits, the custom property keys for player profiles, and the RPC method names used for messages
 * between the two players.
 */
using UnityEngine;
using UnityEngine.UI;

public class kPhoton
{
  /// <summary>
  /// The opponent's connection as last passed to cNetwork.OpponentStateChanged.
  /// </summary>
  public enum OPPONENT_STATE
  {
    None,
    Connected,
    Offline,
    Disconnected
  }

  /// <summary>
  /// The local client's state. cNetwork starts reconnecting when it becomes Disconnected.
  /// </summary>
  public enum PLAYER_STATE
  {
    None,
    ConnectedToMaster,
    JoinedLobby,
    JoinedRoom,
    LeftRoom,
    Offline,
    Disconnected
  }

  public const string VERSION = "1.2";
  public const int MAX_PLAYERS = 2;
  public const string KEY_LEVEL = "Level";
  public const int PLAYER_TTL = 30000;
  public const int EMPTY_ROOM_TTL = 30000;
  /// <summary>
  /// Seconds waited between reconnect attempts in cNetwork's retry loop.
  /// </summary>
  public const int RETRY_TIME = 1;
  public const int OPPONENT_OFFLINE_TIME = 2;
  public const int MOVE_REPEAT_DELAY = 2;
  public const string GOOGLE_URL = "https://google.com";
  public const int GOOGLE_PING_DELAY = 5;
  public const int OPPONENT_WAIT_TIME = 4;
  public const int OPPONENT_WAIT_TIME_REMATCH = 10;
  /// <summary>
  /// The number of CheckDisconnectTimeOut calls at which cNetwork disconnects.
  /// </summary>
  public const int PHOTON_DISCONNECT_TIME = 4;
  /// <summary>
  /// cNetwork writes these keys as literal strings, so any change here must be made there too.
  /// </summary>
  public const string KEY_TROPIES = "Tropies";
  public const string KEY_GAMES_WON = "GamesWon";
  public const string KEY_GAMES_LOST = "GamesLost";
  public const string KEY_GAMES_DRAW = "GamesDraw";
  public const string KEY_PICTURE_URL = "PictureURL";
  public const string KEY_PLAYER_GAME_STRING = "KEY_PLAYER_GAME_STRING";
  public const string KEY_PLAYER_CARDS_LEVEL_STRING = "KEY_PLAYER_CARDS_LEVEL_STRING";
  public const string KEY_PLAYER_FIEND_PROPS = "KEY_PLAYER_FIEND_PROPS";
  /// <summary>
  /// Photon finds RPCs by method name, so renaming a receiving method means changing its string
  /// here as well.
  /// </summary>
  public const string RPC_PLAYER_MOVE = "RPCPlayerMove";
  public const string RPC_PLAYER_MOVE_RECEIVED = "RPCPlayerMoveReceived";
  public const string RPC_PRE_LOAD_STATE = "RPCPreLoadState";
  public const string RPC_REMATCH_REQUEST = "RPCRematchRequest";
  public const string RPC_CANCEL_REMATCH_REQUEST = "RPCCancelRematchRequest";
  public const string RPC_OPPONENT_CHAT_MESSAGE = "RPCReceiveOpponentChatMessage";
  public const string RPC_OPPONENT_EMOTICON = "RPCReceiveOpponentEmoticon";
  public const string RPC_POWER_UP = "RPCPowerUp";
  public const string RPC_SEND_JOIN_ROOM = "RPCSendJoinRoomRequestRecieved";
}
