/*
 * Wraps PUN connection and room matchmaking and reports each connection milestone to the cNetwork
 * singleton through PlayerStateChanged. CreateConnection must run first, because it caches the
 * cNetwork instance that every callback uses. The usual path is CreateConnection, then JoinLobby,
 * then CreateOrJoinRoom. A failed random join falls through to CreateRoom, and OnJoinedRoom stores
 * the room name and hands control to the cPhotonPlayer instance to look for an opponent. Rematches
 * skip random matchmaking and use CreateRoomForRematch or JoinRoom with an agreed room name.
 */
using UnityEngine;
using Photon;
using ExitGames.Client.Photon;
using System;

// ====================================================================
// Photon Connection [Room Based]
// ====================================================================

public class cPhoton : PunBehaviour
{
	#region private variables
	private cNetwork network;
	#endregion

	#region public kPhoton.PLAYER_STATE playerState;
	public kPhoton.PLAYER_STATE playerState;
	#endregion
	
	#region public and private variables
	/// <summary>
	/// Room descriptor supplied by the caller. Its RoomId becomes the Level property, and
	/// OnJoinedRoom writes the joined room's name into it for ReJoinRoom.
	/// </summary>
	mPhotonRoom photonRoom;
	#endregion
	
	#region public methods

	public void CreateConnection ()
	{
		network = Singleton<cNetwork>.Instance;
		
		PhotonNetwork.ConnectUsingSettings ("1.2");
	}
	
	public override void OnConnectedToMaster ()
	{
		base.OnConnectedToMaster ();
		PlayerStateChanged (kPhoton.PLAYER_STATE.ConnectedToMaster);
	}
	
	public void JoinLobby ()
	{
		PhotonNetwork.JoinLobby ();
	}
	
	public override void OnJoinedLobby ()
	{
		base.OnJoinedLobby ();
		PlayerStateChanged (kPhoton.PLAYER_STATE.JoinedLobby);
	}
	
	public void CreateOrJoinRoom (mPhotonRoom photonRoom)
	{
		this.photonRoom = photonRoom;

		// Groups players into buckets of 100 trophies, so both 1250 and 1299 trophies give 12.
		// Tutorial players all get -1, so they only meet each other. A random join only matches a
		// room whose Level and Tropies equal these values.
		int tropies = Singleton<cPlayer>.Instance.player.Trophies / 100;
		if (Singleton<cTutorial>.Instance.isTutorialMode)
			tropies = 	-1;

		Hashtable expectedCustomRoomProperties = new Hashtable () { { "Level", photonRoom.RoomId }, { "Tropies", tropies } };

		PhotonNetwork.JoinRandomRoom (expectedCustomRoomProperties, kPhoton.MAX_PLAYERS);
	}
	
	/// <summary>
	/// Reached when JoinRandomRoom finds no matching room. If both sides asked for a rematch, the
	/// master client creates the agreed room and the other side joins it. Otherwise this client
	/// opens a new visible room that later random joins can match.
	/// </summary>
	void OnPhotonRandomJoinFailed ()
	{
		if (network.playerRematchRequest && network.opponentRematchRequest) {
			if (Singleton<cGame>.Instance.isMasterClient) 
				network.CreateSelectedRoom ();
			else
				network.JoinSelectedRoom ();
		} else {
			Debug.Log ("No Room Available to join. Now creating new room");
			CreateRoom ();
		}
	}

	public void CreateRoom ()
	{
		// Listing these keys for the lobby makes Level and Tropies available to matchmaking, which
		// is what lets JoinRandomRoom in CreateOrJoinRoom filter on them.
		RoomOptions roomOptions = new RoomOptions () { CustomRoomPropertiesForLobby = new String[] { "Level", "Tropies" } };
		
		// Timeout in milliseconds.
		PhotonNetwork.networkingPeer.DisconnectTimeout = 5000;

		int tropies = Singleton<cPlayer>.Instance.player.Trophies / 100;
		if (Singleton<cTutorial>.Instance.isTutorialMode)
			tropies = 	-1;
		
		roomOptions.CustomRoomProperties = new Hashtable () { { "Level", this.photonRoom.RoomId },{ "Tropies", tropies } };
		roomOptions.IsOpen = true;
		roomOptions.PlayerTtl = kPhoton.PLAYER_TTL;
		roomOptions.MaxPlayers = kPhoton.MAX_PLAYERS;
		roomOptions.EmptyRoomTtl = kPhoton.EMPTY_ROOM_TTL;
		// A null name lets the server choose one, which OnJoinedRoom then records.
		PhotonNetwork.CreateRoom (null, roomOptions, null);
	}
	
