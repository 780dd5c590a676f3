/*
 * Turns a one-finger drag across a board of numbered cells, four per row, into an ordered path of
 * cell indices. Update raycasts the first touch against the "board" layer and reads the hit cell's
 * index from its collider name. It starts a selection on first contact and extends it through
 * StartDrag as the finger moves. The stack holds the cells already passed, and currentIndex is the
 * cell under the finger, with -1 meaning no selection. When all touches end, or when it is not the
 * player's turn in turn-based mode, OnMouseUp_ submits or discards the path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cWordsBoardTouches : MonoBehaviour {

	RaycastHit2D hit;

	Touch touch;

	private Collider2D hitCollider;

	int hitIndexHorizontal, currentIndexHorizontal;
	int hitIndexVertical, currentIndexVertical;

	Stack<int> lettersStack = new Stack<int>();

	int incremental = 1;
	int hitIndex;
	int currentIndex = -1;

	void Update() {
		if(!Singleton<cWordsBoard>.Instance.IsPlayerTurn && Singleton<cGame>.Instance.CurrentGameMode==GameMode.TurnBase) {
			OnMouseUp_();			
			return;
		}
		if(!Singleton<cHud>.Instance.IsGameTimerOn ()) return;

		if(Input.touchCount >0)
			touch = Input.GetTouch(0);

		// With no active touch, the last stored touch is reused, so the raycast still runs at the
		// previous position.
		Vector2 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
		
		hit = Physics2D.Raycast(touchPosition, Vector2.zero, Mathf.Infinity, LayerMask.GetMask(new string[]{"board"}));
		  hitCollider = hit.collider;
		if (Singleton<cGame>.Instance.gameState == GameState.GamePlay && !Singleton<cHud>.Instance.isInternetDialogActive)
		{
			if (hitCollider != null && Input.touchCount>0)
			{

				// Each board collider's name must be an integer string, or Int32.Parse throws.
				hitIndex = Int32.Parse(hitCollider.name);

				if (currentIndex == -1)
				{
					OnMouseDown_();
				}
				else if (currentIndex != hitIndex)
				{
					StartDrag();
				}
			}

			if(Input.touches.Length==0) {
				OnMouseUp_();
			}

			int noOfSatisfiedTouches = 0;
			foreach(Touch _touch in Input.touches) {
				if((_touch.phase!=TouchPhase.Ended)&&(_touch.phase!=TouchPhase.Canceled)){
					noOfSatisfiedTouches++;
				}
			}
			if(noOfSatisfiedTouches<=0) {
				OnMouseUp_();
			}
		}
	}

	void StartDrag()
	{

		// Moving back onto the last pushed cell undoes one step: the current cell is unselected
		// and the previous cell becomes current again.
		if(lettersStack.Count>0 && hitIndex==lettersStack.Peek()) {
			UnSelectCell();
			currentIndex = lettersStack.Pop();
			SelectCell();
			return;
		} else if((lettersStack.Contains(currentIndex) || lettersStack.Count>0) && lettersStack.Contains(hitIndex)) {
			return;
		}

		incremental = 1;
		// Row is index / 4 and column is index % 4, so index 9 gives row 2, column 1.
		hitIndexHorizontal = (int)(hitIndex * 0.25f);
		currentIndexHorizontal = (int)(currentIndex * 0.25f);
		
		hitIndexVertical = hitIndex % 4;
		currentIndexVertical = currentIndex % 4;

		if (hitIndex - currentIndex < 0)
			incremental = -1;

		// In a straight line, the loop walks one cell at a time, using a step of ±1 along a row or
		// ±4 down a column. From 1 to 9 it pushes 1 and 5 and ends on 9. stackCommand 1 means
		// cells passed on the way get selected, and 2 means the walk met a used cell and stopped.
		if (hitIndexHorizontal == currentIndexHorizontal || hitIndexVertical == currentIndexVertical )
		{
			if (hitIndexVertical == currentIndexVertical)
				incremental *= 4;

			int prevStackCount = lettersStack.Count;

			int stackCommand = 0;
			while (currentIndex != hitIndex)
			{

				if(lettersStack.Contains(currentIndex)) {
					stackCommand = 2;
					if(prevStackCount != lettersStack.Count) {
						currentIndex = lettersStack.Pop();
					}
					break;
				}
				
				lettersStack.Push(currentIndex);
				
				if(stackCommand==1) SelectCell();
				stackCommand = 1;
				currentIndex += incremental;
			}
			if(stackCommand!=2) {
				SelectCell();
			}
		}
		else if ( Mathf.Abs(hitIndexHorizontal-currentIndexHorizontal)<=1 && Mathf.Abs(hitIndexVertical - currentIndexVertical) <= 1)
		{

			// A diagonal neighbour is one step away, so it joins the path directly.
			lettersStack.Push(currentIndex);
			currentIndex = hitIndex;
			SelectCell();
		}
	}

	public void OnMouseDown_() {
		
		currentIndex = hitIndex;
		RemovePreviousCells();
		SelectCell();	
	}

	public void OnMouseUp_(){

		if (currentIndex != -1)   {

			// Count above 1 plus the current cell means at least three cells. ToArray returns the
			// last selected cell first.
			if(lettersStack.Count > 1) {
				lettersStack.Push(currentIndex);
				LowerSelectedCells();
				GetSelectedWord();
				ResetAll();
			} else if(lettersStack.Count == 1) {
				UnSelectCell();
				currentIndex = lettersStack.Pop();
				UnSelectCell();
				lettersStack.Clear();
				currentIndex = -1;
			} else {
				UnSelectCell();
				currentIndex = -1;
			}
		}
	}

	public void SelectCell() {
		
		Singleton<cWordsBoard>.Instance.SelectCell(currentIndex);
		// Every selection resets the HUD's idle counter.
		Singleton<cHud> .Instance.fiendGesturesInstance.lastActivityCounter = 0;
	}

	public void RemovePreviousCells() {
		Singleton<cWordsBoard>.Instance.RemoveCells();
	}

	public void UnSelectCell() {
		Singleton<cWordsBoard>.Instance.UnSelectCell(currentIndex);
	}

	public void LowerSelectedCells() {


		if(lettersStack.Count>0)
			Singleton<cWordsBoard>.Instance.LowerSelectedCells(lettersStack.ToArray());

	}

	public void GetSelectedWord() {


		if(lettersStack.Count>0)
			Singleton<cWordsBoard>.Instance.UserSelectedWord(lettersStack.ToArray());
	}

	void ResetAll()
	{
		lettersStack.Clear();
		currentIndex = -1;
		
		Singleton<cWordsBoard>.Instance.ClearWord();
	}
}
