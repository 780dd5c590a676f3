/*
 * Plain data for one chat pack: its ID, title, message lines, price, price type and ownership
 * flag. cChat sets IsPurchased, and cChatView reads Title and Messages to fill an item.
 * ChatMessage1 to ChatMessage5 are separate fields; nothing here ties them to Messages.
 */
using UnityEngine;

public class mChat {

	private int _chatPackId;
	private string _title;
	private string _chatMessage1;
	private string _chatMessage2;
	private string _chatMessage3;
	private string _chatMessage4;
	private string _chatMessage5;
	/// <summary>
	/// The array cChatView displays, one entry per text slot of the item.
	/// </summary>
	private string[] _messages;
	private int _price;
	/// <summary>
	/// Compared against CurrencyType values cast to int.
	/// </summary>
	private int _priceType;
	private bool _isPurchased;

	public  int ChatPackID {
		get {
			return _chatPackId;
		} 
		set {
			_chatPackId = value;
		}
	}

	public string[] Messages {
		get {
			return _messages;
		} 
		set {
			_messages = value;
		}
	}

	public string Title {
		get {
			return _title;
		} 
		set {
			_title = value;
		}
	}

	public string ChatMessage1 {
		get {
			return _chatMessage1;
		} 
		set {
			_chatMessage1 = value;
		}
	}

	public string ChatMessage2 {
		get {
			return _chatMessage2;
		} 
		set {
			_chatMessage2 = value;
		}
	}

	public string ChatMessage3 {
		get {
			return _chatMessage3;
		} 
		set {
			_chatMessage3 = value;
		}
	}
	public string ChatMessage4 {
		get {
			return _chatMessage4;
		} 
		set {
			_chatMessage4 = value;
		}
	}
	public string ChatMessage5 {
		get {
			return _chatMessage5;
		} 
		set {
			_chatMessage5 = value;
		}
	}

	public int Price {
		get {
			return _price;
		} 
		set {
			_price = value;
		}
	}
	public int PriceType {
		get {
			return _priceType;
		} 
		set {
			_priceType = value;
		}
	}
	/// <summary>
	/// Only set to true by cChat.
	/// </summary>
	public bool IsPurchased {
		get {
			return _isPurchased;
		} 
		set {
			_isPurchased = value;
		}
	}
}
