/// <summary>
/// Plain data holder for one card: id, name, tier, room, initial score, score upgrade, level, owned
/// copies and current score. The copy constructor fills every field from another card, and each
/// property reads or writes its field directly.
/// </summary>
public class mCard
{
	private int _cardId;
	private string _cardName;
	private CardType _cardType;
	private int _roomId;
	private int _initialScore;
	private float _scoreUpgrade;
	private int _level;
	private int _noOfCards;

	private float _currentScore;

	public mCard()
	{
	}

	/// <summary>
	/// All fields are value types or strings, so editing the copy leaves the source card unchanged.
	/// </summary>
	public mCard(mCard cloneCard)
	{
		_cardId = cloneCard.CardId;
		_cardName = cloneCard.CardName;
		_cardType = cloneCard.Type;
		_roomId = cloneCard.RoomId;
		_initialScore = cloneCard.InitialScore;
		_scoreUpgrade = cloneCard.ScoreUpgrade;
		_level = cloneCard.Level;
		_noOfCards = cloneCard.NoOfCards;
		_currentScore = cloneCard.CurrentScore;
	}

	public int CardId {
		get {
			return _cardId;
		}
		set {
			_cardId = value;
		}
	}

	public string CardName {
		get {
			return _cardName;
		}
		set {
			_cardName = value;
		}
	}

	public CardType Type {
		get {
			return _cardType;
		}
		set {
			_cardType = value;
		}
	}

	public int Level {
		get {
			return _level;
		}
		set {
			_level = value;
		}
	}

	public int NoOfCards {
		get {
			return _noOfCards;
		}
		set {
			_noOfCards = value;
		}
	}

	public int RoomId {
		get {
			return _roomId;
		}
		set {
			_roomId = value;
		}
	}

	public int InitialScore {
		get {
			return _initialScore;
		}
		set {
			_initialScore = value;
		}
	}

	public float ScoreUpgrade {
		get {
			return _scoreUpgrade;
		}
		set {
			_scoreUpgrade = value;
		}
	}

	public float CurrentScore {
		get {
			return _currentScore;
		}
		set {
			_currentScore = value;
		}
	}
}
