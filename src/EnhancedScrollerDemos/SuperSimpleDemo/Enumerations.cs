/*
 * Enumerations shared across the game: game states, the two play modes, scroller list kinds and
 * dialog button kinds. All sit in the global namespace except ScrollTypes.
 */
using UnityEngine;

public enum GameState
{
	None,
	Loading,
	RoomSelection,
	MatchMaking,
	PreGamePlay,
	MainMarket,
	Chat,
	Market,
	SetsMarket,
	GemsMarket,
	CoinsMarket,
	GamePlay,
	GameOver,
	Tutorial,
	Result,
	Cards,
	FiendsMarket,
	Social,
}

public enum GameMode
{
    TurnBase,
    BlitzMode,
}

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
	public enum ScrollTypes
	{
		/// <summary>
		/// Leaderboard starts at 1, so the rest run 2 to 5 and default(ScrollTypes), value 0,
		/// matches no name.
		/// </summary>
		Leaderboard = 1,
		RoomSelection,
		ResultAllWords,
		ResultUsedWords,
        BattleLogs, 
	}
}

public enum DialogButtonType 
{
	None,
	Ok,
	Retry,
	Confirmation
}
