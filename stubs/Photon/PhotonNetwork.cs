// Stand-in for Photon PUN's PhotonNetwork: a cloud game server that no other player ever reaches; answers come in a later frame, by method name, to every active behaviour.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class PhotonNetwork
{
    static bool connected;
    static Room keptRoom;

    public static PhotonPlayer player = new PhotonPlayer();
    public static Room room { get; private set; }
    public static ClientState connectionStateDetailed { get; private set; }
    public static NetworkingPeer networkingPeer = new NetworkingPeer();
    public static PhotonPlayer[] otherPlayers { get { return new PhotonPlayer[0]; } }
    public static bool inRoom { get { return room != null; } }
    public static bool isMasterClient { get { return inRoom; } }
    public static double time { get { return Time.time; } }
    public static int ServerTimestamp { get { return (int)(Time.time * 1000); } }
    public static string playerName { get { return player.name; } set { player.name = value; } }

    /// <summary>Connects and, as with auto-join, enters the lobby.</summary>
    static PhotonNetwork()
    {
        PlayerLoop.restarted += () => { connected = false; keptRoom = null; room = null; connectionStateDetailed = ClientState.PeerCreated; };
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connected) return false;
        connectionStateDetailed = ClientState.Connecting;
        PlayerLoop.Later(EnterLobby);
        return true;
    }

    public static bool JoinLobby()
    {
        if (!connected || inRoom) return false;
        PlayerLoop.Later(EnterLobby);
        return true;
    }

    static void EnterLobby()
    {
        if (connectionStateDetailed == ClientState.Disconnected) return;
        connected = true;
        connectionStateDetailed = ClientState.JoinedLobby;
        Deliver("OnJoinedLobby");
    }

    /// <summary>No room made by another player exists, so this always fails.</summary>
    public static bool JoinRandomRoom(ExitGames.Client.Photon.Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        if (!connected || inRoom) return false;
        PlayerLoop.Later(() => Deliver("OnPhotonRandomJoinFailed", new object[] { (short)32760, "No match found" }));
        return true;
    }

    /// <summary>Makes a room holding only this player, who is its master client.</summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!connected || inRoom) return false;
        var created = new Room { name = roomName ?? Guid.NewGuid().ToString(), open = roomOptions == null || roomOptions.IsOpen, visible = roomOptions == null || roomOptions.IsVisible };
        connectionStateDetailed = ClientState.Joining;
        PlayerLoop.Later(() => { Enter(created); Deliver("OnCreatedRoom"); Deliver("OnJoinedRoom"); });
        return true;
    }

    /// <summary>A room by name could only be another player's, so this fails.</summary>
    public static bool JoinRoom(string roomName)
    {
        if (!connected || inRoom) return false;
        PlayerLoop.Later(() => Deliver("OnPhotonJoinRoomFailed", new object[] { (short)32758, "Game does not exist" }));
        return true;
    }

    /// <summary>Only the room this player dropped out of by a disconnect is still there.</summary>
    public static bool ReJoinRoom(string roomName)
    {
        if (!connected || inRoom) return false;
        if (keptRoom == null || keptRoom.name != roomName) return JoinRoom(roomName);
        Room kept = keptRoom;
        keptRoom = null;
        PlayerLoop.Later(() => { Enter(kept); Deliver("OnJoinedRoom"); });
        return true;
    }

    public static bool ReconnectAndRejoin()
    {
        if (connected || keptRoom == null) return false;
        Room kept = keptRoom;
        keptRoom = null;
        connectionStateDetailed = ClientState.Connecting;
        PlayerLoop.Later(() => { connected = true; Enter(kept); Deliver("OnJoinedRoom"); });
        return true;
    }

    public static bool Reconnect()
    {
        if (connected) return false;
        connectionStateDetailed = ClientState.Connecting;
        PlayerLoop.Later(EnterLobby);
        return true;
    }

    /// <summary>Leaves the room, then returns to the lobby.</summary>
    public static bool LeaveRoom()
    {
        if (!inRoom) return false;
        room = null;
        connectionStateDetailed = ClientState.Leaving;
        PlayerLoop.Later(() => { Deliver("OnLeftRoom"); PlayerLoop.Later(EnterLobby); });
        return true;
    }

    public static void Disconnect()
    {
        if (!connected) return;
        connected = false;
        if (inRoom) keptRoom = room;
        room = null;
        connectionStateDetailed = ClientState.Disconnected;
        PlayerLoop.Later(() => Deliver("OnDisconnectedFromPhoton"));
    }

    static void Enter(Room entered)
    {
        room = entered;
        connectionStateDetailed = ClientState.Joined;
    }

    /// <summary>Calls the named method, public or not, on every active behaviour that has it, like SendMessage.</summary>
    static void Deliver(string methodName, object argument = null)
    {
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (behaviour == null || !behaviour.isActiveAndEnabled) continue;
            MethodInfo method = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            if (method != null)
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
        }
    }
}

/// <summary>The connection state; only its name is shown.</summary>
public enum ClientState { PeerCreated, Connecting, JoinedLobby, Joining, Joined, Leaving, Disconnected }

public class NetworkingPeer
{
    public int DisconnectTimeout = 10000;
}
