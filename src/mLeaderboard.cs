/// <summary>
/// One leaderboard row as the server returns it; Rank starts at 1.
/// </summary>
public class mLeaderboard
{
	string _name;
	int _rank;
	int _trophies;

	public string Name{
		get{ return _name;}
		set{ _name = value;}
	}
	public int Rank{
		get{ return _rank;}
		set{ _rank = value;}
	}
	public int Trophies{
		get{ return _trophies;}
		set{ _trophies = value;}
	}
}
