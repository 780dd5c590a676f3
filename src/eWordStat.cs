/*
 * Sends a word-stats row click to cResult, passing that row's rWordStatsRow component.
 */
using UnityEngine;

public class eWordStat : MonoBehaviour 
{
	public void WordStatRowClicked()
	{
		Singleton<cResult>.Instance.WordStatRowSelected(gameObject.GetComponent<rWordStatsRow>());
	}
}
