/*
 * Serializable pairing of a chest kind and name with its unlock time, each property reading and
 * writing a private field unchanged.
 */
using UnityEngine;

[System.Serializable]
public class mChestUnlockInfo
{
	public ChestsType Type {
		get {
			return _type;
		}
		set {
			_type = value;
		}
	}

	public int UnlockTime {
		get {
			return _unlockTime;
		}
		set {
			_unlockTime = value;
		}
	}

	public string Name {
		get {
			return _name;
		}
		set {
			_name = value;
		}
	}

	string _name;
	ChestsType _type;
	int _unlockTime;
}
