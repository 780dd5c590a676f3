/*
 * A plain data holder: three integer properties, each a direct get and set over its backing field,
 * with no checks.
 */
using UnityEngine;

//holds data about each level
public class mLevel{

	private int _id;
	private int _xpPerLevel;
	private int _totalXPRequired;


	public mLevel(){}

	public int ID{
		get{ return this._id; }
		set{ this._id = value; }
	}

	public int XPPerLevel{
		get{ return this._xpPerLevel; }
		set{ this._xpPerLevel = value; }
	}

	public int TotalXPRequired{
		get{ return this._totalXPRequired; }
		set{ this._totalXPRequired = value; }
	}
}
