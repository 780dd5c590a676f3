using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-assigned references of one friend row in the invite list, plus the row's data set at
/// runtime.
/// </summary>
public class rFacebookInviteRow : MonoBehaviour
{
	public new Text name;
	public RawImage profilePicture;
	public Transform selectedTick;

	/*Set at runtime*/
	public mFacebookInviteRow dataModel;
	public string rowId;
	public bool isSelected;
	/// <summary>
	/// Coins paid for inviting this friend.
	/// </summary>
	public int reward;
}
