// Stand-in for Photon PUN's PhotonPlayer, Room, RoomOptions and TypedLobby: this player and the room that holds only it.
using ExitGames.Client.Photon;

public class PhotonPlayer
{
    public int ID = 1;
    public string name = string.Empty;
    public bool isInactive;
    public Hashtable customProperties = new Hashtable();

    /// <summary>Merges the given properties into this player's.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues = null, bool webForward = false)
    {
        foreach (var entry in propertiesToSet)
            customProperties[entry.Key] = entry.Value;
    }
}

public class Room
{
    public string name;
    public bool open = true;
    public bool visible = true;
    public int playerCount { get { return 1; } }
}

public class RoomOptions
{
    public string[] CustomRoomPropertiesForLobby;
    public Hashtable CustomRoomProperties;
    public bool IsOpen = true;
    public bool IsVisible = true;
    public int PlayerTtl;
    public int EmptyRoomTtl;
    public byte MaxPlayers;
    public bool PublishUserId;
}

public class TypedLobby
{
}
