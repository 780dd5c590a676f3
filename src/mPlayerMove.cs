/*
 * Plain data holder for one player's move: the word played, the move count, overall and per-turn
 * time left, and points, each exposed through a get/set property.
 */
using UnityEngine;

public class mPlayerMove
{
	private string _word;
	private int _moveCount;
	private int _timeLeft;
	private int _turnTimeLeft;
	private int _points;
	private string _pointsString;
	/// <summary>
	/// Fills every field except _pointsString, which stays null until PointsString is set.
	/// </summary>
	public mPlayerMove(string word, int moveCount, int timeLeft, int turnTimeLeft, int points)
	{
		_word = word;
		_moveCount = moveCount;
		_timeLeft = timeLeft;
		_points = points;
		_turnTimeLeft = turnTimeLeft;
	}

	public mPlayerMove(){}
	public string Word
	{
		get { return _word; }
		set { _word = value; }
	}
	public string PointsString
	{
		get { return _pointsString; }
		set { _pointsString = value; }
	}
	public int MoveCount
	{
		get { return _moveCount; }
		set { _moveCount = value; }
	}	
	public int TimeLeft
	{
		get { return _timeLeft; }
		set { _timeLeft = value; }
	}
	public int TurnTimeLeft
	{
		get { return _turnTimeLeft; }
		set { _turnTimeLeft = value; }
	}
	public int Points
	{
		get { return _points; }
		set { _points = value; }
	}
}
