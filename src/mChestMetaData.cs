/*
 * Serializable settings for one chest kind in one room: a coin range, a card count, guaranteed
 * rare, epic and legendary counts, and float chances for extra ones. Every property only reads or
 * writes its private field, with no checks, so the class does not enforce a rule such as CoinsMin
 * not exceeding CoinsMax.
 */
using UnityEngine;

[System.Serializable]
public class mChestMetaData
{
	public ChestsType Type {
		get {
			return _type;
		}
		set {
			_type = value;
		}
	}

	public int RoomID {
		get {
			return _roomID;
		}
		set {
			_roomID = value;
		}
	}

	public string RoomName {
		get {
			return _roomName;
		}
		set {
			_roomName = value;
		}
	}

	public int CoinsMin {
		get {
			return _coinsMin;
		}
		set {
			_coinsMin = value;
		}
	}

	public int CoinsMax {
		get {
			return _coinsMax;
		}
		set {
			_coinsMax = value;
		}
	}

	public int NoOfCards {
		get {
			return _noofCards;
		}
		set {
			_noofCards = value;
		}
	}

	/// <summary>
	/// The guarantee counts are plain ints with no tie to NoOfCards, so nothing here stops them
	/// from adding up to more than the card count.
	/// </summary>
	public int GuaranteeRare {
		get {
			return _guaranteeRare;
		}
		set {
			_guaranteeRare = value;
		}
	}

	public int GuaranteeEpic {
		get {
			return _guaranteeEpic;
		}
		set {
			_guaranteeEpic = value;
		}
	}

	public int GuaranteeLegendary {
		get {
			return _guaranteeLegendary;
		}
		set {
			_guaranteeLegendary = value;
		}
	}

	/// <summary>
	/// Nothing here keeps these chances within a range such as 0 to 1.
	/// </summary>
	public float ExtraRareChance {
		get {
			return _extraRareChance;
		}
		set {
			_extraRareChance = value;
		}
	}

	public float ExtraEpicChance {
		get {
			return _extraEpicChance;
		}
		set {
			_extraEpicChance = value;
		}
	}

	public float ExtraLegendaryChance {
		get {
			return _extraLegendaryChance;
		}
		set {
			_extraLegendaryChance = value;
		}
	}

	ChestsType _type;
	int _roomID;
	string _roomName;
	int _coinsMin;
	int _coinsMax;
	int _noofCards;
	int _guaranteeRare;
	int _guaranteeEpic;
	int _guaranteeLegendary;
	float _extraRareChance;
	float _extraEpicChance;
	float _extraLegendaryChance;
}
