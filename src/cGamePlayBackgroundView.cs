/*
 * Creates a room-specific full-screen background through the shared view stack, stretches it to
 * fill its parent, and destroys it again on Close.
 */
using UnityEngine;

public class cGamePlayBackgroundView {

    rGamePlayBackground backgroundRefs;
    GameObject background;

    public void Open(int roomId) {
        background = Singleton<cViewStack>.Instance.CreateView("GameplayBackground_"+roomId, null, ViewScreenType.FullScreenMenu, Layer.Lower, true);
        background.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        background.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        backgroundRefs = background.GetComponent<rGamePlayBackground>();
    }

    public void Close () {
        // Requires an earlier Open, because backgroundRefs is still null before it.
        GameObject.Destroy(backgroundRefs.gameObject);
    }
}
