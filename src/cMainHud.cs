/*
 * Forwards main HUD requests to a cMainHudView that Open creates, and moves the game between its
 * top-level sections: cards, fiends market, social, room selection and market. Open must run
 * first; some forwarding methods skip the call while the view is null, and the others would fail
 * on it. Each Select method first marks its button in the view. If the game is not already in that
 * section, it then closes or animates away the current one, writes the new value into the shared
 * cGame.gameState, and opens the target. That gameState field is the single record of which
 * section is current.
 */
using UnityEngine;
using UnityEngine.UI;


public class cMainHud : Singleton<cMainHud>
{
	// View
	cMainHudView mainHudView;

	// Game state
	cGame gameInstance;

	// The Open
	// The open of the class
	public void Open()
	{
		// Cached so the Select methods can read and overwrite gameState on the same shared cGame
		// object.
		gameInstance = Singleton<cGame>.Instance;
		// Each call builds a fresh view and replaces the field's reference to any earlier one.
		mainHudView = new cMainHudView();
		mainHudView.Open();
	}
	

	public void ActiveMainHud(bool playActiveAnim = true)
	{
		mainHudView.ActiveMainHud(playActiveAnim);
	}


	public void DeavtiveMainHud()
	{
		mainHudView.DeavtiveMainHud();
	}

	public void UpdateUserData()
	{
		// Reloads the user values into the view, which needs the view to exist.
		mainHudView.LoadData();
	}

	public void UpdateLevelNumber()
	{
		mainHudView.UpdateLevelNumber();
	}

	public void UpdateXPBar()
	{
		// Does nothing if Open has not yet run.
		if (mainHudView != null)
		{
			mainHudView.UpdateXPBar(-1);
		}
	}

	public void AddCoinsAnimation(int coins, float time, float startDelay = 0.0f)
	{
		mainHudView.AddCoinsAnimation(coins, time, startDelay);
	}

	public void AddGemsAnimation(int gems, float time, float startDelay = 0.0f)
	{
		mainHudView.AddGemsAnimation(gems, time, startDelay);
	}

	public void AddXPAnimation(int xp, float time, float startDelay = 0.0f)
	{
		mainHudView.AddXPAnimation(xp, time, startDelay);
	}

	public void DeductCoinsAnimation(int coins, float time, float startDelay = 0.0f)
	{
		mainHudView.DeductCoinsAnimation(coins, time, startDelay);
	}
	
	public void DeductGemsAnimation(int gems, float time, float startDelay = 0.0f)
	{
		mainHudView.DeductGemsAnimation(gems, time, startDelay);
	}


	public void SetActiveHeaderAndFooter(bool enable)
	{
		if (mainHudView != null)
		{
			mainHudView.SetActiveHeaderAndFooter(enable);
		}
	}


	public void PlayXpIncreaseAnim()
	{
		if (mainHudView != null)
		{
			mainHudView.PlayXpIncreaseAnim();
		}
	}


	/// <summary>
	/// The close
	/// Close the class
	/// </summary>
	public void Close()
	{
		// Has no null guard, so Open must have run first.
		mainHudView.Close();
	}



	public void SelectCardsButton()
	{
		mainHudView.SelectCardsButton();

		// Choosing the section already shown only updates the button highlight; nothing is closed
		// or reopened.
		if (gameInstance.gameState != GameState.Cards)
		{
			// Deactivate the current section
			switch (gameInstance.gameState)
			{
			case GameState.Market:
				Singleton<cMarket>.Instance.Close();
				break;
			case GameState.FiendsMarket:
				Singleton<cFiendsMarket>.Instance.Close();
				break;
			case GameState.RoomSelection:
				// Only this switch passes true to AnimateAndDeactivate; the fiends market, social
				// and shop switches pass false.
				Singleton<cRoomSelection>.Instance.AnimateAndDeactivate(true);
				break;
			case GameState.Social:
				Singleton<cSocial>.Instance.Close();
				break;
			// Any other state closes nothing before the switch.
			default:
				break;
			}

			// The state is written before Open is called, so cCards.Open already sees
			// GameState.Cards.
			gameInstance.gameState = GameState.Cards;

			Singleton<cCards>.Instance.Open(true);
		}
	}


	public void SelectFiendsMarket()
	{
		mainHudView.SelectFiendMarketButton();
		if (gameInstance.gameState != GameState.FiendsMarket)
		{
			// Deactivate the current section
			switch (gameInstance.gameState)
			{
			case GameState.Market:
				Singleton<cMarket>.Instance.Close();
				break;
			case GameState.RoomSelection:
				Singleton<cRoomSelection>.Instance.AnimateAndDeactivate(false);
				break;
			case GameState.Cards:
				Singleton<cCards>.Instance.Close();
				break;
			case GameState.Social:
				Singleton<cSocial>.Instance.Close();
				break;
			default:
				break;
			}

			gameInstance.gameState = GameState.FiendsMarket;
			
			Singleton<cFiendsMarket>.Instance.Open();
		}
	}

