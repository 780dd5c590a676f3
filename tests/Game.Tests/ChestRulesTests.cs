using Xunit;

public class ChestRulesTests
{
    [Theory]
    [InlineData(0, 0)]
    [InlineData(599, 1)]
    [InlineData(1260, 2)]
    public void OpenNowCostsOneGemPerTenMinutesLeftAndAtLeastOne(int secondsLeft, int gems)
    {
        Assert.Equal(gems, Utils.GetGemsCountAgainstTime(secondsLeft));
    }
}
