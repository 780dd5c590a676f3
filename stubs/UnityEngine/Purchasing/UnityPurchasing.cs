// Stand-in for Unity IAP's UnityPurchasing and store controller: the products asked for, with no price; every purchase fails as unpaid unless a test has called SetNextPurchasePaid.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        static bool nextPurchasePaid;

        /// <summary>Starts the store in a later frame with the products the builder holds.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new StoreController(listener, builder.products.Select(p => new Product(p.Key, p.Value)).ToArray());
            PlayerLoop.Later(() =>
            {
                if (store.products.all.Length == 0) listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                else listener.OnInitialized(store, store);
            });
        }

        /// <summary>Only tests call this: the next purchase is paid.</summary>
        public static void SetNextPurchasePaid()
        {
            nextPurchasePaid = true;
        }

        internal static bool TakePaid()
        {
            bool paid = nextPurchasePaid;
            nextPurchasePaid = false;
            return paid;
        }
    }

    class StoreController : IStoreController, IExtensionProvider
    {
        static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly IStoreListener listener;

        public StoreController(IStoreListener listener, Product[] all)
        {
            this.listener = listener;
            products = new ProductCollection { all = all };
        }

        public ProductCollection products { get; private set; }

        /// <summary>A paid purchase carries a Google Play style receipt: {"Store","TransactionID","Payload":"{\"json\",\"signature\"}"}.</summary>
        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            if (product == null) { PlayerLoop.Later(() => listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable)); return; }
            if (!UnityPurchasing.TakePaid())
            {
                Debug.Log("[Purchasing] " + productId + ": not paid");
                PlayerLoop.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled));
                return;
            }
            string orderId = "GPA." + Guid.NewGuid().ToString("N");
            string json = JsonSerializer.Serialize(new Dictionary<string, object> { { "orderId", orderId }, { "productId", productId }, { "purchaseToken", Guid.NewGuid().ToString("N") } }, plain);
            string signature = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            IssuedReceipts.Issue(json, signature);
            string payload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", json }, { "signature", signature } }, plain);
            product.receipt = JsonSerializer.Serialize(new Dictionary<string, string> { { "Store", "GooglePlay" }, { "TransactionID", orderId }, { "Payload", payload } }, plain);
            Debug.Log("[Purchasing] " + productId + ": paid, order " + orderId);
            PlayerLoop.Later(() => listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product }));
        }

        public void ConfirmPendingPurchase(Product product)
        {
            Debug.Log("[Purchasing] confirmed " + product.definition.id);
        }
    }

    /// <summary>The receipts the store issued, shared with the PlayFab stand-in that validates them.</summary>
    static class IssuedReceipts
    {
        static readonly HashSet<string> issued = new HashSet<string>();
        static readonly HashSet<string> redeemed = new HashSet<string>();

        internal static void Issue(string json, string signature)
        {
            issued.Add(json + "\n" + signature);
        }

        /// <summary>True the first time for an issued receipt, false after that, null for one never issued.</summary>
        internal static bool? Redeem(string json, string signature)
        {
            string key = json + "\n" + signature;
            if (redeemed.Contains(key)) return false;
            if (!issued.Remove(key)) return null;
            redeemed.Add(key);
            return true;
        }
    }
}
