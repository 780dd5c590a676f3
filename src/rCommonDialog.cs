using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-assigned references for the common OK/Retry and Yes/No dialog; this class holds no logic
/// of its own.
/// </summary>
public class rCommonDialog : MonoBehaviour
{
	public Transform parent;
	public RectTransform dialogBg;
	public Text title;
	public Text body;

	/*OK or Retry*/
	public GameObject retryOkObject;
	public Text buttonText;

	/*Yes and No*/
	public GameObject confirmationObject;
	public Text yesButtonText;
	public Text noButtonText;

	public Image iconImg;
	public Sprite warningIconSprite;
	public Sprite coinsIconSprite;
	public Sprite diamondsIconSprite;
}
