/// <summary>
/// One row of the economy file's [ROOMS] section. ID is the room's own number, starting at 1; the
/// room list itself is indexed by position.
/// </summary>
public class mRoom
{
	int _id;
	string _name;
	int _trophiesWon;
	int _trophiesLost;
	int _entryFee;
	int _prize;
	int _trophiesRequired;
	int _baseTime;
	int _aiDifficultyLevel;

	public int ID{
		get{ return _id;}
		set{ _id = value;}
	}
	public string Name{
		get{ return _name;}
		set{ _name = value;}
	}
	public int TrophiesWon{
		get{ return _trophiesWon;}
		set{ _trophiesWon = value;}
	}
	public int TrophiesLost{
		get{ return _trophiesLost;}
		set{ _trophiesLost = value;}
	}
	/// <summary>
	/// -1 marks the double-coins room.
	/// </summary>
	public int EntryFee{
		get{ return _entryFee;}
		set{ _entryFee = value;}
	}
	public int Prize{
		get{ return _prize;}
		set{ _prize = value;}
	}
	public int TrophiesRequired{
		get{ return _trophiesRequired;}
		set{ _trophiesRequired = value;}
	}
	/// <summary>
	/// Match time in seconds.
	/// </summary>
	public int BaseTime{
		get{ return _baseTime;}
		set{ _baseTime = value;}
	}
	public int AIDifficultyLevel{
		get{ return _aiDifficultyLevel;}
		set{ _aiDifficultyLevel = value;}
	}
}
