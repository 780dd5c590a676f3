/*
 * Forwards the battle log view's close button to the cBattleLogs singleton.
 */
using UnityEngine;

public class eBattleLog : MonoBehaviour {

    public void Close()
    {
        Singleton<cBattleLogs>.Instance.Close();
    }

}
