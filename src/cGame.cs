/*
 * Runs a word-board match from loading to result as a singleton. Open subscribes to network events
 * and starts a once-per-second state machine that tracks player and opponent connection states and
 * counts disconnect time. Each event moves gameState through loading, room selection, matchmaking,
 * pre-gameplay, gameplay and game over. When a match is found, coins and trophies are staked and
 * the board is built from a letter string, either generated locally or read from the opponent.
 * Offline matches also start the engine with a letter limit drawn from stored scores. Matches end
 * through GameResult, reached from a timer running out, an opponent-reported result or an opponent
 * disconnect, and a rematch starts only once both players have asked for one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using 
UnityEngine.SceneManagement;
using System;

#region  					 BriroTor Namespaces
using _BriroTor.Core;
#endregion

public class cGame : Singleton<cGame> {

	List < int > serverRoomsPoints;
	List < int > percentageDifference;


	#region Private variables
	GameMode _currentGameMode;
	/// <summary>
	/// Maps card index (1 upward) to the opponent's card level; GetOpponentLevelsDictionary
	/// rebuilds it, offline matches randomize it, and SetWordBoard hands it to the board.
	/// </summary>
	Dictionary < int, int > _opponentCardDictionary;

	/// <summary>
	/// Both states start at None; GameStateMachine reads "player Connected, opponent None" as the
	/// point where loading may complete.
	/// </summary>
	GameConnectionState playerConnectionState = GameConnectionState.None;
	GameConnectionState opponentConnectionState = GameConnectionState.None;

	/// <summary>
	/// Lets StopTimer run only while the timer is on, and lets GameStateMachine restart the timer
	/// once both sides are connected in gameplay.
	/// </summary>
	bool isTimerOn = false;

	/// <summary>
	/// Seconds counted by GameStateMachine while a side is offline; reset when the state machine
	/// starts and in StopGame, preset to 30 for rematches, and raised by GameResume with time spent
	/// in the background.
	/// </summary>
	public int playerDisconnectTime = 0, opponentDisconnectTime = 0;
	Coroutine preGameLoadCoroutine;
	Coroutine gameStateMachineCoroutine;
	/// <summary>
	/// Handle for the 30-second wait started in PlayerGameLoaded; GameStart stops it so the
	/// opponent is not declared gone after the match has begun.
	/// </summary>
	Coroutine waitForOpponentBeforeMatchStartCoroutine;

	cNetwork network;
	/// <summary>
	/// Set by the state machine once the player is connected during Loading; it is one of the three
	/// conditions LoadingCompleted checks.
	/// </summary>
	bool dataLoaded = false;

	/// <summary>
	/// Created in Open, but every helper that uses it also creates it on demand, so board helpers
	/// work even if Open has not run.
	/// </summary>
	cLetterGenerator letterGenerator;
	#endregion

	#region Public variables
	public bool tutorialBoardLoaded = false;

	public bool isOfflineMode = false;
	public bool isMasterClient = false;
	public MatchResult matchResult = MatchResult.None;
	public MatchResultType matchResultType = MatchResultType.None;
	public GameState gameState = GameState.Loading;
	public bool opponentGameLoaded = false;
	#endregion

	cTutorial tutorialInstance;
	public GameType gameType = GameType.Normal;
	public int gameTime;

	public GameConnectionState PlayerConnection { get { return playerConnectionState; } }
	public GameConnectionState OpponentConnection { get { return opponentConnectionState; } }

	#region GameMode
	public GameMode CurrentGameMode {
		get { return this._currentGameMode; }
		set { this._currentGameMode = value; }
	}
	#endregion

	public bool rematchStarted = false;
	
	public bool dialogShown = false;

	/// <summary>
	/// Seconds waited for the opponent before the match starts; reaching 30 ends the wait
	/// coroutine.
	/// </summary>
	int waitforOpponentBeforeMatchStart = 0;

	void DeleteAllData() {
		// Removes every saved PlayerPrefs key, and Save writes the removal to disk at once rather
		// than on quit.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
	}

	#region Game Start GameLevel inside
	/// <summary>
	/// Start the Gameplay aka Current GameLevel
	/// </summary>
	public void StartGame(float startDelay = 0) {
		// Marking the timer on here keeps GameStateMachine from calling StartTimer again while
		// both sides are connected in gameplay.
		isTimerOn = true;
		Singleton<cHud>.Instance.GameStart(startDelay);
	}

	#endregion

	public void Open(){

		// Open must run first: the network, letter generator and tutorial references it sets are
		// used by almost every other method here.
		network = Singleton<cNetwork>.Instance;

		Input.multiTouchEnabled = false;

		letterGenerator = new cLetterGenerator();

		// Photon state changes reach PhotonOpponentStateChanged and PhotonPlayerStateChanged,
		// which turn them into GameConnectionState transitions; the network's start event runs
		// GameStart.
		network.opponentStateChangedEvent.AddListener(PhotonOpponentStateChanged);
		network.playerStateChangedEvent.AddListener(PhotonPlayerStateChanged);
		network.GameStartEvent.AddListener(GameStart);

		// The state machine begins in Loading and calls LoadingCompleted on the first tick where
		// the player is connected and no opponent state is known.
		gameState = GameState.Loading;

		ExecuteGameState();

		tutorialInstance = Singleton<cTutorial>.Instance;

		GameTicker();
	}



	public void GameTicker(){
		StartCoroutine(Tick());
	}

	IEnumerator Tick (){
		// Counts whole seconds since Open into gameTime; only StopAllCoroutines in EndGame ends
		// the loop.
		while (true){
			gameTime++;
			yield return new WaitForSeconds(1f);			
		}
	}

	void InstantiateWordGrid (){
	}
	public void ExecuteGameState (){
		if (gameStateMachineCoroutine != null){
			gameStateMachineCoroutine = null;
		}
		// The handle is kept so LoadingFadeOutAnimationCompleted can stop the machine in tutorial
		// mode.
		gameStateMachineCoroutine = StartCoroutine(GameStateMachine());
	}
	public void Close (){
		network.Close();
	}

	public void CreateOrJoinRoom(int roomId){
		// The stored id is reused later for rematch rooms, the engine letter limit and the engine
		// helper lookup, so all of them use the same room.
		currentSelectedRoomId = roomId;
		network.CreateOrJoinRoom(roomId);
	}

	public void CreateRoomForRematch(string roomName){
		network.CreateRoomForRematch(currentSelectedRoomId, roomName);
	}

	public void RoomJoinedAndWaitingForOpponent(){
		// Has an effect only while matchmaking, so a late room callback in any other state changes
		// nothing.
		if(gameState == GameState.MatchMaking){
			Singleton<cMatchMaking>.Instance.ActivateCloseBtn();
		}
	}

	public void MatchFound(bool isMasterClient, bool isOfflineMode){

        this.isOfflineMode = isOfflineMode;
		this.isMasterClient = isMasterClient;
		// Clears the last match's result and rematch dialog flag before the new match is built.
		matchResult = MatchResult.None;
		dialogShown = false;

		if (isOfflineMode){
			// A tutorial match whose board is not loaded builds a scripted board and returns
			// early, skipping the AI data load, the bet and the matchmaking MatchFound call.
			if (tutorialInstance.isTutorialMode && !tutorialBoardLoaded){
				GenerateTutorialBoard();
				return;
			}
			Singleton<cPlayer>.Instance.LoadAIData();
			// No remote peer reports the computer opponent's state, so it is marked Connected
			// here; GameStateMachine then sees both sides connected.
			opponentConnectionState = GameConnectionState.Connected;
			// Coins and trophies are staked before the board is built, on both the offline and
			// online paths.
			BetCoinsAndTrophies();
			StartSinglePlayerGame();

		} else{
			Singleton<cPlayer>.Instance.LoadOpponentData();
			BetCoinsAndTrophies();
			StartMultiplayerGame(isMasterClient);
		}
		Singleton<cMatchMaking>.Instance.MatchFound();
	}

	public void JoinRoomRequestRecieved(){
		// Rematches are only for online games; offline, the player just sees that the opponent
		// left.
		if(isOfflineMode){
			Singleton<cHud>.Instance.ShowRematchMessage("Opponent Left", true);
            return;
        }

		// The non-master side reads the room name to join, while the master side (Rematch) reads
		// the room name to create.
		string roomName = Singleton<cPlayer>.Instance.GetJoinRoomNameForRematch();

		CloseViewsForRematch();
		InstantiateWordGrid();
		// Presets the disconnect counter to 30 instead of 0; GameStateMachine keeps counting up
		// from this value while the player is offline.
		playerDisconnectTime = 30;
		matchResult = MatchResult.None;
		matchResultType = MatchResultType.None;

		Singleton<cMatchMaking>.Instance.Open();
		// Joining waits until the network is back in the lobby, since the old room must be left
		// first.
		StartCoroutine(WaitForJoinRoom(roomName));
	}

    void CloseViewsForRematch()
    {
        Singleton<cResult>.Instance.CloseForRematch();
    }

    void Rematch()
    {
		// Runs only on the master client, called from CheckForRematch once both players have
		// asked; it creates the new room that the other side joins.
		if (isOfflineMode){
			Singleton<cHud>.Instance.ShowRematchMessage("Opponent Left", true);
            return;
        }

        string roomName = Singleton<cPlayer>.Instance.GetRoomNameForRematch();
		Singleton<cHud>.Instance.ShowRematchMessage("Rematch accepted", true);
		CloseViewsForRematch();
		InstantiateWordGrid();
		playerDisconnectTime = 30;
		matchResult = MatchResult.None;
		matchResultType = MatchResultType.None;

		Singleton<cMatchMaking>.Instance.Open();
		StartCoroutine(WaitForRematch(roomName));
	}

	IEnumerator WaitForRematch(string roomName){
		// Polls every half second with no time limit, and creates the room once on the first tick
		// the player is in the lobby.
		while (true){
			if (network.playerState == kPhoton.PLAYER_STATE.JoinedLobby){
				CreateRoomForRematch(roomName);
				yield break;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	IEnumerator WaitForJoinRoom(string roomName){
		while (true){
			if (network.playerState == kPhoton.PLAYER_STATE.JoinedLobby){
				// Unlike WaitForRematch, which creates the room as soon as the lobby is reached,
				// the joining side pauses 2 more seconds before joining.
				yield return new WaitForSeconds(2);
				network.JoinRoom(currentSelectedRoomId, roomName);
				yield break;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void BetCoinsAndTrophies(){
		// The entry fee comes from the selected room; -1 means stake everything except
		// kGame.kLeaveCoins, so with 500 coins the bet is 500 minus that amount.
		int betCoins = Singleton<cRoomSelection>.Instance.GetSelectedRoom().EntryFee;

		// The tutorial's fixed bet replaces the room fee, but the trophy stake below still comes
		// from the selected room.
		if(tutorialInstance.isTutorialMode){
			betCoins = tutorialInstance.tutorialBetCoins;
		}
		else if (betCoins == -1){
			betCoins = Singleton<cPlayer>.Instance.player.TotalCoins - kGame.kLeaveCoins;
		}
		int betTrophies = Singleton<cRoomSelection>.Instance.GetSelectedRoom().TrophiesLost;
		
		Singleton<cPlayer>.Instance.BetCoinsAndTrophies(betCoins, betTrophies);
	}
	#region MatchMaking
	private void StartMultiplayerGame(bool isPlayerOwnWhite){

		// isPlayerOwnWhite receives isMasterClient from MatchFound, so the master client moves
		// first.
		Singleton<cAnalytics>.Instance.LogEvent("MatchMaking:MatchType:", "RealPlayer");
		Singleton<cAnalytics>.Instance.LogEvent("MatchType:Trophies:", Singleton<cPlayer>.Instance.GetPlayerTrophies() +":"+Singleton<cPlayer>.Instance.opponent.Trophies);
		Singleton<cWordsBoard>.Instance.Open();
		
		// The opponent card dictionary must be filled from the opponent's Photon properties before
		// SetWordBoard, which hands it to the board.
		GetOpponentLevelsDictionary();
		
		// Both players use one board: the master uses its own playerGameString, and the other side
		// uses the opponent's KEY_PLAYER_GAME_STRING property if it is present.
		SetWordBoard(GetMultuplayerGameString());

		Singleton<cWordsBoard>.Instance.IsPlayerTurn = isPlayerOwnWhite;
		
		InitilizeGame();
	}

	private void StartSinglePlayerGame(){

		int playerTrophies = Singleton<cPlayer>.Instance.player.Trophies;

		// Integer Random.Range excludes its upper bound, so the computer opponent gets between
		// playerTrophies and playerTrophies + 19 trophies.
		Singleton<cPlayer>.Instance.opponent.Trophies  = UnityEngine.Random.Range(playerTrophies, playerTrophies + 20);

		Singleton<cAnalytics>.Instance.LogEvent("MatchMaking:MatchType:", "AI");
		Singleton<cAnalytics>.Instance.LogEvent("MatchType:Trophies:", Singleton<cPlayer>.Instance.GetPlayerTrophies() + ":" + Singleton<cPlayer>.Instance.opponent.Trophies);

		// The player's own card levels seed the computer opponent's levels; SetWordBoard
		// randomizes them because the match is offline.
		GetOpponentLevelsDictionary(Singleton<cCards>.Instance.GetPlayerCardsLevel());

		Singleton<cWordsBoard>.Instance.Open();
		Singleton<cWordsBoard>.Instance.IsPlayerTurn = true;
		
		// Uses the string last stored by GenerateBoardLetters or GenerateTutorialBoard; nothing
		// here generates a new one.
		SetWordBoard(playerGameString);
		
		Singleton<cEngine>.Instance.Open();
		
		InitilizeGame();
	}

	private void InitilizeGame(){
		// Opens the HUD with the main game HUD hidden; only the tutorial path shows it straight
		// away.
		Singleton<cHud>.Instance.Open();
		Singleton<cHud>.Instance.HideMainGameHud();
	}

	#endregion
	
	public IEnumerator GameStateMachine(){
		// Each tick runs the internet check, then at most one branch, in this priority: loading
		// done, timer restart, player offline, opponent offline.
		playerDisconnectTime = opponentDisconnectTime = 0;
		while (true){
			// Waits first, so the first check happens one second after the machine starts.
			yield return new WaitForSeconds(1f);

			// With no internet, a Connected player drops to Offline; with internet, a ping
			// refreshes the status for later ticks.
			if(!network.IsInternetAvailable()){
				if (playerConnectionState == GameConnectionState.Connected){
					GamePlayerStateChanged(GameConnectionState.Offline);
				}
			}
			else{
				network.PingGoogleToCheckInternet();
            }

			if (playerConnectionState == GameConnectionState.Connected
			    && opponentConnectionState == GameConnectionState.None){
				
				// The opponent state is still None only before any match, so this is how the
				// initial Loading state completes.
				if (gameState == GameState.Loading){
					dataLoaded = true;
					LoadingCompleted();
				}
			}else if (playerConnectionState == GameConnectionState.Connected
			          && opponentConnectionState == GameConnectionState.Connected){
				// Restarts the timer when both sides are connected again in gameplay, for example
				// after a reconnect stopped it.
				if (!isTimerOn && gameState == GameState.GamePlay){
					StartTimer();
				}

			}
			else if (playerConnectionState == GameConnectionState.Offline){
				// The counter must exceed the threshold, so the player becomes Disconnected on the
				// tick after it equals kGame.ReconnectTimeInGamePlay in gameplay, or
				// kGame.PlayerReconnectTime elsewhere.
				playerDisconnectTime++;
				if (gameState == GameState.GamePlay){
					if (playerDisconnectTime > kGame.ReconnectTimeInGamePlay){
						GamePlayerStateChanged(GameConnectionState.Disconnected);
					}
				}else{
					if (playerDisconnectTime > kGame.PlayerReconnectTime){
						GamePlayerStateChanged(GameConnectionState.Disconnected);
					}
				}
				network.CheckDisconnectTimeOut();
			}
			else if (opponentConnectionState == GameConnectionState.Offline
			         && gameState == GameState.GamePlay){
				// Opponent offline time counts only during gameplay and only while the player is
				// not offline, because the player-offline branch comes first.
				opponentDisconnectTime++;
				if (opponentDisconnectTime > kGame.opponentDisconnectTime){
					GameOpponentStateChanged(GameConnectionState.Disconnected);
				}
			}
		}
	}

	public void LoadMatchMaking(){
		// Sets gameState to MatchMaking before the matchmaking view opens.
		LoadRespectiveGameobject(GameState.MatchMaking);
		InstantiateWordGrid();
	}

	#region Code For Loading
	public void LoadingCompleted(){
		// Needs login done, the state machine's dataLoaded flag, and a loading screen not yet
		// finished, so it runs at most once however many ticks call it.
		if (Singleton<cPlayfabServer>.Instance.loginCompleted &&
		    dataLoaded &&
		    !Singleton<cLoading>.Instance.loadingCompleted){
			// The Photon server timestamp is recorded before the loading screen closes.
			network.photonTime = PhotonNetwork.ServerTimestamp;
			Singleton<cLoading>.Instance.Close();
		}
	}


	public void LoadingFadeOutAnimationCompleted(){
		// Tutorial mode stops the state machine entirely, so connection checks and disconnect
		// timeouts do not run during the tutorial.
		if(tutorialInstance.isTutorialMode){
			tutorialInstance.ExecuteTutorialNextStep();
			gameState = GameState.Tutorial;
			StopCoroutine(gameStateMachineCoroutine);
		}
		else{

			Singleton<cMainHud>.Instance.ActiveMainHud(true);

			// Outside the tutorial, the main HUD opens and gameState becomes RoomSelection.
			LoadRespectiveGameobject(GameState.RoomSelection);
			
			Singleton<cLevelProgression>.Instance.CheckForLevelUp();
		}
	}
	public void PrepareGameInTutorial(){
		// Runs as an offline, non-master match, which takes the tutorial board path in MatchFound.
		MatchFound(false, true);
		network.gameStarted = true;
		tutorialInstance.InitializationInHud();
	}

	public void PrepareSecondBoardInTutorial(){
		LoadMatchMaking();
	}
    #endregion Code For Loading

    public void LoadRespectiveGameobject(GameState gameState){
		// gameState is set before the switch; the market states only change the state and open
		// nothing.
		this.gameState = gameState;
		switch (gameState){
		case GameState.RoomSelection:
			Singleton<cRoomSelection>.Instance.Open();
			break;
		case GameState.MatchMaking:
			Singleton<cMatchMaking>.Instance.Open();
			break;
		case GameState.MainMarket:
			break;
		case GameState.SetsMarket:
			break;
		case GameState.GemsMarket:
			break;
		case GameState.CoinsMarket:
			break;
		case GameState.Chat:
			Singleton<cChat>.Instance.Open();
			break;
		}
	}
	public void GameplayStart(){
		gameState = GameState.GamePlay;
	}
	public void GameStart(){
		// Clears the rematch flags from the previous match so CheckForRematch starts fresh.
		network.playerRematchRequest = false;
        network.opponentRematchRequest = false;
        rematchStarted = false;
        dialogShown = false;
		Singleton<cGame>.Instance.StartGame(kGame.gameStartDelay);
		// Stops the opponent-wait countdown so it cannot award a disconnect win after the start.
		if (waitForOpponentBeforeMatchStartCoroutine != null){
			StopCoroutine(waitForOpponentBeforeMatchStartCoroutine);
			waitForOpponentBeforeMatchStartCoroutine = null;
		}

		if (isOfflineMode) {
			Singleton<cEngine>.Instance.StartEngine();
			// Offline only: the engine's letter limit and helper entry are both indexed by
			// currentSelectedRoomId, which must be a valid key in RoomAIInfo and EngineInfoList.
			int engineMaxLetter = GetEngineMaxLetter(currentSelectedRoomId);
			Singleton<cEngine>.Instance.SetEngineMaxLetter(engineMaxLetter);

			Singleton<cEngine>.Instance.EngineHelper = Singleton<cEconomyReader>.Instance.EngineInfoList[currentSelectedRoomId];
		}
	}

	public void SetGameStateToPreGamePlay() {
		gameState = GameState.PreGamePlay;
	}

	public void PlayerGameLoaded(){
		network.PlayerGameLoaded();
		// Offline games start at once; online games wait for the opponent unless the network
		// already marked the game started, in which case nothing more happens here.
		if (isOfflineMode){
			network.gameStarted = true;
			GameStart();
		} else if (!network.gameStarted){
			//wait for opponent to load
			waitforOpponentBeforeMatchStart = 0;
			waitForOpponentBeforeMatchStartCoroutine = StartCoroutine(WaitForOpponentBeforeMatchStart());
		}
	}

	public IEnumerator WaitForOpponentBeforeMatchStart(){
		// After 30 one-second ticks without GameStart stopping it, the opponent is declared
		// Disconnected; in GamePlay or PreGamePlay that gives the player a disconnect win.
		while (waitforOpponentBeforeMatchStart < 30){
			yield return new WaitForSeconds(1f);
			waitforOpponentBeforeMatchStart++;
		}
		GameOpponentStateChanged(GameConnectionState.Disconnected);
	}
	
	#region Photon Events
	private void PhotonPlayerStateChanged(){
		// Being in the lobby counts as connected; during matchmaking with no rematch pending, the
		// room request is sent again.
		if (network.playerState == kPhoton.PLAYER_STATE.JoinedLobby){
			GamePlayerStateChanged(GameConnectionState.Connected);
			if (gameState == GameState.MatchMaking && 
			    !tutorialInstance.isTutorialMode){
				if (!network.playerRematchRequest &&
			    !network.opponentRematchRequest){
					network.CreateOrJoinRoomSelectedRoom();
				}
			}else if (gameState == GameState.GamePlay
			          || gameState == GameState.PreGamePlay){
				GamePlayerStateChanged(GameConnectionState.Disconnected);
			}
		} else if (network.playerState == kPhoton.PLAYER_STATE.JoinedRoom){
			GamePlayerStateChanged(GameConnectionState.Connected);
		} else if (network.playerState == kPhoton.PLAYER_STATE.Offline){
			// Both Photon Offline and Disconnected become the game-level Offline state; game-level
			// Disconnected comes only from timeouts or a return to the lobby.
			GamePlayerStateChanged(GameConnectionState.Offline);
		} else if (network.playerState == kPhoton.PLAYER_STATE.Disconnected){
			GamePlayerStateChanged(GameConnectionState.Offline);
		}
	}

	public void GamePlayerStateChanged(GameConnectionState playerState){
		// Repeated states are ignored, so each dialog shows or hides once per real transition.
		if (playerState == playerConnectionState){
			return;
		}
		playerConnectionState = playerState;
		if (playerState == GameConnectionState.Connected){
			if (gameState == GameState.GamePlay || gameState == GameState.PreGamePlay){
				Singleton<cHud>.Instance.HideReconnectingDialog();
			}
		} else if (playerState == GameConnectionState.Offline){
			if (gameState == GameState.GamePlay || gameState == GameState.PreGamePlay){
				Singleton<cHud>.Instance.ShowReconnectingDialog(false);
			}
		} else if (playerState == GameConnectionState.Disconnected){
			// In the tutorial the Disconnected state is stored but causes no dialog or timer
			// change.
			if(tutorialInstance.isTutorialMode){
				return;
			}
			if (isTimerOn){
				StopTimer();
			}
			
			// During gameplay only the no-internet dialog shows; elsewhere the network is closed
			// and a dialog offers to reload the GamePlay scene.
			if (gameState == GameState.GamePlay){
				Singleton<cHud>.Instance.ShowNoInternetDialog();
				
			} else{
				Close();
				ShowNoInternetDialog();
			}
		}
	}

	private void PhotonOpponentStateChanged(){
		if (network.opponentState == kPhoton.OPPONENT_STATE.Connected){
			GameOpponentStateChanged(GameConnectionState.Connected);
		} else if (network.opponentState == kPhoton.OPPONENT_STATE.Offline){
			GameOpponentStateChanged(GameConnectionState.Offline);
		} else if (network.opponentState == kPhoton.OPPONENT_STATE.Disconnected){
			GameOpponentStateChanged(GameConnectionState.Disconnected);
		}
	}

	void GameOpponentStateChanged(GameConnectionState opponentState){
		// Repeated states are ignored; LeaveGame calls this with None only to reset the state,
		// which matches no branch below.
		if (opponentState == opponentConnectionState){
			return;
		}
		opponentConnectionState = opponentState;
		if (opponentState == GameConnectionState.Connected){
			if (gameState == GameState.GamePlay || gameState == GameState.PreGamePlay){
				Singleton<cHud>.Instance.HideReconnectingDialog();
			}
		} else if (opponentState == GameConnectionState.Offline){
            
            if (gameState == GameState.GamePlay || gameState == GameState.PreGamePlay){
				Singleton<cHud>.Instance.ShowReconnectingDialog(true);
            }
		} else if (opponentState == GameConnectionState.Disconnected){
            
            if (isTimerOn)
            {
				StopTimer();
            }
            
            // An opponent who disconnects during gameplay or pre-gameplay gives the player a win
            // by disconnect.
            if (gameState == GameState.GamePlay || gameState == GameState.PreGamePlay){
				Singleton<cWordsBoard>.Instance.OpponentLeft();
				GameResult(MatchResult.PlayerWon, MatchResultType.Disconnected);
				
			}

			// During matchmaking the departure is shown as a chat message instead of a result.
			if(gameState == GameState.MatchMaking){
				ReceiveOpponentChatMessage("Opponent Left");
			}
		}
	}
	#endregion

	#region PlayerMove

	public void SendPlayerMove(mPlayerMove playerMove){
		// Online only. Every send carries the full history: after "CAT" for 5 and "DOG" for 7,
		// Word is "CAT,DOG" and PointsString is "5,7".
		if (!isOfflineMode){
			if(PrevMoves.Equals(string.Empty)){
				PrevMoves    = playerMove.Word;
				PrevMovesPoint = playerMove.Points.ToString();
			}
			else{
				PrevMoves    = PrevMoves + "," + playerMove.Word;
				PrevMovesPoint = PrevMovesPoint + "," + playerMove.Points;
			}
			// The caller's move object is overwritten with the cumulative strings before it is
			// sent.
			playerMove.Word    = PrevMoves;
			playerMove.PointsString = PrevMovesPoint;
			Singleton<cNetwork>.Instance.SendPlayerMove(playerMove);
		}
	}

	public string PrevMoves = string.Empty;
	public string PrevMovesPoint = string.Empty;
	public void ReceiveOpponentMove(mPlayerMove opponentMove){
		// The opponent's word is applied to the board first, then both clocks are synced to the
		// sender's remaining times.
		Singleton<cWordsBoard>.Instance.OpponentWord(opponentMove);
		SyncGameTime(opponentMove.TimeLeft);
		SyncTurnTime(opponentMove.TurnTimeLeft);
	}
	#endregion
    
	public void SyncGameTime(int timeLeft){
		Singleton<cHud>.Instance.SyncGlobalTime(timeLeft);
	}

	public void SyncTurnTime(int timeLeft){
		// A turn time of zero or less is ignored, so the HUD keeps its own turn clock.
		if (timeLeft > 0){
			Singleton<cHud>.Instance.SyncTurnTime(timeLeft);

		}
	}
	#region Rematch
	public void SendCancelRematch(){
		network.SendCancelRematch();
	}
	
	public void CancelRematchRequestRecieved(){
		Singleton<cHud>.Instance.ShowRematchMessage("Opponent Left", true);
	}

	public void PlayerRematchRequest(){
		// The local request is recorded and sent before the check, because the opponent may
		// already have asked.
		network.playerGameLoaded = false;
		network.PlayerRematchRequest();

		network.SendPlayerRematchRequest();
		CheckForRematch();
	}
	public void PlayerRematchRequestRecievedStatus(){
		CheckForRematch();
	}

	public void ResetRematchValues(){
		network.playerRematchRequest = false;
		network.opponentRematchRequest = false;
	}

	public void CheckForRematch(){
		// Rematch requests are ignored during matchmaking and gameplay.
		if (gameState == GameState.MatchMaking || gameState == GameState.GamePlay){
			return;
		}

        if (!isOfflineMode &&
		    network.playerRematchCancelStatus != 1){
			// If only the opponent has asked, the rematch prompt and fiend animation are shown
			// once, guarded by dialogShown.
			if (!network.playerRematchRequest &&
			    network.opponentRematchRequest &&
			    !dialogShown && !rematchStarted){
                dialogShown = true;
				Singleton<cHud>.Instance.ShowRematchMessage("Hey! Lets rematch",false);

                Singleton<cResult>.Instance.ForceStopResultFiendsLoop();
                Singleton<cFiendGestures>.Instance.PlayFiendAnimForCatagory(FiendAnimationCatagory.REMATCH_SUCCESS, false);
            }
			// Once both have asked, rematchStarted makes sure only one room transition happens:
			// the master creates the room and the other side joins.
			if (network.playerRematchRequest &&
			    network.opponentRematchRequest && !rematchStarted){
				if (isMasterClient){
                    rematchStarted = true;
					Rematch();
				} else{
					rematchStarted = true;
					JoinRoomRequestRecieved();
				}
			}
		} else{
			// Offline, or when the cancel status is 1, "Opponent Left" shows after one second;
			// each call made before a rematch starts queues another message.
			if(!rematchStarted){
                StartCoroutine(RematchDecisionCoroutine());
            }
		}
	}

	IEnumerator RematchDecisionCoroutine()
    {
		yield return new WaitForSeconds(1);
        Singleton<cHud>.Instance.ShowRematchMessage("Opponent Left",true);
	}
	#endregion

	#region time and time reversal and time taining related code
	public void StopTimer(){
		isTimerOn = false;
		Singleton<cHud>.Instance.StopTimer();
	}

	public void StartTimer(){
		isTimerOn = true;
		Singleton<cHud>.Instance.StartGameTimer();
	}

	public void ShowNoInternetDialog()
    {
        // Pressing Ok reloads the GamePlay scene through SceneLoad.
        Singleton<cCommonDialog>.Instance.Show("No Internet", "Please check your connection", DialogButtonType.Ok, SceneLoad);
    }

    #endregion time and time reversal and time taining related code

    public void SceneLoad()
    {
        SceneManager.LoadScene("GamePlay");
    }

	public void GameResult(MatchResult result, MatchResultType resultType){

		// Disconnect results are dropped in the tutorial, so the tutorial match keeps running.
		if(tutorialInstance.isTutorialMode && resultType == MatchResultType.Disconnected){
			return;
		}

		matchResult = result;
		matchResultType = resultType;

		// GameOver is set before the follow-up steps, so OpponentMatchResult and the state
		// machine's gameplay branches ignore later events.
		gameState = GameState.GameOver;

		SendAnalytics();


		Singleton<cWordsBoard>.Instance.PlayBoardReverseAnimation();

		StopGame();
	}

	void SendAnalytics(){
		// Analytics are sent only for computer matches; AIMatch is cleared after sending, so one
		// result per match is reported and a None result sends nothing.
		if (matchResult == MatchResult.PlayerWon){
			//Send room result
			if (Singleton<cPlayer>.Instance.AIMatch){
				Singleton<cAnalyticsHelper>.Instance.SendBattleRoom(Singleton<cRoomSelection>.Instance.GetRoomName(Singleton<cRoomSelection>.Instance.GetSelectedRoom().ID),
				                                                    Singleton<cPlayer>.Instance.AIMatch,
				                                                    "Win",
				                                                    Singleton<cPlayer>.Instance.GetTrophiesDifferenceString());
				Singleton<cPlayer>.Instance.AIMatch = false;
			}

		} else if (matchResult == MatchResult.PlayerLost){
			//Send room result
			if (Singleton<cPlayer>.Instance.AIMatch){
				Singleton<cAnalyticsHelper>.Instance.SendBattleRoom(Singleton<cRoomSelection>.Instance.GetRoomName(Singleton<cRoomSelection>.Instance.GetSelectedRoom().ID),
				                                                    Singleton<cPlayer>.Instance.AIMatch,
				                                                    "Loss",
				                                                    Singleton<cPlayer>.Instance.GetTrophiesDifferenceString());
				Singleton<cPlayer>.Instance.AIMatch = false;
			}
		} else if (matchResult == MatchResult.Draw){
			//Send room result
			if (Singleton<cPlayer>.Instance.AIMatch){
				Singleton<cAnalyticsHelper>.Instance.SendBattleRoom(Singleton<cRoomSelection>.Instance.GetRoomName(Singleton<cRoomSelection>.Instance.GetSelectedRoom().ID),
				                                                    Singleton<cPlayer>.Instance.AIMatch,
				                                                    "Draw",
				                                                    Singleton<cPlayer>.Instance.GetTrophiesDifferenceString());
				Singleton<cPlayer>.Instance.AIMatch = false;
			}

		}
	}

	//called by game when player loses the game. When player forfaits the game as well
	public void PlayerLostMatchDetection(){
		// The loss is counted first, then trophies computed by the Elo helper from both trophy
		// totals, with false as its flag, are deducted.
		Singleton<cPlayer>.Instance.IncrementGamesLost();
		int trophiesLose =
			Singleton<cEloRating>.Instance.TrophiesCalculate(Singleton<cPlayer>.Instance.player.Trophies,
			                                                 Singleton<cPlayer>.Instance.opponent.Trophies,
			                                                 false);
		Singleton<cPlayer>.Instance.DeductTrophies(trophiesLose);

	}


	public void OpponentMatchResult(int opponentMatchResult, int matchResultType){
		// Only acts during gameplay or pre-gameplay; -1 means no result, and codes 0, 1 and 2 map
		// to PlayerLost, PlayerWon and Draw, while any other code does nothing.
		if (gameState == GameState.GamePlay || gameState == GameState.PreGamePlay){
			if (opponentMatchResult != -1){
				// Type code 3 also plays the opponent-left board effect before the result.
				if (matchResultType == 3){
					Singleton<cWordsBoard>.Instance.OpponentLeft();
				}

				if (opponentMatchResult == 0){
					GameResult(MatchResult.PlayerLost, GetOpponentMatchResultType(matchResultType));

				} else if (opponentMatchResult == 1){
					GameResult(MatchResult.PlayerWon, GetOpponentMatchResultType(matchResultType));
				} else if (opponentMatchResult == 2){
					GameResult(MatchResult.Draw, GetOpponentMatchResultType(matchResultType));
				}
			}
		}
	}

	MatchResultType GetOpponentMatchResultType(int matchResultType){
		// Codes 0, 3 and 4 map to PlayerTimeOver, Disconnected and Hacking; every other code,
		// including 1 and 2, becomes None.
		if (matchResultType == 0){
			return MatchResultType.PlayerTimeOver;
		} else if (matchResultType == 3){
			return MatchResultType.Disconnected;
		} else if (matchResultType == 4){
			return MatchResultType.Hacking;
		} 
		return MatchResultType.None;
	}

	private void StopGame(){

		if (isTimerOn){
			StopTimer();
		}
		// Clears both disconnect counters so the next match starts from zero.
		playerDisconnectTime = opponentDisconnectTime = 0;

	}

	public void EndGame(){
		Singleton<cEngine>.Instance.Close();
		if (isTimerOn){
			StopTimer();
		}
		Singleton<cHud>.Instance.Close(false);
		Singleton<cWordsBoard>.Instance.PlayBoardReverseAnimation();
		// Also stops Tick, the state machine and any rematch or wait coroutine running on this
		// component.
		StopAllCoroutines();
	}

	public void LeaveGame(){
		Singleton<cNetwork>.Instance.LeaveGame();
		DestroyWordGrid();
        isOfflineMode = false;

        isMasterClient = false;
		matchResult = MatchResult.None;
		matchResultType = MatchResultType.None;
		// Sets the opponent state back to None, so the state machine's loading branch can apply
		// again.
		GameOpponentStateChanged(GameConnectionState.None);
	}
	private void DestroyWordGrid(){
	}

	public void SendPlayerChatMessage(string chatMessage){
		// Chat, emoticons and power-ups are sent only in online games; offline calls do nothing.
		if (!isOfflineMode){
			Singleton<cNetwork>.Instance.SendPlayerChatMessage(chatMessage);
		}
	}

	public void ReceiveOpponentChatMessage(string chatMessage){
		Singleton<cHud>.Instance.ShowOpponentChatMessage(chatMessage);
	}

	public void SendPlayerEmoticon(int emoticonId){
		if (!isOfflineMode){
			Singleton<cNetwork>.Instance.SendPlayerEmoticon(emoticonId);
		}
	}
	public void ReceiveOpponentEmoticon(int emoticonId){
		Singleton<cHud>.Instance.ShowOpponentEmoticon(emoticonId);
	}

	public void SendPlayerPowerUp(int powerUp){
		if (!isOfflineMode){
			Singleton<cNetwork>.Instance.SendPlayerPowerUp(powerUp);
		}
	}

	public void ReceiveOpponentPowerUp(int powerUp){
	}

	public void GameResume(){
		if (gameState == GameState.GamePlay){
			// Time the app spent in the background during gameplay counts toward the player's
			// reconnect threshold.
			playerDisconnectTime = playerDisconnectTime + network.timePassedInBackground;
		}
	}

	public void TimeOver(){
		// The player's letter score is stored for later computer matches before the engine closes;
		// the result follows one second later.
		SetMatchInfomationForAI();
		Singleton<cEngine>.Instance.Close();
		StartCoroutine(CalculateGameResult());
	}
	IEnumerator CalculateGameResult(){
		yield return new WaitForSeconds(1);
		MatchResultType resultType = MatchResultType.PlayerTimeOver;
		GameResult(CalculatePoints(resultType), resultType);
	}
	public MatchResult CalculatePoints(MatchResultType resultType){

		MatchResult result = MatchResult.None;

		int playerScore = Singleton<cHud>.Instance.GetPlayerPoints();
		int opponentScore = Singleton<cHud>.Instance.GetOpponentPoints();


		// Compares the HUD scores only: 12 against 12 is a Draw, 15 against 12 is PlayerWon.
		if (playerScore == opponentScore){
			result = MatchResult.Draw;
		} else if (playerScore > opponentScore){
			result = MatchResult.PlayerWon;
		} else{
			result = MatchResult.PlayerLost;
		}
		return result;
	}

	public int currentSelectedRoomId;
	public void LockWordGrid(){
	}

	public void UnLockWordGrid(){
	}


	#region word in board methods

	public void GenerateTutorialBoard(){
		if (letterGenerator == null){
			letterGenerator = new cLetterGenerator();
		}
		// A new board string is generated only in tutorial mode; otherwise the existing
		// playerGameString is used.
		if (Singleton<cTutorial>.Instance.isTutorialMode){
			playerGameString = letterGenerator.GenerateBoardLetters();
		}
		StartTutorialGame();
	}

	void StartTutorialGame(){
		// Like single-player, but with no trophy roll or analytics, and the main game HUD is shown
		// immediately.
		GetOpponentLevelsDictionary(Singleton<cCards>.Instance.GetPlayerCardsLevel());

		Singleton<cWordsBoard>.Instance.Open();
		Singleton<cWordsBoard>.Instance.IsPlayerTurn = true;

		SetWordBoard(playerGameString);

		Singleton<cEngine>.Instance.Open();

		InitilizeGame();

		Singleton<cHud>.Instance.ShowMainGameHud();
	}

	public string GenerateBoardLetters(){
		if (letterGenerator == null){
			letterGenerator = new cLetterGenerator();
		}
		// The string is stored so later single-player and master-client boards use it.
		playerGameString = letterGenerator.GenerateBoardLetters();
		return playerGameString;
	}

	string playerGameString = string.Empty;

	string GetMultuplayerGameString(){
		PhotonPlayer opponentPlayer = Singleton<cNetwork>.Instance.photonRoom.Opponent;
		object gameStringObj = null;
		string opponetGameString = playerGameString;
		// Only the non-master side reads the opponent's string; if the property is missing, it
		// falls back to its own playerGameString.
		if (!isMasterClient && opponentPlayer.customProperties.TryGetValue("KEY_PLAYER_GAME_STRING", out gameStringObj)){
			opponetGameString = gameStringObj.ToString();
		}
		return opponetGameString;
	}

	void GetOpponentLevelsDictionary(string playerCards = null){
		PhotonPlayer opponentPlayer = null;
		if (Singleton<cNetwork>.Instance.photonRoom != null){
			opponentPlayer = Singleton<cNetwork>.Instance.photonRoom.Opponent;
		}
		object levelObj = null;
		object fiendPropObj = null;
		string opponentCardsLevel = string.Empty;
		string opponentFiendProps = string.Empty;
		// An explicit card string (offline and tutorial pass the player's own levels) takes
		// priority over the opponent's Photon property.
		if (playerCards != null){
			opponentCardsLevel = playerCards;
		} else if (opponentPlayer != null){
			if (opponentPlayer.customProperties.TryGetValue("KEY_PLAYER_CARDS_LEVEL_STRING", out levelObj)){
				opponentCardsLevel = levelObj.ToString();
			}
		}

		// Fiend props always come from the opponent if a room exists; otherwise an empty string is
		// passed.
		if (opponentPlayer != null){
			if (opponentPlayer.customProperties.TryGetValue("KEY_PLAYER_FIEND_PROPS", out fiendPropObj)){
				opponentFiendProps = fiendPropObj.ToString();
			}
		}
		Singleton<cPlayer>.Instance.SetOpponentPropData(opponentFiendProps);

		string[] levelsArray = opponentCardsLevel.Split(new [] { ',' });
		_opponentCardDictionary = new Dictionary<int, int>();
		int cardLevel = 0;
		// Index 0 of the split is skipped: "x,3,5" gives {1:3, 2:5}. An empty string gives an
		// empty dictionary, and a non-numeric entry makes int.Parse throw FormatException.
		for (int i = 1; i < levelsArray.Length; i++){
			cardLevel = int.Parse(levelsArray[i]);
			_opponentCardDictionary.Add(i, cardLevel);
		}
	}

    void SetWordBoard(string word)
    {
        if (letterGenerator == null)
        {
            letterGenerator = new cLetterGenerator();
        }
        // Tiles and the possible-word dictionary are both derived from the same string.
        Singleton<cWordsBoard>.Instance.wordsTiles = letterGenerator.GetWordsTiles(word);
        Singleton<cWordsBoard>.Instance.boardWordsDictionary = letterGenerator.GetPossibleWordDictionary(word);

        Singleton<cWordsBoard>.Instance.SetBoardTiles();

        // Offline levels are randomized before the dictionary reaches the board.
        if (isOfflineMode)
        {
            ChangeOpponentCardLevels();
        }

        Singleton<cWordsBoard>.Instance.OpponentCardsLevelDictionary = _opponentCardDictionary;
    }

	public List<int> GetTilesListOfWord (string _word){
        if (letterGenerator == null)
        {
            letterGenerator = new cLetterGenerator();
        }
        return letterGenerator.GetTilesListOfWord(_word);
	}	

	public float GetLetterFrequency (char ch){
		if (letterGenerator == null){
			letterGenerator = new cLetterGenerator();
		}
        return letterGenerator.GetLetterFrequency(ch);
	}

	public int GetWordBonusLengthPoints (string word){
        if (letterGenerator == null)
        {
            letterGenerator = new cLetterGenerator();
        }
        return letterGenerator.GetExtraLengthPoints(word);
    }

    public float GetWordMultiplayer (string word){
		if (letterGenerator == null){
			letterGenerator = new cLetterGenerator();
		}
		return letterGenerator.GetScoreMultiplayer(word);
    }

	public int GetLetterPoints(string word){
		if (letterGenerator == null){
			letterGenerator = new cLetterGenerator();
		}
		return letterGenerator.GetLettersPoints(word);
    }

	public int GetOpponentWordPoints(string word){
		if (letterGenerator == null){
			letterGenerator = new cLetterGenerator();
		}
		return letterGenerator.GetOpponentWordPoints(word);
    }

	void ChangeOpponentCardLevels(){
		int length = _opponentCardDictionary.Count;
		int probabilityToChangeLevel = 0;
		int cardLevel = 0;
		// Needs keys 1 to 26 here and 27 to 45 in the methods it calls. The roll is 0 to 99, and
		// conditions fall through: a roll of 90 at level 10 fails the +1 and +2 tests and gives 10
		// - 2 = 8.
		for (int i = 1; i <= 26; i++){
			probabilityToChangeLevel = UnityEngine.Random.Range(0, 100);
			cardLevel = _opponentCardDictionary[i];
			if (probabilityToChangeLevel > 85 && cardLevel < 10){
				_opponentCardDictionary[i] = cardLevel + 1;
			}else if(probabilityToChangeLevel > 75 && cardLevel < 9){
				_opponentCardDictionary[i] = cardLevel + 2;
			}else if(probabilityToChangeLevel > 65 && cardLevel > 3){
				_opponentCardDictionary[i] = cardLevel - 2;
			}else if (probabilityToChangeLevel > 50 && cardLevel > 2){
				_opponentCardDictionary[i] = cardLevel - 1;
			} else{
				_opponentCardDictionary[i] = cardLevel;
			}
		}
		
		SetEpicCardLevelForOpponent();
		SetLegenaryCardLevelForOpponent();
	}
	#region epic cards

	void SetEpicCardLevelForOpponent(){
		List < int > cardList = new List < int >();
		// Shuffles levels among cards 27 to 39 only, so the same set of levels is kept for those
		// cards.
		for (int i = 27; i < 40; i++){ //27 to 39 are epic cards
			cardList.Add(_opponentCardDictionary[i]);
		}
		cardList = RandomizeList(cardList);
		for (int i = 27; i < 40; i++){
			_opponentCardDictionary[i] = cardList[i - 27];
		}
	}

	#region Legenary Cards

	void SetLegenaryCardLevelForOpponent(){
		List<int> cardList = new List<int>();

		// After shuffling cards 40 to 45, if card 40 or 41 is above level 1, any of cards 42 to 45
		// below level 2 take its level.
		for (int i = 40; i <= 45; i++){
			cardList.Add(_opponentCardDictionary[i]);
		}
		cardList = RandomizeList(cardList);

		for (int i = 40; i <= 45; i++){
			_opponentCardDictionary[i] = cardList[i - 40];
		}

		if (_opponentCardDictionary[40] > 1){
			SwapLegenaryCard(_opponentCardDictionary[40]);
		}
		if (_opponentCardDictionary[41] > 1){
			SwapLegenaryCard(_opponentCardDictionary[41]);
		}
		

	}

	void SwapLegenaryCard(int level){
		for (int i = 40; i <= 45; i++){
			// Example: with 40=3, 41=0 and 42=1, card 42 becomes 3, and cards 43 to 45 also become
			// 3 if they are below 2.
			if (i != 40 && i != 41){
				if (_opponentCardDictionary[i] < 2){
					_opponentCardDictionary[i] = level;
				}
			}
		}
	}
	#endregion
	int GetPlayersCardCount(CardType type){
		return Singleton<cCards>.Instance.GetCards(type).Count;
	}
	List<int> RandomizeList(List<int> cardList){
		int randomIndex = 0, temp = 0;
		// Swaps each position with a random index from the whole list; the list is changed in
		// place and the same object is returned.
		for (int i = 0; i < cardList.Count; i++){
			randomIndex = UnityEngine.Random.Range(0, cardList.Count);
			temp = cardList[randomIndex];
			cardList[randomIndex] = cardList[i];
			cardList[i] = temp;
		}
		return cardList;
	}
	#endregion
	void SetMatchInfomationForAI(){

		int playerScore = 0;
		Dictionary < string, int > words = Singleton<cWordsBoard>.Instance.createdWordsList;
		// The score is the total letter count of all created words in both lists: "CAT" and
		// "HOUSE" give 8.
		foreach (var wordPair in words){
			playerScore += wordPair.Key.Length;
		}
		
		words = Singleton<cWordsBoard>.Instance.createdWordsListBlitzMode;
		foreach (var wordPair in words){
			playerScore += wordPair.Key.Length;
		}

		Singleton<cMasterPrefs>.Instance.UpdatePlayerScore(playerScore);
        Debug.Log("Score Updated :: " + playerScore);
	}


	/// <summary>
	/// Picks how many letters the computer opponent may use, from at least 5 stored player scores.
	/// For scores 4, 6, 8, 5, 7 the max is 8 and the integer average 30 / 5 = 6; if 6 &gt;= MinimumLetters and 8 &gt; MaximumLetters, the result
	/// is 6 or 7 times Multiplier, truncated. The integer Random.Range excludes its upper bound.
	/// </summary>
	int GetEngineMaxLetter(int roomID){
		//based on global information
		mRoomAIInfo roomAiInfo = Singleton<cEconomyReader>.Instance.RoomAIInfo[roomID];

		List<int> playerLettersScore = Singleton<cMasterPrefs>.Instance.PlayerLetterScore;
		// With fewer than five stored scores, the room's default range is used.
		if (playerLettersScore.Count >= 5){
			int max, average;
			int total = 0;

			//initializate
			int firstScore = playerLettersScore[0];
			total = firstScore;
			average = firstScore;
			max = firstScore;

			for (int i = 1; i < playerLettersScore.Count; i++){
				if (playerLettersScore[i] > max){
					max = playerLettersScore[i];
				}
				total += playerLettersScore[i];
			}
			// Integer division truncates the average.
			average = total / playerLettersScore.Count;
			if (average >= roomAiInfo.MinimumLetters && max > roomAiInfo.MaximumLetters){
				return (int)(UnityEngine.Random.Range(average, max) * roomAiInfo.Multiplier);
			}
		}
		// Fallback when there are too few scores or the average and max test fails; integer
		// Random.Range never returns MaximumLetters itself.
		return UnityEngine.Random.Range(roomAiInfo.MinimumLetters, roomAiInfo.MaximumLetters);
	}
	#endregion
}
