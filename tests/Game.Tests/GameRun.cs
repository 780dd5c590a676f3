using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Starts the game as the player program does, in a folder of its own with its own prefs file, and
/// runs the player's commands.
/// </summary>
public static class GameRun
{
    static GameRun()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(folder, "playerprefs.txt"));
    }

    /// <summary>A first launch with no prefs, or a later one with the prefs given as key, value pairs.</summary>
    public static void Launch(params object[] prefs)
    {
        PlayerPrefs.DeleteAll();
        for (int i = 0; i < prefs.Length; i += 2)
        {
            if (prefs[i + 1] is string text) PlayerPrefs.SetString((string)prefs[i], text);
            else PlayerPrefs.SetInt((string)prefs[i], Convert.ToInt32(prefs[i + 1]));
        }
        PlayerPrefs.Save();
        Debug.exceptions.Clear();
        PlayerLoop.Restart();
        SceneManager.LoadScene("GamePlay");
        PlayerLoop.RunFrame();
    }

    /// <summary>A later launch of a player who finished the tutorial, with extra prefs.</summary>
    public static void LaunchHome(params object[] prefs)
    {
        Launch(new object[] { kMasterPrefs.KEY_IS_TUTORIAL_COMPLETED, 1, kMasterPrefs.KEY_CANVAS_NAME, 1 }.Concat(prefs).ToArray());
        Do("wait 15", "tap cMainHud.SelectHomeButton", "wait 3");
    }

    /// <summary>Runs the player's commands, then checks that nothing threw.</summary>
    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
        Assert.Empty(Debug.exceptions);
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}
