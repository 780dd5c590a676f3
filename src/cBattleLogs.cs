/*
 * Keeps the recent battle logs, newest first, mirrored into cMasterPrefs, and opens or closes the
 * log screen. Open must run first so the list is loaded. AddBattleLog puts a new log at the front,
 * and UpdateCurrentLogOnBattleComplete fills that front entry from cHud's current log and the
 * game's match result.
 */
using UnityEngine;
using System.Collections.Generic;

public class cBattleLogs : Singleton<cBattleLogs>
{
    bool viewOpen;
    cBattleLogsView battleLogsView;
    public List<mBattleLog> battleLogsList;

    int maxLogs = 10;     //max logs stored in user prefs

    public void Open(bool openView = false)
    {
        // The stored list is loaded only once; later opens reuse the in-memory list.
        if (battleLogsList == null)
        {
            battleLogsList = Singleton<cMasterPrefs>.Instance.BattleLogList;
        }

        // Remembers whether this Open showed the view, so Close only re-enables room particles
        // when it did.
        viewOpen = openView;

        if (openView)
        {
            battleLogsView = new cBattleLogsView();
            battleLogsView.Open();
            Singleton<cRoomSelection>.Instance.SetParticleEnable(false);
        }
    }

    public void AddBattleLog(mBattleLog newBattleLog)
    {
        // At capacity the last and oldest entry is dropped before the insert, so with 10 logs the
        // count stays at 10.
        if (battleLogsList.Count == maxLogs)
        {
            battleLogsList.RemoveAt(maxLogs - 1);
        }
        battleLogsList.Insert(0, newBattleLog);
        // The whole list is written back to prefs after each change.
        Singleton<cMasterPrefs>.Instance.BattleLogList = battleLogsList;
    }

    public void UpdateCurrentBattleLog(mBattleLog currentBattleLog)
    {
        // Index 0 is taken to be the current battle, as AddBattleLog puts it there, so the list
        // must not be empty.
        battleLogsList[0] = currentBattleLog;
        Singleton<cMasterPrefs>.Instance.UpdateCurrentLog(currentBattleLog, 0);
    }

    public void UpdateCurrentLogOnBattleComplete(Dictionary<string, int> _createdWordsList, Dictionary<string, int> _opponentWordsList)
    {
        int playerWordsCount = 0;
        int opponentWordsCount = 0;
        // A null word list counts as zero words.
        if (_createdWordsList != null)
        { 
            playerWordsCount = _createdWordsList.Count;
        }

        if (_opponentWordsList != null)
        {
            opponentWordsCount = _opponentWordsList.Count;
        }
        mBattleLog currentBattleLog = Singleton<cHud>.Instance.currentBattleLog;

        if (currentBattleLog != null)
        {
            // On a forced close the counts and result are left as they were, but the log is still
            // saved and cleared from cHud.
            if (!Singleton<cHud>.Instance.isForceGameClose)
            {
                currentBattleLog.PlayerWordsCount = playerWordsCount;
                currentBattleLog.OpponentWordsCount = opponentWordsCount;

                switch (Singleton<cGame>.Instance.matchResult)
                {
                    case MatchResult.PlayerWon:
                        currentBattleLog.Result = BattleLogResult.WON;
                        break;

                    case MatchResult.PlayerLost:
                        currentBattleLog.Result = BattleLogResult.LOST;
                        break;

                    case MatchResult.Draw:
                        currentBattleLog.Result = BattleLogResult.DRAW;
                        break;

                    // Any other match result leaves Result unchanged.
                    default:
                        break;
                }
            }

            UpdateCurrentBattleLog(currentBattleLog);
            // Clearing cHud's reference makes a repeated call do nothing.
            Singleton<cHud>.Instance.currentBattleLog = null;
        }
    }

    public void Close()
    {
        if (viewOpen)
        {
            if (battleLogsView != null)
            {
                battleLogsView.Close();
                battleLogsView = null;
            }
            Singleton<cRoomSelection>.Instance.SetParticleEnable(true);
        }
    }
}
