/// <summary>
/// One gem or coin pack of the market, from the economy file's [MARKET GEMS] or [MARKET COINS].
/// </summary>
public class mInapp
{
	int _id;
	int _amount;
	string _title;
	string _bundleName;
	IAPBannerType _bannerType;
	IAPProductType _productType;
	InappType _iapType;
	float _price;

	public int ID{
		get{ return _id;}
		set{ _id = value;}
	}
	public int Amount{
		get{ return _amount;}
		set{ _amount = value;}
	}
	public string Title{
		get{ return _title;}
		set{ _title = value;}
	}
	/// <summary>
	/// Store product id of the pack.
	/// </summary>
	public string BundleName{
		get{ return _bundleName;}
		set{ _bundleName = value;}
	}
	public IAPBannerType BannerType{
		get{ return _bannerType;}
		set{ _bannerType = value;}
	}
	public IAPProductType ProductType{
		get{ return _productType;}
		set{ _productType = value;}
	}
	public InappType IAPType{
		get{ return _iapType;}
		set{ _iapType = value;}
	}
	/// <summary>
	/// Coin packs cost this many gems; gem packs are bought from the store.
	/// </summary>
	public float Price{
		get{ return _price;}
		set{ _price = value;}
	}
}
