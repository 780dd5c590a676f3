/*
 * Serializable record of one chest drop: its order, chest kind and opening time, each property
 * passing straight to a private field.
 */
using UnityEngine;

[System.Serializable]
public class mChestDropInfo
{
	public int Order {
		get {
			return _order;
		}
		set {
			_order = value;
		}
	}

	public ChestsType Type {
		get {
			return _type;
		}
		set {
			_type = value;
		}
	}

	public int OpeningTime {
		get {
			return _openingTime;
		}
		set {
			_openingTime = value;
		}
	}

	int _order;
	ChestsType _type;
	int _openingTime;

}
