public class kAds
{
    /// <summary>
    /// Rewarded video ad unit id. If empty, Initialize loads nothing.
    /// </summary>
    public const string REWARDED_VIDEO_ID = "ca-app-pub-0000000000000000/0000000000"; //placeholder: rewarded video ad unit id
}
