/*
 * Checks that the economy reader parses a small economy file written to a temporary resource
 * folder: each bracketed section starts with a header line that is skipped, dashes and empty cells
 * read as zero, and decimals parse under a comma-decimal culture. The resource folder and the
 * current culture are swapped before the read and restored in finally, so later tests see the
 * shipped data again.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class EconomyReaderTests
{
    [Fact]
    public void SectionsSkipTheirHeaderReadDashesAndEmptyCellsAsZeroAndCloseAtEnd()
    {
        string shipped = Resources.Folder;
        CultureInfo culture = CultureInfo.CurrentCulture;
        Resources.Folder = Directory.CreateTempSubdirectory().FullName;
        try
        {
            File.WriteAllText(Path.Combine(Resources.Folder, "Economy.txt"),
                "[GENERAL SETTINGS]\nDefaultCoins,DefaultGems,FacebookLoginReward\n300,40,10\n[END]\n" +
                "[ROOMS]\nID,Name,Won,Lost,Fee,Prize,Trophies,Time,AI\n1,Alpha,10,-,,20,0,60,1\n[END]\n" +
                "[LOADING FUN]\nTip\nfirst tip\n[END]\n" +
                "[MARKET GEMS]\nID,Amount,Title,BundleName,BannerType,ProductType,IAPType,Price\n1,80,Pouch of Gems,gems_pack_1,0,0,0,0.99\n[END]\n");
            // A device whose language writes decimals with a comma.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            cEconomyReader reader = Singleton<cEconomyReader>.Instance;
            reader.Open();

            mRoom room = Assert.Single(reader.RoomList);
            Assert.Equal("Alpha", room.Name);
            // The room row has "-" under Lost and an empty Fee cell, and both are expected to read
            // as zero.
            Assert.Equal(0, room.TrophiesLost);
            Assert.Equal(0, room.EntryFee);
            Assert.Equal(20, room.Prize);
            Assert.Equal("first tip", Assert.Single(reader.LoadingTextList));
            Assert.Equal(300, reader.DefaultCoin);
            Assert.Equal(40, reader.DefaultGems);
            // The price is written as 0.99 with a dot, so under de-DE this passes only if the
            // reader parses numbers without the current culture.
            Assert.Equal(0.99f, Assert.Single(reader.GemsMarketItems).Price);
        }
        finally
        {
            Resources.Folder = shipped;
            CultureInfo.CurrentCulture = culture;
        }
    }
}
