using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector-assigned references of one leaderboard row.
/// </summary>
public class rLeaderboardItem : MonoBehaviour
{
	public Text rank;
	public new Text name;
	public Text trophies;
	/// <summary>
	/// Shown on the local player's own row.
	/// </summary>
	public GameObject playerState;
}
