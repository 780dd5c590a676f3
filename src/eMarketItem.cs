/*
 * Logs the held item's bundle ID, then passes the item to cMarket for purchase.
 */
using UnityEngine;
using Entities;

public class eMarketItem : MonoBehaviour {

	public rMarketItem marketItemRef;

	public void PurchaseMarketItem()
	{
		Debug.Log(marketItemRef.packBundleID);
		Singleton<cMarket>.Instance.PurchaseMarketItem (marketItemRef);
	}
}
