/*
 * Unity component holding a chest's box, lid, top and bottom images.
 */
using UnityEngine;
using UnityEngine.UI;

public class rChest : MonoBehaviour {

	public Image boxImg;
	public Image lidImg;
	public Image topImg;
	public Image bottomImg;
}
