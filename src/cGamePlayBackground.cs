using UnityEngine;

//class used to show the background of the gameplay scene.
public class cGamePlayBackground : Singleton<cGamePlayBackground>
{
    cGamePlayBackgroundView backgroundView;

    public void Open(int roomId)
    {
        backgroundView = new cGamePlayBackgroundView();
        backgroundView.Open(roomId);
    }

    /// <summary>
    /// Safe to call repeatedly; the view is released after closing.
    /// </summary>
    public void Close()
    {
        if(backgroundView != null)
        {
            backgroundView.Close();
            backgroundView = null;
        }
    }
}
