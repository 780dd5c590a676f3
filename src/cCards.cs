/*
 * Manages the player's card collection and passes card UI actions on to a cCardsView. Open caches
 * the cMasterPrefs singleton, which most lookups and saves read through, so Open must run before
 * AddCard, GetCards or UpdateCard. Chest rewards either go straight to the player's coins and gems
 * or raise a stored card's count. Upgrades spend cards and coins, grant XP, and remember the level
 * progress so ShowUpdatedCardRelatedAnimations can play the HUD animations later. Close writes the
 * card list back through SaveCards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class cCards : Singleton<cCards> {

	public cCardsView cardViewRef;
    public bool isViewFirstOpen = true;

	private cMasterPrefs masterPrefRef;
	/// <summary>
	/// Set by UpdateCard and cleared by ShowUpdatedCardRelatedAnimations; a non-null value means
	/// upgrade animations are still pending.
	/// </summary>
	private mCardsLevelProgress lastUpdatedCardMeta;
	public Vector3 upgradedCardPosition;

    public GameObject cachedCardsPrefab;
    public rCardItem lastUpgradedCardItem;

	public cCards(){
	}
		
	/// <summary>
	/// Clears any pending upgrade state. The view is created lazily, only when openView is true,
	/// and reused on later opens.
	/// </summary>
	public void Open(bool openView = false)
	{
		masterPrefRef = Singleton<cMasterPrefs>.Instance;
		lastUpdatedCardMeta = null;
        lastUpgradedCardItem = null;
        if (openView)
        {
            if (cardViewRef == null)
            {
                cardViewRef = new cCardsView();
            }
            cardViewRef.Open();
        }
	}

	public void AddCard(mCard card, ChestsType chestType)
	{
		if (card.Type == CardType.Coins) {
            Singleton<cAnalyticsHelper>.Instance.SendCoinsAdd(chestType.ToString(), card.NoOfCards);;
			Singleton<cPlayer>.Instance.AddCoins(card.NoOfCards);
		} else if (card.Type == CardType.Gems) {
			Singleton<cAnalyticsHelper>.Instance.SendGemsAdd (chestType.ToString(), card.NoOfCards);
			Singleton<cPlayer>.Instance.AddGems(card.NoOfCards);
		} else {
			// The stored entry matching this name and type is changed in place, then written back
			// by its id.
			mCard original = GetCard(card.CardName, card.Type);
			original.NoOfCards = original.NoOfCards + card.NoOfCards;
			masterPrefRef.UpdateCard(original, original.CardId);
		}
	}

	public void AddCards(List<mCard> cards, ChestsType chestType)
	{
		for(int i = 0; i < cards.Count; i++){
			AddCard(cards[i], chestType);
		}
	}

	/// <summary>
	/// Looks up the progress entry for the next level (Level + 1) before incrementing. For example,
	/// a level 3 card holding 10 cards whose level 4 entry needs 8 cards ends at level 4 with 2
	/// cards. cardViewRef is used unguarded, so the view must already be open.
	/// </summary>
	public mCard UpdateCard(rCardItem cardItem){
		mCard cardModel = cardItem.dataModel;
		mCardsLevelProgress levelProgress = Singleton<cGameMetaData>.Instance.GetCardLevelProgress (cardModel.Type, cardModel.Level + 1);
		cardModel.Level = cardModel.Level + 1;
		cardModel.NoOfCards = cardModel.NoOfCards - levelProgress.NoOfCardsRequired;
		cardModel.CurrentScore = cardModel.CurrentScore + cardModel.ScoreUpgrade;
        Singleton<cAnalyticsHelper>.Instance.SendCoinsUsed("Card Upgrade", levelProgress.CoinsRequired, cardModel.Type.ToString());
        Singleton<cPlayer>.Instance.DeductCoins(levelProgress.CoinsRequired);
        Singleton<cPlayer>.Instance.AddXP(levelProgress.XPGain);
		lastUpdatedCardMeta = levelProgress;
		masterPrefRef.UpdateCard (cardModel, cardModel.CardId);
		cardViewRef.UpdateCardInfo (cardItem, cardModel, false);
		return cardModel;
	}

    public void SetLetterAngleAndPosition(GameObject targetObject, CardType cardType)
    {
        if (cardViewRef != null)
        {
            cardViewRef.SetLetterAngleAndPosition(targetObject, cardType);
        }
    }

	/// <summary>
	/// Runs only when an upgrade is pending. The meta is cleared before the upgrade panel is
	/// reopened for lastUpgradedCardItem, so a second call does nothing.
	/// </summary>
	public void ShowUpdatedCardRelatedAnimations(){
		if (lastUpdatedCardMeta != null) {
            SetActive(true);
            Singleton<cMainHud>.Instance.PlayXpIncreaseAnim();           

            StartCoroutine(PlayPendingXpCoinAnim(lastUpdatedCardMeta.CoinsRequired, lastUpdatedCardMeta.XPGain));

            lastUpdatedCardMeta = null;
            if (lastUpgradedCardItem != null)
            {
                UpgradeClicked(lastUpgradedCardItem);
            }
        }
    }

    /// <summary>
    /// Waits 0.6 seconds so the coin and XP counters start after the XP increase animation has
    /// begun.
    /// </summary>
    IEnumerator PlayPendingXpCoinAnim(int deductCoinsAmount, int xpGainAmount)
    {
        yield return new WaitForSeconds(0.6f);
        Singleton<cMainHud>.Instance.DeductCoinsAnimation(deductCoinsAmount, 1f, 0f);
        Singleton<cMainHud>.Instance.AddXPAnimation(xpGainAmount, 1f, 0f);
    }

    public void PlayUpgradeAnimation(rCardItem cardItem){
		cardViewRef.PlayUpgradeAnimation (cardItem);
	}

	public void StopUpgradeAnimation(rCardItem cardItem){
		cardViewRef.StopUpgradeAnimation (cardItem);
	}

	/// <summary>
	/// True only when a Legendary card with this name is owned, meaning its level is above 1 or it
	/// holds at least one card.
	/// </summary>
	public bool IsLegendaryCard(string cardName)
	{
		List<mCard> cards = GetCards (cardName);
		for(int i = 0; i< cards.Count; i++){
			if (cards [i].Type == CardType.Legendary){
				if(cards[i].Level > 1 || cards[i].NoOfCards > 0)
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Common and Rare cards are always included. Epic and Legendary cards are included only when
	/// owned (Level &gt; 1 or NoOfCards &gt; 0). Other types are never returned.
	/// </summary>
	public List<mCard> GetCards(string cardName)
	{
		List<mCard> cardList = masterPrefRef.CardList;
		List<mCard> resultCards = new List<mCard> ();
		for(int i = 0; i< cardList.Count; i++){
			if (cardList [i].CardName.Equals (cardName)) {
				if(cardList[i].Type == CardType.Common || cardList[i].Type == CardType.Rare){
					resultCards.Add(cardList[i]);
				}	
				else if(cardList[i].Type == CardType.Epic || cardList[i].Type == CardType.Legendary){
					if (cardList[i].Level > 1 || cardList[i].NoOfCards > 0 ) {
						resultCards.Add (cardList[i]);
					}
				}
			}
		}
		return resultCards;
	}

	/// <summary>
	/// Unlike GetCards, returns every card with this name, whether or not it is owned.
	/// </summary>
	public List<mCard> GetCardsForOpponent(string cardName)
	{
	    List<mCard> cardList = masterPrefRef.CardList;
		List<mCard> resultCards = new List<mCard> ();
		for(int i = 0; i< cardList.Count; i++){
            if (cardList[i].CardName.Equals(cardName))
            {
                resultCards.Add(cardList[i]);	
			}
        }
        return resultCards;
	}

    /// <summary>
    /// Uses the same ownership rule as GetCards(string). Common and Rare matches are added and skip
    /// the second check through continue.
    /// </summary>
    public List<mCard> GetCards(CardType cardType)
	{
		List<mCard> cardList = masterPrefRef.CardList;
		List<mCard> resultCards = new List<mCard> ();
		for(int i = 0; i< cardList.Count; i++){
			if (cardList [i].Type == cardType) {
				if(cardType == CardType.Common || cardType == CardType.Rare){
					resultCards.Add(cardList[i]);
					continue;
				}	
			} 
			if (cardList [i].Type == cardType) {
				if(cardList[i].Type == CardType.Epic || cardList[i].Type == CardType.Legendary){
					if (cardList[i].Level > 1 || cardList[i].NoOfCards > 0 ) {
						resultCards.Add (cardList[i]);
					}
				}
			}
		}

		return resultCards;
	}

    /// <summary>
    /// Includes every card of the type whose RoomId is at or below roomId, with no ownership check.
    /// </summary>
    public List<mCard> GetCards(CardType cardType, int roomId)
    {
        List<mCard> cardList = masterPrefRef.CardList;
        List<mCard> resultCards = new List<mCard>();
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList[i].Type == cardType && cardList[i].RoomId <= roomId)
            {
                resultCards.Add(cardList[i]);
            }
        }
        return resultCards;
    }

    public mCard GetCard(string cardName, CardType cardType)
	{
		List<mCard> cardList = masterPrefRef.CardList;
		for(int i = 0; i< cardList.Count; i++){
			if (cardList [i].CardName.Equals (cardName) && cardList [i].Type == cardType) {
				return cardList[i];
			} 
		}
		return null;
	}

	/// <summary>
	/// Returns the name of the first card above level 1, or "E" when no such card exists.
	/// </summary>
	public string GetUpgradedCardForTutorial()
	{
		List<mCard> cardList = masterPrefRef.CardList;
		for(int i = 0; i< cardList.Count; i++){
			if (cardList [i].Level > 1) {
				return cardList[i].CardName;
			} 
		}
		return "E";
	}

	public void CardClicked(rCardItem cardItem){
		cardViewRef.CardClicked (cardItem);
	}

	/// <summary>
	/// Stores the card's world position for later use and turns particles off before the view
	/// handles the upgrade.
	/// </summary>
	public void UpgradeClicked(rCardItem cardItem){
		upgradedCardPosition = cardItem.gameObject.transform.position;
		SetParticleEnable (false);
		cardViewRef.UpgradeClicked (cardItem);
	}

	public void InfoClicked(rCardItem cardItem){		
		SetParticleEnable (false);
        cardViewRef.InfoClicked(cardItem);
	}

	public void UnselectCard(){
		cardViewRef.UnselectCard ();
	}

	public void SetParticleEnable(bool enable){
		if(cardViewRef != null){
			cardViewRef.SetParticleEnable (enable);
		}
	}

	public void SetActive(bool enable){
		if(cardViewRef != null){
		cardViewRef.SetActive (enable);
		}
	}

	/// <summary>
	/// The view is closed only if it was created, but the cards are saved in every case.
	/// </summary>
	public void Close(){
		if(cardViewRef != null){
		cardViewRef.Close ();
		}
		masterPrefRef.SaveCards ();
	}

	/// <summary>
	/// Epic and Legendary cards at level 1 holding at most one card report 1. All other cards
	/// report their CurrentScore truncated to int. Dictionary.Add throws on a repeated CardId.
	/// </summary>
	public string GetPlayerCardsLevel(){
        List<mCard> cardList = Singleton<cMasterPrefs>.Instance.CardList;
        Dictionary<int, int> playerCardLevelDict = new Dictionary<int, int>();
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardList [i].Type == CardType.Legendary || cardList[i].Type == CardType.Epic)
            {
				if (cardList [i].Level > 1 || cardList [i].NoOfCards > 1) {
					playerCardLevelDict.Add (cardList [i].CardId, (int)cardList [i].CurrentScore);
				} else {
					playerCardLevelDict.Add (cardList [i].CardId, 1);
				}
            }
            else
            {
                playerCardLevelDict.Add(cardList[i].CardId, (int)cardList[i].CurrentScore);
            }
        }
        string cardLevelStr = String.Empty;
        // Reads keys 1 through Count in order, so CardIds must be exactly 1..N. For example, ids 1
        // and 2 with scores 5 and 7 produce ",5,7", with a leading comma.
        for (int i = 1; i <= playerCardLevelDict.Count; i++) {
            cardLevelStr = cardLevelStr + "," + playerCardLevelDict[i];
        }
        return cardLevelStr; 
	}

}
