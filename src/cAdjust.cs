/*
 * Wraps the Adjust SDK: each call builds one AdjustEvent and tracks it at once; Open and Close do
 * nothing.
 */
using com.adjust.sdk;

public class cAdjust
{
    public cAdjust() {}

    public void Open() { }
    public void Close() { }

    public void LogEvent(string name)
    {
        AdjustEvent temp = new AdjustEvent(name);
        Adjust.trackEvent(temp);
    }

    public void LogTransaction(int priceCent)
    {
        AdjustEvent temp = new AdjustEvent(kAnalytics.kInappSuccessAdjust);
        // Revenue is priceCent passed through unchanged, always in USD and always under the in-app
        // success token.
        temp.setRevenue(priceCent, kAnalytics.CURRENCY_USD);
        Adjust.trackEvent(temp);
    }
}
