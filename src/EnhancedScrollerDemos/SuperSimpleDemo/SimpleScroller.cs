using System;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using System.Linq ;

namespace EnhancedScrollerDemos.SuperSimpleDemo
{
    /// <summary>
    /// This is our scroller view controller. It will act as the delegate
    /// for our scroller. It will also setup and manage our data.
    /// </summary>
    public class SimpleScroller : MonoBehaviour, IEnhancedScrollerDelegate
    {
        // note that I used the SmallList here instead of the usual List object.
        // This special class is used to define data objects that will not produce any GC in the scroller.
        // The data can be used when there are a known number of elements being added to the list.
        private SmallList<Data> _data ;

        public EnhancedUI.EnhancedScroller.EnhancedScroller scroller;
		/// <summary>
		/// This selects which singleton list is loaded and how CellView fills each row.
		/// </summary>
		public ScrollTypes	   listType;
		/// <summary>
		/// The prefab must carry CellView and the row component for listType, because CellView
		/// fetches that component with GetComponent.
		/// </summary>
		public EnhancedUI.EnhancedScroller.EnhancedScrollerCellView cellViewPrefab;


        #region MonoBehaviour Functions

        /// <summary>
        /// The delegate has to be assigned before LoadLargeData, because ReloadData asks the
        /// delegate for cell counts and views.
        /// </summary>
        void Start()
        {
            // tell the scroller that this script will be its delegate
            this.scroller.Delegate = this;

            LoadLargeData();
        }

		public void LoadLargeData()
		{
			// A new list on every call drops the rows from any earlier load.
			_data = new SmallList<Data>();
			switch (listType)
			{
			case ScrollTypes.Leaderboard:
				for (var i = 0; i < Singleton<cLeaderboard>.Instance.leaderboardList.Count; i++)
				{
					_data.Add(new Data{ leaderBoardData =  Singleton<cLeaderboard>.Instance.leaderboardList[i] });
				}
				break;
			// Room selection adds no rows, so that list shows zero cells.
			case ScrollTypes.RoomSelection:
				break;
			case ScrollTypes.ResultUsedWords:
				var eachResultitem = Singleton<cResult>.Instance ;
				for (var i = 0; i < eachResultitem.usedWordsList.Count; i++)
				{
					_data.Add(new Data{ wordStatData = eachResultitem.usedWordsList[i] });
				}
				// The blank padding row is appended only when there are words. An empty list stays
				// at zero cells instead of showing one blank row.
				if (eachResultitem.usedWordsList.Count > 0) {
					var emptyData = new mWordStat ();
					emptyData.Word = string.Empty;
					_data.Add (new Data{ wordStatData = emptyData });
				}
				break;
			case ScrollTypes.ResultAllWords:
				var eachResultget = Singleton<cResult>.Instance ;
				for (var i = 0; i < eachResultget.allWordsList.Count; i++)
				{
					_data.Add(new Data{ wordStatData = eachResultget.allWordsList[i] });
				}
				if (eachResultget.allWordsList.Count > 0) {
					var emptyData = new mWordStat ();
					emptyData.Word = string.Empty;
					_data.Add (new Data{ wordStatData = emptyData });
				}
				break;
			case ScrollTypes.BattleLogs:
				cBattleLogs battleLogResult = Singleton<cBattleLogs>.Instance ;
				// Battle logs get their blank row first rather than last. For 3 logs there are 4
				// cells, and index 0 is hidden by CellView.
				if (battleLogResult.battleLogsList.Count > 0) {
					var emptyData = new mBattleLog ();
					emptyData.PlayerName = string.Empty;
					_data.Add (new Data{ battleLogData = emptyData });
				}
				for (var i = 0; i < battleLogResult.battleLogsList.Count; i++)
				{
					_data.Add(new Data{ battleLogData = battleLogResult.battleLogsList[i] });
				}
				break;
			default:
				break;
			}
			// tell the scroller to reload now that we have the data
			this.scroller.ReloadData(scrollerOffset: 0);
		}

        /// <summary>
        /// This clears the data and reloads the scroller
        /// </summary>
        private void LoadSmallData()
        {
            // create an empty data list
            _data = new SmallList<Data>();

            // tell the scroller to reload now that we have the data
            this.scroller.ReloadData(scrollerOffset: 0);
        }

        #endregion

        #region UI Events

        public void LoadLargeDataButton_OnClick()
        {
            LoadLargeData();
        }

        /// <summary>
        /// This clears the list, so the scroller reloads with zero cells.
        /// </summary>
        public void LoadSmallDataButton_OnClick()
        {
            LoadSmallData();
        }
        #endregion
        #region EnhancedScroller Handlers

        /// <summary>
        /// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
        /// </summary>
        /// <param name="scroller">The scroller that is requesting the data size</param>
        /// <returns>The number of cells</returns>
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // in this example, we just pass the number of our data elements
            return _data.Count;
        }

        /// <summary>
        /// This tells the scroller what the size of a given cell will be. Cells can have different sizes, but cells in the same
        /// line (horizontal or vertical) will all share the same cell size (width if vertical, height if horizontal).
        /// </summary>
        /// <param name="scroller">The scroller requesting the cell size</param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
        /// <returns>The size of the cell</returns>
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // in this example, even numbered cells are 30 pixels tall, odd numbered cells are 100 pixels tall
            return dataIndex % 2 == 0 ? 30f : 100f;
        }

        /// <summary>
        /// Gets the cell to be displayed. You can have numerous cell types, allowing variety in your list.
        /// Some examples of this would be headers, footers, and other grouping cells.
        /// </summary>
        /// <param name="scroller">The scroller requesting the cell </param>
        /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
        /// <param name="cellIndex">The index of the list. This will likely be different from the dataIndex if the scroller is looping</param>
        /// <returns>The cell for the scroller to use</returns>
        /// <remarks>
        /// Note that ALL of the arguments to GetCellView are required. If you need custom parameters, assign them to
        /// the cell when you set the data in SetData below.
        /// </remarks>
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            // first, we get a cell from the scroller by passing a prefab.
            // if the scroller finds one it can recycle it will do so, otherwise
            // it will create a new cell.
            CellView cellView = scroller.GetCellView(cellViewPrefab) as CellView;
			// dataIndex is used rather than cellIndex, so the name matches the row in _data even
			// when the scroller loops.
			cellView.name = "Cell " + dataIndex.ToString();
            // set the name of the game object to the cell's data index.
            // this is optional, but it helps up debug the objects in 
            // the scene hierarchy.

            // in this example, we just pass the data to our cell's SetData method
            // you will have more complex cells, so you can customize with a more specific
            // SetData method that takes parameters (as an example)
            cellView.SetData(_data[dataIndex], listType);

            // return the cell to the scroller
            return cellView;
        }
        #endregion
    }
}
