/// <summary>
/// One letter of the board. The letter is also the name of its card.
/// </summary>
public class mWordTile
{
	string _letter;

	public string Letter{
		get{ return _letter;}
		set{ _letter = value;}
	}
}
