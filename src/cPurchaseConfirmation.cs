/*
 * Confirms a gem-priced coin pack purchase. Open stores the selected item, parses its shown gem
 * price and opens the view. PurchaseMarketItemClicked always closes the view, then calls
 * cMarket.PurchaseCoinsCallback only when the player has enough gems. That callback checks gems
 * again against the economy data.
 */
using UnityEngine;
using UnityEngine.UI;

public class cPurchaseConfirmation : Singleton<cPurchaseConfirmation>
{
	public cPurchaseConfirmationView purchaseConfirmationView;

	private bool isMarketChest;
	private int marketChestPrice;
	private rMarketItem selectedMarketItemRefs;

	public void Open(rMarketItem marketItemRef)
	{
		selectedMarketItemRefs = marketItemRef;

		marketChestPrice = int.Parse(marketItemRef.packGemsPrice.text);

		purchaseConfirmationView = new cPurchaseConfirmationView();
		purchaseConfirmationView.Open(marketItemRef);
	}

	public void PurchaseMarketItemClicked()
	{
		var amount = marketChestPrice;

		bool toPurchase = false;
		if (amount <= Singleton<cPlayer>.Instance.GetGems())
		{
			toPurchase = true;
		}

		Close();

		if (toPurchase)
		{
			Singleton<cMarket>.Instance.PurchaseCoinsCallback(selectedMarketItemRefs);
		}
	}

	public void Close()
	{
		purchaseConfirmationView.Close();
		purchaseConfirmationView = null;
	}
}
