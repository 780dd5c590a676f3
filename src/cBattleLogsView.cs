/*
 * Builds the top-layer battle log screen, sets its static texts from kBattleLogs, and destroys it
 * on Close. Open reads cBattleLogs' list, so that list has to be loaded first.
 */
using UnityEngine;

public class cBattleLogsView
{
    public rBattleLog battleLogRefs;
    GameObject battleLogsDialog;

    public void Open()
    {
        battleLogsDialog = Singleton<cViewStack>.Instance.CreateView("BattleLog", null, ViewScreenType.FullScreenMenu, Layer.Top, false);
        battleLogRefs = battleLogsDialog.GetComponent<rBattleLog>();

        battleLogsDialog.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        battleLogsDialog.GetComponent<RectTransform>().offsetMax = Vector2.zero;


        // The "no logs" label stays visible only when the list is empty.
        if (Singleton<cBattleLogs>.Instance.battleLogsList.Count > 0)
        {
            battleLogRefs.noBattleLogExist.gameObject.SetActive(false);
        }

        ApplyLangaugeContants();
    }

    private void ApplyLangaugeContants()
    {
        battleLogRefs.headingTxt.text = kBattleLogs.KEY_BATTLE_LOG_HEADING;
        battleLogRefs.noBattleLogExist.text = kBattleLogs.KEY_NO_LOGS;
    }

    public void Close()
    {
        Object.Destroy(battleLogsDialog);
        battleLogsDialog = null;
    }
}
