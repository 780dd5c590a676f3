/*
 * Holds an AI opponent's name, ID, trophies, level and match counts as plain get/set properties,
 * with no validation or derived totals, so any value, negatives included, is stored exactly as
 * given.
 */
using UnityEngine;

public class mAIOpponent {

	private string _name;
	private string _ID;
	private int _trophies;
	private int _level;
	private int _gamesWon, _gameslost, _gamesDraw;
	private int _checkmate, _winningStreak;

	public string Name
	{
		get{ return _name;}
		set{ _name = value;}
	}

	public string ID
	{
		get{ return _ID;}
		set{ _ID = value;}
	}

	public int Trophies
	{
		get{ return _trophies;}
		set{ _trophies = value;}
	}

	public int Level
	{
		get{ return _level;}
		set{ _level = value;}
	}

	public int GamesWon
	{
		get{ return _gamesWon;}
		set{ _gamesWon = value;}
	}

	public int GamesLost
	{
		get{ return _gameslost;}
		set{ _gameslost = value;}
	}

	public int GamesDraw
	{
		get{ return _gamesDraw;}
		set{ _gamesDraw = value;}
	}

	public int Checkmate
	{
		get{ return _checkmate;}
		set{ _checkmate = value;}
	}

	public int WinningStreak
	{
		get{ return _winningStreak;}
		set{ _winningStreak = value;}
	}
}
