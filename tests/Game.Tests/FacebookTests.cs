/*
 * Drives the Facebook flow through the running game, using a local graph file named by the
 * FB_GRAPH_FILE environment variable. Without the variable the connect tap fails and the dialog
 * stays open. With it, login stores the name, sets the logged-in and reward flags, opens a chest,
 * and loads the picture and three friends. The second test starts already logged in and checks
 * invite coins against a lifetime cap. Dispose clears the variable and deletes the folder after
 * each test.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class FacebookTests : IDisposable
{
    /// <summary>
    /// A Guid makes the folder unique to each instance, so graph and picture files from different
    /// tests never share a path.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "fb-graph-" + Guid.NewGuid().ToString("N"));

    /// <summary>Writes a user with three invitable friends and their pictures, for FB_GRAPH_FILE.</summary>
    string MakeGraph()
    {
        Directory.CreateDirectory(folder);
        string Picture(string name)
        {
            string file = Path.Combine(folder, name + ".png");
            // Only a few bytes are written, because the test checks the loaded picture by its file
            // name and not by its content.
            File.WriteAllBytes(file, new byte[] { 137, 80, 78, 71 });
            // The picture URL is a file URI, so the game's WWW read reaches this local file.
            return "{\"data\":{\"url\":\"" + new Uri(file).AbsoluteUri + "\"}}";
        }
        string graph = Path.Combine(folder, "graph.json");
        File.WriteAllText(graph, "{\"me\":{\"id\":\"100\",\"name\":\"Ada Lovelace\",\"first_name\":\"Ada\",\"email\":\"ada@example.com\",\"picture\":" + Picture("me") + "}," +
            "\"invitable_friends\":{\"data\":[{\"id\":\"f1\",\"name\":\"Bob\",\"picture\":" + Picture("f1") + "}," +
            "{\"id\":\"f2\",\"name\":\"Cy\",\"picture\":" + Picture("f2") + "},{\"id\":\"f3\",\"name\":\"Di\",\"picture\":" + Picture("f3") + "}]}}");
        return graph;
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("FB_GRAPH_FILE", null);
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }

    [Fact]
    public void ConnectLogsInTakesTheNameAndPictureGivesTheChestOnceAndLoadsFriends()
    {
        GameRun.LaunchHome();
        GameRun.Do("tap cMainHud.SelectFacebookFriendsButton", "wait 1");
        Assert.Equal("Connect to facebook", GameRun.Find<rFacebookDialog>().connectToFBText.text);

        GameRun.Do("tap cFacebookDialog.ConnectToFacebookClicked", "wait 2");
        // No graph file is set yet, so this connect must leave the player logged out and the
        // dialog still open.
        Assert.False(Singleton<cMasterPrefs>.Instance.IsFacebookLoggedIn);
        Assert.NotNull(GameRun.Find<rFacebookDialog>());

        Environment.SetEnvironmentVariable("FB_GRAPH_FILE", MakeGraph());
        GameRun.Do("tap cFacebookDialog.ConnectToFacebookClicked", "wait 2");
        Assert.Equal("Ada Lovelace", PlayerPrefs.GetString(kMasterPrefs.KEY_PLAYER_NAME, ""));
        Assert.True(Singleton<cMasterPrefs>.Instance.IsFacebookLoggedIn);
        Assert.True(Singleton<cMasterPrefs>.Instance.IsFacebookRewardGiven);
        Assert.NotNull(GameRun.Find<rChestOpen>());
        // WWW reads the picture file for real, so frames run until the read has finished.
        SpinWait.SpinUntil(() => { GameRun.Do("wait 0.1"); return Singleton<cPlayer>.Instance.player.Picture?.name.EndsWith("me.png") == true; }, 5000);
        // SpinUntil gives up after 5000 ms without throwing, so this assert is what fails if the
        // picture never finishes loading.
        Assert.EndsWith("me.png", Singleton<cPlayer>.Instance.player.Picture.name);
        Assert.Equal(3, Singleton<cFacebook>.Instance.PlayerFriends.Count);
    }

    [Fact]
    public void ALaterLaunchLogsInAgainAndInvitesPayUpToTheLifetimeCap()
    {
        Environment.SetEnvironmentVariable("FB_GRAPH_FILE", MakeGraph());
        // The SDK kept its login from the earlier session, as the game's own flag says.
        GameRun.LaunchHome("FB_ACCESS_TOKEN", "kept", kMasterPrefs.KEY_IS_FB_LOGGED_IN, 1, kMasterPrefs.KEY_FACEBOOK_REWARD_ON_LOGIN, 1,
            kMasterPrefs.KEY_FACEBOOK_INVITE_COUNT, 498, kMasterPrefs.KEY_TOTAL_COINS, 700);
        GameRun.Do("tap cMainHud.SelectFacebookFriendsButton", "wait 1");
        // The graph lists Bob, Cy and Di, so the second row is expected to be Cy.
        Assert.Equal("Cy", UnityEngine.Object.FindObjectsOfType<rFacebookInviteRow>()[1].name.text);

        GameRun.Do("tap cFacebookInvite.RowSelected @rFacebookInviteRow#1");
        Assert.Equal("500", GameRun.Find<rFacebookInvite>().totalCoins.text);
        GameRun.Do("tap cFacebookInvite.SelectAllClicked");
        // Each invite pays 500. With 498 invites already counted, only two of the three friends
        // still pay, so selecting all shows 1000 rather than 1500.
        Assert.Equal("1000", GameRun.Find<rFacebookInvite>().totalCoins.text);

        GameRun.Do("tap cFacebookInvite.SendInviteClicked", "wait 2");
        // Coins go from 700 to 1700 after the two paid invites, and the invite count stops at 500.
        Assert.Equal(1700, PlayerPrefs.GetInt(kMasterPrefs.KEY_TOTAL_COINS, 0));
        Assert.Equal(500, PlayerPrefs.GetInt(kMasterPrefs.KEY_FACEBOOK_INVITE_COUNT, 0));
        Assert.Null(GameRun.Find<rFacebookInvite>());
    }
}
