/*
 * Plain data model for one player's profile, statistics, picture and cosmetic choices. Each
 * property simply reads or writes its backing field, with no checks or derived values, so ints
 * start at 0 and strings and Picture at null until set.
 */
using UnityEngine;

//User model class.
public class mPlayer
{
	//Constructor
	public mPlayer ()
	{
	}

	private string 	_name;
	public string Name {
		set { _name = value;}
		get { return _name; }
	}

	/// <summary>
	/// Rank is stored as a string, unlike the int values elsewhere in this model.
	/// </summary>
	private string 	_rank;
	public string Rank {
		set { _rank = value;}
		get { return _rank; }
	}

	private int 	_level;
	public int Level {
		set { _level = value;}
		get { return _level; }
	}

	private int 	_xp;
	public int XP {
		set { _xp = value;}
		get { return _xp; }
	}

	private int 	_totalCoins;
	public int TotalCoins {
		set { _totalCoins = value;}
		get { return _totalCoins; }
	}

	private int 	_totalWords;
	public int TotalWords {
		set { _totalWords = value;}
		get { return _totalWords; }
	}

	private int 	_totalGems;
	public int TotalGems {
		set { _totalGems = value;}
		get { return _totalGems; }
	}

	private string _userId;
	public string UserId {
		set { _userId = value;}
		get { return _userId; }
	}

	private int _totalGames;
	public int TotalGames {
		set { _totalGames = value;}
		get { return _totalGames; }
	}

	private int _gamesWon;
	public int GamesWon {
		set { _gamesWon = value;}
		get { return _gamesWon; }
	}

	private int _gamesLost;
	public int GamesLost {
		set { _gamesLost = value;}
		get { return _gamesLost; }
	}

	private int _gamesDraw;
	public int GamesDraw {
		set { _gamesDraw = value;}
		get { return _gamesDraw; }
	}

	private int _gamesCheckmate;
	public int GamesCheckmate {
		set { _gamesCheckmate = value;}
		get { return _gamesCheckmate; }
	}

	private int _championshipsWon;
	public int ChampionshipsWon {
		set { _championshipsWon = value;}
		get { return _championshipsWon; }
	}

	private int _tournamentsWon;
	public int TournamentsWon {
		set { _tournamentsWon = value;}
		get { return _tournamentsWon; }
	}

	private int _totalWinningCoins;
	public int TotalWinningCoins {
		set { _totalWinningCoins = value;}
		get { return _totalWinningCoins; }
	}

	/// <summary>
	/// Stored as given and not computed from the game counts.
	/// </summary>
	private int _winPercentage;
	public int WinPercentage {
		set { _winPercentage = value;}
		get { return _winPercentage; }
	}

	private int _maxPoints;
	public int MaxPoints {
		set { _maxPoints = value;}
		get { return _maxPoints; }
	}

	/// <summary>
	/// Holds the word itself, while HighestPointWord holds a number.
	/// </summary>
	private string _longestWord;
	public string LongestWord {
		set { _longestWord = value;}
		get { return _longestWord; }
	}

	private int _accuracy;
	public int Accuracy {
		set { _accuracy = value;}
		get { return _accuracy; }
	}

	private int _highestPointWord;
	public int HighestPointWord {
		set { _highestPointWord = value;}
		get { return _highestPointWord; }
	}

	private int _wrongWordsCount;
	public int WrongWordsCount {
		set { _wrongWordsCount = value;}
		get { return _wrongWordsCount; }
	}

	private int _correctWordsCount;
	public int CorrectWordsCount {
		set { _correctWordsCount = value;}
		get { return _correctWordsCount; }
	}

	/// <summary>
	/// WinningStreaks and CurrentWinningStreaks are set separately, and nothing here links one to
	/// the other.
	/// </summary>
	private int _winningStreaks;
	public int WinningStreaks {
		set { _winningStreaks = value;}
		get { return _winningStreaks; }
	}

	private int _current_winningStreaks;
	public int CurrentWinningStreaks {
		set { _current_winningStreaks = value;}
		get { return _current_winningStreaks; }
	}

	private int _trophies;
	public int Trophies {
		set { _trophies = value;}
		get { return _trophies; }
	}

	private string _pictureUrl;
	public string PictureURL {
		set { _pictureUrl = value;}
		get { return _pictureUrl; }
	}

	/// <summary>
	/// Holds the loaded texture, which PictureURL does not fill in.
	/// </summary>
	private Texture2D _picture;
	public Texture2D Picture {
		get { return _picture; }
		set { _picture = value; }
	}

	/// <summary>
	/// ChessSetID and the four index properties below store plain ints with no range check, so any
	/// value, including a negative one, is kept as given.
	/// </summary>
	private int _chessSetID;
	public int ChessSetID {
		get { return _chessSetID; }
		set { _chessSetID = value; }
	}

	private int _fiendIndex;
	public int FiendIndex {
		get { return _fiendIndex; }
		set { _fiendIndex = value; }
	}

	private int _eyewearIndex;
	public int EyewearIndex {
		get { return _eyewearIndex; }
		set { _eyewearIndex = value; }
	}

	private int _headwearIndex;
	public int HeadwearIndex {
		get { return _headwearIndex; }
		set { _headwearIndex = value; }
	}

	private int _neckwearIndex;
	public int NeckwearIndex {
		get { return _neckwearIndex; }
		set { _neckwearIndex = value; }
	}
}
