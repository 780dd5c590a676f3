/*
 * Draws the chat-pack carousel and keeps it snapped to one pack. Open creates the dialog, clones
 * one item per entry of cChat's chatDataList in a row 270 units apart and slides the dialog in.
 * SnapScrollItems, run each frame, lifts the selected item and its neighbours into a dome, picks
 * the selected index by distance to the center, left or right marker depending on scroll
 * direction, and, when no drag is active, eases the panel to that index and refreshes the price
 * and buy panel. Dragging hides the bottom panel until the drag ends. Close pops the view, slides
 * it out, then notifies cChat and destroys the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class cChatView : MonoBehaviour {

	private rChat chatRefs;
	private bool isDragging;
	/// <summary>
	/// Horizontal distance from each item to the center, left and right markers, refilled on every
	/// SnapScrollItems call.
	/// </summary>
	private float[] distance;
	private float[] distanceFromLeft;
	private float[] distanceFromRight;
	private int chatItemLength;
	/// <summary>
	/// Spacing between neighbouring items; the panel's target x for index i is i *
	/// -chatItemDistance.
	/// </summary>
	private int chatItemDistance;
	/// <summary>
	/// Baseline for the dome height of the selected item and its neighbours.
	/// </summary>
	private int distanceFromCenter;
	private GameObject chatDialog;
	public List<GameObject> chatMessageGameObject;
	private cChat chatInstance;
	/// <summary>
	/// Starts at 1, so the carousel opens on the second pack; previousIndex matches, so no refresh
	/// happens on the first frame.
	/// </summary>
	public int selectedChatIndex = 1;
	private int previousIndex = 1;
	/// <summary>
	/// x of the last item placed; it grows by 270 for each cloned item.
	/// </summary>
	private int posX;
	/// <summary>
	/// SnapScrollItems returns early until the items and the distance arrays exist.
	/// </summary>
	private bool isLoaded;
	/// <summary>
	/// Kept so the running buy-panel tween can be killed before a new one starts.
	/// </summary>
	private Sequence buyButtonSequence;

	public void Open () {
		chatInstance = Singleton<cChat>.Instance;
		chatDialog = Singleton<cViewStack>.Instance.CreateView("Chat", Close, ViewScreenType.FullScreenMenu, Layer.Medium);
		chatRefs = chatDialog.GetComponent<rChat>();
		// Starts 800 units up and tweens to 0 over 0.6s with an OutBack overshoot.
		chatRefs.transform.localPosition = new Vector3 (0, 800, 0);
		InstantiateAnsLoadChatPacksData ();
		DOTween.Sequence ().Append (chatRefs.transform.DOLocalMoveY (0f, 0.6f).SetEase(Ease.OutBack)).Play();
	}

	private void InstantiateAnsLoadChatPacksData () {
		chatRefs.ownedText.text = "OWNED";
		chatMessageGameObject = new List<GameObject> ();
		for (int i = 0; i < chatInstance.chatDataList.Count; i++) {
			GameObject chatMessage;
			// Item 0 reuses the template object itself, and the others are clones, so item i sits
			// at x = 270 * i (the third item sits at 540).
			if (i > 0) {
				chatMessage = Instantiate(chatRefs.chatMessageGameObject);
				posX += 270;
			} else {
				chatMessage = chatRefs.chatMessageGameObject;
			}
			chatMessage.transform.parent = chatRefs.contentsContainer;
			chatMessage.transform.localScale = Vector3.one;
			chatMessage.transform.localPosition = new Vector3 (posX, 0, 0);
			rChatItem item = chatMessage.GetComponent<rChatItem> ();
			item.title.text = chatInstance.chatDataList [i].Title;
			// Each pack's Messages must fit in the item's chatMessageText slots.
			for (int j = 0; j < chatInstance.chatDataList [i].Messages.Length; j++) {
				item.chatMessageText [j].text = chatInstance.chatDataList [i].Messages [j];
			}
			chatMessageGameObject.Add(chatMessage);
		}

		chatItemLength = chatMessageGameObject.Count;
		distance = new float[chatItemLength];
		distanceFromLeft = new float[chatItemLength];
		distanceFromRight = new float[chatItemLength];
		// Needs at least two items, since the spacing is measured between items 0 and 1.
		chatItemDistance = (int) Mathf.Abs (chatMessageGameObject [1].GetComponent<RectTransform> ().anchoredPosition.x - chatMessageGameObject [0].GetComponent<RectTransform> ().anchoredPosition.x);
		// Measured before the panel is shifted on the next line.
		distanceFromCenter = (int) Mathf.Abs(chatRefs.center.transform.position.x - chatMessageGameObject[1].transform.position.x);
		// Shows the selected item at once: with index 1 and spacing 270, the panel x becomes -270.
		chatRefs.panel.anchoredPosition = new Vector2 (selectedChatIndex * -chatItemDistance, chatRefs.panel.anchoredPosition.y);
		UpdateChatPackData ();
		isLoaded = true;
	}

	public void SnapScrollItems () {
		if (!isLoaded) {
			return;
		}
		// Iterate through objects that are in the outside chat items to apply the dome effect
		for (int i = 0; i < chatItemLength; i++) {
			Transform chatItem = chatMessageGameObject [i].transform;
			distance [i] = Mathf.Abs (chatRefs.center.transform.position.x - chatItem.position.x);
			distanceFromLeft [i] = Mathf.Abs (chatRefs.left.transform.position.x - chatItem.position.x);
			distanceFromRight [i] = Mathf.Abs (chatRefs.right.transform.position.x - chatItem.position.x);

			// Only the selected item and its two neighbours get a new height; the others keep
			// their last y.
			if (i <= selectedChatIndex + 1 && i >= selectedChatIndex - 1) {
				// With distanceFromCenter 100: distance 0 gives 10 - 40 = -30, and distance 300
				// gives -20 - 40 = -60, so items farther from the center sit lower.
				float domeY = (distanceFromCenter - distance [i]) * 0.1f - 40f;
				chatItem.localPosition = new Vector3 (chatItem.localPosition.x, domeY, 1f);
			}
		}

		float minDistance = Mathf.Min (distance);
		float minRightDistance = Mathf.Min (distanceFromRight);
		float minLeftDistance = Mathf.Min (distanceFromLeft);
		// Positive x velocity picks the item nearest the left marker, negative picks the one
		// nearest the right marker, and zero picks the one nearest the center; on a tie each loop
		// keeps the last matching index.
		if (chatRefs.scrollRect.velocity.x > 0) {

			for (int i = 0; i < chatItemLength; i++) {
				if (minLeftDistance == distanceFromLeft[i]) {
					selectedChatIndex = i;
				}
			}
		} else if (chatRefs.scrollRect.velocity.x < 0) {
			for (int i = 0; i < chatItemLength; i++) {
				if (minRightDistance == distanceFromRight[i]) {
					selectedChatIndex = i;
				}
			}
		} else {
			for (int i = 0; i < chatItemLength; i++) {
				if (minDistance == distance[i]) {
					selectedChatIndex = i;
				}
			}
		}
		// While dragging, the selection is still tracked, but the panel is not moved and the buy
		// panel is not refreshed.
		if (!isDragging) {
			// The buy panel is refreshed only when the snapped index changes.
			if (selectedChatIndex != previousIndex) {				// snap ui animation starts here
				previousIndex = selectedChatIndex;
				UpdateChatPackData ();
			}

			LerpToNextItem (selectedChatIndex * -chatItemDistance);
		}
	}
	private void LerpToNextItem (int position) {
		// Moves a deltaTime*6 fraction of the remaining gap each frame (about 0.1 at 60 fps), so
		// the motion slows near the target; Lerp clamps the fraction at 1.
		float newX = Mathf.Lerp (chatRefs.panel.anchoredPosition.x, position, Time.deltaTime * 6f);
		Vector3 vect = new Vector2 (newX, chatRefs.panel.anchoredPosition.y);
		chatRefs.panel.anchoredPosition = vect;
	}

	private void UpdateChatPackData () {
		mChat chatPack = chatInstance.chatDataList [selectedChatIndex];
		chatRefs.price.text = chatPack.Price.ToString ();
		// Any PriceType other than Diamonds shows the coin icon.
		if (chatPack.PriceType == (int)CurrencyType.Diamonds) {
			chatRefs.gemsIcon.SetActive (true);
			chatRefs.coinsIcon.SetActive (false);
		} else {
			chatRefs.gemsIcon.SetActive (false);
			chatRefs.coinsIcon.SetActive (true);
		}

		if (chatPack.IsPurchased) {
			chatRefs.buyButton.SetActive (false);
			chatRefs.ownedButton.SetActive (true);
		} else {
			chatRefs.buyButton.SetActive (true);
			chatRefs.ownedButton.SetActive (false);
		}

		// Killed first so that two scale tweens never act on bottomElements at once.
		if (buyButtonSequence != null) {
			buyButtonSequence.Kill();
		}
		buyButtonSequence = DOTween.Sequence ();
		// Scales the bottom panel back to full size after StartDrag or ChatPackPurchased shrank it
		// to zero.
		buyButtonSequence.Append (chatRefs.bottomElements.DOScale (Vector3.one, 0.4f).SetEase (Ease.OutBack)).Play();
	}

	public void ChatPackPurchased () {
		// Needs at least six bubble objects on the selected item.
		GameObject[] chatBubbles = chatMessageGameObject [selectedChatIndex].GetComponent<rChatItem> ().chatBubblesObjects;
		Vector3 endValue = new Vector3 (1.1f, 1.1f, 1.1f);
		float duration = 0.1f;
		// Bubbles start 0.05s apart, and each grows to 1.1 and back over 0.2s, so the last ends at
		// 0.45s. The bottom panel then shrinks over 0.1s, and UpdateChatPackData brings it back
		// showing the owned button.
		DOTween.Sequence ().Append (chatBubbles [0].transform.DOScale (endValue, duration).SetEase (Ease.Linear).SetLoops(2, LoopType.Yoyo))
			.Insert (0.05f, chatBubbles[1].transform.DOScale (endValue, duration).SetEase (Ease.Linear).SetLoops(2, LoopType.Yoyo))
			.Insert (0.1f, chatBubbles[2].transform.DOScale (endValue, duration).SetEase (Ease.Linear).SetLoops(2, LoopType.Yoyo))
			.Insert (0.15f, chatBubbles[3].transform.DOScale (endValue, duration).SetEase (Ease.Linear).SetLoops(2, LoopType.Yoyo))
			.Insert (0.2f, chatBubbles[4].transform.DOScale (endValue, duration).SetEase (Ease.Linear).SetLoops(2, LoopType.Yoyo))
			.Insert (0.25f, chatBubbles[5].transform.DOScale (endValue, duration).SetEase (Ease.Linear).SetLoops(2, LoopType.Yoyo))
			.Append (chatRefs.bottomElements.DOScale (Vector3.zero, 0.1f).SetEase(Ease.InBack))
			.AppendCallback (UpdateChatPackData).Play();
	}


	public void StartDrag () {
		if (buyButtonSequence != null) {
			buyButtonSequence.Kill();
		}
		// Hides the price and buy panel for the whole drag.
		DOTween.Sequence ().Append(chatRefs.bottomElements.DOScale (Vector3.zero, 0.1f).SetEase(Ease.InBack)).Play();
		isDragging = true;
	}

	public void EndDrag () {
		isDragging = false;
		// Redraws the panel for whatever index was selected at release, even if it did not change.
		UpdateChatPackData ();
	}

	public void ExitAnimation () {
		// Slides up to 900 over 0.3s before the completion callback.
		DOTween.Sequence ().Append(chatRefs.transform.DOLocalMoveY (900f, 0.3f).SetEase(Ease.InBack))
			.AppendCallback (ExitAnimationCompleted).Play();
	}

	public void ExitAnimationCompleted () {
		// The controller runs its callback or opens the previous screen before the dialog is
		// destroyed.
		chatInstance.ExitAnimationComplete ();
		Destroy (chatDialog);
	}

	public void Close () {
		Singleton<cViewStack>.Instance.PopView(chatDialog);
		this.ExitAnimation ();
	}
}
