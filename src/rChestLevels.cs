/*
 * Unity component with one public sprite array per chest kind, which can be set in the Inspector;
 * nothing here checks array length or order.
 */
using UnityEngine;

public class rChestLevels : MonoBehaviour {

	public Sprite[] woodenChestSprites;
	public Sprite[] crownChestSprites;
	public Sprite[] silverChestSprites;
	public Sprite[] goldenChestSprites;
	public Sprite[] magicalChestSprites;
	public Sprite[] giantChestSprites;
	public Sprite[] superMagicalChestSprites;
	public Sprite[] epicChestSprites;
	public Sprite[] legendaryChestSprites;
}
