/// <summary>
/// Store product kind of a market pack, read from market col 5. No code reads it.
/// </summary>
public enum IAPProductType
{
}
