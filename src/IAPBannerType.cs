/// <summary>
/// Banner of a market pack, read from market col 4. No code reads it.
/// </summary>
public enum IAPBannerType
{
}
