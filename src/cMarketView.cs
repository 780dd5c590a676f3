/*
 * Builds and animates the shop UI on a prefab cached in cMarket. The first Open creates the view
 * through cViewStack, caches it and hides it at once. Later Opens reactivate it, fill the headers
 * and item slots from cEconomyReader, and animate it in. This class is not a MonoBehaviour, so its
 * coroutines run on the cMarket instance, and HideGameObject stops all of them. The starter pack
 * section changes the content height from 1800 to 2170, and SnapMarketToType reads that height to
 * pick its scroll target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class cMarketView
{
	// Shop GameObject
	private GameObject market;

	private rMarket marketRefs;

	private cMarket marketInstance;

	private bool isViewOpen;

	/// <summary>
	/// This ensures the starter pack layout and data are applied only once per Open; Open resets
	/// it.
	/// </summary>
	private bool isFirstLoad = true;

	public void Open(MarketType _marketType)
	{
		marketInstance = Singleton<cMarket>.Instance;
		isViewOpen = false;
		isFirstLoad = true;

		if (marketInstance.isViewFirstOpen)
		{
			market = marketInstance.cachedMarketPrefab = Singleton<cViewStack>.Instance.CreateView(
				"Market"
				, null
				, ViewScreenType.FullScreenMenu
				, Layer.Lower
				, false);

			marketInstance.isViewFirstOpen = false;

			// HideGameObject deactivates the object and then nulls market and marketRefs, while
			// cachedMarketPrefab keeps the reference.
			HideGameObject();

			// The view returns with isViewOpen false and marketRefs null. UpdateStarterPack
			// therefore does nothing, and Close and SnapMarketToType would dereference the null
			// marketRefs.
			return;
		}

		market = marketInstance.cachedMarketPrefab;
		SetActive(true);

		marketRefs = market.GetComponent<rMarket>();

		SetMarketHeaders();

		/////Populating Shop Items
		PopulateMarketItems();

		// Animating market icon moving from right to center
		marketRefs.animator.AnimateRightToCenter(null);

		// Playing the shopkeeper adjusting glasses animation
		marketInstance.StartCoroutine(PlayShopKeeperGlassesAnimation());

		isViewOpen = true;

		// Only Gems and Coins snap, after a 0.5 second delay that lets the slide-in start first.
		if (_marketType == MarketType.Gems || _marketType == MarketType.Coins)
			marketInstance.StartCoroutine(SnapMarketToType(_marketType, 0.5f));
	}

	private void SetMarketHeaders()
	{
		marketRefs.chestLbl.text = "Chests";
		marketRefs.gemsLbl.text = "Gems";
		marketRefs.coinsLbl.text = "Coins";
	}

	private void PopulateMarketItems()
	{
		// Gem Market Items
		rMarketItem[] gemItems = marketRefs.GemsItems.GetComponentsInChildren<rMarketItem>();
		var tempList = Singleton<cEconomyReader>.Instance.GemsMarketItems;
		// The slot count comes from the child rMarketItem components. The economy list is indexed
		// by position, so it needs at least as many entries as there are slots.
		for (int i = 0; i < gemItems.Length; i++)
		{
			PopulateMarketItem(gemItems[i], tempList[i], MarketItemType.Gems);
		}

		// Coin Market Items
		rMarketItem[] coinItems = marketRefs.CoinsItems.GetComponentsInChildren<rMarketItem>();
		tempList = Singleton<cEconomyReader>.Instance.CoinMarketItems;
		for (int i = 0; i < coinItems.Length; i++)
		{
			PopulateMarketItem(coinItems[i], tempList[i], MarketItemType.Coins);
		}

		// Chests
		PopulateMarketChests();
	}

	private void PopulateMarketItem(rMarketItem marketItem, mInapp iap, MarketItemType itemType)
	{
		marketItem.packID = iap.ID;
		marketItem.packBundleID = iap.BundleName;
		marketItem.itemType = itemType;
		marketItem.packTitle.text = iap.Title;
		marketItem.packAmount.text = iap.Amount.ToString();

		if (itemType == MarketItemType.Gems)
		{
			marketItem.gemPrice.SetActive(false);
			// Gem packs show the store's localised price and hide the gem price. Coin packs hide
			// packPrice and show their gem cost as an integer.
			marketItem.packPrice.text = Singleton<cInappHelper>.Instance.GetLocalisedItemPrice(iap.BundleName);
		}
		else
		{
			marketItem.packPrice.gameObject.SetActive(false);
			int price = (int)iap.Price;
			marketItem.packGemsPrice.text = price.ToString();
		}
	}

	/// <summary>
	/// Populates the market chests.
	/// </summary>
	private void PopulateMarketChests()
	{
		rMarketItem[] chestItems = marketRefs.ChestsItems.GetComponentsInChildren<rMarketItem>();

		List<mMarketChest> tempList = Singleton<cEconomyReader>.Instance.ChestMarketItems;

		int maxUnlockedRoomID = Singleton<cMarket>.Instance.GetMaxUnlockedRoomID();
		string arenaName = Singleton<cMarket>.Instance.GetArenaName(maxUnlockedRoomID);

		for (int i = 0; i < chestItems.Length; i++)
		{
			// Every slot reads row maxUnlockedRoomID minus 1. For example, room 3 uses
			// tempList[2], and slot i uses Type[i] and Price[i]. The numeric type stored in
			// packBundleID is parsed back by cMarket.PurchaseChestCallback.
			int chestint = (int)tempList[maxUnlockedRoomID - 1].Type[i];

			chestItems[i].packID = maxUnlockedRoomID;
			chestItems[i].packBundleID = chestint.ToString();
			chestItems[i].itemType = MarketItemType.Chests;
			chestItems[i].packIcon.sprite = Singleton<cChest>.Instance.GetBoxSpriteOfChest(tempList[maxUnlockedRoomID - 1].Type[i]);
			chestItems[i].packIcon.SetNativeSize();
			chestItems[i].packTitle.text = arenaName;
			chestItems[i].packAmount.text = Singleton<cMarket>.Instance.GetChestName(tempList[maxUnlockedRoomID - 1].Type[i]);
			chestItems[i].packPrice.gameObject.SetActive(false);
			chestItems[i].packGemsPrice.text = tempList[maxUnlockedRoomID - 1].Price[i].ToString();
		}
	}

	/// <summary>
	/// Enables/Disables the Market GameObject
	/// </summary>
	/// <param name="enable">If set to <c>true</c> enable.</param>
	public void SetActive(bool enable)
	{
		if (market != null)
			market.SetActive(enable);
	}

	/// <summary>
	/// Plays the shopkeeper glasses animation.
	/// </summary>
	private IEnumerator PlayShopKeeperGlassesAnimation()
	{
		// The integer overload of Random.Range excludes the maximum, so the wait is 10 to 14
		// seconds, and the animation plays once per Open.
		int randomTime = UnityEngine.Random.Range(10, 15);

		yield return new WaitForSeconds(randomTime);

		if (marketRefs.shopKeeperAnimator != null)
			marketRefs.shopKeeperAnimator.Play("Shopkeeper", -1, 0);
	}

	//Starter Pack View//

	/// <summary>
	/// Updates the starter pack with new values
	/// </summary>
	/// <param name="packItem">Pack item.</param>
	/// <param name="remainingTime">Remaining time.</param>
	public void UpdateStarterPack(mStarterPack packItem, int remainingTime)
	{
		// Calls made before the view has fully opened are ignored.
		if (isViewOpen)
		{
			if (isFirstLoad)
			{
				isFirstLoad = false;

				//update market content size delta
				marketRefs.contentTransform.sizeDelta = new Vector2(0, 2170f);

				//slide down the header, gems, coins, chest
				marketRefs.movableHeaderParentTransform.DOLocalMoveY(
					185f
					, 0f);

				marketRefs.movableParentTransform.DOLocalMoveY(
					-370f
					, 0.25f);

				//set initial scaling to zero
				marketRefs.starterPackRefs.gameObject.transform.DOScaleY(0, 0);
				//update view with datas
				marketRefs.starterPackRefs.coinsCountTxt.text = string.Empty + packItem.CoinsCount;
				marketRefs.starterPackRefs.gemsCountTxt.text = string.Empty + packItem.GemsCount;
				marketRefs.starterPackRefs.chestXCountTxt.text = packItem.ChestXCount + "x";
				marketRefs.starterPackRefs.chestNameTxt.text = Singleton<cChest>.Instance.GetChestTitleName(packItem.PackChestType);
				marketRefs.starterPackRefs.priceTxt.text = packItem.PriceValue;
				marketRefs.starterPackRefs.countXOfferTxt.text = packItem.OfferXCount + "X";
				marketRefs.starterPackRefs.chestBoxIcon.sprite = Singleton<cChest>.Instance.GetBoxSpriteOfChest(packItem.PackChestType);
				marketRefs.starterPackRefs.chestBoxIcon.SetNativeSize();
				marketRefs.starterPackRefs.banner.sprite = marketRefs.starterPackRefs.roomBannerSprites[packItem.RoomId];
				marketRefs.starterPackRefs.banner.SetNativeSize();

				//scale up the back animation
				marketRefs.starterPackRefs.gameObject.transform.DOScaleY(1, 0.25f).
					SetEase(Ease.OutBack).SetDelay(0.3f);

				string localisedPrice = Singleton<cInappHelper>.Instance.GetLocalisedItemPrice(packItem.BundleName);
				// A localised price of "-" counts as unavailable, so the PriceValue text set above
				// stays.
				if (!localisedPrice.Equals("-"))
					marketRefs.starterPackRefs.priceTxt.text = localisedPrice;
			}
			//update the remaining time
			marketRefs.starterPackRefs.remainingTimeTxt.text = Utils.ConvertTimeToHMSStringFormat(remainingTime);
			//activate starter pack gameobject
			marketRefs.starterPackRefs.gameObject.SetActive(true);

			SetStarterPackAvailable(!packItem.IsPurchased);
		}
	}

	public void SetStarterPackAvailable(bool enable)
	{
		// A null material returns the UI elements to their default material, and a purchased pack
		// is drawn in grayscale instead.
		Material mat = null;

		if (!enable)
		{
			mat = marketRefs.starterPackRefs.grayScaleMaterial;
		}

		marketRefs.starterPackRefs.coinsIcon.material = mat;
		marketRefs.starterPackRefs.gemsIcon.material = mat;
		marketRefs.starterPackRefs.chestBoxIcon.material = mat;
		marketRefs.starterPackRefs.chestGlowIcon.material = mat;
		marketRefs.starterPackRefs.bg.material = mat;
		marketRefs.starterPackRefs.offerIcon.material = mat;
		marketRefs.starterPackRefs.banner.material = mat;
		marketRefs.starterPackRefs.coinsCountTxt.material = mat;
		marketRefs.starterPackRefs.gemsCountTxt.material = mat;
		marketRefs.starterPackRefs.chestXCountTxt.material = mat;
		marketRefs.starterPackRefs.chestNameTxt.material = mat;
		marketRefs.starterPackRefs.remainingTimeTxt.material = mat;

		marketRefs.starterPackRefs.chestGlowIcon.gameObject.SetActive(enable);
		marketRefs.starterPackRefs.moveAnimator.enabled = enable;

		marketRefs.starterPackRefs.chestParticleObject.SetActive(enable);
	}

	/// <summary>
	/// Removes starter pack from the shop and updates other properties
	/// </summary>
	public void RemoveStarterPack(bool isViewClosing = false)
	{
		float time = 0.2f;
		float starterPackHideAnimTime = 0.25f;

		// When closing, both tweens run with zero duration so the layout resets immediately.
		if (isViewClosing)
		{
			time = 0f;
			starterPackHideAnimTime = 0;
		}

		if (marketRefs != null)
		{
			// The content height changes right away, but the panel is hidden and the other
			// sections slide back only after the shrink tween completes.
			marketRefs.contentTransform.sizeDelta = new Vector2(0, 1800f);
			//after the starter pack animator ease set values
			marketRefs.starterPackRefs.gameObject.transform.DOScaleY(0, starterPackHideAnimTime).SetEase(Ease.InBack).OnComplete(() =>
				{
					marketRefs.starterPackRefs.gameObject.SetActive(false);

					//slide up other values
					marketRefs.movableParentTransform.DOLocalMoveY(0f, time);
					marketRefs.movableHeaderParentTransform.DOLocalMoveY(0f, time);
				});
		}
	}
	/// <summary>
	/// Snaps the market to the particular type asked for
	/// </summary>
	/// <returns>The market to gems.</returns>
	public IEnumerator SnapMarketToType(MarketType marketType, float wait = 0.5f)
	{
		yield return new WaitForSeconds(wait);

		float contentNewY = 0;
		float starterPackDelta = 370f;

		switch (marketType)
		{
			case MarketType.Gems:
				contentNewY = 1020f;
				break;

			case MarketType.Coins:
				contentNewY = 1290f;
				break;
			default:
				break;
		}

		// The 1801 threshold detects the 1800 no-pack height. For Gems without a pack the target
		// is 1020 minus 370, which is 650; with the pack at 2170 it stays 1020. The default case
		// gives 0 or -370.
		if (marketRefs.contentTransform.sizeDelta.y <= 1801f)
			contentNewY -= starterPackDelta;

		marketRefs.contentTransform.DOLocalMoveY(contentNewY, 0.25f);
	}


	public void SetEnableBlocker(bool enable)
	{
		marketRefs.blocker.SetActive(enable);
	}
	/// <summary>
	/// Closes CoinStore.
	/// </summary>
	public void Close()
	{
		// The starter pack is removed instantly only when the view had fully opened.
		if (isViewOpen)
		{
			RemoveStarterPack(true);
		}
		isViewOpen = false;

		// HideGameObject runs once the slide-out animation finishes.
		marketRefs.animator.AnimateCenterToRight(HideGameObject);
	}

	public void HideGameObject()
	{
		// This stops every coroutine on cMarket, including the snap and pending-chest coroutines,
		// not only those of this view.
		marketInstance.StopAllCoroutines();

		SetActive(false);

		marketRefs = null;
		market = null;
	}
}
