/*
 * Drives the on-screen 4x4 letter board of a word game: it builds the view, flips the tiles in,
 * raises and recolours tiles as a word is picked, draws arrows between picks with a row of small
 * letter copies, replays opponent words, flies point labels to the HUD, drops the tiles at the end
 * and runs the tutorial hand hints. Open must run first, because it creates the view and collects
 * the tiles and the 16 per-cell tween slots that the selection, colouring and animation members
 * index. Selection state is spread over selectedIndexes, arrowsList, selectedWordTiles and the
 * selectingWord text, which SelectCell and UnselectCell grow and shrink together. Cell indexes are
 * zero-based here, while the tile lists from cGame's GetTilesListOfWord are one-based and are
 * reduced by one wherever they are used.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Not a MonoBehaviour, so every coroutine below is started on the cWordsBoard singleton, and timed
/// steps that may need cancelling are kept as DOTween sequences in fields.
/// </summary>
public class cWordsBoardView{
	/// <summary>
	/// Set in Open and set to null in Close, so members that read it depend on being called between
	/// the two.
	/// </summary>
	rWordsBoard wordBoardRefs ;
	cWordsBoard wordBoardInstance ;
	GameObject wordBoard;
	
	/// <summary>
	/// Each popup keeps its running sequence so that a new popup can kill the previous one before
	/// resetting position and alpha.
	/// </summary>
	Sequence floatingTextSeq;
	Sequence opponentLeftSeq;
	/// <summary>
	/// Zero-based cells currently raised, in the order picked; CreateSelectedArrow reads its last
	/// two entries to place the newest arrow.
	/// </summary>
	List<int> selectedIndexes = new List<int>();
	/// <summary>
	/// Zero-based cells of the tutorial word, grown one entry at a time so
	/// CreateSelectedArrowForTutorial can link the last two.
	/// </summary>
	List<int> tutorialArrowIndex = new List<int>();
	/// <summary>
	/// Cells tinted by a result colour; the no-argument ChangeCellsColor restores them at the next
	/// selection and empties the list. Entries are added without a check, so a cell can appear
	/// twice.
	/// </summary>
	List<int> coloredIndexes = new List<int>();
	
	List<KeyValuePair<Color32,Color32>> bgColors;
	
	/// <summary>
	/// The same index is used into this array and into wordBoardRefs.lettersGrid, so both must list
	/// the cells in the same order.
	/// </summary>
	rWordTile[] wordTiles;

	/// <summary>
	/// Small letter copies shown for the word being built, one per pick in pick order;
	/// RearrangeCells spaces them around the container's centre.
	/// </summary>
	List<rWordTile> selectedWordTiles;
	/// <summary>
	/// Copies made by translateCell that fly from the board into the word row after a word is
	/// finished; DeleteAllAnimatedCells destroys them.
	/// </summary>
	List<rWordTile> animatedWordTiles;

	/// <summary>
	/// One tween slot per cell; a cell's old sequence is killed and replaced before it gets a new
	/// highlight, so two tweens never drive the same cell's scale.
	/// </summary>
	List<Sequence> lettersSequences = new List<Sequence>(16);

	/// <summary>
	/// Parent objects of the cells grouped by row: lettersGrid 0-3, 4-7, 8-11 and 12-15.
	/// RotateBoard replaces these lists with the board's columns.
	/// </summary>
	List<GameObject> Row1 = new List<GameObject>();
	List<GameObject> Row2 = new List<GameObject>();
	List<GameObject> Row3 = new List<GameObject>();
	List<GameObject> Row4 = new List<GameObject>();

	/// <summary>
	/// Arrows between consecutive picks; with n picks it normally holds n-1 arrows, and
	/// UnselectCell removes the newest one.
	/// </summary>
	List<GameObject> arrowsList = new List<GameObject>(); //Arrow
	List<GameObject> arrowListTutorial = new List<GameObject>(); //Arrow

	/// <summary>
	/// Parent transform of each word tile, in wordTiles order, recorded once in InitializeLists.
	/// </summary>
	List<Transform> tileParents = new List<Transform>();
	/// <summary>
	/// Guard for SpinBoard; it is cleared before RotateBoard runs and set again at its end, so a
	/// second SpinBoard reached during a rotation returns at once.
	/// </summary>
	bool shouldShuffle = true;
	/// <summary>
	/// Delayed cleanup scheduled by AnimateWords; killing it cancels the deletion of the copy rows.
	/// </summary>
	Sequence cellsSequence;
	/// <summary>
	/// Looping tutorial hand tween; it loops forever, so it has to be killed before a new one is
	/// built or the hand is hidden.
	/// </summary>
	Sequence handSequence;
	/// <summary>
	/// Handles of translateCell coroutines started by AnimateWords; the list is only emptied in
	/// stopCoroutine, so it keeps growing across words until that runs.
	/// </summary>
	List<Coroutine> coroutineObjects;
	
	/// <summary>
	/// Only its y is read, by ChangeWordBoard, as the board's resting height on the player's turn.
	/// </summary>
	Vector3 boardPosition = Vector3.zero;
	
	/// <summary>
	/// Local positions of the four parents in each row, captured once before any rotation;
	/// UpdatePositions puts rotated objects back onto these fixed slots.
	/// </summary>
	List<Vector3> pos1;
	List<Vector3> pos2;
	List<Vector3> pos3;
	List<Vector3> pos4;
	
	cGameAudio gameAudioRefs;
	
	/// <summary>
	/// Horizontal step between neighbouring letter copies, set in InitializeData.
	/// </summary>
	float xOffset;
	
	/// <summary>
	/// Index into tutorialWords of the word the player must make next; reaching tutorialWords.Count
	/// ends the tutorial word stage.
	/// </summary>
	int tutorialIndex;
	
	cTutorial tutorialInstance;

	List<string> tutorialWords;

	//AnimateOpponentWords
	List<int> previousWordTilesList = new List<int>();
	/// <summary>
	/// One-based cell numbers of the opponent word being replayed, as returned by
	/// GetTilesListOfWord.
	/// </summary>
	List<int> currentWordTiles = new List<int>();
	/// <summary>
	/// Set when a replay has finished selecting its cells; UnselectPreviousWord does nothing until
	/// it is set, so a replay still in progress is not torn down.
	/// </summary>
	bool isAnimationComplete;
	
	public cWordsBoardView() {
	}
	
	/// <summary>
	/// Data must be initialised before the view is built, and InitializeLists needs both
	/// wordBoardRefs and wordTiles, so it runs last.
	/// </summary>
	public void Open()
	{
		LoadColors();
		InitializeData();
		
		wordBoardInstance = Singleton<cWordsBoard>.Instance;
		
		wordBoard = Singleton<cViewStack>.Instance.CreateView("WordsBoard",wordBoardInstance.Close,ViewScreenType.Dialog,Layer.Lower,false);
		wordBoard.transform.localScale = new Vector3(1,1,1);
		// The view is created hidden; ActivateWordBoard shows it.
		wordBoard.SetActive(false);
		wordBoardRefs = wordBoard.GetComponent<rWordsBoard>();
		
		wordTiles = wordBoardRefs.wordsGrid.GetComponentsInChildren<rWordTile>();

		// Sixteen slots, one per cell of the 4x4 board, so lettersSequences[cellIndex] exists for
		// every index SelectCell and ChangeCellsColor receive.
		for (int i = 0; i < 16; i++) {
			lettersSequences.Add(DOTween.Sequence());
		}

		InitializeLists();
		
	}
	
	/// <summary>
	/// Initializes the row and column lists by fetching the respective transforms and
	/// sets the positions of the elements at the start.
	/// </summary>
	public void InitializeLists(){
		int row2Index = 4;
		int row3Index = 8;
		int row4Index = 12;

		// lettersGrid index i belongs to row i/4 and column i%4, and the row lists store the
		// cell's parent because that is the object RotateBoard moves; for example lettersGrid[9]
		// becomes Row3[1].
		for (int i = 0; i < 4; i++) {
			//Initialize rows and columns
			Row1.Add(wordBoardRefs.lettersGrid[0+i].transform.parent.gameObject);
			Row2.Add(wordBoardRefs.lettersGrid[row2Index+i].transform.parent.gameObject);
			Row3.Add(wordBoardRefs.lettersGrid[row3Index+i].transform.parent.gameObject);
			Row4.Add(wordBoardRefs.lettersGrid[row4Index+i].transform.parent.gameObject);
		}

		//Initialize positions list
		pos1 = new List<Vector3>();
		pos2 = new List<Vector3>();
		pos3 = new List<Vector3>();
		pos4 = new List<Vector3>();

		// Snapshot taken before any rotation; RotateBoard reorders the Row lists but these slot
		// positions never change.
		for (int i = 0; i < 4; i++) {
			pos1.Add(Row1[i].transform.localPosition);
			pos2.Add(Row2[i].transform.localPosition);
			pos3.Add(Row3[i].transform.localPosition);
			pos4.Add(Row4[i].transform.localPosition);
		}

		// tilePosition records the parent's local position, which CreateSelectedArrow compares
		// between picks to choose the arrow direction and UpdatePositions rewrites after a
		// rotation.
		for(int i=0;i< wordTiles.Length;i++){
			wordTiles[i].tilePosition = wordTiles[i].transform.parent.gameObject.transform.localPosition;
			tileParents.Add(wordTiles[i].transform.parent);
		}
	}

	/// <summary>
	/// Reads the recorded tilePosition rather than a live transform, so a tile raised by selection
	/// still reports its resting slot.
	/// </summary>
	public Vector3 GetPositionForIndex(int index){
		Vector3 position = wordTiles[index].tilePosition;
		return position;
	}
	/// <summary>
	/// Caches singletons and layout constants; tutorialWords is only created in tutorial mode, so
	/// the tutorial members that index it need tutorial mode to be on when Open runs.
	/// </summary>
	void InitializeData() {
		
		tutorialInstance = Singleton<cTutorial>.Instance;
		
		selectedWordTiles = new List<rWordTile>();
		animatedWordTiles = new List<rWordTile>();
		
		xOffset = 115;
		
		coroutineObjects = new List<Coroutine>();

		gameAudioRefs = Singleton<cGameAudio>.Instance;
		
		boardPosition = new Vector3(18.6f,-139.17f,0);
		
		// tutorialIndex restarts at the first word each time the board opens in tutorial mode.
		if(tutorialInstance.isTutorialMode){
			tutorialIndex = 0;
			tutorialWords = new List<string>{"ACE","ONE","CANS","NACHO"};
		}
	}

	/// <summary>
	/// Instantiates the words animated tiles and asign the value of the selectd character to the cell.
	/// </summary>
	public void CreateCell(int letterIndex)
	{
		// The letter is copied from the board tile's visible text, while SelectingWord takes it
		// from cWordsBoard's model for the selectingWord label.
		rWordTile sTile = wordBoardRefs.lettersGrid[letterIndex].gameObject.GetComponent<rWordTile>();

		GameObject cellObject = (GameObject)GameObject.Instantiate(Resources.Load("animatedword"));
		// Passing false keeps the prefab's local values, so the copy sits at the container's
		// origin before RearrangeCells places it.
		cellObject.transform.SetParent(wordBoardRefs.animatedWordsCont.transform,false);
		cellObject.transform.localScale = new Vector3(0.5f,0.5f,1); 

		rWordTile wTile = cellObject.GetComponent<rWordTile>();
        wTile.letter.text = sTile.letter.text;
        wTile.letter.color = Color.white;
		wTile.gameObject.SetActive(true);
		wTile.letter.gameObject.SetActive(true);
		// Only the letter of the copy is shown; its background image stays hidden.
		wTile.image.gameObject.SetActive(false);

		cellObject.transform.localPosition = new Vector3(0,0,0);
        wTile.letter.transform.localPosition = new Vector3(0,0,0);
		
		// Appending and then laying out the whole row recentres it, so each new letter shifts the
		// earlier copies left by half a step.
		selectedWordTiles.Add(wTile);
		
		RearrangeCells();
	}
	
	/// <summary>
	/// Sets the transform positions of the animated words labels.
	/// </summary>
	public void RearrangeCells()
	{
		// The container is rescaled first so that long words fit before the copies are spaced.
		SetScaleForAnimatedWords(selectedWordTiles.Count);
		
		if(selectedWordTiles.Count == 1)
		{
			selectedWordTiles[0].gameObject.transform.localPosition = new Vector3(0,0,0);
			return;
		}
		float xPos;
		// The row is centred on zero: the first copy sits at -(n-1)*xOffset/2 and each next one is
		// xOffset further right. With three copies and xOffset 115 they land at -115, 0 and 115.
		// Only x is changed, y and z are kept.
		xPos = (selectedWordTiles.Count-1) * (-xOffset/2);
		
		for(int i=0;i<selectedWordTiles.Count;i++)
		{
			Vector3 tempPosition = selectedWordTiles[i].gameObject.transform.localPosition;
			selectedWordTiles[i].gameObject.transform.localPosition = new Vector3(xPos,tempPosition.y,tempPosition.z);
			
			xPos += xOffset;
		}
	}
	
	/// <summary>
	/// Decreases the size of animated label based on index.
	/// </summary>
	public void SetScaleForAnimatedWords(int count){
		// Up to eight letters the container is at full scale; beyond that it shrinks by a table
		// keyed on how many letters exceed eight.
		if(count > 8){
			
			int extraTiles = selectedWordTiles.Count - 8;
			
			// One extra letter keeps the formula value 1 - 0.09 = 0.91; two to seven extra letters
			// use the fixed values below, and eight or more (a full 16-cell word) use 0.58.
			float scale = 1;
			
			scale = 1 - 0.09f*extraTiles;
			
			if(extraTiles == 2){
				scale = 0.9f;
			}
			else if(extraTiles == 3){
				scale = 0.84f;
			}
			else if(extraTiles == 4){
				scale = 0.76f;
			}
			else if(extraTiles == 5){
				scale = 0.69f;
			}
			else if(extraTiles == 6){
				scale = 0.65f;
			}
			else if(extraTiles == 7){
				scale = 0.61f;
			}
			else if(extraTiles > 7){
				scale = 0.58f;
			}
			
			wordBoardRefs.animatedWordsCont.transform.localScale = new Vector3(scale,scale,1);
		}
		else{
			// Resetting to one also undoes any earlier shrink once letters are deleted back to
			// eight or fewer.
			wordBoardRefs.animatedWordsCont.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// Deletes the element from list by index.
	/// </summary>
	public void DeleteCell(int index)
	{
		// An empty list returns at once; an index outside a non-empty list throws. The row is not
		// re-laid out here.
		if(selectedWordTiles.Count <= 0){
			return;
		}
		
		GameObject go = selectedWordTiles[index].gameObject;
		selectedWordTiles.RemoveAt(index);
		GameObject.Destroy(go);
	}
	
	/// <summary>
	/// Deletes all the elements from the list from an index
	/// </summary>
	public void DeleteMultipleCells(int fromIndex)
	{
		// Keeps the first fromIndex copies and destroys the rest from the end backwards, so
		// removals never shift an index still to be visited. With five copies and fromIndex 3,
		// copies 4 and 3 go and 0-2 stay; fromIndex equal to the count removes nothing, and a
		// value above it returns.
		if(selectedWordTiles.Count <= 0 || fromIndex > selectedWordTiles.Count){
			return;
		}
		
		// Zero or a negative start means the whole row goes.
		if(fromIndex <= 0){
			DeleteAllCells();
			return;
		}
		int tempCount = selectedWordTiles.Count;
		for(int i = tempCount - 1;i>=fromIndex;i--)
		{
			GameObject go = selectedWordTiles[i].gameObject;
			selectedWordTiles.RemoveAt(i);
			GameObject.Destroy(go);
		}
	} 
	
	public void DeleteAllCells() {
		if(selectedWordTiles.Count <= 0){
			return;
		}
		
		// Walks from the last copy to the first; the loop ends after Count removals either way.
		int tempCount = selectedWordTiles.Count;
		int currIndex = tempCount - 1;
		
		for(int i=0;i<tempCount;i++)
		{
			GameObject go = selectedWordTiles[currIndex].gameObject;
			selectedWordTiles.RemoveAt(currIndex);
			GameObject.Destroy(go);
			
			currIndex--;
			if(currIndex < 0){
				break;
			}
		}
	}

	public void RemoveArrow(int index)
	{
		// Same contract as DeleteCell: an empty list returns, an out-of-range index throws.
		if(arrowsList.Count <= 0){
			return;
		}

		GameObject go = arrowsList[index].gameObject;
		arrowsList.RemoveAt(index);
		GameObject.Destroy(go);
	}

	public void RemoveAllArrows()
	{
		if(arrowsList.Count <= 0){
			return;
		}
		
		// Objects are destroyed while iterating and the list is cleared once afterwards, so no
		// index shifts during the loop.
		for(int i=0;i<arrowsList.Count;i++)
		{
			GameObject go = arrowsList[i].gameObject;
			GameObject.Destroy(go);
		}

		arrowsList.Clear();
	}
	
	/// <summary>
	/// Deletes all the animated cells.
	/// </summary>
	public void DeleteAllAnimatedCells() {
		// Walks from the last copy to the first, the same way as DeleteAllCells.
		if(animatedWordTiles.Count <= 0){
			return;
		}
		
		int tempCount = animatedWordTiles.Count;
		int currIndex = tempCount - 1;
		
		for(int i=0;i<tempCount;i++)
		{
			GameObject go = animatedWordTiles[currIndex].gameObject;
			animatedWordTiles.RemoveAt(currIndex);
			GameObject.Destroy(go);
			
			currIndex--;
			if(currIndex < 0){
				return;
			}
		}
	}

    public void stopCoroutine()
    {
        // Without recorded handles it falls back to stopping by the coroutine's method name.
        if (coroutineObjects.Count <= 0)
        {
            Singleton<cWordsBoard>.Instance.StopCoroutine("translateCell");
            coroutineObjects.Clear();
            return;
        }

        // Every recorded handle is stopped on the cWordsBoard singleton, the object that started
        // them.
        for (int i = 0; i < coroutineObjects.Count; i++)
        {
            Singleton<cWordsBoard>.Instance.StopCoroutine(coroutineObjects[i]);
        }

        coroutineObjects.Clear();
    }
    

	/// <summary>
	/// Animates the words on end word.
	/// </summary>
	public void AnimateWords(int[] wordsIndexes)
	{
        // A previous run is cancelled first, so its delayed cleanup cannot delete the copies this
        // call is about to create.
        if (cellsSequence != null)
        {
            cellsSequence.Kill();
            stopCoroutine();
        }

        // The container is scaled before any copy arrives, based on the length of the word being
        // shown.
        SetScaleForAnimatedWords(wordsIndexes.Length);

		cellsSequence = DOTween.Sequence();

		float xVal = (wordsIndexes.Length - 1) * (-xOffset/2);
		
		float timeLapse = 0;
		
		// Walks the indexes from last to first while x grows rightwards, so the last array element
		// lands leftmost. With three indexes and xOffset 115, element 2 goes to -115 after 0 s,
		// element 1 to 0 after 0.05 s and element 0 to 115 after 0.1 s.
		for(int i = wordsIndexes.Length-1;i>=0;i--)
		{
			Vector3 finalPos = new Vector3(xVal,0,0);
			
			coroutineObjects.Add(Singleton<cWordsBoard>.Instance.StartCoroutine(translateCell(timeLapse,wordsIndexes[i],finalPos)));
			
			xVal += xOffset;
			timeLapse += 0.05f;
		}

		// timeLapse has by now grown to 0.05 s per letter, so for three letters the copies are
		// removed 1.15 s after the start, one second after the last copy is scheduled.
		cellsSequence.AppendInterval(timeLapse + 1);
		cellsSequence.AppendCallback(DeleteAllCells);
		cellsSequence.AppendCallback(DeleteAllAnimatedCells);
		cellsSequence.Play();

	}
		
	/// <summary>
	/// Waits its stagger delay, then spawns a copy of the board letter and slides it to its slot in
	/// the word row within 0.2 s.
	/// </summary>
	private IEnumerator translateCell(float timelapse,int index,Vector3 finalPos)
	{
		yield return new WaitForSeconds(timelapse);
		
		rWordTile sTile = wordBoardRefs.lettersGrid[index].gameObject.GetComponent<rWordTile>();
		
		GameObject cellObject = (GameObject)GameObject.Instantiate(Resources.Load("animatedword"));
		cellObject.transform.parent = wordBoardRefs.animatedWordsCont.transform ;

		cellObject.transform.localScale = new Vector3(0.5f,0.5f,1); 
		
		rWordTile wTile = cellObject.GetComponent<rWordTile>();
		wTile.letter.text = sTile.letter.text;
		wTile.gameObject.SetActive(true);
		wTile.letter.gameObject.SetActive(true);

		Vector3 parentPos = wordBoardRefs.animatedWordsCont.transform.localPosition;
		Vector3 srcPos = sTile.gameObject.transform.localPosition;

		// The copy starts at the source tile's local position minus the container's local
		// position, so it appears to leave from the tile.
		cellObject.transform.localPosition = srcPos - parentPos;

		// Recorded before the tweens start, so DeleteAllAnimatedCells can destroy it even
		// mid-flight.
		animatedWordTiles.Add(wTile);

		DOTween.Sequence().Append(cellObject.transform.DOScale(new Vector3(0.5f,0.5f,1),0.2f).SetEase(Ease.Linear)).Play();
		DOTween.Sequence().Append(cellObject.transform.DOLocalMove(finalPos,0.2f).SetEase(Ease.Linear)).Play();
	}
		
	void LoadColors()
	{
		// Each entry pairs an opaque colour with a translucent one whose alpha is 50.
		bgColors = new List<KeyValuePair<Color32, Color32>>();
		
		bgColors.Add(new KeyValuePair<Color32,Color32>(new Color32(234,63,57,255),new Color32(240,120,55,50))); //Red
		bgColors.Add(new KeyValuePair<Color32,Color32>(new Color32(31,155,195,255),new Color32(32,189,176,50))); //Sea Blue
		bgColors.Add(new KeyValuePair<Color32,Color32>(new Color32(84,35,101,255),new Color32(111,36,57,50))); //Purple
		bgColors.Add(new KeyValuePair<Color32,Color32>(new Color32(115,175,53,255),new Color32(17,113,67,50))); //Green
		bgColors.Add(new KeyValuePair<Color32,Color32>(new Color32(101,80,236,255),new Color32(142,79,241,50))); //Violetish Blue
		bgColors.Add(new KeyValuePair<Color32,Color32>(new Color32(31,195,153,255),new Color32(31,191,115,50))); //Greenish Blue
	}

	public void SetBoardLetters(mWordTile[] lettersTiles)
	{
		// The tile array is fetched again if it is missing, so letters can be set even when
		// wordTiles was not filled.
		if (wordTiles == null) {
			wordTiles = wordBoardRefs.wordsGrid.GetComponentsInChildren<rWordTile> ();
		}

		// lettersTiles must hold at least as many entries as there are board tiles; each tile's
		// score and card type is recomputed right after its letter changes.
		for(int i=0;i< wordTiles.Length;i++)
		{
			wordTiles[i].letter.text = lettersTiles[i].Letter;

			UpdatePlayerTileInfo(i);
		}
	}

	public void UpdatePlayerTileInfo(int index){
		// GetCards must return at least one card for the letter, because the first card is read
		// unconditionally.
		List<mCard> cards = Singleton<cCards>.Instance.GetCards(wordTiles[index].letter.text);

		int score = (int)(cards[0].CurrentScore);
        // The board first shows 1 on every tile; ScoreUpdateAnimation later replaces it with the
        // real score for tiles worth more.
        wordTiles[index].points.text = "1";

        wordTiles[index].cardType = cards[0].Type;
        // A second card of type Epic multiplies the score and marks the tile Epic: a first card
        // scoring 3 with an Epic card scoring 2 gives 6.
        if ((cards.Count>1) && ( cards[1].Type == CardType.Epic)) {
            score *= (int)cards[1].CurrentScore;
            wordTiles[index].cardType = CardType.Epic;
        }
            
		wordTiles[index].score    = score;
        wordTiles[index].cardId = cards[0].CardId;
        // The legendary check runs last, so it overrides any type set above.
        if (Singleton<cCards>.Instance.IsLegendaryCard(wordTiles[index].letter.text))
        {
            wordTiles[index].isLegendary = true;
            wordTiles[index].cardType = CardType.Legendary;
        }
            
	}
	
	public void ActivateWordBoard()
	{
		// Shows the view that Open created hidden.
		wordBoard.SetActive(true);
	}

    public float RotationQueueValue(int index)
    {
        // The flip delay grows by row and column: rows 1-3 get 0.12 plus 0.11 per row plus 0.09
        // per column, while row 0 gets only 0.09 per column. Index 6 (row 1, column 2) gives
        // 0.12+0.11+0.18 = 0.41 s, index 3 gives 0.27 s and index 15 gives 0.72 s, the largest.
        float value = 0.12f;
        if (index >= 12)
        {
            value += (0.11f * 3) + (index % 4 * 0.09f);
        }
        else if (index >= 8)
        {
            value += (0.11f * 2) + (index % 4 * 0.09f);
        }
        else if (index >= 4)
        {
            value += (0.11f * 1) + (index % 4 * 0.09f);
        }
        else
        {
            value = (index % 4 * 0.09f);
        }

        return value;
    }

    //Board Animation - Public
    public void BoardInitialAnimation()
    {
        // Every tile is hidden and then revealed by its own coroutine after the staggered delay
        // from RotationQueueValue.
        for (int i = 0; i < wordTiles.Length; i++)
        {
            wordTiles[i].gameObject.SetActive(false);
            Singleton<cWordsBoard>.Instance.StartCoroutine(EnableCellAnimation(RotationQueueValue(i), i));
        }
    }

    /// <summary>
    /// Plays the flip clip from its start, shows the letter and points 0.4 s in, then disables the
    /// Animator 0.1 s later so it stops updating the tile.
    /// </summary>
    IEnumerator EnableCellAnimation(float time, int index)
    {
        yield return new WaitForSeconds(time);

        Animator animation = wordTiles[index].animation;
        animation.enabled = true;
        // Layer -1 with normalised time 0 restarts the clip from its start on the first state
        // layer that holds it, even if it played before.
        animation.Play("Rotation Animation", -1, 0f);
        wordTiles[index].gameObject.SetActive(true);
        gameAudioRefs.PlaySFX(kAudio.SFX.TileTurningSound);

        yield return new WaitForSeconds(0.4f);

        wordTiles[index].letter.gameObject.SetActive(true);
        wordTiles[index].points.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.1f);

        animation.enabled = false;

        // Only the tile with the highest index runs the end step; its delay is the largest, so its
        // flip finishes last.
        if (index >= (wordTiles.Length - 1))
        {
            ScoreUpdateAnimation();

            // Tutorial steps 1 and 5 hand control to the tutorial instead of starting the match;
            // step 5 also pauses the HUD timer.
            if (tutorialInstance.isTutorialMode && tutorialInstance.tutorialSteps == 1)
            {
                Singleton<cHud>.Instance.PlayInitialAnimation();
                tutorialInstance.ExecuteTutorialNextStep();
            }
            else if (tutorialInstance.isTutorialMode && tutorialInstance.tutorialSteps == 5)
            {
                Singleton<cHud>.Instance.PauseGameTimer();
                tutorialInstance.ExecuteTutorialNextStep();
            }
            else
            {
                // Outside those steps the HUD intro starts one second after the last flip.
                yield return new WaitForSeconds(1.0f);
                InitiateGameStartCounter();
                Singleton<cHud>.Instance.PlayInitialAnimation();
            }
        }
    }

    public void InitialAnimationCompleted()
    {
        Singleton<cHud>.Instance.PlayInitialAnimation();
    }

    public void ScoreUpdateAnimation()
    {
        for (int i = 0; i < wordTiles.Length; i++)
        {
            // Tiles worth more than 1, legendary tiles and Epic tiles get the reveal; plain tiles
            // keep showing 1.
            if (wordTiles[i].score > 1 || wordTiles[i].isLegendary || wordTiles[i].cardType == CardType.Epic)
            {
                Sequence seq = DOTween.Sequence();
                // Letter and points fade out one after the other, 0.3 s each, ending at 0.6 s.
                // RotateAndUpdateScore waits 0.3 s and then opens with a 0.3 s interval, so its
                // fade-in also begins at 0.6 s.
                seq.Append(wordTiles[i].letter.DOFade(0, 0.3f));
                seq.Append(wordTiles[i].points.DOFade(0, 0.3f));
                Singleton<cWordsBoard>.Instance.StartCoroutine(RotateAndUpdateScore(i));
            }

        }
    }

    /// <summary>
    /// Flips the tile again, swaps the placeholder for the real score mid-flip, tints it by card
    /// type and after 1.5 s puts back the plain sprite.
    /// </summary>
    IEnumerator RotateAndUpdateScore(int index)
    {
        yield return new WaitForSeconds(0.3f);

        Vector3 currScale = wordTiles[index].points.transform.localScale;

        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(0.3f);
        seq.Append(wordTiles[index].letter.DOFade(1, 0.3f));
        seq.Append(wordTiles[index].points.DOFade(1, 0.3f));
        // The points label grows by 0.5 on x and y over 0.2 s, holds for 0.2 s and returns to its
        // starting scale.
        seq.Append(wordTiles[index].points.transform.DOScale(new Vector3(currScale.x + 0.5f, currScale.y + 0.5f, currScale.z), 0.2f));
        seq.AppendInterval(0.2f);
        seq.Append(wordTiles[index].points.transform.DOScale(new Vector3(currScale.x, currScale.y, currScale.z), 0.2f));

        Animator animation = wordTiles[index].animation;
        animation.enabled = true;
        animation.Play("Rotation Animation", -1, 0f);
        wordTiles[index].gameObject.SetActive(true);
        gameAudioRefs.PlaySFX(kAudio.SFX.TileTurningSound);

        yield return new WaitForSeconds(0.4f);

        // The text changes 0.4 s into the flip, while the points are still faded out.
        wordTiles[index].points.text = wordTiles[index].score.ToString();

        animation.enabled = false;
        AddColouredTiles(index, false);

        yield return new WaitForSeconds(1.5f);

        // The revert keeps the special sprite for legendary and Epic tiles; only the others go
        // back to the normal sprite.
        AddColouredTiles(index, true);


    }

    void AddColouredTiles(int index, bool revert)
    {
        rWordTile tile = wordTiles[index];
        // The revert branch leaves the points colour as it is, so Common and Rare tiles keep their
        // tinted number. A non-revert call for any other card type leaves the sprite unchanged.
        if (revert)
        {

            if (!(tile.isLegendary || tile.cardType == CardType.Epic))
            {
                tile.tileImage.sprite = wordBoardRefs.normalTile;
            }
        }
        else if (tile.cardType == CardType.Common)
        {
            tile.tileImage.sprite = wordBoardRefs.commonTile;
            tile.points.color = kWordsBoard.COMMON_CARD_COLOR;
        }
        else if (tile.cardType == CardType.Rare)
        {
            tile.tileImage.sprite = wordBoardRefs.rareTile;
            tile.points.color = kWordsBoard.RARE_CARD_COLOR;
        }
        else if (tile.cardType == CardType.Epic)
        {
            tile.tileImage.sprite = wordBoardRefs.epicTile;
        }
        else if (tile.cardType == CardType.Legendary)
        {
            tile.tileImage.sprite = wordBoardRefs.legendaryTile;
        }
        // The image takes the pixel size of whichever sprite it now holds.
        tile.tileImage.SetNativeSize();
    }

    void ChangeParticleColor(ref ParticleSystem particle, CardType type)
    {
        // Common's colour is the default, so a type outside the four listed still gets a colour.
        Color col = kWordsBoard.COMMON_CARD_COLOR;

        if (type == CardType.Common)
        {
            col = kWordsBoard.COMMON_CARD_COLOR;
        }
        else if (type == CardType.Rare)
        {
            col = kWordsBoard.RARE_CARD_COLOR;
        }
        else if (type == CardType.Epic)
        {
            col = kWordsBoard.EPIC_CARD_COLOR;
        }
        else if (type == CardType.Legendary)
        {
            col = kWordsBoard.LEGENDARY_CARD_COLOR;
        }

        // ParticleSystem.main is a struct, but setting startColor on it writes through to the
        // particle system.
        var partcleMain = particle.main;

        partcleMain.startColor = new ParticleSystem.MinMaxGradient(col);
    }
    public void InitiateGameStartCounter()
    {
    }

    

	public void BoardReverseAnimation()
	{	
		// Selection arrows and both rows of letter copies are removed before the tiles fall.
		RemoveAllArrows();
		RemoveCells();

		wordBoardRefs.gridAlpha.gameObject.SetActive(false);

		EnableShuffle(false);

		Singleton<cCommonDialog>.Instance.CloseConfirmationDialogIfOpened();
            
		// The HUD blocker stays on until DestroyBoard releases it at the end of the sequence
		// below.
		Singleton<cHud>.Instance.SetBlockerActive(true);
		
		float timePerCell = 0.9f;
		
		// Each tile falls on its own tween, with a start delay that depends on its row.
		for(int i=0; i<wordBoardRefs.lettersGrid.Length;i++)
		{
			DropTiles(i);
		}

		if(Singleton<cGame>.Instance.matchResult == MatchResult.PlayerWon){
			gameAudioRefs.PlaySFX(kAudio.SFX.TilesFallDownWin);
		}
		else{
			gameAudioRefs.PlaySFX(kAudio.SFX.TilesFallDown);
		}

        Singleton<cViewStack>.Instance.RemoveLastState();
		
		Sequence seq = DOTween.Sequence();
		// The result screen opens 1.15 s in (0.9 + 0.25); the tutorial step and DestroyBoard
		// follow one second later.
		seq.AppendInterval(timePerCell + 0.25f);
		seq.AppendCallback(Singleton<cWordsBoard>.Instance.OpenResult);
		seq.AppendCallback(Singleton<cHud>.Instance.HideBottom);
		seq.AppendCallback(Singleton<cHud>.Instance.HideHeader);
		seq.AppendCallback(Singleton<cHud>.Instance.HideTurnTimer);
		seq.AppendInterval(1);
		seq.AppendCallback(tutorialInstance.ExecuteTutorialNextStep);
		seq.AppendCallback(DestroyBoard);
		seq.Play();	
	}

	void DropTiles(int index)
	{
		GameObject go = wordBoardRefs.lettersGrid[index];

		// Random.Range with integers excludes the upper bound, so the spin is -100 to 99 degrees
		// and bounceTimes is 5 to 49.
		int randomZRotation = UnityEngine.Random.Range(-100,100);

		int bounceTimes = UnityEngine.Random.Range(5, 50);

		// The extra fall time is 1/bounceTimes, between about 0.02 s (49) and 0.2 s (5), so each
		// fall lasts 0.92 to 1.1 s.
		float bounceTime = 1.0f/(float)bounceTimes;
		
		// The tile drops to a local y of -1300 and keeps its x and z.
		Vector3 tilePosition = new Vector3(go.transform.localPosition.x,-1300,go.transform.localPosition.z);
		Vector3 tileRotation = new Vector3(0,0,randomZRotation);
		
		Sequence seq = DOTween.Sequence();
		seq.SetDelay(GetTimeDelayForIndex(index));

		seq.Append(go.transform.DOLocalMove(tilePosition, 0.9f + bounceTime)).SetEase(Ease.InOutBack);
		// The spin is added to the current rotation because of RotateMode.LocalAxisAdd.
		seq.Join(go.transform.DOLocalRotate(tileRotation,0.9f + bounceTime,RotateMode.LocalAxisAdd)).SetEase(Ease.InCubic);

		seq.Play();
	}
	
	float GetTimeDelayForIndex (int index)
	{
		float timeDelay = 0;
		
		// Row 3 (cells 12-15) starts at once and each row above it waits another 0.025 s, up to
		// 0.075 s for row 0.
		if(index >= 12)
		{
			timeDelay = 0.0f;
		}
		else if(index >= 8)
		{
			timeDelay = 0.025f;
		}
		else if(index >= 4)
		{
			timeDelay = 0.050f;
		}
		else
		{
			timeDelay = 0.075f;
		}
		
		return timeDelay;
	}
	
	/// <summary>
	/// Destroys the board gameobject.
	/// </summary>
	public void DestroyBoard()
	{			
		// Only the grid object is destroyed, then the HUD blocker set by BoardReverseAnimation is
		// released.
		GameObject.Destroy(wordBoardRefs.wordsGrid);

		Singleton<cHud>.Instance.SetBlockerActive(false);
	}
	
	/// <summary>
	/// Destroys the board gameobject immediate.
	/// </summary>
	public void DestroyBoardImmediately(){
		
		// This destroys the rWordsBoard component at once, within this call, rather than at the
		// end of the frame.
		GameObject.DestroyImmediate(wordBoardRefs);
		
		Singleton<cHud>.Instance.SetBlockerActive(false);
	}

	/// <summary>
	/// Removes all words made in the current turn
	/// </summary>
	public void RemoveCells()
	{
        // Stopping pending translateCell coroutines before deleting keeps a late copy from being
        // added to animatedWordTiles after it is emptied.
        if (cellsSequence != null)
        {
            cellsSequence.Kill();
        }

        stopCoroutine();

        DeleteAllCells();
        DeleteAllAnimatedCells();
	}

	public void LowerCells()
	{
		// Snaps each tile to local zero inside its parent at once; selectedIndexes is not changed.
		for (int i = 0; i < wordTiles.Length; i++) {
			wordTiles[i].transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Highlights the cell by index.
	/// </summary>
	/// <param name="cellIndex">Cell index.</param>
	public void SelectCell(int cellIndex)
	{
        // The cell's old tween is killed and a fresh slot stored before any new highlight.
        lettersSequences[cellIndex].Kill();
		lettersSequences[cellIndex] = DOTween.Sequence();

		Transform cellTrans = wordBoardRefs.lettersGrid[cellIndex].transform;
		
		// Restores the cells tinted by the last word result before this pick changes the look of
		// the board.
		ChangeCellsColor();
		
		ChangeTile(true, cellIndex);
		
		// The count passed is the number of cells picked before this one, so the first pick passes
		// 0.
		gameAudioRefs.PlayOneShotSelectCell(selectedIndexes.Count);
		
		float yPos = 0;

        // A cell already picked is not raised or recorded again, but the code after this block
        // still runs for it.
        if (!selectedIndexes.Contains(cellIndex))
        {
            Sequence seq = DOTween.Sequence();
            // The tile rises 20 units above its resting local y in 0.1 s.
            seq.Append(cellTrans.DOLocalMoveY(yPos + 20f, 0.1f));
            seq.Play();
            selectedIndexes.Add(cellIndex);
        }
        // The arrow is created after the index is recorded, because it links the last two entries.
        CreateSelectedArrow();
		SelectingWord(cellIndex);
	}
		
	//Creates selecting word
	public void SelectingWord(int letterIndex)
	{
		// The label is appended first, then CreateCell adds the matching copy and re-lays out the
		// row.
		wordBoardRefs.selectingWord.text += wordBoardInstance.wordsTiles[letterIndex].Letter ;
		CreateCell(letterIndex);
	}

	/// <summary>
	/// Unhighlight & remove last letter of the current selecting word.
	/// </summary>
	/// <param name="cellIndex">Index of the cell to unhighlight.</param>
	public void UnselectCell(int cellIndex)
	{
		// Lowering and removing the newest arrow happen only for a cell that was picked; the
		// colour, tween and scale reset below run for any cell.
		Transform cellTrans = wordBoardRefs.lettersGrid[cellIndex].transform;
		
		float yPos = 0;

        ChangeTile(false, cellIndex);
        Sequence seq = DOTween.Sequence();

        seq.SetAutoKill();
        if (selectedIndexes.Contains(cellIndex))
        {
            
			seq.Append(cellTrans.DOLocalMoveY(yPos, 0.1f));
            seq.Play();
            selectedIndexes.Remove(cellIndex);
            RemoveArrow(arrowsList.Count - 1);
        }
        
        // Clears any result tint and stops the cell's pulse so it goes back to its plain size.
        wordBoardRefs.lettersGrid[cellIndex].GetComponent<Image>().color = Color.white;
        lettersSequences[cellIndex].Kill();
        wordBoardRefs.lettersGrid[cellIndex].transform.localScale = Vector3.one;

        if (wordBoardRefs.selectingWord.text.Length > 1)
        {
            wordBoardRefs.selectingWord.text = wordBoardRefs.selectingWord.text.Substring(0,wordBoardRefs.selectingWord.text.Length-2);
            // The copy row is trimmed to the new text length, keeping copies and label the same
            // length.
            DeleteMultipleCells(wordBoardRefs.selectingWord.text.Length);
        }
        else
        {
            // A label of one character or less is emptied along with all copies.
            wordBoardRefs.selectingWord.text = string.Empty;
            DeleteAllCells();
        }
	}

    // Create Arrow
    void CreateSelectedArrow()
    {
        // An arrow needs two picks, and none is drawn at tutorial step 3.
        if (selectedIndexes.Count <= 1 || tutorialInstance.tutorialSteps==3)
            return;

		GameObject arrowObj = (GameObject)GameObject.Instantiate(Resources.Load("arrow"));

        int index1 = selectedIndexes.Count - 2;
        int index2 = index1 + 1;

        rWordTile word1 = wordTiles[selectedIndexes[index1]];
        rWordTile word2 = wordTiles[selectedIndexes[index2]];

        // Parenting to the earlier tile first makes the offsets below relative to that tile.
        arrowObj.transform.SetParent(word1.gameObject.transform);

        Vector3 position = Vector3.zero;
        Vector3 rotation = Vector3.zero;
        Vector3 scale = Vector3.one;

        // 1. Word 2 is on left of Word 1
        if (word2.tilePosition.x < word1.tilePosition.x && word2.tilePosition.y == word1.tilePosition.y)
        {
            // Arrow Two Position
            // (-123f, 5f, 0f) , Vector3.zero, (-1,1,1)
            position = new Vector3(-123f,5f,0);
            rotation = Vector3.zero;
            scale = new Vector3(-1, 1, 1);
        }

        // 2. Word 2 is to lower to left of word 1
        else if (word2.tilePosition.x < word1.tilePosition.x && word2.tilePosition.y < word1.tilePosition.y)
        {
            // Arrow Three Position
            // (-121.0f,-86.0f , 0) , (0, 0, 223), (1,1,1)
            position = new Vector3(-121.0f, -86.0f, 0);
            rotation = new Vector3(0, 0, 223);
            scale = new Vector3(1, 1, 1);
        }

        // 3. Word 2 is to  top of left of word 1
        else if (word2.tilePosition.x < word1.tilePosition.x && word2.tilePosition.y > word1.tilePosition.y)
        {
            // Arrow Seven Position
            // (-110.0f, 131.0f, 0.0f) , (0, 0, 134f), (1,1,1)
            position = new Vector3(-110f, 131f, 0);
            rotation = new Vector3(0, 0, 134f);
            scale = new Vector3(1, 1, 1);
        }

        // 4. Word 2 is above word 1 
        else if (word2.tilePosition.x == word1.tilePosition.x && word2.tilePosition.y > word1.tilePosition.y)
        {
            //Arrow Eight Position
            // ( 9f, 135f, 0f  ), (0, 0, 270f), (-1,1,1)
            position = new Vector3(9, 135, 0);
            rotation = new Vector3(0, 0, 270);
            scale = new Vector3(-1, 1, 1);
        }

        // 5. Word 2 is above and to right of word 1 
        else if (word2.tilePosition.x > word1.tilePosition.x && word2.tilePosition.y > word1.tilePosition.y)
        {
            // Arrow Nine Position
            // (118.0f, 119.0f, 0.0f) , (0, 0, 42), (1,1,1)
            position = new Vector3(118.0f, 119.0f, 0.0f);
            rotation = new Vector3(0, 0, 42.0f);
            scale = new Vector3(1, 1, 1);
        }

        // 6. Word 2 is to right of word 1
        else if (word2.tilePosition.x > word1.tilePosition.x && word2.tilePosition.y == word1.tilePosition.y)
        {
            // Arrow Four Position
            // 		new Vector3(123f, 5f, 0) , Vector3.zero, (1,1,1)
            position = new Vector3(123f, 5f, 0);
            rotation = Vector3.zero;
            scale = Vector3.one;
        }

        // 7. Word 2 is to lower right of word 1
        else if (word2.tilePosition.x > word1.tilePosition.x && word2.tilePosition.y < word1.tilePosition.y)
        {
            // Arrow two Position
            // (100.0f, -94.0f, 0.0f) , (0, 0, -52f), (1,1,1)
            position = new Vector3(100.0f, -94.0f, 0.0f);
            rotation = new Vector3(0.0f, 0.0f, -52.0f);
            scale = new Vector3(1, 1, 1);
        }

        // 8. Word 2 is below word 1
        else if (word2.tilePosition.x == word1.tilePosition.x && word2.tilePosition.y < word1.tilePosition.y)
        {
            //Arrow four
            // (-6f, -75f, 0.0f), (0,0,90), (-1,1,1)
            position = new Vector3(-6f, -75f, 0);
            rotation = new Vector3(0, 0, 90);
            scale = new Vector3(-1, 1, 1);
        }

        arrowObj.transform.localPosition = position;
        arrowObj.transform.localScale = scale;

        Quaternion tempQ;
        tempQ = new Quaternion();
        tempQ.eulerAngles = rotation;
        arrowObj.transform.localRotation = tempQ;
        // SetParent keeps the world placement by default, so the arrow stays where it was placed
        // while moving under the shared Arrows container.
        arrowObj.transform.SetParent(wordBoardRefs.Arrows.transform);

        arrowsList.Add(arrowObj);
    }

	/// <summary>
	/// Changes the color of all cells to a given color when correct word is made.
	/// </summary>
	public void CorrectWord()
	{
		// Only the correct-word path passes true, which adds a scale pulse before the colour is
		// cleared.
		ChangeCellsColor(new Color32(94,212,155,255),true); //green
	}
	
	
	/// <summary>
	/// Changes the color of all cells to a given color when incorrect word is made.
	/// </summary>
	public void IncorrectWord()
	{
		// A sound plays here before the red tint; CorrectWord plays none of its own.
		gameAudioRefs.PlaySFX(kAudio.SFX.InCorrectWord);	
		ChangeCellsColor(new Color32(255, 104, 104, 255),false); //red
	}
	
	
	/// <summary>
	/// Changes the color of all cells to a given color when a word is already created.
	/// </summary>
	public void PlayerAlreadyCreated() {
		// Grey marks a word the player has already made.
		gameAudioRefs.PlaySFX(kAudio.SFX.SameWord);
		ChangeCellsColor(Color.grey,false); //grey
	}
	
	void ChangeCellsColor(){
		// Nothing to restore when no result tint is active.
		if(coloredIndexes.Count <= 0){
			return;
		}
		
		for(int i=0;i<coloredIndexes.Count;i++)
		{
			int index = coloredIndexes[i];
			
			wordTiles[index].tileImage.color = Color.white;            
            // currentSprite holds the last sprite set by ChangeTile(bool, int), so the tile goes
            // back to its turn-specific look.
            wordTiles[index].tileImage.sprite = wordTiles[index].currentSprite;
			wordTiles[index].gameObject.transform.localScale = Vector3.one;
            // Tiles pressed for the tutorial keep their pressed sprite instead.
            if (wordTiles[index].isPressed)
            {
                wordTiles[index].tileImage.sprite = wordBoardRefs.normalPressTile;
            }
		}
		
		coloredIndexes.Clear();
	}

    public void LowerSelectedCells()
    {
        // Unlike UnselectCell, this only resets the sprite and tweens each picked tile back to
        // local y 0; arrows, label, copies and per-cell tweens stay as they are.
        for (int i = 0; i < selectedIndexes.Count; i++)
        {
            int index = selectedIndexes[i];
            
            Transform cellTrans = wordBoardRefs.lettersGrid[index].transform;

            float yPos = 0;

            ChangeTile(false, index);

			//This animation for lowering unselected letters
            Sequence seq = DOTween.Sequence();
            seq.SetAutoKill();
            seq.Append(cellTrans.DOLocalMoveY(yPos, 0.1f));
            seq.Play();
        }

        // Clearing afterwards means the next SelectCell starts a fresh pick order.
        selectedIndexes.Clear();
    }

	public void ChangeCellsColor(Color color,bool isCorrectWord = false)
	{
		// Tints every cell of the current word held by cWordsBoard and records it in
		// coloredIndexes for the next restore.
		for(int i = 0;i<wordBoardInstance.wordsIndexes.Length;i++)
		{
			int index = wordBoardInstance.wordsIndexes[i];
			
			coloredIndexes.Add(index);
			
			Image img = wordBoardRefs.lettersGrid[index].GetComponent<Image>();
			Sequence cellSeq = lettersSequences[index];
			
			ChangeTile(index);
			img.color = color;
			
			wordBoardRefs.lettersGrid[index].transform.localScale = Vector3.one;
			// The cell's running tween is killed and its scale reset, so the pulse starts from a
			// clean size.
			cellSeq.Kill();
			
			cellSeq = DOTween.Sequence();

			lettersSequences[index] = cellSeq;
			
			if(isCorrectWord)
			{
				// Two Yoyo loops scale to 1.1 and back in 0.4 s; with the 0.5 s wait a correct
				// word is cleared after 0.9 s, a wrong one after 0.5 s.
				cellSeq.Append(wordBoardRefs.lettersGrid[index].transform.DOScale(new Vector3(1.1f,1.1f,1.1f),0.2f).SetLoops(2,LoopType.Yoyo));
			}

			cellSeq.AppendInterval(0.5f);
			// index is declared inside the loop body, so each callback captures its own cell.
			cellSeq.AppendCallback( () => { ChangeTileBack(index); } );
			cellSeq.Play();
		}
	}
	
	public void ChangeTile(int index){
		// Sets the plain sprite without changing size or colour, used while a result tint is
		// showing.
		wordTiles[index].tileImage.sprite = wordBoardRefs.normalTile;
	}
	
	/// <summary>
	/// Same restore as the no-argument ChangeCellsColor for one cell, but it neither resets scale
	/// nor touches coloredIndexes.
	/// </summary>
	public void ChangeTileBack(int index){
		wordTiles[index].tileImage.color = Color.white;  
        wordTiles[index].tileImage.sprite = wordTiles[index].currentSprite;
        if (wordTiles[index].isPressed)
        {
            wordTiles[index].tileImage.sprite = wordBoardRefs.normalPressTile;
        }
	}

	public void Clear(){
		// Guarded because it also runs from Close after the view may already be gone.
		if(wordBoardRefs != null && wordBoardRefs.selectingWord != null){
			wordBoardRefs.selectingWord.text = string.Empty;
		}
	}
		
	public void DeactivateWordBoard()
	{
		wordBoard.SetActive(false);
	}
	
	public void Close()
	{
		// The label is cleared before the references are dropped; after this, Open is needed
		// before any member that reads wordBoardRefs.
		Clear();
		
		wordBoardRefs = null;
		wordBoardInstance = null;

		Singleton<cGamePlayBackground>.Instance.Close();

		MonoBehaviour.Destroy(wordBoard);
	}
	
	public void AddOpponentWord(string word)
	{
		// The new label is placed first among its siblings, so the newest word comes first in the
		// list container.
		GameObject wordObj = (GameObject)GameObject.Instantiate(Resources.Load("wordselection"));
        wordObj.GetComponent<Text>().text = word;
		wordObj.transform.SetParent(wordBoardRefs.addopponentword.transform);
		wordObj.transform.SetAsFirstSibling();
		wordObj.transform.localScale = new Vector3(1,1,1);
	}
	
	public void AddPlayerWord(string word)
	{
		// Same as AddOpponentWord but into the player's list.
		GameObject wordObj = (GameObject)GameObject.Instantiate(Resources.Load("wordselection"));
        wordObj.GetComponent<Text>().text = word;
		wordObj.transform.SetParent(wordBoardRefs.addplayerword.transform);
		wordObj.transform.SetAsFirstSibling();
		wordObj.transform.localScale = new Vector3(1,1,1);		
	}
	
	/// <summary>
	/// Chooses a tile's sprite and points colour from three states: picked, unpicked on the
	/// player's turn, and unpicked on the opponent's turn.
	/// </summary>
	private void ChangeTile(bool isSelected, int cellIndex)
	{
        rWordTile wTile = wordTiles[cellIndex];
		
		bool isPlayerTurn = Singleton<cWordsBoard>.Instance.IsPlayerTurn;

        if (isSelected)
        {
			// Picked tiles check the isLegendary flag, as does the player-turn branch; the
			// opponent branch checks cardType instead, which ChangeBoardPoints sets for that turn.
			if ((wTile.isLegendary)) {
                wTile.tileImage.sprite = wordBoardRefs.legendarySelectedTile;
            }

            else if ((wTile.cardType == CardType.Epic))
            {
                wTile.tileImage.sprite = wordBoardRefs.epicSelectedTile;
            }
			else {
				wTile.tileImage.sprite = wordBoardRefs.selectedTile;
			}
		}
		else if(isPlayerTurn)
		{
			if (wTile.isLegendary) {
				wTile.tileImage.sprite = wordBoardRefs.legendaryTile;
                wTile.points.color = kWordsBoard.POINTS_NORMAL_COLOR;
			}            
            else if (wTile.cardType == CardType.Epic)
            {
				wTile.tileImage.sprite = wordBoardRefs.epicTile;
                wTile.points.color = kWordsBoard.POINTS_NORMAL_COLOR;
            }
            else if (wTile.cardType == CardType.Rare && wTile.score > 1)
            {
                wTile.tileImage.sprite = wordBoardRefs.normalTile;
                wTile.points.color = kWordsBoard.RARE_CARD_COLOR;
            }
            else if (wTile.cardType == CardType.Common && wTile.score > 1)
            {
                wTile.tileImage.sprite = wordBoardRefs.normalTile;
                wTile.points.color = kWordsBoard.COMMON_CARD_COLOR;
            }

            else
            {
                wTile.tileImage.sprite = wordBoardRefs.normalTile;
                wTile.points.color = kWordsBoard.POINTS_NORMAL_COLOR;
            }
		}
		else
		{
			// On the opponent's turn every tile uses a pressed-style sprite, with special ones
			// only for Legendary and Epic.
			if ((wTile.cardType == CardType.Legendary)) {
				wTile.tileImage.sprite = wordBoardRefs.legendaryPressTile;
                wTile.points.color = kWordsBoard.POINTS_NORMAL_COLOR;
			}
            else if ((wTile.cardType == CardType.Epic))
            {
            
				wTile.tileImage.sprite = wordBoardRefs.epicPressTile;
                wTile.points.color = kWordsBoard.POINTS_NORMAL_COLOR;
            }
            else if ((wTile.cardType == CardType.Rare))
            {
                wTile.tileImage.sprite = wordBoardRefs.normalPressTile;
                wTile.points.color = kWordsBoard.RARE_CARD_COLOR;
            }
            else if ((wTile.cardType == CardType.Common) )
            {
                wTile.tileImage.sprite = wordBoardRefs.normalPressTile;
                wTile.points.color = kWordsBoard.COMMON_CARD_COLOR;
            }

            else
            {
                wTile.tileImage.sprite = wordBoardRefs.normalPressTile;
                wTile.points.color = kWordsBoard.POINTS_NORMAL_COLOR;
            }
		}

        // The chosen sprite is remembered so ChangeTileBack and ChangeCellsColor can restore it
        // after a result tint.
        wTile.currentSprite = wTile.tileImage.sprite;
        wTile.tileImage.SetNativeSize();
	}
	
	public void SpinBoard(){
		// Runs the rotation only when no rotation is in progress.
		if(shouldShuffle){
			shouldShuffle = false;
			RotateBoard();
		}
	}
	
	public void RotateBoard(){
		// Each new row is an old column: new Row1 takes column 3, new Row4 takes column 0. The
		// object at row r, column c moves to row 3-c, column r, so Row1[3] becomes Row1[0] and
		// Row4[0] becomes Row4[3].
		List<GameObject> newRow1 = new List<GameObject>();
		newRow1 = SwapList(3);
		List<GameObject> newRow2 = new List<GameObject>();
		newRow2 = SwapList(2);
		List<GameObject> newRow3 = new List<GameObject>();
		newRow3 = SwapList(1);
		List<GameObject> newRow4 = new List<GameObject>();
		newRow4 = SwapList(0);

		Row1 = newRow1;
		Row2 = newRow2;
		Row3 = newRow3;
		Row4 = newRow4;

		// Objects are moved onto the fixed slot positions first, then reparented under the row
		// containers.
		UpdatePositions();

		UpdateParents(Row4,wordBoardRefs.tileRows[3].transform);
		UpdateParents(Row3,wordBoardRefs.tileRows[2].transform);
		UpdateParents(Row2,wordBoardRefs.tileRows[1].transform);
		UpdateParents(Row1,wordBoardRefs.tileRows[0].transform);

		shouldShuffle = true;
	}
	
	public List<GameObject> SwapList(int index){
		// Gathers one column, taking the element from Row1 down to Row4.
		List <GameObject> list = new List<GameObject>(){Row1[index], Row2[index], Row3[index],Row4[index]};
		return list;  
	}

	public void UpdatePositions(){
		for(int i=0;i<4;i++){
			Row1[i].transform.localPosition = pos1[i];
			Row2[i].transform.localPosition = pos2[i];
			Row3[i].transform.localPosition = pos3[i];
			Row4[i].transform.localPosition = pos4[i];
			// tilePosition is refreshed with the slot, so arrow directions match the rotated
			// layout.
			Row1[i].GetComponentInChildren<rWordTile>().tilePosition = pos1[i];
			Row2[i].GetComponentInChildren<rWordTile>().tilePosition = pos2[i];
			Row3[i].GetComponentInChildren<rWordTile>().tilePosition = pos3[i];
			Row4[i].GetComponentInChildren<rWordTile>().tilePosition = pos4[i];
		}   
	}

	public void UpdateParents(List<GameObject> list,Transform parent){
		
		// Expects four entries, one per column.
		for(int i=0;i<4;i++)
		{
			list[i].transform.SetParent(parent);	
		}
	}

	public void UpdateParents(){
		int row2Index = 4;
		int row3Index = 8;
		int row4Index = 12;
		
		for (int i = 0; i < 4; i++) {
			//Initialize rows and columns
			Row1[i].transform.SetParent(tileParents[0+i]);
			Row2[i].transform.SetParent(tileParents[row2Index+i]);
			Row3[i].transform.SetParent(tileParents[row3Index+i]);
			Row4[i].transform.SetParent(tileParents[row4Index+i]);
		}
	}
	
	public void EnableShuffle(bool enable){
		Singleton<cHud>.Instance.EnableShuffle(enable);
	}
	public void SetBlockerActive(bool _enable)
	{
		// This is the board's own blocker, separate from the HUD blocker toggled elsewhere.
		wordBoardRefs.blocker.SetActive(_enable);
	}
	#region For Opponent

	public void PlayAnimationForWord (string word, int points){
		// In turn-based mode the opponent's word is replayed on the board only on the opponent's
		// turn. On the player's turn only the points are added. Blitz mode shows just the points
		// from the word area.
		if(Singleton<cGame>.Instance.CurrentGameMode == GameMode.TurnBase && !Singleton<cWordsBoard>.Instance.IsPlayerTurn)
        {
            // The previous replay is cleared only if it had finished; copies and raised tiles are
            // removed before the new word is loaded.
            UnselectPreviousWord();
            RemoveCells();
            LowerCells();
			
            // The returned cell numbers are one-based; every use below subtracts 1.
            currentWordTiles = Singleton<cGame>.Instance.GetTilesListOfWord(word);
            // Both fields now refer to the same list object, so clearing one empties the other.
            previousWordTilesList = currentWordTiles;
            Singleton<cWordsBoard>.Instance.StartCoroutine(PlayAnimationForWord(points));
            
        }
		
		else if(Singleton<cGame>.Instance.CurrentGameMode == GameMode.TurnBase && Singleton<cWordsBoard>.Instance.IsPlayerTurn)
        {
           Singleton<cWordsBoard>.Instance.AddPointsForOpponent(points);
        }
		
        else if (Singleton<cGame>.Instance.CurrentGameMode == GameMode.BlitzMode)
        {
            // In Blitz mode the points start from the word area instead of a tile.
            Singleton<cWordsBoard>.Instance.StartCoroutine(Singleton<cWordsBoard>.Instance.AnimatePointsForOpponent(points, wordBoardRefs.wordMaking.transform.position));
        }
	}
	IEnumerator PlayAnimationForWord(int points) {

        List<int> tempList = new List<int>();
		// The picks are spread so the whole word takes 0.6 s: four letters are picked 0.15 s
		// apart.
		float time = 0.6f / currentWordTiles.Count;
        for (int i = 0; i < currentWordTiles.Count; i++)
        {
            tempList.Add(currentWordTiles[i] - 1);
            SelectCell(currentWordTiles[i] - 1);
            yield return new WaitForSeconds(time);
        }
        isAnimationComplete = true;


        // Reversing puts the last letter first; AnimateWords walks its array from the end, so the
        // copies are laid out in word order, and the points fly from the last letter's tile.
        tempList.Reverse();
        Singleton<cWordsBoard>.Instance.StartCoroutine(Singleton<cWordsBoard>.Instance.AnimatePointsForOpponent(points, wordTiles[tempList[0]].transform.position));

        
        AnimateWords(tempList.ToArray());

        RemoveAllArrows();
        
        // The opponent's word gets the green pulse; this overload takes one-based cell numbers.
        ChangeCellsColor(currentWordTiles, new Color32(94, 212, 155, 255), true);

        Singleton<cGameAudio>.Instance.PlaySFX(Singleton<cWordsBoard>.Instance.AudioForCorrectWord(currentWordTiles.Count));

        // After 0.5 s the replayed word is unpicked again, cell by cell.
        yield return new WaitForSeconds(0.5f);
        UnselectPreviousWord();

    }

    void UnselectPreviousWord()
    {
        // Runs only after a replay has finished selecting its cells.
        if (isAnimationComplete)
        {
            for (int i = 0; i < previousWordTilesList.Count; i++)
            {
                UnselectCell(previousWordTilesList[i] - 1);
            }
            // Because previousWordTilesList is the same list object, this also empties it, so a
            // second call unpicks nothing.
            currentWordTiles.Clear();
            isAnimationComplete = false;
            
        }
    }

    public void ChangeCellsColor(List<int> wordsIndexes, Color color, bool isCorrectWord = false)
    {
        for (int i = 0; i < wordsIndexes.Count; i++)
        {
            
            // Converts the one-based cell number to a board index before any lookup.
            int index = wordsIndexes[i] - 1;
            coloredIndexes.Add(index);
            Image img = wordBoardRefs.lettersGrid[index].GetComponent<Image>();
            Sequence cellSeq = lettersSequences[index];

            img.color = color;

            wordBoardRefs.lettersGrid[index].transform.localScale = Vector3.one;
            cellSeq.Kill();

            cellSeq = DOTween.Sequence();
            lettersSequences[index] = cellSeq;

            // Unlike the other overload, the plain sprite is set only for a correct word.
            if (isCorrectWord)
            {
                ChangeTile(index);
                cellSeq.Append(wordBoardRefs.lettersGrid[index].transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.2f).SetLoops(2, LoopType.Yoyo));
            }

            cellSeq.AppendInterval(0.5f);
            cellSeq.AppendCallback(() => { ChangeTileBack(index); });
            cellSeq.Play();
        }
    }

	#endregion

	#region Points Animation


	public GameObject CreateLabel(string text, Font font, Transform parent, int fontSize=55, Vector3 scale = new Vector3(), TextAnchor alignment=TextAnchor.MiddleCenter, bool bestFit = false, int minSize = 10, int maxSize = 200)
    {
        // The label object is named after its text and attached to the given parent.
        GameObject labelInstance = new GameObject(text);
        labelInstance.transform.SetParent(parent);

        Text textComponent = labelInstance.AddComponent<Text>();
        textComponent.text = text;
        textComponent.fontSize = fontSize;
        textComponent.font = font;
        textComponent.material = font.material;

        // scale defaults to (0,0,0), since a Vector3 parameter default is all zeros, so callers
        // pass a scale to make the label visible.
        textComponent.gameObject.transform.localScale = scale;
        textComponent.alignment = alignment;

        // Best-fit bounds are set only when bestFit is on.
        if (bestFit)
        {
            textComponent.resizeTextMaxSize = maxSize;
            textComponent.resizeTextMinSize = minSize;
        }
        textComponent.resizeTextForBestFit = bestFit;

        return labelInstance;
    }

	public void AnimatePoints(int points, int index)
    {
		Vector3 word1Pos = wordTiles[index].transform.position;

        // A points value of 12 shows as "+12".
        string pointsString = "+" + points;

		GameObject pointsLbl = CreateLabel(pointsString, Singleton<cHud>.Instance.hudViewInstance.gameHudRefs.GROBOLDRef, wordBoardRefs.wordMaking.transform, 150, new Vector3(1.5f, 1.5f, 1f), TextAnchor.MiddleCenter, false, 10, 200);
        Text pointsText = pointsLbl.GetComponent<Text>();
        
		pointsLbl.transform.position = word1Pos;

        Sequence simPtSeq = DOTween.Sequence();
		Vector3 playerPtPos = Singleton<cHud>.Instance.hudViewInstance.gameHudRefs.playerPoints.gameObject.transform.position;

		// The label flies to the player's score in 0.8 s while growing to 2x over the first 0.4 s,
		// then fades in 0.2 s and is destroyed 0.4 s later, 1.4 s after it starts.
		simPtSeq.Append(pointsLbl.transform.DOMove(playerPtPos, 0.8f).SetEase(Ease.OutSine));
        simPtSeq.Join(pointsLbl.transform.DOScale(new Vector3(2f, 2f, 1f), 0.4f).SetEase(Ease.Linear));
        simPtSeq.Append(pointsText.DOFade(0f, 0.2f));
        simPtSeq.AppendInterval(0.4f);
        simPtSeq.AppendCallback(() => { UnityEngine.Object.Destroy(pointsLbl); });
        simPtSeq.Play();
    }

    /// <summary>
    /// spawnPos defaults to the world origin when no position is given.
    /// </summary>
    public void AnimatePointsForOpponent(int points, Vector3 spawnPos = new Vector3())
    {
        string pointsString = "+" + points;

        GameObject pointsLbl = CreateLabel(pointsString, Singleton<cHud>.Instance.hudViewInstance.gameHudRefs.GROBOLDRef, wordBoardRefs.wordMaking.transform, 150, new Vector3(1.5f, 1.5f, 1f), TextAnchor.MiddleCenter, false, 10, 200);

        Text pointsText = pointsLbl.GetComponent<Text>();
        pointsLbl.transform.position = spawnPos;

        Sequence simPtSeq = DOTween.Sequence();
        Vector3 OpponentPtPos = Singleton<cHud>.Instance.hudViewInstance.gameHudRefs.opponentPoints.gameObject.transform.position;

        simPtSeq.Append(pointsLbl.transform.DOMove(OpponentPtPos, 0.8f).SetEase(Ease.OutSine));
        // Unlike AnimatePoints, the growth lasts the full 0.8 s of the flight to the opponent's
        // score.
        simPtSeq.Join(pointsLbl.transform.DOScale(new Vector3(2f, 2f, 1f), 0.8f).SetEase(Ease.Linear));
        simPtSeq.Append(pointsText.DOFade(0f, 0.2f));
        simPtSeq.AppendInterval(0.4f);
        simPtSeq.AppendCallback(() => { UnityEngine.Object.Destroy(pointsLbl); });
        simPtSeq.Play();
    }
    #endregion

    #region End Game Animation

    public void AnimateWord(int length)
    {
        // The praise sprite is reset to full size and its start height each time, in case a
        // previous run is still fading.
        wordBoardRefs.animatedTextSprite.gameObject.SetActive(true);
        wordBoardRefs.animatedTextSprite.transform.localScale = Vector3.one;
        wordBoardRefs.animatedTextSprite.transform.localPosition = new Vector3(0, 30.0f, 0);
        wordBoardRefs.animatedTextSprite.sprite = SpriteForWord(length);
        wordBoardRefs.animatedTextSprite.SetNativeSize();

        Sequence seq = DOTween.Sequence();

        // Scale and rise take 0.8 s, joined with a 0.9 s fade, so the callback runs once the fade
        // ends.
        seq.Append(wordBoardRefs.animatedTextSprite.transform.DOScale(new Vector3(1.4f, 1.4f, 1.0f), 0.8f));
        seq.Join(wordBoardRefs.animatedTextSprite.transform.DOLocalMoveY(150.0f, 0.8f).SetEase(Ease.OutQuart));
        seq.Join(wordBoardRefs.animatedTextSprite.DOFade(0.0f, 0.9f));

        // Hiding the sprite and restoring its alpha and position leave it ready for the next word.
        seq.AppendCallback(() => {
            wordBoardRefs.animatedTextSprite.gameObject.SetActive(false);
            Color currCol = wordBoardRefs.animatedTextSprite.color;
            currCol.a = 1;
            wordBoardRefs.animatedTextSprite.color = currCol;
            wordBoardRefs.animatedTextSprite.transform.localPosition = new Vector3(0, 30.0f, 0);
        });
        seq.Play();
    }
    public void PlayGridFadeAnimation()
    {

        ChangeWordBoard();

    }
    Sprite SpriteForWord(int length)
    {

        // Lengths 3 to 8 each have their own sprite; any other length, including below 3, gets the
        // extraordinary sprite.
        if (length == 3)
            return wordBoardRefs.good   ;
        else if (length == 4)
            return wordBoardRefs.great   ;
        else if (length == 5)
            return wordBoardRefs.excellent;
        else if (length == 6)
            return wordBoardRefs.fantastic;
        else if (length == 7)
            return wordBoardRefs.awesome  ;
        else if (length == 8)
            return wordBoardRefs.magnificent    ;
        return wordBoardRefs.extraordinary;

    }
    #endregion

    #region Add Floating Text
    public void AddFloatingText(string text)
    {

        // At tutorial step 7 the HUD timer is paused and the tutorial advances before the text
        // shows.
        if (tutorialInstance.isTutorialMode && tutorialInstance.tutorialSteps == 7)
        {
            Singleton<cHud>.Instance.PauseGameTimer();
            tutorialInstance.ExecuteTutorialNextStep();
        }

        // A running popup is killed so the new text restarts from the centre at full alpha.
        if (floatingTextSeq != null)
        {
            floatingTextSeq.Kill();
        }

        wordBoardRefs.floatingText.transform.localPosition = Vector3.zero;

        Color initAlpha = new Color(wordBoardRefs.floatingText.color.r, wordBoardRefs.floatingText.color.g, wordBoardRefs.floatingText.color.b);
        initAlpha.a = 1;
        wordBoardRefs.floatingText.color = initAlpha;

        wordBoardRefs.floatingText.gameObject.SetActive(true);

        wordBoardRefs.floatingText.text = text;

        floatingTextSeq = DOTween.Sequence();

        // The text rises to local y 150 in 1 s and then fades in 0.3 s; the object stays active at
        // zero alpha afterwards.
        floatingTextSeq.Append(wordBoardRefs.floatingText.transform.DOLocalMoveY(150, 1.0f).SetEase(Ease.OutQuint));
        floatingTextSeq.Append(wordBoardRefs.floatingText.DOFade(0, 0.3f));
        floatingTextSeq.Play();
    }

	public void OpponentLeft()
	{
		// Same pattern as AddFloatingText, with fixed text on its own label and sequence.
		if(opponentLeftSeq != null)
		{
			opponentLeftSeq.Kill();
		}
		
		string text = "Opponent Left";
		
		wordBoardRefs.opponentLeft.transform.localPosition = Vector3.zero;

		Color initialAlpha = new Color(wordBoardRefs.opponentLeft.color.r, wordBoardRefs.opponentLeft.color.g, wordBoardRefs.opponentLeft.color.b);
		initialAlpha.a = 1;
		wordBoardRefs.opponentLeft.color = initialAlpha;
		
		wordBoardRefs.opponentLeft.gameObject.SetActive(true);
		
		wordBoardRefs.opponentLeft.text = text;

		opponentLeftSeq = DOTween.Sequence();
		
		opponentLeftSeq.Append(wordBoardRefs.opponentLeft.transform.DOLocalMoveY(150, 1.0f).SetEase(Ease.OutQuint));
		opponentLeftSeq.Append(wordBoardRefs.opponentLeft.DOFade(0, 0.3f));
		opponentLeftSeq.Play();
	}
	#endregion
	public void EnableClickOnGrid(bool enable)
	{
		// With raycastTarget off the overlay stops catching pointer events, and its Button is
		// disabled as well.
		wordBoardRefs.gridAlpha.raycastTarget = enable;
		wordBoardRefs.gridAlpha.GetComponent<Button>().enabled = enable;
	}

	/// <summary>
	/// change the text and colours of the board
	/// </summary>
	public void ChangeWordBoard()
	{
		// Every tile is first given its unpicked look for whose turn it is; ChangeBoardPoints
		// calls ChangeTile again after it updates card types, so the final look follows the new
		// types.
		for (int i = 0; i < wordTiles.Length; i++) {
			ChangeTile(false,i);		
		}
		ChangeBoardPoints();
		bool isPlayerTurn = Singleton<cWordsBoard>.Instance.IsPlayerTurn;

		Sequence seq = DOTween.Sequence();

		// The board slides to its resting y on the player's turn and 40 units lower on the
		// opponent's, over 0.2 s.
		if(isPlayerTurn){
			seq.Append(wordBoardRefs.board.transform.DOLocalMoveY(boardPosition.y,0.2f));
		}
		else{
			seq.Append(wordBoardRefs.board.transform.DOLocalMoveY(boardPosition.y-40,0.2f));
		}
		
	}
	public void ChangeBoardPoints()
	{
		bool isPlayerTurn = Singleton<cWordsBoard>.Instance.IsPlayerTurn;
			
		//Change points to that of opponent
		if(!isPlayerTurn){
			Dictionary<int,int> opponentCardsDic = Singleton<cWordsBoard>.Instance.OpponentCardsLevelDictionary;
			for (int i = 0; i < wordTiles.Length; i++) {
				rWordTile wTile = wordTiles[i];
				List<mCard> card = Singleton<cCards>.Instance.GetCardsForOpponent (wordTiles[i].letter.text);
				int score = opponentCardsDic[card[0].CardId];
                // A second Epic card above level 1 multiplies the score and marks the tile Epic:
                // level 3 with an Epic at level 2 shows 6. A second Legendary card above level 1
                // marks the tile Legendary without changing the score.
                if ((card.Count > 1) && ( card[1].Type == CardType.Epic) && ( opponentCardsDic[card[1].CardId] >1))
                {
                    score = score * (opponentCardsDic[card[1].CardId]);
                    wTile.cardType = CardType.Epic;
                }
                else if ((card.Count > 1) && (card[1].Type == CardType.Legendary) && (opponentCardsDic[card[1].CardId] > 1))
                { 
                    wTile.cardType = CardType.Legendary;
                }
				else if ((card[0].Type == CardType.Rare) && (score > 1))
                { 
                    
                        wTile.cardType = CardType.Rare;
                    
                }
                else if ((card[0].Type == CardType.Common) && (score > 1))
                { 
                    
                        wTile.cardType = CardType.Common;
                    
                    
                } 
                else 
                {
                    
                    wTile.cardType = CardType.None;
                    
                }

					
				ChangeTile(false,i);;

				wTile.points.text = string.Empty + score;

			}
		}
		else
				{
					// On the player's turn the score and type are recomputed from the player's own
					// cards and the real score is shown.
					for (int i = 0; i < wordTiles.Length; i++) {
			UpdatePlayerTileInfo (i);

						rWordTile wTile = wordTiles[i];

						wTile.points.text = string.Empty + wTile.score;
					ChangeTile(false,i);
					}
		}
		
	}

	#region Tutorial functions

	/// <summary>
	/// This function is called whenever user creates a word in the tutorial words board
	/// </summary>
	/// <param name="word">Word.</param>
	public void TutorialWordMade(string word)
	{
		// Calls after the last tutorial word return at once.
		if(tutorialIndex >= tutorialWords.Count){
			return;
		}

		string currWord = tutorialWords[tutorialIndex];

		// Only an exact match advances to the next word; a wrong word restarts the hint for the
		// same one.
		if(word.Equals(currWord)){
			tutorialIndex++;
		}      

		// The hand is made fully transparent here; the next hint fades it back in.
		Color alphaColor = wordBoardRefs.handImage.color;
        alphaColor.a = 0;
        wordBoardRefs.handImage.color = alphaColor;

		// With words left the hint restarts; after the fourth word the looping hand is killed,
		// hidden and the tutorial advances.
		if(tutorialIndex < tutorialWords.Count){
			StartHandAnimation();
		}
		else{
			//Completed all words - Start 2nd tutorial
			if (handSequence != null)
            {
                handSequence.Kill();
            }

			wordBoardRefs.handImage.gameObject.SetActive(false);
			tutorialInstance.ExecuteTutorialNextStep();
		}
	}

	/// <summary>
	/// Starts the hand animation by getting the tutorial word letters indexes.
	/// </summary>
	public void StartHandAnimation(){
		string currentword = string.Empty;

		// An index past the end falls back to the last tutorial word.
		if(tutorialIndex < tutorialWords.Count){
			currentword = tutorialWords[tutorialIndex];
		}
		else{
			currentword = tutorialWords[tutorialWords.Count - 1];
		}

		List<int> wordsIndexes = Singleton<cGame>.Instance.GetTilesListOfWord(currentword);

		SendAnalytics();

		// Tiles are pressed and arrows drawn before the hand starts moving over the word.
		SetPressedTiles(wordsIndexes);
		AnimateHand(GetListOfPositions(wordsIndexes));
	}

	/// <summary>
	/// Gets the list of positions for tutorial letters from indexes.
	/// </summary>
	/// <returns>The list of positions.</returns>
	/// <param name="indexes">Indexes.</param>
	private List<Vector3> GetListOfPositions(List<int> indexes)
	{
		List<Vector3> positions = new List<Vector3>();

		for(int i=0; i< indexes.Count; i++){

			// One-based cell numbers become board indexes; the positions are world positions, as
			// AnimateHand moves the hand in world space.
			int index = indexes[i] - 1;

			positions.Add(wordTiles[index].transform.position);
		}
		
		return positions;
	}

	/// <summary>
	/// Animates the hand from a list of positions.
	/// </summary>
	/// <param name="positions">Positions of the hand from sequence of words.</param>
	private void AnimateHand(List<Vector3> positions){
		// An empty word leaves the hand hidden and no sequence is built.
		if(positions.Count == 0){
			return;
		}

		wordBoardRefs.handImage.gameObject.SetActive(true);

		wordBoardRefs.handImage.transform.position = positions[0];

		if(handSequence != null){
			handSequence.Kill();
		}

        // Each loop waits 1 s, fades in 0.3 s, moves 0.75 s per letter (the first move stays on
        // the first letter), fades out 0.2 s, returns in 0.75 s and waits 1 s: 5.5 s for three
        // letters.
        handSequence = DOTween.Sequence();
        handSequence.AppendInterval(1);
        handSequence.Append(wordBoardRefs.handImage.DOFade(1, 0.3f));

		for(int i=0; i< positions.Count; i++){
			handSequence.Append(wordBoardRefs.handImage.transform.DOMove(positions[i],0.75f));
		}

		handSequence.Append(wordBoardRefs.handImage.DOFade(0,0.2f));
		handSequence.Append(wordBoardRefs.handImage.transform.DOMove(positions[0],0.75f));
		handSequence.AppendInterval(1);

		// -1 loops forever, so the sequence runs until it is killed.
		handSequence.SetLoops(-1);
		handSequence.Play();
	}

    /// <summary>
    /// Event that should be called when all the tutorial words are completed
    /// </summary>
    private void CompletedTutorialWords()
    {
        //Start new Match to be played by player
        Singleton<cGame>.Instance.PrepareSecondBoardInTutorial();
    }

	/// <summary>
	/// Performs the reverse white bg and boad animation for tutorial mode after last tutorial word is made
	/// </summary>
	public void BoardReverseAnimationForTutorial()
	{	
		// Tutorial arrows are removed as well; unlike BoardReverseAnimation, no result screen
		// opens and shuffle and dialogs are left alone.
		RemoveAllArrows();
		RemoveCells();
		RemoveTutorialArrows();

		wordBoardRefs.gridAlpha.gameObject.SetActive(false);

        Singleton<cHud>.Instance.SetBlockerActive(true);

		float timePerCell = 0.9f;

		for(int i=0; i<wordBoardRefs.lettersGrid.Length;i++)
		{
			DropTiles(i);
		}

		if(Singleton<cGame>.Instance.matchResult == MatchResult.PlayerWon){
			gameAudioRefs.PlaySFX(kAudio.SFX.TilesFallDownWin);
		}
		else{
			gameAudioRefs.PlaySFX(kAudio.SFX.TilesFallDown);
		}

        Singleton<cViewStack>.Instance.RemoveLastState();
        
		Sequence seq = DOTween.Sequence();
		// 1.15 s after the drop starts the HUD parts hide, the views close one second later and
		// the second board is prepared 0.2 s after that.
		seq.AppendInterval(timePerCell + 0.25f);
		seq.AppendCallback(Singleton<cHud>.Instance.HideBottom);
		seq.AppendCallback(Singleton<cHud>.Instance.HideHeader);
		seq.AppendCallback(Singleton<cHud>.Instance.HideTurnTimer);
		seq.AppendInterval(1);
		seq.AppendCallback(CloseViews);
        seq.AppendInterval(0.2f);
        seq.AppendCallback(CompletedTutorialWords);
        seq.Play();
	}

	public void CloseViews()
	{
		// The board component goes first and immediately, then the HUD and cWordsBoard are closed.
		DestroyBoardImmediately();
		Singleton<cHud>.Instance.Close(true);
		Singleton<cWordsBoard>.Instance.Close();
	}

	public void SetPressedTiles(List<int> indexes){
		// All tiles are first set to the pressed look with their BoxCollider2D off, then only the
		// tutorial word's tiles get the normal sprite and their collider back.
		for(int i=0;i<wordTiles.Length;i++)
		{
			rWordTile wordTile = wordTiles[i];
			wordTile.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			wordTile.tileImage.sprite = wordBoardRefs.normalPressTile;
			wordTile.isPressed = true;
		}

		for(int i=0;i<indexes.Count;i++)
		{
			int index = indexes[i] - 1;
			
			rWordTile wordTile = wordTiles[index];
			wordTile.tileImage.sprite = wordBoardRefs.normalTile;
			wordTile.gameObject.GetComponent<BoxCollider2D>().enabled = true;
			wordTile.isPressed = false;
		}

		RemoveTutorialArrows();

		tutorialArrowIndex.Clear();
		// Indexes are added one at a time with an arrow attempt after each, so a word of n letters
		// gets n-1 arrows linking neighbouring letters; the first attempt returns early.
		for(int i=0; i<indexes.Count;i++)
		{
			tutorialArrowIndex.Add(indexes[i] - 1);
			CreateSelectedArrowForTutorial();
		}
	}

	void RemoveTutorialArrows()
	{
		// Tutorial arrows are tracked apart from arrowsList, so RemoveAllArrows leaves them in
		// place.
		if(arrowListTutorial.Count <= 0){
			return;
		}
		
		for(int i=0;i<arrowListTutorial.Count;i++)
		{
			GameObject go = arrowListTutorial[i].gameObject;
			GameObject.Destroy(go);
		}
		
		arrowListTutorial.Clear();
	}

	void CreateSelectedArrowForTutorial()
	{
		// Places the arrow the same way as CreateSelectedArrow, but from tutorialArrowIndex and
		// the tutorialArrow prefab, and without the tutorial step 3 check.
		if(tutorialArrowIndex.Count <= 1)
			return;
		
        GameObject arrowObj = (GameObject)GameObject.Instantiate(Resources.Load("tutorialArrow"));

        int index1 = tutorialArrowIndex.Count - 2;
        int index2 = index1 + 1;
        
        rWordTile word1 = wordTiles[tutorialArrowIndex[index1]];
        rWordTile word2 = wordTiles[tutorialArrowIndex[index2]];

        arrowObj.transform.SetParent(word1.gameObject.transform);

        Vector3 position = Vector3.zero;
        Vector3 rotation = Vector3.zero;
        Vector3 scale = Vector3.one;

        // 1. Word 2 is on left of Word 1
        if (word2.tilePosition.x < word1.tilePosition.x && word2.tilePosition.y == word1.tilePosition.y)
        {
            // Arrow Two Position
            // (-123f, 5f, 0f) , Vector3.zero, (-1,1,1)
            position = new Vector3(-123f, 5f, 0);
            rotation = Vector3.zero;
            scale = new Vector3(-1, 1, 1);
        }

        // 2. Word 2 is to lower to left of word 1
        else if (word2.tilePosition.x < word1.tilePosition.x && word2.tilePosition.y < word1.tilePosition.y)
        {
            // Arrow Three Position
            // (-121.0f,-86.0f , 0) , (0, 0, 223), (1,1,1)
            position = new Vector3(-121.0f, -86.0f, 0);
            rotation = new Vector3(0, 0, 223);
            scale = new Vector3(1, 1, 1);
        }

        // 3. Word 2 is to  top of left of word 1
        else if (word2.tilePosition.x < word1.tilePosition.x && word2.tilePosition.y > word1.tilePosition.y)
        {
            // Arrow Seven Position
            // (-110.0f, 131.0f, 0.0f) , (0, 0, 134f), (1,1,1)
            position = new Vector3(-110f, 131f, 0);
            rotation = new Vector3(0, 0, 134f);
            scale = new Vector3(1, 1, 1);
        }

        // 4. Word 2 is above word 1 
        else if (word2.tilePosition.x == word1.tilePosition.x && word2.tilePosition.y > word1.tilePosition.y)
        {
            //Arrow Eight Position
            // ( 9f, 135f, 0f  ), (0, 0, 270f), (-1,1,1)
            position = new Vector3(9, 135, 0);
            rotation = new Vector3(0, 0, 270);
            scale = new Vector3(-1, 1, 1);
        }

        // 5. Word 2 is above and to right of word 1 
        else if (word2.tilePosition.x > word1.tilePosition.x && word2.tilePosition.y > word1.tilePosition.y)
        {
            // Arrow Nine Position
            // (118.0f, 119.0f, 0.0f) , (0, 0, 42), (1,1,1)
            position = new Vector3(118.0f, 119.0f, 0.0f);
            rotation = new Vector3(0, 0, 42.0f);
            scale = new Vector3(1, 1, 1);
        }

        // 6. Word 2 is to right of word 1
        else if (word2.tilePosition.x > word1.tilePosition.x && word2.tilePosition.y == word1.tilePosition.y)
        {
            // Arrow Four Position
            // 		new Vector3(123f, 5f, 0) , Vector3.zero, (1,1,1)
            position = new Vector3(123f, 5f, 0);
            rotation = Vector3.zero;
            scale = Vector3.one;
        }

        // 7. Word 2 is to lower right of word 1
        else if (word2.tilePosition.x > word1.tilePosition.x && word2.tilePosition.y < word1.tilePosition.y)
        {
            // Arrow two Position
            // (100.0f, -94.0f, 0.0f) , (0, 0, -52f), (1,1,1)
            position = new Vector3(100.0f, -94.0f, 0.0f);
            rotation = new Vector3(0.0f, 0.0f, -52.0f);
            scale = new Vector3(1, 1, 1);
        }

        // 8. Word 2 is below word 1
        else if (word2.tilePosition.x == word1.tilePosition.x && word2.tilePosition.y < word1.tilePosition.y)
        {
            //Arrow four
            // (-6f, -75f, 0.0f), (0,0,90), (-1,1,1)
            position = new Vector3(-6f, -75f, 0);
            rotation = new Vector3(0, 0, 90);
            scale = new Vector3(-1, 1, 1);
        }
		
        arrowObj.transform.localPosition = position;
        arrowObj.transform.localScale = scale;
        
        Quaternion tempQ;
        tempQ = new Quaternion();
        tempQ.eulerAngles = rotation;
        arrowObj.transform.localRotation = tempQ;
        arrowObj.transform.SetParent(wordBoardRefs.Arrows.transform);
		
		arrowListTutorial.Add(arrowObj);
	}

	void SendAnalytics(){
		// One event per tutorial word index 0 to 3; other indexes log nothing. It runs every time
		// the hint restarts, so a wrong word logs the same event again.
		switch(tutorialIndex){
		case 0:
			Singleton<cAnalytics>.Instance.LogEvent("Tut-3",string.Empty);
			break;

		case 1:
			Singleton<cAnalytics>.Instance.LogEvent("Tut-4",string.Empty);
			break;

		case 2:
			Singleton<cAnalytics>.Instance.LogEvent("Tut-5",string.Empty);
			break;

		case 3:
			Singleton<cAnalytics>.Instance.LogEvent("Tut-6",string.Empty);
			break;
		}
	}
		#endregion
	}
