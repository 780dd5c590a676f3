/*
 * Inspector references for one market item: id, bundle id, type, and its icon, texts and gem-price
 * UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class rMarketItem : MonoBehaviour
{
    public int packID;
    public string packBundleID;
    public MarketItemType itemType;

    public Image packIcon;
    public Text packTitle;
    public Text packAmount;
    public Text packPrice;
    public Image packGlow;
    public GameObject gemPrice;
    public Text packGemsPrice;
}
