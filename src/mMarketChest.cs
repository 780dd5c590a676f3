using System.Collections.Generic;

/// <summary>
/// One row of the economy file's [MARKET CHESTS]: the chests a room's market sells. Type[i] and
/// Price[i] describe the same chest; both lists exist from construction.
/// </summary>
public class mMarketChest
{
	int _roomID;
	List<ChestsType> _type = new List<ChestsType>();
	List<int> _price = new List<int>();

	public int RoomID{
		get{ return _roomID;}
		set{ _roomID = value;}
	}
	public List<ChestsType> Type{
		get{ return _type;}
		set{ _type = value;}
	}
	/// <summary>
	/// Prices in gems.
	/// </summary>
	public List<int> Price{
		get{ return _price;}
		set{ _price = value;}
	}
}
