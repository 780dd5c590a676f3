/*
 * Runs the full-screen card upgrade screen. Open builds the view, fills its labels and colors by
 * card type, and starts a looping shine fade. The FillLevelBar and IncrementScore coroutines count
 * the card bar down and show the new score. ScreenTapped skips to the end animation on the first
 * tap and closes the screen on a later tap. UpgradeCardState applies the upgrade only once,
 * guarded by isCardStateUpdated, so the coroutine and the tap path can both call it. Open must run
 * first, because most other members read the view references it sets.
 */
using System.Collections;
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class cCardUpgradeView
{
    private rCardUpgrade cardUpgradeRefs;
    private GameObject cardUpgrade;

    private cCardUpgrade cardUpgradeInstance;
    private rCardItem selectedCardItem;
    private mCard selectedCard;
    /// <summary>
    /// Cards needed to reach the next level, shown after the slash in the bar text.
    /// UpgradeCardState replaces it with the requirement for the level after that.
    /// </summary>
    private int currentLevelCardsRequired;
    /// <summary>
    /// currentScore starts at the card's score, and finalScore adds ScoreUpgrade to it. For
    /// example, 120 + 30 gives 150, and IncrementScore then shows 150.
    /// </summary>
    private float currentScore;
    private float addableScore;
    private float finalScore;
    /// <summary>
    /// Set once by UpgradeCardState. It ends the FillLevelBar loop early and stops the upgrade
    /// being applied a second time.
    /// </summary>
    private bool isCardStateUpdated;
    private Sequence fadeSeq;

    public cCardUpgradeView() { }

    public void Open(rCardItem _selectedCardItem)
    {
        cardUpgradeInstance = Singleton<cCardUpgrade>.Instance;
        isCardStateUpdated = false;

        selectedCardItem = _selectedCardItem;
        selectedCard = _selectedCardItem.dataModel;

        // Looks up Level + 1 because the bar shows progress toward the next level, not the current
        // one.
        currentLevelCardsRequired = Singleton<cGameMetaData>.Instance.GetCardLevelProgress(selectedCard.Type, selectedCard.Level + 1).NoOfCardsRequired;
        currentScore = selectedCard.CurrentScore;
        addableScore = selectedCard.ScoreUpgrade;
        finalScore = currentScore + addableScore;
        Singleton<cGameAudio>.Instance.FadeMusic(0.4f);
        cardUpgrade = Singleton<cViewStack>.Instance.CreateView("CardUpgrade", null, ViewScreenType.FullScreenMenu, Layer.Medium, false);
        cardUpgradeRefs = cardUpgrade.GetComponent<rCardUpgrade>();
        // Zero offsets on both corners stretch the view to fill its anchors inside the parent.
        cardUpgrade.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        cardUpgrade.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        ApplyCardLevel(selectedCard);
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.CardUpgrade);
        cardUpgradeRefs.cardUpgradeAnimator.Play("UpgradeCardAnim");

        fadeSeq = DOTween.Sequence();
        // A loop count of -1 repeats forever, so Close has to kill this sequence.
        fadeSeq.SetLoops(-1);
        // Each cycle fades the shine to 0.3 alpha over one second, then back to full over one
        // second.
        fadeSeq.Append(cardUpgradeRefs.cardShine.DOFade(0.3f, 1)).Append(cardUpgradeRefs.cardShine.DOFade(1, 1)).Play();
        ApplyLangaugeContants();
    }

    public void Close()
    {
        // The infinite sequence would otherwise keep tweening an image that is about to be
        // destroyed.
        if (fadeSeq != null) { fadeSeq.Kill(); }
        fadeSeq = null;
        GameObject.Destroy(cardUpgradeRefs.gameObject);
    }

    public IEnumerator FillLevelBar()
    {
        cardUpgradeRefs.levelBarParticle.gameObject.SetActive(true);
        float currentCards = selectedCard.NoOfCards;
        float time = 0.8f;
        float factorBasedOnFPS = 0.033f;
        // Amount removed per step so the count drains in about 0.8 seconds. With 50 cards, 50 *
        // 0.033 / 0.8 gives about 2.06 per step, over about 25 steps. WaitForSeconds resumes on a
        // frame, so the real time depends on frame rate.
        float countBreakDown = (currentCards * factorBasedOnFPS) / time;
        // With no cards the loop is skipped. This matters because countBreakDown would be 0 and
        // the count would never drop.
        while (!isCardStateUpdated && currentCards > 0)
        {
            yield return new WaitForSeconds(factorBasedOnFPS);
            currentCards -= countBreakDown;
            // Clamps the count so the label never shows a negative number.
            if (currentCards < 0) { currentCards = 0; }
            cardUpgradeRefs.barCountTxt.text = (int)currentCards + "/" + currentLevelCardsRequired;
        }
        // Does nothing if a tap has already upgraded the card; the bar then reads zero over the
        // new requirement.
        UpgradeCardState();
        cardUpgradeRefs.barCountTxt.text = "0/" + currentLevelCardsRequired;

    }

    private void UpgradeCardState()
    {
        if (!isCardStateUpdated)
        {
            isCardStateUpdated = true;
            // UpdateCard returns the upgraded model. It replaces selectedCard so that Level and
            // NoOfCards reflect the new level.
            selectedCard = Singleton<cCards>.Instance.UpdateCard(selectedCardItem);
            mCardsLevelProgress cardLevelProgress = Singleton<cGameMetaData>.Instance.GetCardLevelProgress(selectedCard.Type, selectedCard.Level + 1);
            currentLevelCardsRequired = cardLevelProgress.NoOfCardsRequired;
            cardUpgradeRefs.barCountTxt.text = "0/" + currentLevelCardsRequired;
            cardUpgradeRefs.levelTxt.text = string.Format("Level {0}", selectedCard.Level);
            // lastUpgradedCardItem stays set only when the player already has enough coins and
            // cards for the next upgrade too; otherwise it is cleared.
            Singleton<cCards>.Instance.lastUpgradedCardItem = null;
            if (cardLevelProgress.CoinsRequired <= Singleton<cPlayer>.Instance.GetCoins() && selectedCard.NoOfCards >= cardLevelProgress.NoOfCardsRequired)
            {
                Singleton<cCards>.Instance.lastUpgradedCardItem = selectedCardItem;
            }
        }
    }
    private void ApplyCardLevel(mCard cardObj)
    {
        cardUpgradeRefs.characterTxt.text = cardObj.CardName;
        // Reads selectedCard rather than cardObj; Open passes the same object, so both give the
        // same values.
        cardUpgradeRefs.barCountTxt.text = selectedCard.NoOfCards + "/" + currentLevelCardsRequired;
        cardUpgradeRefs.originalCount.text = string.Empty + selectedCard.CurrentScore;
        cardUpgradeRefs.addCount.text = "+" + addableScore;
        cardUpgradeRefs.levelTxt.text = string.Format("Level {0}", cardObj.Level);
        cardUpgradeRefs.upgradeAvailbleLbl.text = "Upgrade Available!";
        Color particleColor = Color.white;
        bool isLeftTile = false;
        // Common and Rare show "Score", while Epic and Legendary show "Multiplier". An unknown
        // type keeps the prefab sprites and a white particle color.
        switch (cardObj.Type)
        {
            case CardType.Common:
                cardUpgradeRefs.cardBgImg.sprite = cardUpgradeRefs.commonCardTileSprite;
                cardUpgradeRefs.frontGlow.sprite = cardUpgradeRefs.commonCardFrontGlowSprite;
                cardUpgradeRefs.cardNameTxt.text = "Common Card";
                cardUpgradeRefs.upgradeHeadingLbl.text = "Score";
                particleColor = kCardUpgrade.COMMON_CARD_COLOR;
                break;
            case CardType.Epic:
                cardUpgradeRefs.cardBgImg.sprite = cardUpgradeRefs.epicCardTileSprite;
                cardUpgradeRefs.frontGlow.sprite = cardUpgradeRefs.epicCardFrontGlowSprite;
                cardUpgradeRefs.cardNameTxt.text = "Epic Card";
                cardUpgradeRefs.upgradeHeadingLbl.text = "Multiplier";
                particleColor = kCardUpgrade.EPIC_CARD_COLOR;
                break;
            case CardType.Rare:
                isLeftTile = true;
                cardUpgradeRefs.cardBgImg.sprite = cardUpgradeRefs.rareCardTileSprite;
                cardUpgradeRefs.frontGlow.sprite = cardUpgradeRefs.rareCardFrontGlowSprite;
                cardUpgradeRefs.cardNameTxt.text = "Rare Card";
                cardUpgradeRefs.upgradeHeadingLbl.text = "Score";
                particleColor = kCardUpgrade.RARE_CARD_COLOR;
                break;
            case CardType.Legendary:
                isLeftTile = true;
                cardUpgradeRefs.cardBgImg.sprite = cardUpgradeRefs.legendaryCardTileSprite;
                cardUpgradeRefs.frontGlow.sprite = cardUpgradeRefs.legendaryCardFrontGlowSprite;
                cardUpgradeRefs.cardNameTxt.text = "Legendary Card";
                cardUpgradeRefs.upgradeHeadingLbl.text = "Multiplier";
                particleColor = kCardUpgrade.LEGENDARY_CARD_COLOR;
                break;
            default:
                break;
        }
        // Rare and Legendary tiles mirror the name label by negating its z rotation and x
        // position. For example, 10 degrees at x 40 becomes -10 degrees at x -40.
        if (isLeftTile)
        {
            Vector3 currentRotation = cardUpgradeRefs.characterTxt.gameObject.transform.localRotation.eulerAngles;
            Vector3 currentPosition = cardUpgradeRefs.characterTxt.gameObject.transform.localPosition;
            Quaternion newRotation = new Quaternion();
            newRotation.eulerAngles = new Vector3(currentRotation.x, currentRotation.y, currentRotation.z * -1);
            cardUpgradeRefs.characterTxt.gameObject.transform.localRotation = newRotation;
            cardUpgradeRefs.characterTxt.gameObject.transform.localPosition = new Vector3(currentPosition.x * -1, currentPosition.y, currentPosition.z);
        }

        ChangeParticleColor(ref cardUpgradeRefs.flyingParticle, particleColor);
        ChangeParticleColor(ref cardUpgradeRefs.blastParticle, particleColor);
        ChangeParticleColor(ref cardUpgradeRefs.levelBarParticle, particleColor);
        cardUpgradeRefs.cardShine.color = particleColor;
        cardUpgradeRefs.cardGlow2.color = particleColor;
        cardUpgradeRefs.cardGlow1.color = particleColor;
        // Colors are assigned first, then cardGlow2 fades to half alpha over 0.1 seconds.
        cardUpgradeRefs.cardGlow2.DOFade(0.5f, 0.1f);
        cardUpgradeRefs.cardBgImg.SetNativeSize();
        cardUpgradeRefs.frontGlow.SetNativeSize();
    }


    /// <summary>
    /// MainModule is a struct, but its setters write through to the particle system, so setting
    /// startColor on the local copy changes the particle.
    /// </summary>
    private void ChangeParticleColor(ref ParticleSystem particle, Color color)
    {
        ParticleSystem.MainModule mainParticle = particle.main;
        mainParticle.startColor = color;
    }

    public void PlayBlastParticle()
    {
        cardUpgradeRefs.blastParticle.gameObject.SetActive(true);
    }

    public void PlayFlyingParticle()
    {
        cardUpgradeRefs.flyingParticle.gameObject.SetActive(true);
    }

    public IEnumerator IncrementScore()
    {
        // The body runs at most once because currentScore jumps straight to finalScore. If
        // addableScore is zero or negative, nothing is shown.
        while (currentScore < finalScore)
        {
            currentScore = finalScore;
            yield return new WaitForSeconds(0.2f);
            Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.CardUpgradeStat);
            yield return new WaitForSeconds(0.1f);
            // Checked after the waits because the view may be destroyed meanwhile; a destroyed
            // Unity object compares equal to null.
            if (cardUpgradeRefs != null)
            {
                if (cardUpgradeRefs.originalCount != null)
                {
                    cardUpgradeRefs.originalCount.text = string.Empty + currentScore;
                }
            }
        }
    }


    public void ScreenTapped()
    {

        // The first tap jumps the animator to UpgradeSkip and applies the upgrade at once. A tap
        // while already in that state closes the screen through the cCardUpgrade singleton.
        if (!cardUpgradeRefs.cardUpgradeAnimator.GetCurrentAnimatorStateInfo(0).IsName("UpgradeSkip"))
        {
            cardUpgradeRefs.cardUpgradeAnimator.Play("UpgradeSkip");
            UpgradeCardState();
        }
        else
        {
            cardUpgradeInstance.Close();
        }
    }

    /// <summary>
    /// Shows or hides the blocker object on the view.
    /// </summary>
    public void SetEnableBlocker(bool enable)
    {
        cardUpgradeRefs.blocker.SetActive(enable);
    }

    private void ApplyLangaugeContants()
    {

    }

}
