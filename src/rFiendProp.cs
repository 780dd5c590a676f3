using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-assigned prop images worn by one fiend.
/// </summary>
public class rFiendProp : MonoBehaviour
{
	public Image headwear;
	public Image eyewear;
	public Image neckwear;
}