	public void CreateRoomForRematch (String roomName, mPhotonRoom photonRoom)
	{
		this.photonRoom = photonRoom;
		
		RoomOptions roomOptions = new RoomOptions () { CustomRoomPropertiesForLobby = new String[] { "Level", "Tropies" } };
		
		PhotonNetwork.networkingPeer.DisconnectTimeout = 5000;

		int tropies = Singleton<cPlayer>.Instance.player.Trophies / 100;
		if (Singleton<cTutorial>.Instance.isTutorialMode)
			tropies = 	-1;

		roomOptions.CustomRoomProperties = new Hashtable () { { "Level", this.photonRoom.RoomId },{ "Tropies", tropies } };
		roomOptions.IsOpen = true;
		roomOptions.PlayerTtl = kPhoton.PLAYER_TTL;
		roomOptions.MaxPlayers = kPhoton.MAX_PLAYERS;
		roomOptions.EmptyRoomTtl = kPhoton.EMPTY_ROOM_TTL;
		roomOptions.PublishUserId = true;
		// A hidden room is skipped by random matchmaking, so only a client given roomName can join
		// it.
		roomOptions.IsVisible = false;
		PhotonNetwork.CreateRoom (roomName, roomOptions, null);
	}
	
	public override void OnCreatedRoom ()
	{
		base.OnCreatedRoom ();
	}
	
	public void JoinRoom (string roomName, mPhotonRoom photonRoom)
	{
		this.photonRoom = photonRoom;

		PhotonNetwork.networkingPeer.DisconnectTimeout = 5000;
		
		PhotonNetwork.JoinRoom (roomName);
	}
	
	public override void OnJoinedRoom ()
	{
		// Saved so ReJoinRoom can return to this room after a disconnect.
		photonRoom.RoomName = PhotonNetwork.room.name;
		
		PlayerStateChanged (kPhoton.PLAYER_STATE.JoinedRoom);
		
		if (network.playerRematchRequest && network.opponentRematchRequest) {
			network.networkRef.photonPlayerRef.CheckForRematchOpponent ();
		} else {
			network.networkRef.photonPlayerRef.CheckForOpponent ();
		}
	}
	
	public void PlayerStateChanged (kPhoton.PLAYER_STATE playerState)
	{
		this.playerState = playerState;
		
		network.PlayerStateChanged (playerState);
	}

	public bool ReconnectAndRejoinRoom ()
	{
		return PhotonNetwork.ReconnectAndRejoin ();
	}

	public bool ReJoinRoom ()
	{
		// Returns false without contacting the server when no room has been joined or its name is
		// empty.
		if (photonRoom != null && photonRoom.RoomName != String.Empty)
			return PhotonNetwork.ReJoinRoom (photonRoom.RoomName);

		return false;

	}

	public void LeaveRoom ()
	{
		PhotonNetwork.LeaveRoom ();
	}
	
	public override void OnLeftRoom ()
	{
		PlayerStateChanged (kPhoton.PLAYER_STATE.LeftRoom);
	}

	public bool Reconnect ()
	{
		return PhotonNetwork.Reconnect ();
	}

	public void Disconnect ()
	{
		PhotonNetwork.Disconnect ();
	}

	public override void OnDisconnectedFromPhoton ()
	{
		base.OnDisconnectedFromPhoton ();
		PlayerStateChanged (kPhoton.PLAYER_STATE.Disconnected);
	}
	#endregion
}
