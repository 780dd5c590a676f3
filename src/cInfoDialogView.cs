/*
 * Shows a small popup explaining XP, gold, gems or a chest counter. Open builds the view once,
 * collapses it, applies per-type position, text offset, sizes and background flip, then grows it
 * back to full height. isOpen counts only an exact Y scale of 1 as open, and Close collapses the
 * popup instantly.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class cInfoDialogView {

	#region variables
	public rInfoDialog infoDialogRefs;
	private GameObject infoDialog;
	InfoDialogType dialogType;
	#endregion




	#region public_methods

	public cInfoDialogView () {

	}



	public void Open (InfoDialogType _dialogType, Transform parent) {

		Vector3 pos = Vector3.zero;
		Vector3 posText = Vector3.zero;
		Vector2 size1 = Vector2.zero;
		Vector2 size2 = Vector2.zero;
		dialogType = _dialogType;

		if (infoDialog == null) {

			// Created only on the first Open; later calls reuse this GameObject and its
			// rInfoDialog refs and just re-parent it.
			infoDialog = Singleton<cViewStack>.Instance.CreateView ("InfoDialog", null, ViewScreenType.FullScreenMenu, Layer.Top, false);
			infoDialogRefs = infoDialog.GetComponent<rInfoDialog> ();
		}

		infoDialog.transform.SetParent (parent);
		// A zero duration snaps the Y scale to 0, so every open starts collapsed and replays the
		// grow tween.
		infoDialog.transform.DOScaleY (0, 0);

		float bgScale = 1;

		// An unmatched type leaves position, offset and both sizes at zero and keeps the previous
		// body text.
		switch (dialogType) {

		case InfoDialogType.XP:
			pos = new Vector3 (30, -42, 0);
			posText = new Vector3 (0, -5, 0);
			size1 = new Vector2 (150, 80);
			size2 = new Vector2 (160, 80);

			infoDialogRefs.bodyTxt.text = "Experience is gained by upgrading your cards";
			break;

		case InfoDialogType.COINS:
			pos = new Vector3 (-98, 359, 0);
			posText = new Vector3 (0, -5, 0);
			size1 = new Vector2 (210, 100);
			size2 = new Vector2 (225, 120);

			infoDialogRefs.bodyTxt.text = "Gold is used to participate in matches and upgrade cards. You can win gold by winning matches and through chests or you can buy it through the market";
			break;

		case InfoDialogType.GEMS:
			pos = new Vector3 (-250, 350, 0);
			posText = new Vector3 (0, -5, 0);
			size1 = new Vector2 (210, 120);
			size2 = new Vector2 (225, 135);
			// A scale of -1 mirrors the background horizontally; XP and coins keep 1.
			bgScale = -1;
			infoDialogRefs.bodyTxt.text = "Gems can be used to buy chests and gold from the market and to speed up chest unlocks. You can earn gems through chests or buy them from the market";
			break;

		case InfoDialogType.WORD_CHEST:
			pos = new Vector3 (118, 245, 0);
			posText = new Vector3 (0, -5, 0);
			size1 = new Vector2 (160, 80);
			size2 = new Vector2 (160, 100);
			bgScale = -1;
			infoDialogRefs.bodyTxt.text = string.Format ("Fill the bar by making {0} more words in matches", Singleton<cChest>.Instance.GetCrownChestPendingWordsCount());
			break;
		}

		infoDialog.transform.localPosition = pos;
		infoDialogRefs.bodyTxt.transform.localPosition = posText;
		infoDialogRefs.bodyTxt.gameObject.GetComponent<RectTransform> ().sizeDelta = size1;
		infoDialogRefs.bgImage.gameObject.GetComponent<RectTransform> ().sizeDelta = size2;
		infoDialogRefs.bgImage.transform.DOScaleX (bgScale, 0);

		infoDialog.transform.DOScaleY (1f, .2f).SetEase(Ease.OutBack);
	}

	public bool isOpen(){
		if (infoDialog != null) {
			// Exact comparison: while the OutBack tween runs, the scale is usually not exactly 1,
			// so a click during the animation does not close the popup.
			if (infoDialog.transform.localScale.y == 1) {
				return true;
			}
		}
		return false;

	}


	public void Close () {

		if (isOpen ()) {
			infoDialog.transform.DOScaleY (0, 0);
		}

	}

	#endregion

}
