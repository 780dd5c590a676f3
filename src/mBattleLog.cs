/*
 * Plain data record for one battle log entry. It holds both players' names, trophies, word counts,
 * scores and picture URLs, plus the board letters and the result. Each property reads or writes
 * its private backing field with no checks, so any value is accepted, including null strings and
 * negative counts.
 */
using System;
using System.Collections.Generic;

public class mBattleLog
{

	// Get and set
	#region
	public System.String PlayerName
	{
		get
		{
			return _playerName;
		}
		set
		{  
			_playerName = value; 
		}
	}

	public System.Int32 PlayerTrophies
	{
		get
		{
			return _playerTrophies;
		}
		set
		{  
			_playerTrophies = value; 
		}
	}

	public System.Int32 PlayerWordsCount
	{
		get
		{
			return _playerWordsCount;
		}
		set
		{  
			_playerWordsCount = value; 
		}
	}

	public System.Int32 PlayerScore
	{
		get
		{
			return _playerScore;
		}
		set
		{  
			_playerScore = value; 
		}
	}

	public System.String PlayerPictureUrl
	{
		get
		{
			return _playerPictureUrl;
		}
		set
		{  
			_playerPictureUrl = value; 
		}
	}

	public System.String OpponentName
	{
		get
		{
			return _opponentName;
		}
		set
		{  
			_opponentName = value; 
		}
	}

	public System.Int32 OpponentTrophies
	{
		get
		{
			return _opponentTrophies;
		}
		set
		{  
			_opponentTrophies = value; 
		}
	}

	public System.Int32 OpponentWordsCount
	{
		get
		{
			return _opponentWordsCount;
		}
		set
		{  
			_opponentWordsCount = value; 
		}
	}

	public System.Int32 OpponentScore
	{
		get
		{
			return _opponentScore;
		}
		set
		{  
			_opponentScore = value; 
		}
	}

	public System.String OpponentPictureUrl
	{
		get
		{
			return _opponentPictureUrl;
		}
		set
		{  
			_opponentPictureUrl = value; 
		}
	}

	/// <summary>
	/// The setter stores the given list reference rather than copying it, so later changes the
	/// caller makes to that list show here. Setting null replaces the default empty list.
	/// </summary>
	public List<String> BoardLetters
	{
		get
		{
			return _boardLetters;
		}
		set
		{  
			_boardLetters = value; 
		}
	}

	public BattleLogResult Result
	{
		get
		{
			return _result;
		}
		set
		{  
			_result = value; 
		}
	}
	#endregion

	//Variable
    #region
	private System.String _playerName;
	private System.Int32 _playerTrophies;
	private System.Int32 _playerWordsCount;
	private System.Int32 _playerScore;
	private System.String _playerPictureUrl;
	private System.String _opponentName;
	private System.Int32 _opponentTrophies;
	private System.Int32 _opponentWordsCount;
	private System.Int32 _opponentScore;
	private System.String _opponentPictureUrl;
	private BattleLogResult _result;
	/// <summary>
	/// Starts as an empty list, so BoardLetters is never null until a caller assigns null.
	/// </summary>
	private List<System.String> _boardLetters = new List<string>();
	
	#endregion
}
