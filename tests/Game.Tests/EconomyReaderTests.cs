using System.IO;
using UnityEngine;
using Xunit;

public class EconomyReaderTests
{
    [Fact]
    public void SectionsSkipTheirHeaderReadDashesAndEmptyCellsAsZeroAndCloseAtEnd()
    {
        string shipped = Resources.Folder;
        Resources.Folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            File.WriteAllText(Path.Combine(Resources.Folder, "Economy.txt"),
                "[GENERAL SETTINGS]\nDefaultCoins,DefaultGems,FacebookLoginReward\n300,40,10\n[END]\n" +
                "[ROOMS]\nID,Name,Won,Lost,Fee,Prize,Trophies,Time,AI\n1,Alpha,10,-,,20,0,60,1\n[END]\n" +
                "[LOADING FUN]\nTip\nfirst tip\n[END]\n");
            cEconomyReader reader = Singleton<cEconomyReader>.Instance;
            reader.Open();

            mRoom room = Assert.Single(reader.RoomList);
            Assert.Equal("Alpha", room.Name);
            Assert.Equal(0, room.TrophiesLost);
            Assert.Equal(0, room.EntryFee);
            Assert.Equal(20, room.Prize);
            Assert.Equal("first tip", Assert.Single(reader.LoadingTextList));
            Assert.Equal(300, reader.DefaultCoin);
            Assert.Equal(40, reader.DefaultGems);
        }
        finally
        {
            Resources.Folder = shipped;
        }
    }
}
