using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inspector-assigned fiend prefabs and prop sprites, indexed by an item's position within its type
/// in the economy file's [FIEND PROPS].
/// </summary>
public class rFiendMarketItems : MonoBehaviour
{
	public List<rFiendsGesture> fiendsList;
	public List<Sprite> fiendsImages;
	public List<Sprite> headwearImages;
	public List<Sprite> eyewearImages;
	public List<Sprite> neckwearImages;
}
