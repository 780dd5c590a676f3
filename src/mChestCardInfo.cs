/*
 * Serializable holder pairing a chest kind and display name with a card count; each property reads
 * and writes its private field unchanged.
 */
using UnityEngine;

[System.Serializable]
public class mChestCardInfo
{
	public ChestsType Type {
		get {
			return _type;
		}
		set {
			_type = value;
		}
	}

	public int CardsCount {
		get {
			return _cardsCount;
		}
		set {
			_cardsCount = value;
		}
	}

	public string ChestName {
		get {
			return _chestName;
		}
		set {
			_chestName = value;
		}
	}

	string _chestName;
	ChestsType _type;
	int _cardsCount;
}
