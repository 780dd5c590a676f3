/*
 * Runs the chat-pack shop screen: Open fills chatDataList from the economy reader's ChatPackList,
 * marking free or already-bought packs as owned, and then builds a cChatView that draws one
 * carousel item per entry. BuyChatPack charges for the pack at the view's selectedChatIndex,
 * records it in cMasterPrefs and asks the view to play the purchase animation. Update forwards
 * per-frame snapping to the view while isOpen is set. Close starts the view's exit animation,
 * which ends in ExitAnimationComplete.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class cChat : Singleton<cChat> {

	private cChatView chatView;
	/// <summary>
	/// Set in Open and cleared in Close; Update does nothing while it is false.
	/// </summary>
	private bool isOpen;
	/// <summary>
	/// Index order here is the carousel order, so the view's selectedChatIndex indexes straight
	/// into this list.
	/// </summary>
	public List<mChat> chatDataList;

	public delegate void CallBackDelegate ();
	/// <summary>
	/// Set by OpenMenuOnAnimationComplete and used at most once, in ExitAnimationComplete.
	/// </summary>
	private CallBackDelegate CallBack;

	public void Open () {
		chatView = new cChatView ();
		isOpen = true;
		// Must run before chatView.Open, because the view builds its items by reading
		// chatDataList.
		LoadChatData ();
		chatView.Open ();
	}

	public void LoadChatData () {
		chatDataList = new List<mChat> ();

		foreach (mChat chatPackData in Singleton<cEconomyReader>.Instance.ChatPackList) {
			// A price of 0 counts as owned even when the ID is missing from PurchasedChatPacks.
			// IsPurchased is only ever set to true here, never cleared.
			if (chatPackData.Price == 0 || Singleton<cMasterPrefs>.Instance.PurchasedChatPacks.Contains(chatPackData.ChatPackID)) {
				chatPackData.IsPurchased = true;
			}
			chatDataList.Add (chatPackData);
		}
	}

	public void BuyChatPack () {
		mChat item = chatDataList [chatView.selectedChatIndex];
		// An already-owned pack does nothing.
		if (!item.IsPurchased) {
			if (item.PriceType == (int)CurrencyType.Diamonds) {
				// Equal is enough: a 50-gem pack with exactly 50 gems goes through and leaves 0.
				if (item.Price <= Singleton<cPlayer>.Instance.GetGems ()) {			// sufficient gems
					Singleton<cPlayer>.Instance.DeductGems (item.Price);
					Singleton<cMainHud>.Instance.DeductGemsAnimation (item.Price, 1f);
					Singleton<cMasterPrefs>.Instance.AddChatPack (item.ChatPackID);
					item.IsPurchased = true;
					Singleton<cGameAudio> .Instance.PlaySFX (kAudio.SFX.BuyWithGemsSfx);
					chatView.ChatPackPurchased ();
				} else {
					// Short on gems: nothing is deducted; the event is logged and the shop opens.
					Singleton<cAnalytics> .Instance.LogEvent ("GemsMarketOpen:Sender:", "Dialog");
					Singleton<cMainHud>.Instance.SelectShopButton(MarketType.None); 
				}
			}
			else if (item.PriceType == (int)CurrencyType.Coins) {
				if (item.Price <= Singleton<cPlayer>.Instance.GetCoins ()) {			// sufficient coins
					Singleton<cPlayer>.Instance.DeductCoins (item.Price);
					Singleton<cMainHud>.Instance.DeductCoinsAnimation (item.Price, 1f);
					Singleton<cMasterPrefs>.Instance.AddChatPack (item.ChatPackID);
					item.IsPurchased = true;
					chatView.ChatPackPurchased ();
				} else {
					Singleton<cAnalytics>.Instance.LogEvent ("CoinsMarketOpen:Sender:", "Dialog");
					Singleton<cMainHud> .Instance.SelectShopButton (MarketType.None); 
				}
			}
		}
	}

	public void Update () {
		if (isOpen) {
			// Keeps the carousel snapping and the dome offsets up to date on every call.
			chatView.SnapScrollItems ();
		}
	}

	public void StartDrag () {
		chatView.StartDrag ();
	}

	public void EndDrag () {
		chatView.EndDrag ();
	}
	public void OpenMenuOnAnimationComplete (CallBackDelegate CallBack) {
		// The stored callback replaces the default return to the previous screen once the exit
		// animation ends.
		this.CallBack = CallBack;
		Close ();
	}
	public void ExitAnimationComplete () {
		if (CallBack != null) {
			CallBack ();
		} else {
			Singleton<cViewStack>.Instance.OpenPreviousScreen();
		}
			// Cleared so that a later Close without a callback falls back to OpenPreviousScreen.
			CallBack = null;
	}

	public void Close () {
		isOpen = false;
		chatView.Close ();
	}
}
