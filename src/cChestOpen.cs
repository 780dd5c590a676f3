/*
 * Runs the chest-opening sequence as a singleton component. Open looks up the chest's metadata and
 * card list, adds those cards to the player's collection right away, and creates the view. After
 * one second a coroutine lifts the blocker, opens the box and reveals the first card. Each
 * ScreenTapped reveals the next card. After the last card, the first extra tap shows the summary
 * and the next one closes. Close runs the callback, closes the view and animates wonCoins and
 * wonDiamonds when positive; here they are only reset to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cChestOpen : Singleton<cChestOpen>
{
    public cChestOpenView chestOpenView;

    /// <summary>
    /// Overwritten in Open with the card list's size.
    /// </summary>
    public int cardsCount = 10;

    /// <summary>
    /// Index of the next card to reveal, ranging from 0 to cardsCount.
    /// </summary>
    public int currentCount;

    private bool isSummaryShow;

    private System.Action closeCallback;

    private List<mCard> cardsList;

    public int wonCoins;

    public int wonDiamonds;

    private cTutorial tutorialInstance;

    public void Open(mChest chestObj, System.Action _closeCallback)
    {
        closeCallback = _closeCallback;
        wonCoins = (wonDiamonds = 0);
        mChestMetaData chestMetaData = cGameMetaData.Instance.GetChestMetaData(cChest.Instance.GetChestsTypeObject(chestObj.Type, chestObj.Level), chestObj.RoomId);
        cardsList = cGameMetaData.Instance.GetChestCardList(chestMetaData.Type, chestMetaData.RoomID);
        // Cards are granted before any are shown, so the reward does not depend on tapping
        // through.
        cCards.Instance.AddCards(cardsList, cChest.Instance.GetChestsTypeObject(chestObj.Type, chestObj.Level));
        tutorialInstance = cTutorial.Instance;
        cardsCount = cardsList.Count;
        currentCount = 0;
        isSummaryShow = false;
        chestOpenView = new cChestOpenView();
        chestOpenView.Open(chestObj);
        StartCoroutine(SetEnableBlockerCR(false));
        // Shows the count that will hold after the first reveal. With 5 cards it shows 4, which
        // matches ScreenTapped's cardsCount - currentCount after index 0 pops.
        SetRemainingCardCountText(cardsCount - 1);
    }

    private IEnumerator SetEnableBlockerCR(bool enable)
    {
        yield return new WaitForSeconds(1f);
        if (chestOpenView != null)
        {
            chestOpenView.SetEnableBlocker(enable);
            // Only when the blocker is lifted does the box open and the first card pop, through
            // ScreenTapped.
            if (!enable)
            {
                chestOpenView.OpenBox();
                ScreenTapped();
            }
        }
    }

    public void SetEnableBlocker(bool enable)
    {
        if (chestOpenView != null)
        {
            chestOpenView.SetEnableBlocker(enable);
        }
    }

    public void SetRemainingCardCountText(int count)
    {
        chestOpenView.SetRemainingCardCountText(count);
    }

    public void ScreenTapped()
    {
        // With 3 cards, taps pop indices 0, 1 and 2, bringing currentCount to 3. The next tap
        // removes the last card and shows the summary, and the tap after that closes.
        if (currentCount >= cardsCount)
        {
            if (!isSummaryShow)
            {
                chestOpenView.SetEnableBlocker(true);
                StartCoroutine(chestOpenView.RemoveLastCard(false));
                isSummaryShow = true;
                if (tutorialInstance.isTutorialMode)
                {
                    tutorialInstance.DeactivateHand();
                }
            }
            else
            {
                Close();
            }
            return;
        }
        chestOpenView.PopCardOut(cardsList[currentCount++]);
        SetRemainingCardCountText(cardsCount - currentCount);
    }

    public void SetGatherParticleForLegendaryCard(bool enable)
    {
        if (chestOpenView != null)
        {
            chestOpenView.SetGatherParticleForLegendaryCard(enable);
        }
    }

    public void EnableBlastParticleForLegendaryCard(bool enable)
    {
        if (chestOpenView != null)
        {
            chestOpenView.EnableBlastParticleForLegendaryCard(enable);
        }
    }

    public void EnableTrailedSpinParticleForLegendaryCard(bool enable)
    {
        if (chestOpenView != null)
        {
            chestOpenView.EnableTrailedSpinParticleForLegendaryCard(enable);
        }
    }

    public void LegendaryCardTrailCompleted()
    {
        if (chestOpenView != null)
        {
            // The integer Random.Range excludes its maximum, so this yields 0 or 1.
            int cardincreaseValue = Random.Range(0, 2);
            chestOpenView.LegendaryCardTrailCompleted(cardincreaseValue);
        }
    }

    public void Close()
    {
        // The callback runs before the view closes and before the reward animations start.
        if (closeCallback != null)
        {
            closeCallback();
        }
        if (chestOpenView != null)
        {
            chestOpenView.Close();
        }
        // Coin and gem animations run only for positive amounts and differ in their third
        // argument.
        if (wonCoins > 0)
        {
            cMainHud.Instance.AddCoinsAnimation(wonCoins, 0.75f, 0f);
        }
        if (wonDiamonds > 0)
        {
            cMainHud.Instance.AddGemsAnimation(wonDiamonds, 0.75f, 0.75f);
        }
    }
}