	public void SelectFacebookFriendsButton()
	{
		mainHudView.SelectFacebookFriendsButton();
		if (gameInstance.gameState != GameState.Social)
		{
			// Deactivate the current section
			switch (gameInstance.gameState)
			{
			case GameState.Market:
				Singleton<cMarket>.Instance.Close();
				break;
			case GameState.RoomSelection:
				Singleton<cRoomSelection>.Instance.AnimateAndDeactivate(false);
				break;
			case GameState.Cards:
				Singleton<cCards>.Instance.Close();
				break;
			case GameState.FiendsMarket:
				Singleton<cFiendsMarket>.Instance.Close();
				break;
			default:
				break;
			}

			gameInstance.gameState = GameState.Social;
			
			Singleton<cSocial>.Instance.Open();
		}
	}

	public void SelectHomeButton()
	{
		mainHudView.SelectHomeButton();
		if (gameInstance.gameState != GameState.RoomSelection)
		{
			// Room selection is reactivated here instead of opened. The flag is true when leaving
			// Cards or FiendsMarket and false when leaving Market or Social. Leaving Cards starts
			// the room animation before closing cards, while the other cases close their section
			// first.
			switch (gameInstance.gameState)
			{
			case GameState.Market:
				Singleton<cMarket>.Instance.Close();
				Singleton<cRoomSelection>.Instance.AnimateAndActivate(false);
				break;
			case GameState.Cards:
				Singleton<cRoomSelection>.Instance.AnimateAndActivate(true);
				Singleton<cCards>.Instance.Close();
				break;
			case GameState.FiendsMarket:
				Singleton<cFiendsMarket>.Instance.Close();
				Singleton<cRoomSelection>.Instance.AnimateAndActivate(true);
				break;
			case GameState.Social:
				Singleton<cSocial>.Instance.Close();
				Singleton<cRoomSelection>.Instance.AnimateAndActivate(false);
				break;
			default:
				break;
			}

			// Written after the switch, so the section being closed still sees its own state.
			gameInstance.gameState = GameState.RoomSelection;
		}
	}



	/// <summary>
	/// MarketType.None is the default, so a plain call opens the market without a requested type.
	/// </summary>
	public void SelectShopButton(MarketType marketType = MarketType.None)
	{
		mainHudView.SelectShopButton();

		if (gameInstance.gameState != GameState.Market)
		{
			// Deactivate the current section
			switch (gameInstance.gameState)
			{
			case GameState.Cards:
				cCards.Instance.Close();
				break;
			case GameState.RoomSelection:
				Singleton<cRoomSelection>.Instance.AnimateAndDeactivate(false);
				break;
			case GameState.FiendsMarket:
				cFiendsMarket.Instance.Close();
				break;
			case GameState.Social:
				Singleton<cSocial>.Instance.Close();
				break;
			default:
				break;
			}

			gameInstance.gameState = GameState.Market;
			
			// For example, SelectShopButton(MarketType.Gems) called from the cards section closes
			// cCards, sets Market and opens the market with Gems.
			Singleton<cMarket>.Instance.Open(marketType);
		}
		else if (marketType == MarketType.Gems
		         || marketType == MarketType.Coins)
		{
			// Reached only when the market is already open. Gems or Coins snap it to that type,
			// while None or any other type leaves it unchanged.
			Singleton<cMarket>.Instance.SnapMarketToType(marketType);
		}
	}


	public void SetBlockerActive(bool enabled)
	{
		if (mainHudView != null)
		{
			mainHudView.SetBlockerActive(enabled);
		}
	}
	

	public void SetShopNotificationEnable(bool enable)
	{
		if (mainHudView != null)
		{
			mainHudView.SetShopNotificationEnable(enable);
		}
	}
	

	public void ShowXpInfoDialog()
	{
		if (mainHudView != null)
		{
			mainHudView.ShowXpInfoDialog();
		}
	}
	
	public void ShowCoinInfoDialog()
	{
		if (mainHudView != null)
		{
			mainHudView.ShowCoinInfoDialog();
		}
	}
	
	public void ShowGemsInfoDialog()
	{
		if (mainHudView != null)
		{
			mainHudView.ShowGemsInfoDialog();
		}
	}


	public void ShowReward(int rewardValue, bool isCoinsReward, string rewardText, float speed = 0.07f, bool moveToHudNotAvatar = true, bool doPlayAnimation = true)
	{
		// Has no null guard, so Open must have run first.
		mainHudView.ShowReward(rewardValue, isCoinsReward, rewardText, speed, moveToHudNotAvatar, doPlayAnimation);
	}
}
