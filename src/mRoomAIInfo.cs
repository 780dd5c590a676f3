/*
 * Holds per-room settings for the AI opponent: a room ID, a minimum and a maximum letter count,
 * and a multiplier, all exposed through plain get and set properties.
 */
using UnityEngine;

public class mRoomAIInfo
{
	int _roomID = -1;
	int _minimumLetters = 50;
	int _maximumLetters = 65;
	float _multiplier = 1;

	public mRoomAIInfo ()
	{
		_roomID = -1;
		_minimumLetters = 50;
		_maximumLetters = 65;
		// The constructor runs after the field initializers, so a new instance starts with
		// Multiplier 75 rather than 1.
		_multiplier = 75;
	}

	public int RoomID{
		get{ return _roomID;}
		set{ _roomID = value;}
	}
	public int MinimumLetters{
		get{ return _minimumLetters;}
		set{ _minimumLetters = value;}
	}
	public int MaximumLetters{
		get{ return _maximumLetters;}
		set{ _maximumLetters = value;}
	}
	public float Multiplier{
		get{ return _multiplier;}
		set{ _multiplier = value;}
	}
}
