/*
 * Builds random chest contents and answers economy lookups from tables held by the cEconomyReader
 * singleton. Open must run before the lookups and chest builders, because it caches the reader
 * they use. GetChestCardList hands off to GetCardsList, which reads the chest's metadata for a
 * room, rolls bonus picks, adds coins and gems, fills each rarity through GetCards and
 * GetRandomNumbers, and then reorders the list. Every count method below rolls a fresh chest, so
 * two of their results never describe the same chest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cGameMetaData : Singleton<cGameMetaData>
{
	/// <summary>
	/// Null until Open assigns it, so methods that read it throw before then.
	/// </summary>
	private cEconomyReader economyReader;

	public cGameMetaData()
	{
	}

	public void Open()
	{
		economyReader = Singleton<cEconomyReader>.Instance;
	}

	public void Close()
	{
	}

	/// <summary>
	/// Cycles through the drop list plus one extra slot; with 4 entries, listCount is 5, so indexes
	/// 0–3 return a list entry and index 4 returns a random type value from 7 to 9, since an int
	/// Range excludes its upper bound. Tutorial mode returns Wooden without advancing the saved
	/// counter.
	/// </summary>
	public ChestsType GetVictoryChest()
	{
		if (Singleton<cTutorial>.Instance.isTutorialMode)
		{
			return(ChestsType.Wooden);
		}

		int index = Singleton<cMasterPrefs>.Instance.CurrentChestDropIndex;
		int listCount = economyReader.ChestsDropInfoList.Count + 1;
		index = index%(listCount);

		Singleton<cMasterPrefs>.Instance.CurrentChestDropIndex++;

		if (index < listCount - 1)
		{
			return economyReader.ChestsDropInfoList[index].Type;
		}
		else if (index == listCount - 1)
		{
			return (ChestsType)(UnityEngine.Random.Range(7, 10));
		}

		return(ChestsType.Silver);
	}

	/// <summary>
	/// The key is the enum name, a dash and the room, for example "Silver-3". In tutorial mode
	/// Silver replaces any requested type, and a missing key gives null.
	/// </summary>
	public mChestMetaData GetChestMetaData(ChestsType chestType, int roomID)
	{
		Dictionary<string, mChestMetaData> chestsMetaDataDictionary = economyReader.ChestMetaDataDictionary;

		if (Singleton<cTutorial>.Instance.isTutorialMode)
		{
			chestType = ChestsType.Silver;
		}

		string key = chestType + "-" + roomID;

		if (chestsMetaDataDictionary.ContainsKey(key))
		{
			return chestsMetaDataDictionary[key];
		}

		return null;
	}

	/// <summary>
	/// Each call rolls new contents, so repeated calls for the same chest differ.
	/// </summary>
	public List<mCard> GetChestCardList(ChestsType chestType, int roomID)
	{
		return GetCardsList(chestType, roomID);
	}

	/// <summary>
	/// Uses the first matching entry, and returns 0 when the type is not listed.
	/// </summary>
	public int GetChestUnlockTime(ChestsType type)
	{
		int chestUnlockTime = 0;

		List<mChestUnlockInfo> chestsUnlockInfoList = economyReader.ChestUnlockInfoList;
		for (int i = 0; i < chestsUnlockInfoList.Count; ++i)
		{
			if (chestsUnlockInfoList[i].Type == type)
			{
				chestUnlockTime = chestsUnlockInfoList[i].UnlockTime;
				break;
			}
		}

		return chestUnlockTime;
	}

	/// <summary>
	/// Stops at the first room whose requirement exceeds the player's trophies, so rooms must be
	/// ordered by rising requirement; with requirements 0, 400 and 800 and 500 trophies, the second
	/// room's ID is returned, and 0 if none qualifies.
	/// </summary>
	public int GetMaxUnlockedRoomID()
	{
		int roomId = 0;

		List<mRoom> roomDataList = economyReader.RoomList;
		int playerTrophies = Singleton<cPlayer>.Instance.GetPlayerTrophies();
		for (int i = 0; i < roomDataList.Count; ++i)
		{
			if (playerTrophies >= roomDataList[i].TrophiesRequired)
			{
				roomId = roomDataList[i].ID;
			}
			else
			{
				break;
			}
		}

		return roomId;
	}

	/// <summary>
	/// Falls back one level when the exact key is absent, so a missing "13-2" retries "12-2"; null
	/// if both are missing.
	/// </summary>
	public mCardsLevelProgress GetCardLevelProgress(CardType cardType, int cardLevel)
	{
		Dictionary<string, mCardsLevelProgress> cardsLevelProgressDictionary = economyReader.CardsLevelProgressDictionary;
		string key = cardLevel + "-" + (int)cardType;

		if (cardsLevelProgressDictionary.ContainsKey(key))
		{
			return cardsLevelProgressDictionary[key];
		}
		else
		{
			cardLevel -= 1;
			key = cardLevel + "-" + (int)cardType;

			if (cardsLevelProgressDictionary.ContainsKey(key))
			{
				return cardsLevelProgressDictionary[key];
			}
		}

		return null;
	}

	public float GetLetterOccuranceFrequency(char c)
	{
		return Singleton<cGame>.Instance.GetLetterFrequency(c) * 100;
	}

	/// <summary>
	/// Rejection-samples distinct values in [0, maxRandom); clipping count to maxRandom keeps the
	/// loop finite, and maxRandom 0 yields an empty list.
	/// </summary>
	private List<int> GetRandomNumbers(int count, int maxRandom)
	{
		if (maxRandom < count)
		{
			count = maxRandom;
		}

		List<int> randomNumbers = new List<int> ();
	
		while (randomNumbers.Count != count)
		{
			int random = UnityEngine.Random.Range (0, maxRandom);
			if (!randomNumbers.Contains (random))
			{
				randomNumbers.Add (random);
			}
		}

		return randomNumbers;
	}

	/// <summary>
	/// Picks distinct cards of one type for the room and splits totalCards among them. totalCards
	/// is raised to at least one per card, and noOfCards shrinks to however many the pool allowed.
	/// </summary>
	private List<mCard> GetCards(CardType type, int roomID, int noOfCards, int totalCards)
	{
		if (totalCards < noOfCards)
		{
			totalCards = noOfCards;
		}
		List<mCard> cardInfo = Singleton<cCards>.Instance.GetCards(type, roomID);
		List<int> randomIndex = GetRandomNumbers(noOfCards, cardInfo.Count);
		List<mCard> NewCardList = new List<mCard>();
		int allocatedCards = 0;
		noOfCards = randomIndex.Count;
		if(noOfCards <= 0)
		{
			return NewCardList;
		}
		// With 10 cards over 3 kinds, cards is 3: index 2 and index 1 each get 1–3, and index 0
		// takes the remainder of 4–8, so the total is always exact.
		int cards = totalCards/noOfCards;
		for (int i = noOfCards - 1; i >= 0; i--)
		{
			int cardCount = 0;

			if (i > 0)
			{
				cardCount = UnityEngine.Random.Range(1, cards + 1);
			}
			else if (i == 0)
			{
				cardCount = totalCards - allocatedCards;
			}


			mCard card = new mCard(cardInfo[randomIndex[i]]);
			card.NoOfCards = cardCount;
			allocatedCards += cardCount;
			NewCardList.Add(card);
		}

		return NewCardList;
	}

	/// <summary>
	/// chestCards counts the card kinds still to fill and starts at -1 for an unlisted type.
	/// noOfCards is the chest's total card count, and whatever is left after the other rarities
	/// goes to commons. A null metadata entry yields an empty list.
	/// </summary>
	private List<mCard> GetCardsList(ChestsType chestType, int roomID)
	{
		List<mCard> cardList = new List<mCard> ();
		mChestMetaData chestMetaData = GetChestMetaData(chestType, roomID);
		int noOfCards = null != chestMetaData ? chestMetaData.NoOfCards : 0;
		int chestCards = GetNumberOfCardsInChest(chestType);
		int isLegendaryCardAvailable = 0;
		int isEpicCardAvailable = 0;
		int isRareCardAvailable = 0;
		int isGemsCardAvailable = 0;

		if (null != chestMetaData)
		{
			// Only the first bonus roll that succeeds counts, in the order legendary, epic, rare,
			// then a 3-in-100 gems roll.
			if (chestMetaData.ExtraLegendaryChance > 0 && IsExtraCardAvailable(CardType.Legendary, chestMetaData.ExtraLegendaryChance))
			{
				isLegendaryCardAvailable += 1;
			}
			else if (chestMetaData.ExtraEpicChance > 0 && IsExtraCardAvailable(CardType.Epic, chestMetaData.ExtraEpicChance))
			{
				isEpicCardAvailable += 1;
			}
			else if (chestMetaData.ExtraRareChance > 0 && IsExtraCardAvailable(CardType.Rare, chestMetaData.ExtraRareChance))
			{
				isRareCardAvailable += 1;
			}
			else if(IsExtraCardAvailable(CardType.Gems,3))
			{
				isGemsCardAvailable++;
			}
			// Coins, and any gems won above, are added only for chests other than Legendary and
			// Epic; the coin roll never reaches CoinsMax.
			if (chestType != ChestsType.Legendary && chestType != ChestsType.Epic)
			{
				int coins = UnityEngine.Random.Range (chestMetaData.CoinsMin, chestMetaData.CoinsMax);
				mCard card = new mCard();
				card.Type = CardType.Coins;
				card.CardId = -1;
				card.CardName = "Coins";
				card.NoOfCards = coins;
				cardList.Add(card);

				if(isGemsCardAvailable > 0)
				{
					int gems = UnityEngine.Random.Range(1,5);
					mCard gemsCard = new mCard();
					gemsCard.Type = CardType.Gems;
					gemsCard.CardId = -1;
					gemsCard.CardName = "Gems";
					gemsCard.NoOfCards = gems;
					cardList.Add(gemsCard);
					chestCards--;
				}
			}

			if (isLegendaryCardAvailable > 0 || chestMetaData.GuaranteeLegendary > 0)
			{
				cardList.AddRange(GetCards(CardType.Legendary, roomID, 1, 1));
				chestCards--;
			}

			if (isEpicCardAvailable > 0 || chestMetaData.GuaranteeEpic > 0)
			{
				// An Epic chest spends all remaining kinds on epics, sharing GuaranteeEpic cards
				// among them.
				if(chestType == ChestsType.Epic)
				{
					cardList.AddRange(GetCards(CardType.Epic, roomID, chestCards, chestMetaData.GuaranteeEpic));
				}
				else
				{
					// Two epic kinds need more than tmpCount remaining kinds, a roll under 60 and
					// more than 2 epic cards. For example, GuaranteeEpic 4 with 5 kinds left and a
					// roll of 30 gives two epic kinds sharing 4 cards.
					int tmpCount = 2;

					if(isRareCardAvailable > 0 || chestMetaData.GuaranteeRare > 0)
					{
						tmpCount += 1;
					}

					int random = UnityEngine.Random.Range(0,100);

					isEpicCardAvailable += chestMetaData.GuaranteeEpic;
					
					if (tmpCount < chestCards && random < 60 && isEpicCardAvailable > 2)
					{
						cardList.AddRange(GetCards(CardType.Epic, roomID, 2, isEpicCardAvailable));
						chestCards -= 2;

					}
					else
					{
						cardList.AddRange(GetCards(CardType.Epic, roomID, 1, isEpicCardAvailable));
						chestCards--;
					}
				}
			}

			// Tutorial chests are fixed at 4 cards in total, with 2 rare cards and 2 kinds left to
			// fill.
			if (Singleton<cTutorial>.Instance.isTutorialMode)
			{
				noOfCards = 4;
				isRareCardAvailable = 2;
				chestCards = 2;
			}

			if (isRareCardAvailable > 0 || chestMetaData.GuaranteeRare > 0)
			{
				
				int random = UnityEngine.Random.Range(0,100);
				
				isRareCardAvailable += chestMetaData.GuaranteeRare;
				
				// One roll picks the tier: under 15 gives three rare kinds when more than 4 kinds
				// remain and there are more than 5 rares, and under 55 gives two kinds with more
				// than 2 kinds left and more than 2 rares.
				if (chestCards > 4 && random < 15 && isRareCardAvailable > 5)
				{
					cardList.AddRange(GetCards(CardType.Rare, roomID, 3, isRareCardAvailable));
					chestCards -= 3;
				}
				else if (chestCards > 2 && random < 55 && isRareCardAvailable > 2)
				{
					cardList.AddRange(GetCards(CardType.Rare, roomID, 2, isRareCardAvailable));
					chestCards -= 2;
				}
				else
				{
					cardList.AddRange(GetCards(CardType.Rare, roomID, 1, isRareCardAvailable));
					chestCards--;
				}
			}

			// Coins and gems are amounts, not cards, so only real cards count toward the total.
			int totalSetCards = 0;
			for (int i = 0; i < cardList.Count; ++i)
			{
				if (cardList[i].Type != CardType.Gems && cardList[i].Type != CardType.Coins)
				{
					totalSetCards += cardList[i].NoOfCards;
				}
			}

			int commonCards = noOfCards - totalSetCards;

			// Guarantees at least one common kind; if commonCards is smaller, GetCards raises it
			// to that count.
			if (chestCards < 1)
			{
				chestCards = 1;
			}

			if (chestType != ChestsType.Epic && chestType != ChestsType.Legendary)
			{
				cardList.AddRange(GetCards(CardType.Common, roomID, chestCards, commonCards));
			}
		}
		return ArrangeCardListForChest(cardList);
	}
	
	/// <summary>
	/// Puts coins first and gems second, matching where GetCardsList adds them, then the other
	/// cards in reverse, so commons come before rarer cards.
	/// </summary>
	private List<mCard> ArrangeCardListForChest (List<mCard> cardList)
	{
		List<mCard> tmpCardList = new List<mCard> ();
		if (cardList.Count > 0 && cardList[0].Type == CardType.Coins)
		{
			tmpCardList.Add(cardList[0]);
		}
		if (cardList.Count > 1 && cardList[1].Type == CardType.Gems)
		{
			tmpCardList.Add(cardList[1]);
		}
		for (int i = cardList.Count - 1; i >= 0; --i)
		{
			if (cardList[i].Type != CardType.Coins && cardList[i].Type != CardType.Gems)
			{
				tmpCardList.Add(cardList[i]);
			}
		}

		return tmpCardList;
	}

	/// <summary>
	/// A chance of 0 or less never passes, and 100 or more always does.
	/// </summary>
	private bool IsExtraCardAvailable(CardType type, float extraChance)
	{
		// Whole numbers 0–99, so a chance of 3 passes on 0–2, which is 3 in 100.
		float randomPercentage = UnityEngine.Random.Range (0, 100);

		return extraChance > randomPercentage;
	
	}

	/// <summary>
	/// Reads the singleton directly, so it works without Open, and returns -1 when the type is
	/// missing.
	/// </summary>
	private int GetNumberOfCardsInChest(ChestsType type)
	{
		List<mChestCardInfo> chestsCardInfoList = Singleton<cEconomyReader>.Instance.ChestsCardInfoList;
		for (int i = 0; i < chestsCardInfoList.Count; ++i)
		{
			if(type == chestsCardInfoList[i].Type)
			{
				return chestsCardInfoList[i].CardsCount;
			}
		}
		return -1;
	}

	/// <summary>
	/// Sums only real cards, leaving out coin and gem amounts.
	/// </summary>
	public int GetTotalCardInChest(ChestsType type, int roomID)
	{
		int totalCardCount = 0;

		List<mCard> chestList = GetChestCardList(type, roomID);
		for (int i = 0; i < chestList.Count; ++i)
		{
			if (chestList[i].Type != CardType.Coins && chestList[i].Type != CardType.Gems)
			{
				totalCardCount += chestList[i].NoOfCards;
			}

		}
		return totalCardCount;
	}

	/// <summary>
	/// Like the other per-rarity counts, this inspects its own freshly rolled chest.
	/// </summary>
	public int  GetEpicCardInChest(ChestsType type, int roomID)
	{
		int totalCardCount = 0;
		
		List<mCard> chestList = GetChestCardList(type, roomID);
		for (int i = 0; i < chestList.Count; ++i)
		{
			if (chestList[i].Type == CardType.Epic)
			{
				totalCardCount += chestList[i].NoOfCards;
			}
			
		}
		return totalCardCount;
	}

	public int GetLegendaryCardInChest(ChestsType type, int roomID)
	{
		int totalCardCount = 0;
		
		List<mCard> chestList = GetChestCardList(type, roomID);
		for (int i = 0; i < chestList.Count; ++i)
		{
			if (chestList[i].Type == CardType.Legendary)
			{
				totalCardCount += chestList[i].NoOfCards;
			}
			
		}
		return totalCardCount;
	}

	public int GetRareCardInChest(ChestsType type, int roomID)
	{
		int totalCardCount = 0;
		
		List<mCard> chestList = GetChestCardList(type, roomID);
		for (int i = 0; i < chestList.Count; ++i)
		{
			if (chestList[i].Type == CardType.Rare)
			{
				totalCardCount += chestList[i].NoOfCards;
			}
			
		}
		return totalCardCount;
		
	}

	public int GetCommonCardInChest(ChestsType type, int roomID)
	{
		int totalCardCount = 0;
		
		List<mCard> chestList = GetChestCardList(type, roomID);
		for (int i = 0; i < chestList.Count; ++i)
		{
			if (chestList[i].Type == CardType.Common)
			{
				totalCardCount += chestList[i].NoOfCards;
			}
			
		}
		return totalCardCount;
	}

	public int GetCoinsInChest(ChestsType type, int roomID)
	{
		int totalCoins = 0;
		
		List<mCard> chestList = GetChestCardList(type, roomID);
		for (int i = 0; i < chestList.Count; ++i)
		{
			if (chestList[i].Type == CardType.Coins)
			{
				totalCoins += chestList[i].NoOfCards;
			}
			
		}
		return totalCoins;
	}

	/// <summary>
	/// Both bounds are inclusive.
	/// </summary>
	public bool IsCoinInBetween(ChestsType type, int roomID, int minCoins, int maxCoins)
	{
		int totalCoins = GetCoinsInChest(type, roomID);
		return totalCoins >= minCoins && totalCoins <= maxCoins;
	}

	public int GetGemsCountInChest(ChestsType type, int roomID)
	{
		int totalGems = 0;
		
		List<mCard> chestList = GetChestCardList(type, roomID);
		for (int i = 0; i < chestList.Count; ++i)
		{
			if (chestList[i].Type == CardType.Gems)
			{
				totalGems += chestList[i].NoOfCards;
			}
			
		}
		return totalGems;
	}

	/// <summary>
	/// Both bounds are inclusive; chests that get no gems count as 0.
	/// </summary>
	public bool IsGemsInBetween(ChestsType type, int roomID, int minGems, int maxGems)
	{
		int totalGems = GetGemsCountInChest(type, roomID);
		return totalGems >= minGems && totalGems <= maxGems;
	}
}
