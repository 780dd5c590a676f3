/*
 * Shows a dialog asking the player to confirm buying a market item. Open stores the item, fetches
 * the player and confirmation singletons, fades the music, creates the dialog through the view
 * stack, and fills its text and icon from the item's UI fields. Open must run before Close or
 * SetEnableBlocker, because both use the refs it sets.
 */
using UnityEngine;

public class cPurchaseConfirmationView
{
    public rPurchaseConfirmation purchaseConfirmationRefs;
    public cPurchaseConfirmation purchaseConfirmationInstance;
    GameObject purchaseConfirmation;
    cPlayer playerInstance;
    rMarketItem currentMarketItem;

    public cPurchaseConfirmationView()
    {
    }

    public void Open(rMarketItem _currentMarketItem)
    {
        currentMarketItem = _currentMarketItem;

        playerInstance = Singleton<cPlayer>.Instance;
        purchaseConfirmationInstance = Singleton<cPurchaseConfirmation>.Instance;
        Singleton<cGameAudio>.Instance.FadeMusic(0.4f);

        // The view stack is given cPurchaseConfirmation's Close as the callback for this dialog.
        purchaseConfirmation = Singleton<cViewStack>.Instance.CreateView("PurchaseConfirmation", purchaseConfirmationInstance.Close, ViewScreenType.Dialog, Layer.Medium, false);

        purchaseConfirmationRefs = purchaseConfirmation.GetComponent<rPurchaseConfirmation>();

        //Fix the view size to match with the started view height
        purchaseConfirmation.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        purchaseConfirmation.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        InitViewFromItemData();

        ApplyLangaugeContants();
    }

    private void InitViewFromItemData()
    {
        // The price is parsed from the item's gem-price label text, so int.Parse throws if that
        // label is not a plain integer.
        int price = int.Parse(currentMarketItem.packGemsPrice.text);
        purchaseConfirmationRefs.titleTxt.text = string.Format("Get {0}?", currentMarketItem.packTitle.text);
        purchaseConfirmationRefs.descriptionTxt.text = string.Format("And get {0} Gold?", currentMarketItem.packAmount.text);
        purchaseConfirmationRefs.costTxt.text = price + "";
        purchaseConfirmationRefs.itemImg.sprite = currentMarketItem.packIcon.sprite;
        purchaseConfirmationRefs.itemImg.SetNativeSize();

        // For example, a price of 50 against 30 gems shows the cost in red; if the two are equal,
        // the default colour is kept.
        if (price > playerInstance.GetGems())
        {
            purchaseConfirmationRefs.costTxt.color = Color.red;
        }
    }

    public void Close()
    {
        GameObject.Destroy(this.purchaseConfirmationRefs.gameObject);
    }

    public void SetEnableBlocker(bool enable)
    {
        purchaseConfirmationRefs.blocker.SetActive(enable);
    }

    private void ApplyLangaugeContants()
    {
    }
}
