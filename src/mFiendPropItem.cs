/// <summary>
/// One fiend or prop of the fiend market, from the economy file's [FIEND PROPS]. IsPurchased is
/// kept in PlayerPrefs under ItemID, so item IDs are unique across all props.
/// </summary>
public class mFiendPropItem
{
	PropType _propType;
	int _itemID;
	PropUnlockType _unlockType;
	int _unlockValue;
	InappType _priceType;
	int _price;
	bool _isPurchased;
	bool _isLocked;

	public PropType PropType{
		get{ return _propType;}
		set{ _propType = value;}
	}
	public int ItemID{
		get{ return _itemID;}
		set{ _itemID = value;}
	}
	public PropUnlockType UnlockType{
		get{ return _unlockType;}
		set{ _unlockType = value;}
	}
	/// <summary>
	/// The player level or the room ID that unlocks the item, as UnlockType says.
	/// </summary>
	public int UnlockValue{
		get{ return _unlockValue;}
		set{ _unlockValue = value;}
	}
	public InappType PriceType{
		get{ return _priceType;}
		set{ _priceType = value;}
	}
	/// <summary>
	/// 0 means owned from the start; -1 marks the empty "none" item.
	/// </summary>
	public int Price{
		get{ return _price;}
		set{ _price = value;}
	}
	public bool IsPurchased{
		get{ return _isPurchased;}
		set{ _isPurchased = value;}
	}
	public bool IsLocked{
		get{ return _isLocked;}
		set{ _isLocked = value;}
	}
}
