using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using Facebook.MiniJSON;

/// <summary>
/// Buys gem packs and starter packs from the store. A bought product's receipt is kept as
/// pending until the server has checked it, and only a receipt the server accepts is granted.
/// Pending receipts left by an earlier session are sent again once logged in.
/// </summary>
public class cInappHelper : Singleton<cInappHelper>, IStoreListener
{
    private IStoreController storeController;

    public void LoadInAppData()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        List<mInapp> gemPacks = Singleton<cEconomyReader>.Instance.GemsMarketItems;
        if (gemPacks != null)
        {
            foreach (mInapp gemPack in gemPacks)
            {
                builder.AddProduct(gemPack.BundleName, ProductType.Consumable);
            }
        }
        List<mStarterPack> starterPacks = Singleton<cEconomyReader>.Instance.StarterPacksList;
        if (starterPacks != null)
        {
            foreach (mStarterPack starterPack in starterPacks)
            {
                builder.AddProduct(starterPack.BundleName, ProductType.Consumable);
            }
        }
        UnityPurchasing.Initialize(this, builder);
        StartCoroutine(RetryPendingPurchases());
    }

    private IEnumerator RetryPendingPurchases()
    {
        // The server checks only for a logged-in player, and the login has just started.
        yield return new WaitUntil(() => Singleton<cPlayfabServer>.Instance.loginCompleted);
        foreach (mStoreRecipt receipt in new List<mStoreRecipt>(Singleton<cMasterPrefs>.Instance.PendingPurchase))
        {
            Singleton<cAnalytics>.Instance.LogEvent(kAnalytics.kIAPVerificationRetryGP);
            Singleton<cPlayfabServer>.Instance.ValidateIAP(receipt);
        }
    }

    public void Purchase(string bundleName)
    {
        if (storeController == null)
        {
            Singleton<cCommonDialog>.Instance.Show("Purchase Failed", "The store is not available, please try again later.", DialogButtonType.Ok);
            return;
        }
        storeController.InitiatePurchase(bundleName);
    }

    /// <summary>
    /// The store's price text, or "-" while the store does not know it.
    /// </summary>
    public string GetLocalisedItemPrice(string bundleName)
    {
        if (storeController != null)
        {
            Product product = storeController.products.WithID(bundleName);
            if (product != null && !string.IsNullOrEmpty(product.metadata.localizedPriceString))
            {
                return product.metadata.localizedPriceString;
            }
        }
        return "-";
    }

    /// <summary>
    /// The server accepted the receipt: gems for a gem pack, or the starter pack's rewards.
    /// </summary>
    public void PurchaseSuccess(mStoreRecipt receipt)
    {
        Singleton<cMasterPrefs>.Instance.RemovePendingPurchase(receipt);
        ConfirmPurchase(receipt.ProductID);
        Singleton<cAnalytics>.Instance.LogEvent(kAnalytics.kIAPVerificationSuccessGP);
        Singleton<cAnalyticsHelper>.Instance.InappEvent((int)receipt.PurchasePrice);

        mInapp gemPack = GetGemPack(receipt.ProductID);
        if (gemPack != null)
        {
            Singleton<cPlayer>.Instance.AddGems(gemPack.Amount);
            Singleton<cMainHud>.Instance.AddGemsAnimation(gemPack.Amount, 1f, 0f);
            Singleton<cAnalyticsHelper>.Instance.SendGemsAdd("Market Gems", gemPack.Amount);
            return;
        }
        // The pack must be the one cStarterPack holds, since the reward saves it by its index.
        foreach (mStarterPack starterPack in Singleton<cStarterPack>.Instance.packsList)
        {
            if (starterPack.BundleName == receipt.ProductID)
            {
                Singleton<cStarterPack>.Instance.GiveRewardOfPurchasedPack(starterPack);
                return;
            }
        }
    }

    /// <summary>
    /// The server refused the receipt (invalid, used or cancelled): nothing is granted.
    /// </summary>
    public void PurchaseFailed(mStoreRecipt receipt, string error)
    {
        Singleton<cMasterPrefs>.Instance.RemovePendingPurchase(receipt);
        ConfirmPurchase(receipt.ProductID);
        Singleton<cAnalytics>.Instance.LogEvent(kAnalytics.kIAPVerificationFailedGP);
        Singleton<cCommonDialog>.Instance.Show("Purchase Failed", error, DialogButtonType.Ok);
    }

    /// <summary>
    /// Tells the store the purchase is finished, so it is not delivered again.
    /// </summary>
    private void ConfirmPurchase(string productId)
    {
        if (storeController != null)
        {
            Product product = storeController.products.WithID(productId);
            if (product != null)
            {
                storeController.ConfirmPendingPurchase(product);
            }
        }
    }

    private mInapp GetGemPack(string productId)
    {
        List<mInapp> gemPacks = Singleton<cEconomyReader>.Instance.GemsMarketItems;
        return gemPacks != null ? gemPacks.Find(gemPack => gemPack.BundleName == productId) : null;
    }

    #region Store Listener
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("In-app store initialization failed: " + error);
    }

    /// <summary>
    /// The receipt is a JSON object whose Payload is a JSON string holding the purchase "json"
    /// and its "signature". The purchase stays pending in the store until the server answers.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Product product = args.purchasedProduct;
        Dictionary<string, object> receiptJson = (Dictionary<string, object>)Json.Deserialize(product.receipt);
        Dictionary<string, object> payload = (Dictionary<string, object>)Json.Deserialize((string)receiptJson["Payload"]);

        mStoreRecipt receipt = new mStoreRecipt();
        receipt.Receipt = (string)payload["json"];
        receipt.Signature = (string)payload["signature"];
        receipt.CurrencyCode = kAnalytics.CURRENCY_USD;
        // Prices are in cents. Only gem packs have a price in the economy; others send 0.
        mInapp gemPack = GetGemPack(product.definition.id);
        receipt.PurchasePrice = gemPack != null ? (uint)System.Math.Round(gemPack.Price * 100) : 0;
        receipt.ProductID = product.definition.id;

        Singleton<cAnalytics>.Instance.LogEvent(kAnalytics.kIAPClickedSuccessGP);
        Singleton<cMasterPrefs>.Instance.AddPendingPurchase(receipt);
        Singleton<cPlayfabServer>.Instance.ValidateIAP(receipt);
        return PurchaseProcessingResult.Pending;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Singleton<cAnalytics>.Instance.LogEvent(kAnalytics.kIAPClickedFailureGP);
        Singleton<cCommonDialog>.Instance.Show("Purchase Failed", reason.ToString(), DialogButtonType.Ok);
    }
    #endregion
}
