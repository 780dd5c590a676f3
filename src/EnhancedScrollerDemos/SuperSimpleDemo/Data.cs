namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    /// <summary>
    /// This is our example data that we'll use to populate the cells.
    /// </summary>
    public class Data
    {
		/// <summary>
		/// Only the field matching the scroller's list type is set. The others stay null.
		/// </summary>
		public mLeaderboard		leaderBoardData ;
		public mRoom			roomSelectionData ;
		public mWordStat		wordStatData ;
		public mBattleLog		battleLogData;

    }
}
