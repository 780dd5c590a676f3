/*
 * Runs the game's main HUD. Open builds the view through cViewStack, caches the rMainHud
 * references and the player and level-progression singletons, and fills the coin, gem, level and
 * XP displays. DOTween sequences then slide the header, the footer and five footer buttons in and
 * out, fly icon sprites toward the counters, and pop reward panels. Coroutines hosted on
 * cMainHud.Instance count the displayed numbers toward the player's live totals. Open must run
 * before every other member, because it sets the references, timings, default positions and pose
 * caches that they all read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine.UI;

public class cMainHudView
{
	/// <summary>
	/// Component on the HUD prefab that holds every child reference used below. It is null until
	/// Open runs.
	/// </summary>
	rMainHud mainHudRefs;
	GameObject mainHud;
    /// <summary>
    /// The most recent reward panel. Each ShowReward call overwrites it, so the completion callback
    /// works on a local copy instead of this field.
    /// </summary>
    GameObject reward;

    cPlayer playerInstance;
    cLevelProgression levelProgressionInstance;

    /// <summary>
    /// Base time for the show and hide slides. Each step runs for a fraction of it, given by the
    /// percentages below.
    /// </summary>
    float moveAnimationDuration;
    float moveAnimationDelay;
    /// <summary>
    /// 0.85 and 0.15 add up to 1, so the overshoot move (0.255s) and the settle move (0.045s)
    /// together last exactly moveAnimationDuration.
    /// </summary>
    float animPercentage;
    float adjustmentPercentage;
    /// <summary>
    /// Each footer button slides for 0.3 × 0.8 = 0.24s.
    /// </summary>
    float footerCardsAnimPercentage;
    /// <summary>
    /// Distance past the resting position that the header and footer overshoot before settling at
    /// local y 0.
    /// </summary>
    float adjustmentDistanceY;

    /// <summary>
    /// Resting positions read from the prefab in Open, before any show animation moves them.
    /// PlayHideAnimation sends the header and footer back here.
    /// </summary>
    float headerDefaultPositionY;
    float footerDefaultPositionY;
    /// <summary>
    /// Taken from the home button only, yet the hide animation sends all five footer buttons to
    /// this y.
    /// </summary>
    float footerCardsPositionY;

    /// <summary>
    /// Local pose of each XP fly item, recorded the first time the animation plays. Entries match
    /// xpAnimationItems by index, so the item count must not change after that first play.
    /// </summary>
    List<Vector3> xpAnimLocalPositionList;
    List<Quaternion> xpAnimLocalRoatationList;

    List<Vector3> coinAnimLocalPositionList;
    List<Quaternion> coinAnimLocalRoatationList;

    List<Vector3> gemsAnimLocalPositionList;
    List<Quaternion> gemsAnimLocalRoatationList;

    public void Open()
    {
        // Close is handed to the view stack as this view's callback.
        mainHud = cViewStack.Instance.CreateView("MainHud", Close, ViewScreenType.FullScreenMenu, Layer.Medium, true);
        // Zero offsets put the rect's edges exactly on its anchors, so the HUD spans whatever
        // region the anchors define.
        mainHud.GetComponent<RectTransform>().offsetMin = Vector2.zero;               
        mainHud.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        mainHudRefs = mainHud.GetComponent<rMainHud>();

        playerInstance = cPlayer.Instance;
        levelProgressionInstance = cLevelProgression.Instance;

        // Must come after mainHudRefs and playerInstance are set, because LoadData reads both.
        LoadData();

        moveAnimationDuration = 0.3f;
        moveAnimationDelay = 1.0f;
        animPercentage = 0.85f;
        adjustmentPercentage = 0.15f;
        footerCardsAnimPercentage = 0.8f;
        adjustmentDistanceY = 20;

        // Read here, before ActiveMainHud can play the show animation that moves these objects.
        headerDefaultPositionY = mainHudRefs.header.localPosition.y;
        footerDefaultPositionY = mainHudRefs.footer.localPosition.y;
        footerCardsPositionY = mainHudRefs.homeBtnBg.gameObject.transform.localPosition.y;
        
        xpAnimLocalPositionList = new List<Vector3>();
        xpAnimLocalRoatationList = new List<Quaternion>();

        coinAnimLocalPositionList = new List<Vector3>();
        coinAnimLocalRoatationList = new List<Quaternion>();

        gemsAnimLocalPositionList = new List<Vector3>();
        gemsAnimLocalRoatationList = new List<Quaternion>();
    }

    public void LoadData()
    {
        // Copies the current player values into the labels with no animation. The Add/Deduct
        // coroutines animate the same labels later.
        UpdateXPBar();
        UpdateLevelNumber();
        mainHudRefs.totalCoins.text = playerInstance.GetCoins().ToString();
        mainHudRefs.totalGems.text = playerInstance.GetGems().ToString();
    }

    public void UpdateLevelNumber()
    {
        mainHudRefs.totalLevel.text = playerInstance.GetLevel().ToString();
    }

    public void UpdateXPBar(int initCurrentXp = -1)
    {
        // XP shown inside the current level: the level's total XP minus what is still needed. For
        // example, 100 − 40 gives 60, which displays as "60/100".
        int levelXP = cLevelProgression.Instance.XPForLevel() - cLevelProgression.Instance.XPRequiredForNextLevel();

        // -1 means "show the current XP". Any other value rewinds the bar by (current XP −
        // initCurrentXp). For example, with GetXP 500 and initCurrentXp 480, the 60 above becomes
        // 40. The XP coroutine relies on this to draw intermediate values.
        if (initCurrentXp != -1)
        {
            levelXP = cLevelProgression.Instance.XPForLevel() - ((cLevelProgression.Instance.XPRequiredForNextLevel() + playerInstance.GetXP() - initCurrentXp));
        }
        mainHudRefs.xpSlider.maxValue = cLevelProgression.Instance.XPForLevel();
        mainHudRefs.xpSlider.value = levelXP;
        mainHudRefs.totalXp.text = levelXP + "/" + mainHudRefs.xpSlider.maxValue;
    }

    public bool isMainHudActive()
    {
        // Stays true while the hide animation runs, because the object is only deactivated at the
        // end of that sequence.
        return mainHud.activeInHierarchy;
    }

    public void ActiveMainHud(bool playActiveAnim = true)
    {
        // The object is activated and refreshed before the animation, so the header and footer
        // animate with current numbers.
        mainHud.SetActive(true);
        LoadData();
        if(playActiveAnim)
            PlayShowAnimation();
    }
    
    private void PlayShowAnimation()
    {
        // All five button backgrounds start hidden. Each one reappears only when its callback
        // fires, just before its own slide.
        mainHudRefs.homeBtnBg.gameObject.SetActive(false);
        mainHudRefs.cardsBtnBg.gameObject.SetActive(false);
        mainHudRefs.shopBtnBg.gameObject.SetActive(false); 
        mainHudRefs.fiendsBtnBg.gameObject.SetActive(false);
        mainHudRefs.fbBtnBg.gameObject.SetActive(false);
        
        mainHudRefs.glowFooterBtns.gameObject.SetActive(false);

        // Timeline: a 1s wait, then the header to y −20 and the footer to y +20 together over
        // 0.255s, then both to 0 over 0.045s. After that, the friends, cards, home (with the
        // glow), fb and shop buttons each rise to y 429 in turn over 0.24s. The total is about 1 +
        // 0.3 + 5 × 0.24 = 2.5s.
        Sequence sequence = DOTween.Sequence();
        sequence.AppendInterval(moveAnimationDelay)
        .Append(mainHudRefs.header.DOLocalMoveY(0 - adjustmentDistanceY, (moveAnimationDuration * animPercentage)).SetEase(Ease.OutBack))
        .Join(mainHudRefs.footer.DOLocalMoveY(adjustmentDistanceY, (moveAnimationDuration * animPercentage)).SetEase(Ease.OutBack))
        .Append(mainHudRefs.header.DOLocalMoveY(0, (moveAnimationDuration * adjustmentPercentage)).SetEase(Ease.OutBack))
        .Join(mainHudRefs.footer.DOLocalMoveY(0, (moveAnimationDuration * adjustmentPercentage)).SetEase(Ease.OutBack))
        .AppendCallback (()=> {
            mainHudRefs.fiendsBtnBg.gameObject.SetActive(true);
        })
        .Append(mainHudRefs.fiendsBtnBg.gameObject.transform.DOLocalMoveY(429.0f, (moveAnimationDuration * footerCardsAnimPercentage)).SetEase(Ease.OutBack))
        .AppendCallback (()=> {
            mainHudRefs.cardsBtnBg.gameObject.SetActive(true);
        })
        .Append(mainHudRefs.cardsBtnBg.gameObject.transform.DOLocalMoveY(429.0f, (moveAnimationDuration * footerCardsAnimPercentage)).SetEase(Ease.OutBack))
        .AppendCallback (()=> {
            mainHudRefs.homeBtnBg.gameObject.SetActive(true);
            // The glow is shown together with the home button and slides to local y 0 alongside
            // it.
            mainHudRefs.glowFooterBtns.gameObject.SetActive(true);
        })
        .Append(mainHudRefs.homeBtnBg.gameObject.transform.DOLocalMoveY(429.0f, (moveAnimationDuration * footerCardsAnimPercentage)).SetEase(Ease.OutBack))
        .Join(mainHudRefs.glowFooterBtns.DOLocalMoveY(0.0f, (moveAnimationDuration * footerCardsAnimPercentage)).SetEase(Ease.OutBack))
        .AppendCallback (()=> {
            mainHudRefs.fbBtnBg.gameObject.SetActive(true);
        })
        .Append(mainHudRefs.fbBtnBg.gameObject.transform.DOLocalMoveY(429.0f, (moveAnimationDuration * footerCardsAnimPercentage)).SetEase(Ease.OutBack))
        .AppendCallback (()=> { 
            mainHudRefs.shopBtnBg.gameObject.SetActive(true);
        })
        .Append(mainHudRefs.shopBtnBg.gameObject.transform.DOLocalMoveY(429.0f, (moveAnimationDuration * footerCardsAnimPercentage)).SetEase(Ease.OutBack))
        .Play();
    }

    public void DeavtiveMainHud()
    {
        // Returns at once. The HUD object only deactivates about 1.26s later, when the sequence's
        // last callback runs.
        PlayHideAnimation();
    }

    private void PlayHideAnimation()
    {
        // Buttons leave in a different order from the show animation: friends, then shop and fb
        // together, then home with the glow (to y 70), then cards. Each is hidden right after it
        // lands. Header and footer then return to their stored positions over 0.3s.
        Sequence sequence = DOTween.Sequence();
        sequence
        .Append(mainHudRefs.fiendsBtnBg.gameObject.transform.DOLocalMoveY(footerCardsPositionY, (moveAnimationDuration * footerCardsAnimPercentage)).SetEase(Ease.InBack))
        .AppendCallback (()=> {
            mainHudRefs.fiendsBtnBg.gameObject.SetActive(false);
        })
        .Append(mainHudRefs.shopBtnBg.gameObject.transform.DOLocalMoveY(footerCardsPositionY, (moveAnimationDuration * footerCardsAnimPercentage)).SetEase(Ease.InBack))
        .Join(mainHudRefs.fbBtnBg.gameObject.transform.DOLocalMoveY(footerCardsPositionY, (moveAnimationDuration * footerCardsAnimPercentage)).SetEase(Ease.InBack))
        .AppendCallback (()=> { 
            mainHudRefs.shopBtnBg.gameObject.SetActive(false);
            mainHudRefs.fbBtnBg.gameObject.SetActive(false);
        })
        .Append(mainHudRefs.homeBtnBg.gameObject.transform.DOLocalMoveY(footerCardsPositionY, (moveAnimationDuration * footerCardsAnimPercentage)).SetEase(Ease.InBack))
        .Join(mainHudRefs.glowFooterBtns.DOLocalMoveY(70.0f, (moveAnimationDuration * footerCardsAnimPercentage)).SetEase(Ease.InBack))
        .AppendCallback (()=> {
            mainHudRefs.homeBtnBg.gameObject.SetActive(false);
            mainHudRefs.glowFooterBtns.gameObject.SetActive(false);
        })
        .Append(mainHudRefs.cardsBtnBg.gameObject.transform.DOLocalMoveY(footerCardsPositionY, (moveAnimationDuration * footerCardsAnimPercentage)).SetEase(Ease.InBack))
        .AppendCallback (()=> {
            mainHudRefs.cardsBtnBg.gameObject.SetActive(false);
        })
        .Append(mainHudRefs.header.DOLocalMoveY((headerDefaultPositionY), (moveAnimationDuration * 1.0f)).SetEase(Ease.InBack))
        .Join(mainHudRefs.footer.DOLocalMoveY((footerDefaultPositionY), (moveAnimationDuration * 1.0f)).SetEase(Ease.InBack))
        .AppendCallback(()=> {
            // Deactivation is the final step, so the HUD stays visible until every tween has
            // finished.
            hideMainHud();
        })
        .Play();
    }

    //--------------------------XP part
    private void SaveXpAnimInitTransform()
    {
        // The first call records each item's starting local pose. Later calls restore it, because
        // the previous run left the items at the level label with zero scale.
        if (xpAnimLocalPositionList.Count  == 0)
        {
            for (int i = 0; i < mainHudRefs.xpAnimationItems.Length; i++)
            {
                xpAnimLocalPositionList.Add(mainHudRefs.xpAnimationItems[i].localPosition);
                xpAnimLocalRoatationList.Add(mainHudRefs.xpAnimationItems[i].localRotation);                
            }
        }
        else
        {
            for (int i = 0; i < mainHudRefs.xpAnimationItems.Length; i++)
            {
                mainHudRefs.xpAnimationItems[i].localPosition = xpAnimLocalPositionList[i];
                mainHudRefs.xpAnimationItems[i].localRotation = xpAnimLocalRoatationList[i];
            }
        }
    }
    
    public void PlayXpIncreaseAnim()
    {
        // The fly-out group starts at the world position stored on the cards singleton.
        mainHudRefs.xpAnimParent.transform.position = cCards.Instance.upgradedCardPosition;

        SaveXpAnimInitTransform();

        for(int i =0 ; i < mainHudRefs.xpAnimationItems.Length; i++)
        {
            // Items begin invisible and only appear when their own pop tween starts.
            mainHudRefs.xpAnimationItems[i].localScale = Vector3.zero;
        }

        float tweenDelayBase = 0.1f;
        float tweenDurationBase = 0.7f;

        Sequence sequence = DOTween.Sequence();

        // Items are staggered by 0.1s, so item i starts at 0.2 + 0.1i. It pops to half scale over
        // 0.1s, flies to the level label over 0.7s, and shrinks to zero over 0.7s. The shrink
        // carries a 0.1s delay and is joined to the move's start time.
        for (int i = 0; i < mainHudRefs.xpAnimationItems.Length; i++)
        {
            tweenDelayBase += 0.1f;
            sequence.Insert(tweenDelayBase, mainHudRefs.xpAnimationItems[i].DOScale(0.5f, 0.1f).SetEase(Ease.InBack))
                .Insert(tweenDelayBase, mainHudRefs.xpAnimationItems[i].DOMove(mainHudRefs.totalLevel.transform.position, tweenDurationBase).SetEase(Ease.InBack))
                .Join(mainHudRefs.xpAnimationItems[i].DOScale(0f, tweenDurationBase).SetEase(Ease.InBack).SetDelay(0.1f))
            .AppendCallback(PlayAddXpSound);
        }

        sequence.Play();
    }

    private void PlayAddXpSound()
    {
        cGameAudio.Instance.PlaySFX(kAudio.SFX.AddXpSfx);
    }

    private void SaveCurrencyAnimInitTransform(
        ref Transform[] currencyAnimationItems,
        ref List<Vector3> currencyAnimLocalPositionList,
        ref List<Quaternion> currencyAnimLocalRotationList)
    {
        // Same record-then-restore pattern as the XP version. The lists are filled in place, so
        // the caller's cache fields keep the first-run poses for later calls.
        if (currencyAnimLocalPositionList.Count == 0)
        {
            for (int i = 0; i < currencyAnimationItems.Length; i++)
            {
                currencyAnimLocalPositionList.Add(currencyAnimationItems[i].localPosition);
                currencyAnimLocalRotationList.Add(currencyAnimationItems[i].localRotation);
            }
        }
        else
        {
            for (int i = 0; i < currencyAnimationItems.Length; i++)
            {
                currencyAnimationItems[i].localPosition = currencyAnimLocalPositionList[i];
                currencyAnimationItems[i].localRotation = currencyAnimLocalRotationList[i];
            }
        }
    }

    public void PlayCurrencyIncreaseAnim(Transform currencyAnimParent, Transform destinationTransform, 
        ref Transform[] currencyAnimationItems,
        ref List<Vector3> currencyAnimLocalPositionList,
        ref List<Quaternion> currencyAnimLocalRotationList,
        Vector3 startPosition)
    {
        // Vector3.zero is a world-space position, so with the callers below the group starts at
        // the world origin.
        currencyAnimParent.position = startPosition;

        SaveCurrencyAnimInitTransform(ref currencyAnimationItems,
        ref currencyAnimLocalPositionList,
        ref currencyAnimLocalRotationList);

        for (int i = 0; i < currencyAnimationItems.Length; i++)
        {
            currencyAnimationItems[i].localScale = Vector3.zero;
        }

        // These timings are the XP timings scaled by 0.75: a 0.075s stagger, a 0.525s flight and a
        // 0.35 pop scale. Unlike the XP animation, no sound callback is added.
        float tweenDelayBase = 0.075f;
        float tweenDurationBase = 0.525f;

        Sequence sequence = DOTween.Sequence();

        for (int i = 0; i < currencyAnimationItems.Length; i++)
        {
            tweenDelayBase += 0.075f;
            sequence.Insert(tweenDelayBase, currencyAnimationItems[i].DOScale(0.35f, 0.075f).SetEase(Ease.InBack))
                .Insert(tweenDelayBase, currencyAnimationItems[i].DOMove(destinationTransform.position, tweenDurationBase).SetEase(Ease.InBack))
                .Join(currencyAnimationItems[i].DOScale(0f, tweenDurationBase).SetEase(Ease.InBack).SetDelay(0.075f));
        }

        sequence.Play();
    }

    private void hideMainHud()
    {
        mainHud.SetActive(false);
    }

    public void ShowReward(int rewardValue, bool isCoinsReward, string rewardText, float speed = 0.07f, bool moveToHudNotAvatar = true, bool doPlayAnimation = true)
    {
        // The panel is loaded from Resources and placed under the scene object named MediumLayer.
        // If Find returns no match, the transform access throws.
        reward = GameObject.Instantiate(Resources.Load<GameObject>("Reward"));
        reward.transform.SetParent(GameObject.Find("MediumLayer").transform);

        //WE NEED TO DO THIS EVERYTIME WHEN WE COPY OBJECTS
        reward.transform.localPosition = Vector3.zero;
        reward.transform.localScale = Vector3.one;

        rReward rewardRef = reward.GetComponent<rReward>();

        rewardRef.prizeValue.text = rewardValue.ToString();
        rewardRef.rewardText.text = rewardText;
        // The label starts 600 units to the right and the value 600 units to the left. Both slide
        // to x 0 after the panel has scaled in.
        rewardRef.rewardText.transform.localPosition = new Vector3(600.0f, -170.0f, 0.0f);
        rewardRef.prizeValue.transform.localPosition = new Vector3(-600.0f, -90.0f, 0.0f);

        reward.transform.localScale = Vector3.zero;

        Sequence sequence = DOTween.Sequence();
        // The panel scales up over 0–0.3s, and the texts slide in over 0.3–0.6s.
        sequence.Append(reward.transform.DOScale(Vector3.one, 0.3f))
        .Append(rewardRef.rewardText.transform.DOLocalMoveX(0, 0.3f))
        .Join(rewardRef.prizeValue.transform.DOLocalMoveX(0, 0.3f));
        // The interval only extends the sequence's end, to 2.1s or 1.6s. The icon tweens below are
        // inserted at absolute times, so they overlap this wait.
        if (doPlayAnimation)
        {
            cGameAudio.Instance.PlaySoundAfterTime(kAudio.SFX.CoinsSfx, 1.0f, 1.3f, 0.15f);
            sequence.AppendInterval(1.5f);
        }
        else
        {
            sequence.AppendInterval(1.0f);
        }


        // Icon i starts at 1.07 + 0.07i seconds. The fade begins 0.3s into its 0.4s move and lasts
        // 0.1s, so the icon vanishes as it arrives. For example, with 10 coins the last icon
        // starts at 1.7 and finishes at 2.1.
        float delayBase = 1.0f;
        if (isCoinsReward)
        {
            rewardRef.coinsStackImage.SetActive(true);
            rewardRef.gemsStackImage.SetActive(false);
            // When doPlayAnimation is false, only the stack image is switched and no icons fly.
            if (doPlayAnimation)
            {
                for (int i = 0; i < rewardRef.coins.Length; i++)
                {
                    delayBase += 0.07f;
                    if (moveToHudNotAvatar)
                    {
                        sequence.Insert(delayBase, rewardRef.coins[i].DOLocalMove(rewardRef.coinsPrizeMoveDestination.localPosition, 0.4f).SetEase(Ease.InCubic));
                    }
                    else
                    {
                        sequence.Insert(delayBase, rewardRef.coins[i].DOLocalMove(rewardRef.coinsPrizeMoveToAvatar.localPosition, 0.4f).SetEase(Ease.InBack));
                    }
                    sequence.Insert(delayBase + 0.3f, rewardRef.coins[i].GetComponent<Image>().DOFade(0f, 0.1f).SetEase(Ease.InExpo));
                }
            }
        }
        else
        {
            rewardRef.coinsStackImage.SetActive(false);
            rewardRef.gemsStackImage.SetActive(true);
            if (doPlayAnimation)
            {
                for (int i = 0; i < rewardRef.gems.Length; i++)
                {
                    delayBase += 0.07f;
                    if (moveToHudNotAvatar)
                    {
                        sequence.Insert(delayBase, rewardRef.gems[i].DOLocalMove(rewardRef.gemsPrizeMoveDestination.localPosition, 0.4f).SetEase(Ease.InCubic));
                    }
                    else
                    {
                        sequence.Insert(delayBase, rewardRef.gems[i].DOLocalMove(rewardRef.gemsPrizeMoveToAvatar.localPosition, 0.4f).SetEase(Ease.InBack));
                    }
                    sequence.Insert(delayBase + 0.3f, rewardRef.gems[i].GetComponent<Image>().DOFade(0f, 0.1f).SetEase(Ease.InExpo));
                }
            }
        }

        // Append goes after everything inserted so far, so the pop-up is destroyed only after
        // every icon has landed. The pop-up is kept here, since a later reward replaces the field.
        GameObject shownReward = reward;
        sequence.Append(reward.transform.DOScale(Vector3.zero, 0.2f))
        .AppendCallback(() => RewardAnimationCompleted(shownReward));
        
        sequence.Play();
    }

    private void RewardAnimationCompleted(GameObject shownReward)
    {
        GameObject.Destroy(shownReward);
    }

    public void AddCoinsAnimation(int coins, float time, float startDelay = 0.0f)
    {
        // The coroutine runs on cMainHud.Instance because this class is not a MonoBehaviour.
        // Disabling that host stops the count partway.
        cMainHud.Instance.StartCoroutine(AddCoinsAnimationCoroutine(coins, time, startDelay));
    }

    IEnumerator AddCoinsAnimationCoroutine(int coins, float time, float startDelay = 0.0f)
    {
        yield return new WaitForSeconds(startDelay);        
        cGameAudio.Instance.PlaySoundAfterTime(kAudio.SFX.CoinsSfx, 0.5f, time, 0.15f);
        // The fly items start at the world origin and travel to the coin icon.
        PlayCurrencyIncreaseAnim(
            mainHudRefs.coinAnimParent, 
            mainHudRefs.coinIconTransform, 
            ref mainHudRefs.coinAnimationItems,
            ref coinAnimLocalPositionList,
            ref coinAnimLocalRoatationList,
            Vector3.zero);

        // The player total must already include the added coins. The display counts from the old
        // value up to it.
        float initialCoins = playerInstance.player.TotalCoins - coins;
        float factorBasedOnFPS = 0.033f;
        // Every 0.033s the display gains coins × 0.033 / time, which is about time / 0.033 steps.
        // For example, 300 coins over 1s adds 9.9 per step across roughly 31 steps. Since a wait
        // cannot be shorter than a frame, the count may take longer than time.
        float coinsBreakDown = (coins * factorBasedOnFPS) / time;
        // The target is re-read each pass, so changes to the total during the count move the
        // finish line. With coins 0 the loop never runs.
        while ( initialCoins < playerInstance.player.TotalCoins)
        {
            yield return new WaitForSeconds(factorBasedOnFPS);
            initialCoins += coinsBreakDown;
            if (initialCoins <= playerInstance.player.TotalCoins)
            {
                mainHudRefs.totalCoins.text = ((int)initialCoins).ToString();
            }
            else
            {
                // The last step overshoots the total, so the exact total is shown instead.
                mainHudRefs.totalCoins.text = playerInstance.player.TotalCoins.ToString();
            }
        }
    }

    public void DeductCoinsAnimation(int coins, float time, float startDelay = 0.0f)
    {
        cMainHud.Instance.StartCoroutine(DeductCoinsAnimationCoroutine(coins, time, startDelay));
    }

    IEnumerator DeductCoinsAnimationCoroutine(int coins, float time, float startDelay = 0.0f)
    {
        yield return new WaitForSeconds(startDelay);

        // Mirror of the add version. The total must already have the coins removed, and the
        // display counts down from total + coins.
        float initialCoins = playerInstance.player.TotalCoins + coins;
        float factorBasedOnFPS = 0.033f;
        float coinsBreakDown = (coins * factorBasedOnFPS) / time;
        while (initialCoins > playerInstance.player.TotalCoins)
        {
            yield return new WaitForSeconds(factorBasedOnFPS);
            initialCoins -= coinsBreakDown;
            // Clamps the final overshoot below the total to the exact value.
            if (initialCoins >= playerInstance.player.TotalCoins)
            {
                mainHudRefs.totalCoins.text = ((int)initialCoins).ToString();
            }
            else
            {
                mainHudRefs.totalCoins.text = playerInstance.player.TotalCoins.ToString();
            }
        }
    }

    public void AddXPAnimation(int xp, float time, float startDelay = 0.0f)
    {
        cMainHud.Instance.StartCoroutine(AddXPAnimationCoroutine(xp, time, startDelay));
    }

    IEnumerator AddXPAnimationCoroutine(int xp, float time, float startDelay = 0.0f)
    {
        yield return new WaitForSeconds(startDelay);

        // Same stepping as the coin count. Each step passes the running value to UpdateXPBar,
        // which draws the bar as if the player had that much XP.
        float initialXP = playerInstance.player.XP - xp;
        float factorBasedOnFPS = 0.033f;
        float xpBreakDown = (xp * factorBasedOnFPS) / time;
        while (initialXP < playerInstance.player.XP)
        {
            yield return new WaitForSeconds(factorBasedOnFPS);
            initialXP += xpBreakDown;
            if (initialXP <= playerInstance.player.XP)
            {
                UpdateXPBar((int)initialXP);
            }
            else
            {
                // Past the real XP, the call without an argument shows the true current value.
                UpdateXPBar();
            }
        }

        //Checking once again if the player reached the required xp for his new level
        cLevelProgression.Instance.CheckForLevelUp();
    }

    public void AddGemsAnimation(int gems, float time, float startDelay = 0.0F)
    {
        cMainHud.Instance.StartCoroutine(AddGemsAnimationCoroutine(gems, time, startDelay));
    }

    IEnumerator AddGemsAnimationCoroutine(int gems, float time, float startDelay = 0.0F)
    {
        yield return new WaitForSeconds(startDelay);
        // Same flow as the coin count, but with the gem sound and the gem fly items and icon.
        cGameAudio.Instance.PlaySoundAfterTime(kAudio.SFX.UsingGems, 0.5f, time, 0.15f);
        PlayCurrencyIncreaseAnim(
            mainHudRefs.gemsAnimParent, 
            mainHudRefs.gemsIconTransform, 
            ref mainHudRefs.gemsAnimationItems, 
            ref gemsAnimLocalPositionList, 
            ref gemsAnimLocalRoatationList,
            Vector3.zero);

        // Assumes TotalGems already includes the gain, as the coin version assumes for coins.
        float initialGems = playerInstance.player.TotalGems - gems;
        float factorBasedOnFPS = 0.033f;
        float gemsBreakDown = (gems * factorBasedOnFPS) / time;
        while (initialGems < playerInstance.player.TotalGems)
        {
            yield return new WaitForSeconds(factorBasedOnFPS);
            initialGems += gemsBreakDown;
            if (initialGems <= playerInstance.player.TotalGems)
            {
                mainHudRefs.totalGems.text = ((int)initialGems).ToString();
            }
            else
            {
                mainHudRefs.totalGems.text = playerInstance.player.TotalGems.ToString();
            }
        }
    }

    public void DeductGemsAnimation(int gems, float time, float startDelay = 0.0F)
    {
        cMainHud.Instance.StartCoroutine(DeductGemsAnimationCoroutine(gems, time, startDelay));
    }

    IEnumerator DeductGemsAnimationCoroutine(int gems, float time, float startDelay = 0.0F)
    {
        yield return new WaitForSeconds(startDelay);

        // Counts down from total + gems to the already-reduced total.
        float initialGems = playerInstance.player.TotalGems + gems;
        float factorBasedOnFPS = 0.033f;
        float gemsBreakDown = (gems * factorBasedOnFPS) / time;
        while (initialGems > playerInstance.player.TotalGems)
        {
            yield return new WaitForSeconds(factorBasedOnFPS);
            initialGems -= gemsBreakDown;
            if (initialGems >= playerInstance.player.TotalGems)
            {
                mainHudRefs.totalGems.text = ((int)initialGems).ToString();
            }
            else
            {
                mainHudRefs.totalGems.text = playerInstance.player.TotalGems.ToString();
            }
        }
    }

    public void PlayInitialAnimation()
    {
		
    }

    public void Close()
    {
        
    }

    /// <summary>
    /// SetNativeSize resizes the rect to the new sprite, because the selected and unselected
    /// sprites may differ in size.
    /// </summary>
    private void UnselectMenuButton(Image btnBg)
    {
        btnBg.sprite = mainHudRefs.unseletedBtnSprite;
        btnBg.SetNativeSize();
    }

    private void SelectMenuButton(Image btnBg)
    {
        btnBg.sprite = mainHudRefs.seletedBtnSprite;
        btnBg.SetNativeSize();
    }

    private void PlaySelectedBtnGlowAnimation(float xPosition)
    {
        Sequence sequence = DOTween.Sequence();

        float glowDistanceFix = 0.0f;

        // Slides the glow under the selected button. The glow x positions used by the select
        // methods sit 110 apart: friends −220, cards −110, home 0, fb 110, shop 220.
        sequence.Append(mainHudRefs.glowFooterBtns.DOLocalMoveX(xPosition - glowDistanceFix, 0.5f).SetEase(Ease.OutBack)).Play();
    }

    private void PlaySelectedBtnIconAnimation(Transform selectedIcon)
    {
        Image iconImage = selectedIcon.gameObject.GetComponent<Image>();
        Sequence sequence = DOTween.Sequence();
        // A selected icon grows to 1.1, drops to y 5 and turns fully opaque over 0.15s. Unselected
        // icons undo this to scale 1, y 15 and alpha 0.8.
        sequence.Append(
            selectedIcon.DOScale(1.1f, 0.15f)
            ).Join(
            selectedIcon.DOLocalMoveY(5.0f, 0.15f).SetEase(Ease.Linear)
            ).Join(
            iconImage.DOFade(1.0f, 0.15f).SetEase(Ease.Linear)
            ).Play();

    }

    private void PlayUnselectedBtnIconAnimation(Transform unselectedIcon)
    {
        Image iconImage = unselectedIcon.gameObject.GetComponent<Image>();
        Sequence sequence = DOTween.Sequence();
        sequence.Append(
            unselectedIcon.DOScale(1.0f, 0.15f)
            ).Join(
            unselectedIcon.DOLocalMoveY(15.0f, 0.15f).SetEase(Ease.Linear)
            ).Join(
            iconImage.DOFade(0.8f, 0.15f).SetEase(Ease.Linear)
            ).Play();
    }

	public void SetShopNotificationEnable(bool enable)
	{
		// The fade component is toggled along with the object, so its tween only runs while the
		// badge is visible.
		mainHudRefs.shopNotificationObject.SetActive (enable);
		mainHudRefs.shopNotificationObject.GetComponent<TweenFading>().enabled = enable;
	}

    /// <summary>
    /// Each Select method makes the same calls with a different button chosen: four icons and
    /// backgrounds unselected, one selected, then the glow moved.
    /// </summary>
    public void SelectCardsButton()
    {
        PlayUnselectedBtnIconAnimation(mainHudRefs.shopBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.homeBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.fiendsBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.fbBtnIcon);
        PlaySelectedBtnIconAnimation(mainHudRefs.cardsBtnIcon);
        UnselectMenuButton(mainHudRefs.shopBtnBg);
        UnselectMenuButton(mainHudRefs.homeBtnBg);
        UnselectMenuButton(mainHudRefs.fiendsBtnBg);
        UnselectMenuButton(mainHudRefs.fbBtnBg);
        SelectMenuButton(mainHudRefs.cardsBtnBg);
        PlaySelectedBtnGlowAnimation((-110.0f));
    }

    public void SelectHomeButton()
    {
        PlayUnselectedBtnIconAnimation(mainHudRefs.cardsBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.shopBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.fiendsBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.fbBtnIcon);
        PlaySelectedBtnIconAnimation(mainHudRefs.homeBtnIcon);
        UnselectMenuButton(mainHudRefs.cardsBtnBg);
        UnselectMenuButton(mainHudRefs.shopBtnBg);
        UnselectMenuButton(mainHudRefs.fiendsBtnBg);
        UnselectMenuButton(mainHudRefs.fbBtnBg);
        SelectMenuButton(mainHudRefs.homeBtnBg);
        PlaySelectedBtnGlowAnimation(0.0f);

    }

    public void SelectShopButton()
    {
        PlayUnselectedBtnIconAnimation(mainHudRefs.cardsBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.homeBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.fiendsBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.fbBtnIcon);
        PlaySelectedBtnIconAnimation(mainHudRefs.shopBtnIcon);
        UnselectMenuButton(mainHudRefs.cardsBtnBg);
        UnselectMenuButton(mainHudRefs.homeBtnBg);
        UnselectMenuButton(mainHudRefs.fiendsBtnBg);
        UnselectMenuButton(mainHudRefs.fbBtnBg);
        SelectMenuButton(mainHudRefs.shopBtnBg);
        PlaySelectedBtnGlowAnimation(220.0f);
		// Opening the shop clears its notification badge.
		SetShopNotificationEnable (false);
    }

    public void SelectFiendMarketButton()
    {
        PlayUnselectedBtnIconAnimation(mainHudRefs.cardsBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.homeBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.shopBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.fbBtnIcon);
        PlaySelectedBtnIconAnimation(mainHudRefs.fiendsBtnIcon);
        UnselectMenuButton(mainHudRefs.cardsBtnBg);
        UnselectMenuButton(mainHudRefs.homeBtnBg);
        UnselectMenuButton(mainHudRefs.shopBtnBg);
        UnselectMenuButton(mainHudRefs.fbBtnBg);
        SelectMenuButton(mainHudRefs.fiendsBtnBg);
        PlaySelectedBtnGlowAnimation(-220.0f);

    }

    public void SelectFacebookFriendsButton()
    {
        PlayUnselectedBtnIconAnimation(mainHudRefs.shopBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.homeBtnIcon);
        PlayUnselectedBtnIconAnimation(mainHudRefs.fiendsBtnIcon);
		PlayUnselectedBtnIconAnimation(mainHudRefs.cardsBtnIcon);
        PlaySelectedBtnIconAnimation(mainHudRefs.fbBtnIcon);
        UnselectMenuButton(mainHudRefs.shopBtnBg);
        UnselectMenuButton(mainHudRefs.homeBtnBg);
        UnselectMenuButton(mainHudRefs.fiendsBtnBg);
        UnselectMenuButton(mainHudRefs.cardsBtnBg);
        SelectMenuButton(mainHudRefs.fbBtnBg);
        PlaySelectedBtnGlowAnimation(110.0f);

    }

    public void SetActiveHeaderAndFooter(bool enable)
    {
        // These only toggle visibility. They do not touch the positions the show and hide
        // animations depend on.
        mainHudRefs.footer.gameObject.SetActive(enable);
        mainHudRefs.header.gameObject.SetActive(enable);
    }

    public void SetBlockerActive(bool enabled)
    {
        mainHudRefs.blocker.SetActive(enabled);
    }

    public void ShowXpInfoDialog()
    {
        // The info dialog opens with a parent transform next to the related counter.
        cInfoDialog.Instance.Open(InfoDialogType.XP, mainHudRefs.xpInfoParent);
    }

    public void ShowCoinInfoDialog()
    {
        cInfoDialog.Instance.Open(InfoDialogType.COINS, mainHudRefs.coinsInfoParent);
    }

    public void ShowGemsInfoDialog()
    {
        cInfoDialog.Instance.Open(InfoDialogType.GEMS, mainHudRefs.gemsInfoParent);
    }
}
