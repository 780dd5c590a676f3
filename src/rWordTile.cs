using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-assigned references of one board tile, plus the state the board keeps on it while a
/// match runs.
/// </summary>
public class rWordTile : MonoBehaviour
{
	public Text letter;
	public Text points;
	public Image image;
	public Image tileImage;
	public Animator animation;

	/*Set while the match runs*/
	/// <summary>
	/// Local position of the tile's container; tiles of one row or column share x or y exactly.
	/// </summary>
	public Vector3 tilePosition;
	public CardType cardType;
	public int score;
	public int cardId;
	public bool isLegendary;
	public Sprite currentSprite;
	public bool isPressed;
}
