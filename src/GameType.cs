namespace _BriroTor.Core
{
	/// <summary>
	/// The kind of match; only normal matches exist.
	/// </summary>
	public enum GameType
	{
		Normal
	}
}
