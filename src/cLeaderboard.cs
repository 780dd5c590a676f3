using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The trophies leaderboard. Open asks the server for it; the view opens when the scores come
/// back, so nothing opens while the player is not logged in.
/// </summary>
public class cLeaderboard : Singleton<cLeaderboard>
{
    /// <summary>
    /// Read by the leaderboard's list when it starts, so it is set before the view is built.
    /// </summary>
    public List<mLeaderboard> leaderboardList = new List<mLeaderboard>();

    private GameObject leaderboard;

    public void Open()
    {
        Singleton<cPlayfabServer>.Instance.GetLeaderboardStats();
    }

    public void LoadLeaderboardData(List<mLeaderboard> scores)
    {
        leaderboardList = scores;
        // A view still open is replaced by one showing the new scores.
        Close();
        leaderboard = Singleton<cViewStack>.Instance.CreateView("Leaderboard", Close, ViewScreenType.FullScreenMenu, Layer.Top);
        leaderboard.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        leaderboard.GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }

    public void Close()
    {
        if (leaderboard != null)
        {
            Singleton<cViewStack>.Instance.PopView(leaderboard);
            Object.Destroy(leaderboard);
        }
        leaderboard = null;
    }
}
