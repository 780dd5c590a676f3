using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-assigned references for the "connect to Facebook" dialog; this class holds no logic of
/// its own.
/// </summary>
public class rFacebookDialog : MonoBehaviour
{
	public Text HeaderLabel;
	public Text connectToFBText;
	public Text freeChectLabel;
	public GameObject blocker;
}
