/*
 * Singleton entry point for an info popup: Open lazily creates one cInfoDialogView and forwards to
 * it, and Update closes the popup when the left mouse button is pressed while it is open.
 */
using UnityEngine;

public class cInfoDialog : Singleton<cInfoDialog> {

	#region variables
	private cInfoDialogView infoDialogView;
	#endregion
		
	#region public_methods

	public cInfoDialog () {

	}


	public void Open (InfoDialogType _infoDialogType, Transform _parent) {

		if (infoDialogView == null) {
			infoDialogView = new cInfoDialogView ();
		}

		infoDialogView.Open (_infoDialogType, _parent);

	}
	#endregion


	#region Private_methods


	void Update () {

		if (infoDialogView != null && infoDialogView.isOpen ()) {
			// Any left click closes the popup, wherever it lands.
			if(Input.GetMouseButtonDown(0)){
				infoDialogView.Close ();
			}
		}

	}
	#endregion
}
