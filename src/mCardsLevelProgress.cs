/*
 * Holds one card level's requirements and rewards as plain number properties; every setter stores
 * its value unchanged, so any range checks fall to the callers.
 */
using UnityEngine;
using UnityEngine.UI;

public class mCardsLevelProgress
{
	private int _level;
	public int Level { get { return _level; } set { this._level = value; } }
	
	private int _noOfCardsRequired;
	public int NoOfCardsRequired { get { return _noOfCardsRequired; } set { this._noOfCardsRequired = value; } }
	
	private int _coinsRequired;
	public int CoinsRequired { get { return _coinsRequired; } set { this._coinsRequired = value; } }
	
	private int _rarity;
	public int Rarity { get { return _rarity; } set { this._rarity = value; } }
	
	private int _xpGain;
	public int XPGain { get { return _xpGain; } set { this._xpGain = value; } }
	
	/// <summary>
	/// Score is the only fractional value; the other properties are whole numbers.
	/// </summary>
	private float _score;
	public float Score { get { return _score; } set { this._score = value; } }
}
