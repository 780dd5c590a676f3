/*
 * Opens a card's detail dialog through a new cCardInfoView each time and routes its buttons. Open
 * must run first, because Close and UpgradeClicked use the view and card it stores. Upgrading
 * checks coins for the next level, then passes the card to the upgrade screen.
 */
using UnityEngine;
using System;

public class cCardInfo : Singleton<cCardInfo> {

	private cCardInfoView cardInfoRef;
	private rCardItem associatedCard;

	public cCardInfo(){
	}

	public void Open(rCardItem card, bool isUpgradeView){
		associatedCard = card;
		cardInfoRef = new cCardInfoView();
		cardInfoRef.Open (associatedCard, isUpgradeView);
	}

	public void OpenMarket ()
	{
		Close ();
		Singleton<cMainHud>.Instance.SelectShopButton (MarketType.Coins);
	}

	public void NoClicked ()
	{
		
	}

	public void Close(){
		// Turns card-screen particles back on, then destroys the dialog.
		Singleton<cCards>.Instance.SetParticleEnable (true);
        cardInfoRef.Close();
	}

	public void UpgradeClicked(){
		mCard cardmetaData = associatedCard.dataModel;
		mCardsLevelProgress levelProgress = Singleton<cGameMetaData>.Instance.GetCardLevelProgress (cardmetaData.Type, cardmetaData.Level + 1);
		// Only coins are compared here. When they are short, the dialog offers the market and the
		// info view stays open.
		if (levelProgress.CoinsRequired > Singleton<cPlayer>.Instance.GetCoins ())
		{
            Singleton<cCommonDialog>.Instance.ShowMarketConfirmationDialog("Not Enough Coins", "Do you want to purchase Coins?", CurrencyType.Coins, OpenMarket, NoClicked, 280, 0);
			return;
		}
		Close();
		if (Singleton<cPlayer>.Instance.GetMaxUnlockedRoom() != null) {
			Singleton<cAnalyticsHelper>.Instance.SendCardUpgrade (Singleton<cPlayer>.Instance.GetMaxUnlockedRoom().ID, cardmetaData.Type.ToString());
		}

		Singleton<cCards>.Instance.SetActive (false);
		Singleton<cCardUpgrade>.Instance.Open (associatedCard, Singleton<cCards>.Instance.ShowUpdatedCardRelatedAnimations);
    }
}
