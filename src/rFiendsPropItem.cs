using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-assigned references of one item of the fiend market, plus the item's data set at
/// runtime.
/// </summary>
public class rFiendsPropItem : MonoBehaviour
{
	public Image propImage;
	public GameObject noneObj;
	public GameObject lockBtn;
	public Text unlockText;
	public GameObject priceBtn;
	public Text costLbl;
	public GameObject goldIcon;
	public GameObject gemsIcon;
	public Transform selectTick;

	/*Set at runtime*/
	/// <summary>
	/// Local position in the scroll content when the list was laid out.
	/// </summary>
	public Vector3 position;
	/// <summary>
	/// Position of the item within its type's list.
	/// </summary>
	public int index;
	public mFiendPropItem propItem;
}
