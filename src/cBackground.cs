/*
 * Singleton front for the menu background: Open builds the view, and the other calls forward to
 * it, doing nothing or returning null until Open has run.
 */
using UnityEngine.UI;
public class cBackground : Singleton<cBackground>
{
    private cBackgroundView backgroundView;

   int prvRoomId = -1;

    public void Open()
    {
        backgroundView = new cBackgroundView();
        backgroundView.Open();
    }

    public void ShowRoomBg(int roomid)
    {
        if (backgroundView != null)
        {
            backgroundView.ShowRoomBg(roomid);
        }
    }

    public rFiendMarketItems GetFiendMarketItemsRefs()
    {
        if (backgroundView != null)
        {
            return backgroundView.GetFiendMarketItemsRefs();
        }
        else
        {
            return null;
        }
    }
}
