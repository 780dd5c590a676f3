/*
 * Creates the full-screen background view and cross-fades it between room images. Open must run
 * before ShowRoomBg or GetFiendMarketItemsRefs, because both read the objects it sets.
 * isInTransition blocks a new fade until the current one has finished.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class cBackgroundView
{
    private rBackground backgroundRefs;
    private GameObject background;
    bool isInTransition;

    public cBackgroundView()
    {

    }

    public void Open()
    {
        background = Singleton<cViewStack>.Instance.CreateView("Background", null, ViewScreenType.FullScreenMenu, Layer.Lower, true);
        
		// Zeroing both offsets stretches the rect to fill its anchors.
		background.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		background.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		backgroundRefs = background.GetComponent<rBackground>();

		// Hands the chest-levels component on the same view object to cChest, so the "Background"
		// view has to carry it.
		Singleton<cChest>.Instance.chestLevelsRef = background.GetComponent<rChestLevels>();
	}
	
	public rFiendMarketItems GetFiendMarketItemsRefs()
	{
		return background.GetComponent<rFiendMarketItems>();
	}

    public void ShowRoomBg(int roomid)
    {
        // Compares against whichever image is showing; a request is ignored if it is out of range,
        // already shown, or arrives mid-fade.
        Image showBackground = backgroundRefs.background;
        if (backgroundRefs.newBackground.gameObject.activeInHierarchy)
        {
            showBackground = backgroundRefs.newBackground;
        }
        if (!isInTransition && roomid >= 0 && roomid < backgroundRefs.roomBackgroundsSprite.Length && showBackground.sprite != backgroundRefs.roomBackgroundsSprite[roomid])
        {
            isInTransition = true;
            backgroundRefs.newBackground.color = new Color(1, 1, 1, 0);
            backgroundRefs.newBackground.gameObject.SetActive(true);
            backgroundRefs.newBackground.sprite = backgroundRefs.roomBackgroundsSprite[roomid];
            // Both images fade to half over 0.25 s. The sprites are then swapped so the base image
            // holds the new room, which fades back to full while the overlay fades out and is
            // hidden. The whole change takes about 0.5 s, after which isInTransition is cleared.
            backgroundRefs.background.DOFade(0.5f, 0.25f);
            backgroundRefs.newBackground.DOFade(0.5f, 0.25f).OnComplete(() =>
            {
                Sprite imgs = backgroundRefs.newBackground.sprite;
                backgroundRefs.newBackground.sprite = backgroundRefs.background.sprite;
                backgroundRefs.background.sprite = imgs;
                backgroundRefs.background.DOFade(1f, 0.25f);
                backgroundRefs.newBackground.DOFade(0, 0.25f).OnComplete(() =>
                {
                    backgroundRefs.newBackground.gameObject.SetActive(false);
                    isInTransition = false;

                });

            });
        }
    }
}
