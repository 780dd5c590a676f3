/*
 * Inspector links to the battle log's heading text and its empty-state text.
 */
using UnityEngine;
using UnityEngine.UI;

public class rBattleLog : MonoBehaviour {
    
    public Text headingTxt;
    public Text noBattleLogExist;
}
