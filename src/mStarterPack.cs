/*
 * Holds one starter-pack offer: coin, gem and chest counts with a chest type, a price kept as
 * text, a room id, an offer count, expiry values and a purchased flag. Each property only reads or
 * writes its backing field with no checks, so any value, negatives included, is kept as given.
 */
using UnityEngine;
using UnityEngine.UI;

public class mStarterPack
{
    private int _expireEndTime;
    private int _expireTimeRequired;
    private int _offerXCount;

    private int _coinsCount;
    private int _gemsCount;

    private int _chestXCount;
    private string _priceValue;

    private string _bundleName;

    private ChestsType _packChestType;
    private int _roomID;

    private bool _isPurchased;

    /// <summary>
    /// Sets only the expiry end and the purchased flag; the other numbers stay 0 and the strings
    /// and bundle name stay null.
    /// </summary>
    public mStarterPack()
    {
        ExpireEndTime = 0;
        IsPurchased = false;
    }

    /// <summary>
    /// The parameter _expireTimeRequired shadows the field of the same name, but the property
    /// setter still writes the field.
    /// </summary>
    public mStarterPack(int _expireTimeRequired, int _roomId, int _offerXCount, int _coinsCount, int _gemsCount, int _chestXCount, ChestsType _packChestType, string _priceValue)
    {
        // A new pack always starts with expiry end 0 and not purchased, whatever arguments are
        // passed.
        ExpireEndTime = 0;
        ExpireTimeRequired = _expireTimeRequired;
        RoomId = _roomId;
        OfferXCount = _offerXCount;
        CoinsCount = _coinsCount;
        GemsCount = _gemsCount;
        ChestXCount = _chestXCount;
        PackChestType = _packChestType;
        // Neither constructor sets BundleName, so it stays null until assigned.
        PriceValue = _priceValue;
        IsPurchased = false;
    }

    public int ExpireEndTime
    {
        get
        {
            return _expireEndTime;
        }

        set
        {
            _expireEndTime = value;
        }
    }

    public int ExpireTimeRequired
    {
        get
        {
            return _expireTimeRequired;
        }

        set
        {
            _expireTimeRequired = value;
        }
    }

    public int OfferXCount
    {
        get
        {
            return _offerXCount;
        }

        set
        {
            _offerXCount = value;
        }
    }

    public int CoinsCount
    {
        get
        {
            return _coinsCount;
        }

        set
        {
            _coinsCount = value;
        }
    }

    public int GemsCount
    {
        get
        {
            return _gemsCount;
        }

        set
        {
            _gemsCount = value;
        }
    }

    public int ChestXCount
    {
        get
        {
            return _chestXCount;
        }

        set
        {
            _chestXCount = value;
        }
    }

    /// <summary>
    /// The price is stored as the given string and is not parsed here.
    /// </summary>
    public string PriceValue 
    {
        get
        {
            return _priceValue;
        }
        set
        {
            _priceValue = value;
        }
    }

    public string BundleName
    {
        get
        {
            return _bundleName;
        }

        set
        {
            _bundleName = value;
        }
    }

    public ChestsType PackChestType
    {
        get
        {
            return _packChestType;
        }

        set
        {
            _packChestType = value;
        }
    }

    public int RoomId
    {
        get
        {
            return _roomID;
        }

        set
        {
            _roomID = value;
        }
    }

    public bool IsPurchased
    {
        get
        {
            return _isPurchased;
        }

        set
        {
            _isPurchased = value;
        }
    }
}
