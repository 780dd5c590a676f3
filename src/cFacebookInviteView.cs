/*
 * Builds and runs the invite list. Open creates the FacebookInvite view, sets labels, then stacks
 * one FacebookInviteRow prefab per friend from cFacebook.PlayerFriends inside the scroll content.
 * Profile pictures download one after another, each finished download starting the next. Selection
 * toggles the rows' isSelected flags, and UpdateTotalCoins derives the shown reward from those
 * flags and the remaining invite cap. Sending passes the selected ids to cFacebook.AppRequest, and
 * search hides all rows and re-stacks the matching ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class cFacebookInviteView
{
    #region Variables
    GameObject facebookInvite;
    rFacebookInvite facebookInviteRefs;
    Sequence startSeq;
    private float cellHeight;
    private cMasterPrefs masterPrefRef;
    /// <summary>
    /// Holds the most recently started download coroutine, so Close stops whichever step of the
    /// chain is running.
    /// </summary>
    Coroutine pictureDownloadCoroutine;
    #endregion

    #region Rows
    /// <summary>
    /// Every created row, in friend-list order; filteredRows is the subset currently shown by
    /// search.
    /// </summary>
    private List<rFacebookInviteRow> fbRows = new List<rFacebookInviteRow>();
    private List<rFacebookInviteRow> filteredRows = new List<rFacebookInviteRow>();
    #endregion

    #region General Methods
    public void Open(Transform parent)
    {
        facebookInvite = Singleton<cViewStack>.Instance.CreateView("FacebookInvite", null, ViewScreenType.Dialog, Layer.Lower, false);
        facebookInviteRefs = facebookInvite.GetComponent<rFacebookInvite>();
        facebookInvite.transform.SetParent(parent);
        facebookInvite.transform.localPosition = new Vector3(0, 0, 0);
        masterPrefRef = Singleton<cMasterPrefs>.Instance;
        // Init must come before row creation, because it sets cellHeight, which LoadFBRows and
        // setScrollContent use for spacing.
        Init();
        LoadFriendsData();
    }

    private void LoadFriendsData()
    {
        LoadFBRows();
    }

    private void Init()
    {
        facebookInviteRefs.HeaderLabel.text = "INVITE FRIENDS";
        facebookInviteRefs.selectAll.text = "Select All";
        facebookInviteRefs.totalReward.text = "Total Reward";
        facebookInviteRefs.sendInviteLabel.text = "Send Friend Invites";
        UpdateTotalCoins();
        cellHeight = 62f;
    }
    public void UpdateValues(rFacebookInviteRow rowObj, mFacebookInviteRow rowModel)
    {
        rowObj.dataModel = rowModel;
        // Concatenating with string.Empty turns a null name or id into an empty string. Each row
        // starts unselected.
        rowObj.name.text = string.Empty + rowModel.Name;
        rowObj.rowId = string.Empty + rowModel.Id;
        rowObj.isSelected = false;
        rowObj.reward = kFacebook.inviteReward;
    }

    private void setScrollContent(int rows)
    {
        Rect rt = facebookInviteRefs.content.rect;
        // Content height is rows × cellHeight minus 20, so 3 rows at 62 give 166. The content
        // position is then reset to local zero.
        rt.height = (rows * cellHeight) - 20;
        facebookInviteRefs.content.sizeDelta = new Vector2(rt.width, rt.height);
        facebookInviteRefs.content.transform.localPosition = Vector3.zero;
    }

    private void LoadFBRows()
    {
        List<mFacebookInviteRow> friends = Singleton<cFacebook>.Instance.PlayerFriends;
        // A null or empty friends list leaves the view with no rows and starts no downloads.
        if (friends == null || friends.Count == 0)
        {
            Debug.Log("List count is zero");
            return;
        }
        Vector3 startPos = new Vector3(0f, -35f, 0f);
        for (int i = 0; i < friends.Count; i++)
        {
            GameObject row = GameObject.Instantiate(Resources.Load("FacebookInviteRow")) as GameObject;
            int pos = i;
            // Row i sits at y = -35 − 62·i, so the third row (i = 2) lands at -159. Rows are
            // scaled to half size in x and y.
            Vector3 newPos = new Vector3(startPos.x, startPos.y - (cellHeight * (pos)), startPos.z);
            row.transform.SetParent(facebookInviteRefs.content.transform);
            row.transform.localPosition = newPos;
            row.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            rFacebookInviteRow rowObj = row.GetComponent<rFacebookInviteRow>();
            UpdateValues(rowObj, friends[i]);
            fbRows.Add(rowObj);
        }
        setScrollContent(fbRows.Count);
        DownloadProfilePictures(0);
    }

    public void DownloadProfilePictures(int index = 0)
    {
        if(fbRows == null || fbRows.Count == 0)
        {
            return;
        }
        // The view is not a MonoBehaviour, so the coroutine runs on the cFacebookInvite singleton.
        pictureDownloadCoroutine = Singleton<cFacebookInvite>.Instance.StartCoroutine(FetchProfilePicture(index));
    }
    private IEnumerator FetchProfilePicture(int index)
    {
        // An index past the end ends the chain. A failed download is logged, the request is
        // disposed, and the chain still moves on to the next row.
        if (index < fbRows.Count)
        {
            string url = fbRows[index].dataModel.PictureUrl;
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("Image downloaded");
                if(fbRows != null)
                if (fbRows[index] != null)
                {
                    fbRows[index].profilePicture.texture = www.texture;
                }
            }
            else
            {
                Debug.LogError("Unable to download player Picture");
            }
            www.Dispose();
            index++;
            DownloadProfilePictures(index);
        }
    }

    public void Close()
    {
        if (startSeq != null)
        {
            startSeq.Kill();
        }
        if (pictureDownloadCoroutine != null)
        {
            Singleton<cFacebookInvite>.Instance.StopCoroutine(pictureDownloadCoroutine);
        }
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.GeneralMenuSound);
        Destroy();
    }
    public void Destroy()
    {
        if (facebookInvite != null)
        {
            UnityEngine.Object.Destroy(facebookInvite);
        }
    }
    public void SetBlockerActive(bool enabled)
    {
        facebookInviteRefs.blocker.SetActive(enabled);
    }
    #endregion

    #region Friend Invitations
    /// <summary>
    /// selectAll flips on each Select All click, whatever the individual rows' states.
    /// selectedRowsCount is also rewritten by UpdateTotalCoins.
    /// </summary>
    bool selectAll;
    int selectedRowsCount;
    public void SelectAllClicked()
    {
        selectAll = !selectAll;
        // Applies to every row, including rows hidden by a search filter.
        for (int i = 0; i < fbRows.Count; i++)
        {
            SelectRow(fbRows[i], selectAll);
        }
        if (selectAll)
        {
            selectedRowsCount = fbRows.Count;
        }
        else
        {
            selectedRowsCount = 0;
        }
        UpdateTotalCoins();
    }

    public void UpdateTotalCoins()
    {
        // Shows 0 when the stored invite count already reaches the cap or nothing is selected.
        // Otherwise only the invites left under the cap pay: with a cap of 10, 7 already counted
        // and 5 selected, it shows 3 × inviteReward.
        int currentInviteCount = masterPrefRef.FacebookInviteCount;
        if (currentInviteCount >= kFacebook.kMaxInviteCount)
        {
            facebookInviteRefs.totalCoins.text = string.Empty + 0;
            return;
        }
        
        List<rFacebookInviteRow> selectedRows = GetSelectedFriends();
        if (selectedRows == null || selectedRows.Count == 0)
        {
            facebookInviteRefs.totalCoins.text = string.Empty + 0;
            return;
        }
        int rewardReceivePerCount = kFacebook.inviteReward;
        int selectedCount = selectedRows.Count;
        if(currentInviteCount + selectedCount >= kFacebook.kMaxInviteCount)
        {
            selectedRowsCount = kFacebook.kMaxInviteCount - currentInviteCount;
        }
        else
        {
            selectedRowsCount = selectedRows.Count;
        }
        int totalCoins = rewardReceivePerCount * selectedRowsCount;
        facebookInviteRefs.totalCoins.text = string.Empty + totalCoins;
    }

    public void SendInviteClicked()
    {
        if (fbRows == null || fbRows.Count == 0)
        {
            return;
        }
        List<rFacebookInviteRow> selectedRows = GetSelectedFriends();
        if (selectedRows == null || selectedRows.Count == 0)
        {
            return;
        }
        List<string> ids = GetSelectedFriendsIds(selectedRows);
        if (ids == null || ids.Count == 0)
        {
            return;
        }
        // More ids than BULK_INVITE_COUNT are cut down by GetRandomIds to one block of that size
        // before sending.
        if(ids.Count > kFacebook.BULK_INVITE_COUNT)
        {
            ids = GetRandomIds(ids);
        }
        Singleton<cFacebook>.Instance.AppRequest(ids);
    }

    #region Extra
    private List<string> GetRandomIds(List<string> ids)
    {
        // Picks a random start below ids.Count - 49, since the integer Range maximum is exclusive.
        // It then copies BULK_INVITE_COUNT consecutive ids from there, so the result is one
        // contiguous run in list order.
        int startNo = UnityEngine.Random.Range(0, ids.Count - 49);
        int endNo = startNo + kFacebook.BULK_INVITE_COUNT;
        List<string> randomIds = new List<string>();
        for (int i = startNo; i < endNo; i++)
        {
            randomIds.Add(ids[i]);
        }
        return randomIds;
    }
    #endregion

    #region Search Friend
    public void OnInputValueChange(string value)
    {
        // The argument is replaced by the search field's current text.
        value = facebookInviteRefs.searchFriend.text;
        RearrangeRows(value);
    }
    public void RearrangeRows(string value)
    {
        filteredRows.Clear();
        bool showAll = false;
        if (string.IsNullOrEmpty(value))
        {
            showAll = true;
        }
        for (int i = 0; i < fbRows.Count; i++)
        {
            // Case-insensitive substring match on the displayed name; an empty query keeps every
            // row.
            if (fbRows[i].name.text.ToLower().Contains(value.ToLower()) || showAll)
            {
                filteredRows.Add(fbRows[i]);
            }
        }
        // All rows are hidden first. The matches are then shown and re-stacked from the top with
        // the same spacing as LoadFBRows, and the content is resized to the match count.
        DisableAllRows();
        RepositionRows(filteredRows);
    }
    private void RepositionRows(List<rFacebookInviteRow> list) // Pass Rows in it.
    {
        Vector3 startPos = new Vector3(0f, -35f, 0f);
        float yIncrement = cellHeight * 0.5f;
        for (int i = 0; i < list.Count; i++)
        {
            rFacebookInviteRow row = list[i];
            row.gameObject.SetActive(true);
            int pos = i;
            Vector3 newPos = new Vector3(startPos.x, startPos.y - (cellHeight * (pos)), startPos.z);
            row.transform.localPosition = newPos;
        }
        setScrollContent(list.Count);
    }
    private void DisableAllRows()
    {
        for (int i = 0; i < fbRows.Count; i++)
        {
            fbRows[i].gameObject.SetActive(false);
        }
    }
    #endregion

    #region Row Selection
    public void RowSelected(rFacebookInviteRow row)
    {
        // Toggles the row and adjusts the counter, then UpdateTotalCoins recomputes the total from
        // the rows' isSelected flags.
        if (row.isSelected)
        {
            SelectRow(row, false);
            selectedRowsCount--;
        }
        else
        {
            SelectRow(row, true);
            selectedRowsCount++;
        }
        UpdateTotalCoins();
    }
    private void SelectRow(rFacebookInviteRow row, bool select)
    {
        row.selectedTick.gameObject.SetActive(select);
        row.isSelected = select;
    }

    private List<rFacebookInviteRow> GetSelectedFriends()
    {
        List<rFacebookInviteRow> selectedRows = new List<rFacebookInviteRow>();
        for (int i = 0; i < fbRows.Count; i++)
        {
            if (fbRows[i].isSelected)
            {
                selectedRows.Add(fbRows[i]);
            }
        }
        return selectedRows;
    }
    private List<string> GetSelectedFriendsIds(List<rFacebookInviteRow> selectedRows)
    {
        List<string> ids = new List<string>();
        for (int i = 0; i < selectedRows.Count; i++)
        {
            // This repeats the filter from GetSelectedFriends, so passing that list keeps every
            // entry.
            if (selectedRows[i].isSelected)
            {
                ids.Add(selectedRows[i].dataModel.Id);
            }
        }
        return ids;
    }
    private List<string> GetSelectedFriendsNames(List<rFacebookInviteRow> selectedRows)
    {
        List<string> names = new List<string>();
        for (int i = 0; i < selectedRows.Count; i++)
        {
            if (selectedRows[i].isSelected)
            {
                names.Add(selectedRows[i].dataModel.Name);
            }
        }
        return names;
    }
    #endregion

    #endregion
}
