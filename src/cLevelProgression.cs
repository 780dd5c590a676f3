using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player levels from the economy's level table, where TotalXPRequired is the total XP needed
/// to reach a level.
/// </summary>
public class cLevelProgression : Singleton<cLevelProgression>
{
    /// <summary>
    /// XP span of the current level, that is the next level's XPPerLevel. At the last level it
    /// is the last level's span.
    /// </summary>
    public int XPForLevel()
    {
        mLevel next = GetNextLevel();
        return next != null ? next.XPPerLevel : 0;
    }

    /// <summary>
    /// XP still needed for the next level. Example: 500 needed in all and 120 held gives 380.
    /// At the last level nothing is needed, so the bar shows full.
    /// </summary>
    public int XPRequiredForNextLevel()
    {
        mLevel next = GetLevel(Singleton<cPlayer>.Instance.GetLevel() + 1);
        return next != null ? next.TotalXPRequired - Singleton<cPlayer>.Instance.GetXP() : 0;
    }

    /// <summary>
    /// Raises the level once for every level whose total the XP has reached, and stops at the
    /// last level. The main hud shows the new level at once.
    /// </summary>
    public void CheckForLevelUp()
    {
        cPlayer player = Singleton<cPlayer>.Instance;
        bool levelledUp = false;
        mLevel next = GetLevel(player.GetLevel() + 1);
        while (next != null && player.GetXP() >= next.TotalXPRequired)
        {
            player.LevelUp();
            levelledUp = true;
            next = GetLevel(player.GetLevel() + 1);
        }
        if (levelledUp)
        {
            Singleton<cMainHud>.Instance.UpdateLevelNumber();
            Singleton<cMainHud>.Instance.UpdateXPBar();
        }
    }

    /// <summary>
    /// Debug: takes the player to the last level with its total XP.
    /// </summary>
    public void SetMaxLevel()
    {
        List<mLevel> levels = Singleton<cEconomyReader>.Instance.LevelProgressList;
        if (levels == null)
        {
            return;
        }
        mLevel last = levels[levels.Count - 1];
        cPlayer player = Singleton<cPlayer>.Instance;
        if (player.GetXP() < last.TotalXPRequired)
        {
            player.AddXP(last.TotalXPRequired - player.GetXP());
        }
        CheckForLevelUp();
    }

    private mLevel GetLevel(int id)
    {
        List<mLevel> levels = Singleton<cEconomyReader>.Instance.LevelProgressList;
        return levels != null ? levels.Find(level => level.ID == id) : null;
    }

    /// <summary>
    /// The level after the player's, or the last level when there is none after it.
    /// </summary>
    private mLevel GetNextLevel()
    {
        mLevel next = GetLevel(Singleton<cPlayer>.Instance.GetLevel() + 1);
        if (next == null && Singleton<cEconomyReader>.Instance.LevelProgressList != null)
        {
            List<mLevel> levels = Singleton<cEconomyReader>.Instance.LevelProgressList;
            next = levels[levels.Count - 1];
        }
        return next;
    }
}
