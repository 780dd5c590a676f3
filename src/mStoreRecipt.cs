/// <summary>
/// A store purchase waiting for the server's check. Two receipts are equal when their Receipt text
/// is, so one reloaded from PlayerPrefs matches the one kept in memory.
/// </summary>
public class mStoreRecipt
{
	string _receipt;
	string _signature;
	string _currencyCode;
	uint _purchasePrice;
	string _productID;

	public string Receipt{
		get{ return _receipt;}
		set{ _receipt = value;}
	}
	public string Signature{
		get{ return _signature;}
		set{ _signature = value;}
	}
	public string CurrencyCode{
		get{ return _currencyCode;}
		set{ _currencyCode = value;}
	}
	public uint PurchasePrice{
		get{ return _purchasePrice;}
		set{ _purchasePrice = value;}
	}
	public string ProductID{
		get{ return _productID;}
		set{ _productID = value;}
	}

	public override bool Equals(object obj)
	{
		mStoreRecipt other = obj as mStoreRecipt;
		return other != null && _receipt == other._receipt;
	}

	public override int GetHashCode()
	{
		return _receipt == null ? 0 : _receipt.GetHashCode();
	}
}
