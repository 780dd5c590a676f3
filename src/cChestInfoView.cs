/*
 * Drives a chest info dialog. Open builds the view through the view stack, fills it from the chest
 * and its metadata, and picks one of three panels: market purchase, unlock in progress, or start
 * unlock. Tick is called from outside while the dialog is open. While a victory chest is
 * unlocking, it refreshes the remaining time and gem cost and starts a looping clock-pin
 * animation. When the panel state no longer matches the unlock status, it rebuilds or closes the
 * dialog. Open must run first, because Tick, SetEnableBlocker and Close all use references it
 * stores.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class cChestInfoView
{
    public rChestInfo chestInfoRefs;

    private GameObject chestInfo;

    private mChest selectedChest;

    private mChestMetaData selectedChestMeta;

    private cChestInfo chestInfoInstance;

    private cChest chestInstance;

    private cPlayer playerInstance;

    private cTutorial tutorialInstance;

    private Sequence clockAnimationSeq;

    /// <summary>
    /// Set by InitViewFromData and read by Tick. The market-chest branch never sets it, so it stays
    /// None for market chests and Tick then neither rebuilds nor closes.
    /// </summary>
    private ChestInfoState currentInfoState;

    private bool isMarketChest;

    private int marketChestPrice;

    /// <summary>
    /// Start means no unlock was running when the panels were built. CurrentLocked means the
    /// selected chest is the one unlocking. OtherLocked means a different chest is unlocking.
    /// </summary>
    private enum ChestInfoState
    {
        None,
        Start,
        CurrentLocked,
        OtherLocked
    }

    public void Open(mChest _selectedChest, mChestMetaData _chestMetaData, int _marketChestPrice = 0, bool _isMarketChest = false)
    {
        isMarketChest = _isMarketChest;
        marketChestPrice = _marketChestPrice;
        // Reset so state from an earlier opening cannot steer Tick before InitViewFromData assigns
        // a new value.
        currentInfoState = ChestInfoState.None;
        chestInfoInstance = cChestInfo.Instance;
        playerInstance = cPlayer.Instance;
        chestInstance = cChest.Instance;
        selectedChest = _selectedChest;
        selectedChestMeta = _chestMetaData;
        cGameAudio.Instance.FadeMusic(0.4f);
        // The view stack is given chestInfoInstance.Close as the dialog's close action.
        chestInfo = cViewStack.Instance.CreateView("ChestInfo", chestInfoInstance.Close, ViewScreenType.Dialog, Layer.Medium, false);
        chestInfoRefs = chestInfo.GetComponent<rChestInfo>();
        tutorialInstance = cTutorial.Instance;
        // Zero offsets on both corners make the dialog fill its parent's anchor rectangle.
        chestInfo.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        chestInfo.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        chestInstance.ApplyChestLevelSprites(chestInfoRefs.chestBoxRefs, selectedChestMeta.Type);
        chestInfoRefs.chestAnimator.Play("Chest_Coming_Info");
        InitViewFromData();
        InitViewFromMetaData();
        ApplyLangaugeContants();
        // The tutorial advances only after the dialog is fully built.
        if (tutorialInstance.isTutorialMode)
        {
            tutorialInstance.ExecuteTutorialNextStep();
        }
    }

    public void Tick()
    {
        if (chestInstance.startedVictoryChest != null)
        {
            // The sequence restarts itself when it ends, so this null check creates it only once
            // per dialog.
            if (clockAnimationSeq == null)
            {
                RunPinSequence();
            }
            // The time text always shows the started chest's remaining time, whichever chest was
            // selected.
            int remainingTime = chestInstance.GetRemainingUnlockTime(chestInstance.startedVictoryChest);
            chestInfoRefs.unlockTimeRequiredTxt.text = Utils.ConvertTimeToStringFormat(remainingTime);
            int gemsCost = Utils.GetGemsCountAgainstTime(remainingTime);
            // When a different chest is selected, the gem cost comes from that chest's force-open
            // time rather than from the running unlock.
            if (selectedChest != chestInstance.startedVictoryChest)
            {
                remainingTime = chestInstance.GetTimeOfForceOpenVictoryChest(selectedChest);
                gemsCost = Utils.GetGemsCountAgainstTime(remainingTime);
            }
            chestInfoRefs.gemsCostTxt.text = "" + gemsCost;
            // The cost turns red when the player cannot afford it and white otherwise.
            if (playerInstance.GetGems() < gemsCost)
            {
                chestInfoRefs.gemsCostTxt.color = Color.red;
            }
            else
            {
                chestInfoRefs.gemsCostTxt.color = Color.white;
            }
            // An unlock began after the dialog opened on the Start panel. Rebuilding switches it
            // to CurrentLocked or OtherLocked.
            if (currentInfoState == ChestInfoState.Start)
            {
                InitViewFromData();
            }
        }
        else
        {
            // No unlock is running. If another chest was unlocking, rebuilding shows the Start
            // panel. If the selected chest was the one unlocking, the dialog closes. Start and
            // None are left as they are.
            switch (currentInfoState)
            {
                case ChestInfoState.OtherLocked:
                    InitViewFromData();
                    break;
                case ChestInfoState.CurrentLocked:
                    chestInfoInstance.Close();
                    break;
            }
        }
    }

    private void RunPinSequence()
    {
        // Each of the four steps adds -90 degrees on z to the pin over 0.5 s with OutBack easing
        // and a 1.5 s delay, so the pin makes one full turn. The final callback restarts the
        // sequence, which loops until Close kills it.
        clockAnimationSeq = DOTween.Sequence();
        clockAnimationSeq.Append(chestInfoRefs.pin.DOLocalRotate(new Vector3(0f, 0f, -90f), 0.5f, RotateMode.LocalAxisAdd).SetDelay(1.5f)
            .SetEase(Ease.OutBack)).Append(chestInfoRefs.pin.DOLocalRotate(new Vector3(0f, 0f, -90f), 0.5f, RotateMode.LocalAxisAdd).SetDelay(1.5f)
            .SetEase(Ease.OutBack))
            .Append(chestInfoRefs.pin.DOLocalRotate(new Vector3(0f, 0f, -90f), 0.5f, RotateMode.LocalAxisAdd).SetDelay(1.5f)
            .SetEase(Ease.OutBack))
            .Append(chestInfoRefs.pin.DOLocalRotate(new Vector3(0f, 0f, -90f), 0.5f, RotateMode.LocalAxisAdd).SetDelay(1.5f)
            .SetEase(Ease.OutBack))
            .AppendCallback(delegate
            {
                clockAnimationSeq.Restart();
            })
            .Play();
    }

    private void InitViewFromData()
    {
        // All three containers are hidden first, so exactly one of the branches below leaves a
        // container visible.
        chestInfoRefs.inprogressContainer.SetActive(false);
        chestInfoRefs.openContainer.SetActive(false);
        chestInfoRefs.marketChestContainer.SetActive(false);
        // The market case takes priority over any running unlock.
        if (isMarketChest)
        {
            chestInfoRefs.marketChestContainer.SetActive(true);
            chestInfoRefs.marketChestGemsCostTxt.text = "" + marketChestPrice;
            // The price is only turned red here and never set back to white.
            if (marketChestPrice > playerInstance.GetGems())
            {
                chestInfoRefs.marketChestGemsCostTxt.color = Color.red;
            }
        }
        else if (chestInstance.startedVictoryChest != null)
        {
            chestInfoRefs.inprogressContainer.SetActive(true);
            chestInfoRefs.currentInProgressContainer.SetActive(false);
            chestInfoRefs.otherInProgressContainer.SetActive(false);
            if (selectedChest == chestInstance.startedVictoryChest)
            {
                chestInfoRefs.currentInProgressContainer.SetActive(true);
                currentInfoState = ChestInfoState.CurrentLocked;
            }
            else
            {
                chestInfoRefs.otherInProgressContainer.SetActive(true);
                currentInfoState = ChestInfoState.OtherLocked;
            }
        }
        else
        {
            chestInfoRefs.openContainer.SetActive(true);
            // The Start panel shows the chest's full required unlock time.
            chestInfoRefs.startUnlockTimeTxt.text = Utils.ConvertTimeToStringFormat(selectedChest.UnlockTimeRequired);
            currentInfoState = ChestInfoState.Start;
        }
    }

    private void InitViewFromMetaData()
    {
        // For example, CoinsMin 100 and CoinsMax 250 give "100-250".
        chestInfoRefs.goldRangeTxt.text = string.Concat(selectedChestMeta.CoinsMin, "-", selectedChestMeta.CoinsMax);
        chestInfoRefs.cardsXcountTxt.text = "x" + selectedChestMeta.NoOfCards;
        // The guarantee section appears only when at least one guarantee count is positive. Slots
        // are filled in the order legendary, rare, epic without gaps: with only rare and epic
        // guarantees, rare takes slot 0 and epic slot 1. Unused slots are not touched.
        if (selectedChestMeta.GuaranteeRare + selectedChestMeta.GuaranteeEpic + selectedChestMeta.GuaranteeLegendary > 0)
        {
            chestInfoRefs.guranteeContainer.SetActive(true);
            int cardIndex = 0;
            if (selectedChestMeta.GuaranteeLegendary > 0)
            {
                PopulateGuranteeCard(cardIndex++, selectedChestMeta.GuaranteeLegendary, kChestInfo.LEGEND_TEXT_COLOR, chestInfoRefs.LegendaryCardSprite, "Legendaries");
            }
            if (selectedChestMeta.GuaranteeRare > 0)
            {
                PopulateGuranteeCard(cardIndex++, selectedChestMeta.GuaranteeRare, kChestInfo.RARES_TEXT_COLOR, chestInfoRefs.RareCardSprite, "Rares");
            }
            if (selectedChestMeta.GuaranteeEpic > 0)
            {
                PopulateGuranteeCard(cardIndex++, selectedChestMeta.GuaranteeEpic, kChestInfo.EPICS_TEXT_COLOR, chestInfoRefs.EpicCardSprite, "Epics");
            }
        }
    }

    /// <summary>
    /// Writes one slot across four parallel reference arrays and then activates it. currentIndex
    /// must be valid for all four arrays, and callers use indices 0 to 2.
    /// </summary>
    private void PopulateGuranteeCard(int currentIndex, int xCount, Color xCountColor, Sprite cardSprite, string cardTypeText)
    {
        chestInfoRefs.guranteeCardImgs[currentIndex].sprite = cardSprite;
        chestInfoRefs.guranteeCardxCount[currentIndex].text = "x" + xCount;
        chestInfoRefs.guranteeCardxCount[currentIndex].color = xCountColor;
        chestInfoRefs.guranteeCardLbl[currentIndex].text = cardTypeText;
        chestInfoRefs.guranteeCardsParents[currentIndex].SetActive(true);
    }

    public void Close()
    {
        // Killing the sequence stops its self-restarting loop before the pin object is destroyed.
        if (clockAnimationSeq != null)
        {
            clockAnimationSeq.Kill();
        }
        Object.Destroy(chestInfoRefs.gameObject);
    }

    public void SetEnableBlocker(bool enable)
    {
        chestInfoRefs.blocker.SetActive(enable);
    }

    private void ApplyLangaugeContants()
    {
        // The title comes from the chest type. The remaining labels are fixed English strings.
        chestInfoRefs.title.text = chestInstance.GetChestTitleName(selectedChestMeta.Type);
        chestInfoRefs.goldLbl.text = "Gold";
        chestInfoRefs.cardsLbl.text = "Cards";
        chestInfoRefs.inprogressMsgLbl.text = "Another unlock is still in progress!";
        chestInfoRefs.unlockTakesLbl.text = "Unlocking Takes:";
        chestInfoRefs.openNowTxtLbl.text = "Open Now";
        chestInfoRefs.startUnlockLbl.text = "Start Unlock";
        chestInfoRefs.containsAlteastLbl.text = "Contains at least:";
    }
}
