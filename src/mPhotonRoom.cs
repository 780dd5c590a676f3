/// <summary>
/// The network room of the current match. RoomName starts empty, which means there is no room to
/// rejoin.
/// </summary>
public class mPhotonRoom
{
	int _roomId;
	string _roomName = string.Empty;
	PhotonPlayer _player;
	PhotonPlayer _opponent;

	/// <summary>
	/// Sent as the room's "Level" property, so only players of the same room are matched.
	/// </summary>
	public int RoomId{
		get{ return _roomId;}
		set{ _roomId = value;}
	}
	public string RoomName{
		get{ return _roomName;}
		set{ _roomName = value;}
	}
	public PhotonPlayer Player{
		get{ return _player;}
		set{ _player = value;}
	}
	public PhotonPlayer Opponent{
		get{ return _opponent;}
		set{ _opponent = value;}
	}
}
