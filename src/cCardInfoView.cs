/*
 * Builds and fills the card detail dialog. kCard holds the label strings, level colours and
 * per-letter facts. cCardInfoView creates the dialog from the view stack and scales it in with a
 * tween. PopulateValues then writes the fixed labels, and UpdateCardInfo fills the card's visuals
 * and stats from its data model and the next level's progress entry. When the card already holds
 * enough copies to level up, an upgrade animation starts, and the card is remembered so Close can
 * stop it before destroying the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class kCard
{
    public const string LEVEL_KEY = "LEVEL";
    public const string RARE_KEY = "RARE";
    public const string EPIC_KEY = "EPIC";
    public const string LEGENDARY_KEY = "LEGENDARY";
    public const string COMMON_KEY = "COMMON";
    public const string BASE_SCORE_KEY = "Base Score";
    public const string LETTER_MULTIPLIER_KEY = "Letter Multiplier";
    public const string WORD_MULTIPLIER_KEY = "Word Multiplier";
    /// <summary>
    /// Fallback description, used when a card name has no entry in infoDictionary.
    /// </summary>
    public const string DESCRIPTION_KEY = "Epic Games's ceila hodent provides fun facts about the brain to help designers increase the chance.";
    public const string SCORE_KEY = "Score";
    public const string RARITY_KEY = "Rarity";
    public const string OCCURENCE_KEY = "Occurrence Chance";
    public const string FREQUENCY_KEY = "My Usage Frequency";
    public const string TYPE_KEY = "Type";
    public const string UPGRADE_KEY = "UPGRADE";
    public const string UPGRADE_GIVES_KEY = "UPGRADE GIVES";
    public const string USE_KEY = "USE";

    /// <summary>
    /// Joined with a card name to form infoDictionary keys, so "info_" + "Q" gives "info_Q".
    /// </summary>
    public const string INFO_KEY = "info_";

    public const string RARE_DESCRIPTION = "Increases Card’s score";
    public const string EPIC_DESCRIPTION = "Multiplies Card’s score";
    public const string LEGENDARY_DESCRIPTION = "Multiplies Word score";
    public const string COMMON_DESCRIPTION = "Increases Card’s score";

    /// <summary>
    /// Labels chosen by GetOccurenceTitle from a letter's occurrence percentage.
    /// </summary>
    public const string VERY_FREQUENT_OCCURANCE = "Very Frequent";
    public const string FREQUENT_OCCURANCE = "Frequent";
    public const string INFREQUENT_OCCURANCE = "Infrequent";

    /// <summary>
    /// Channel values on a 0 to 255 scale are divided by 255 to fit Unity's 0 to 1 colour range.
    /// </summary>
    public static Color COMMON_LEVEL_COLOR = new Color(193.0f / 255.0f, 1.0f, 177.0f / 255.0f);
    public static Color EPIC_LEVEL_COLOR = new Color(228.0f / 255.0f, 187.0f / 255.0f, 1.0f);
    public static Color RARE_LEVEL_COLOR = new Color(174.0f / 255.0f, 249.0f / 255.0f, 1.0f);
    public static Color LEGENDARY_LEVEL_COLOR = new Color(1.0f, 1.0f, 128.0f / 255.0f);

    /// <summary>
    /// Keys cover the capital letters A to Z, and lookup uses the whole card name. Only a name that
    /// is exactly one capital letter finds an entry; any other name gets DESCRIPTION_KEY.
    /// </summary>
    public static Dictionary<string, string> infoDictionary = new Dictionary<string, string>()
    {
        {INFO_KEY + "A","A is the first letter of the alphabet." },
        {INFO_KEY + "B","If you were to write out every number name in full (one, two, three, four...), you wouldn’t use a single letter B until you reached one billion." },
        {INFO_KEY + "C","The letter ‘C’ is the most adaptable letter in the English Language. The letter C can pose for many sounds such as S, K, Sh, and in some cases, it’s silent." },
        {INFO_KEY + "D","There are 57 species of animals that begin with the letter D- 58 if you include dinosaurs!" },
        {INFO_KEY + "E","The letter E is the most commonly used letter, however in this game it’s rare…" },
        {INFO_KEY + "F","Most American car horns honk in the key of F" },
        {INFO_KEY + "G","The earliest form of the Roman alphabet had no letter g. Instead, c could represent both the sound (g) and the sound (k)" },
        {INFO_KEY + "H","Is it “aitch” or “haitch”?" },
        {INFO_KEY + "I","The dot that appears over the letter “i” is called a tittle? It’s true! We looked it up." },
        {INFO_KEY + "J","The letter J is the only letter that doesn’t appear in the periodic table of elements." },
        {INFO_KEY + "K","Life tip: replying to a text message with only the letter K can be considered highly offensive." },
        {INFO_KEY + "L","The sound of the letter “L” is considered one of the most beautiful sounds in human speech.\nBy whom you ask? We don’t know." },
        {INFO_KEY + "M","Some scholars believe that the word for “mother” starts with the “M” sound in many languages because that is one of the first sounds that a baby can make." },
        {INFO_KEY + "N","The word ‘nun’ is just the letter N doing a cartwheel." },
        {INFO_KEY + "O","The O blood group should really be called ‘zero’. Because the inventor of the blood group system, Karl Landsteiner, named it ‘zero’, not O." },
        {INFO_KEY + "P","Don’t underestimate the letter “P.” One-third of the words in the English language start with the letters “S,” “C,” and “P." },
        {INFO_KEY + "Q","In written English, only one letter in every 510 is a Q" },
        {INFO_KEY + "R","The letter R is on the left side of the keyboard and the letter L is on the right." },
        {INFO_KEY + "S","The most number of words start with the letter S in all of the english language" },
        {INFO_KEY + "T","Transformationalist is the longest word that starts and ends with the letter T." },
        {INFO_KEY + "U","The letter “U” as an abbreviation for “You” was first used by Shakespeare. \nAt least we still have LOL." },
        {INFO_KEY + "V","The least number of words end with the letter V in the english language" },
        {INFO_KEY + "W","In the early days of the printing press, printers didn’t have a separate stamp for “W” so they literally used two lowercase “U’s” to represent the 'W'." },
        {INFO_KEY + "X","The least number of words start with the letter X" },
        {INFO_KEY + "Y","Y does not exist in many languages using the Latin alphabet, including Irish, Scottish, Dutch, & Italian--except in loanwords" },
        {INFO_KEY + "Z","Z is the last letter of the alphabet and is the least used letter" },
    };
}

/// <summary>
/// Owns one dialog instance. Open sets its fields, and Close clears the animated card and destroys
/// the dialog.
/// </summary>
public class cCardInfoView
{
    private GameObject cardInfo;
    private rCardInfo cardInfoRef;
    /// <summary>
    /// Scale-in tween, kept so a repeated Open on this same instance can kill it.
    /// </summary>
    private Sequence startSeq;
    /// <summary>
    /// Card item whose upgrade animation UpdateCardInfo started, so Close can stop it; null when
    /// none was started.
    /// </summary>
    private rCardItem currentAnimCard;

    public cCardInfoView()
    {
    }

    public void Open(rCardItem card, bool isUpgradeView)
    {
        // CreateView returns the dialog object, and its rCardInfo component holds every label and
        // the card item filled below.
        cardInfo = Singleton<cViewStack>.Instance.CreateView("CardInfo", null, ViewScreenType.Dialog, Layer.Medium, false);
        cardInfoRef = cardInfo.GetComponent<rCardInfo>();
        // The view starts at zero scale so the tween below grows it to 1.
        cardInfoRef.transform.localScale = Vector3.zero;
        // Zero offsets put the dialog's edges exactly on its anchors.
        cardInfo.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        cardInfo.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        // Kills a tween left from an earlier Open on this instance, so two scale tweens don't
        // drive the same transform.
        if (startSeq != null)
        {
            startSeq.Kill();
        }
        startSeq = DOTween.Sequence();
        startSeq.Append(cardInfo.transform.DOScale(1.0f, 0.3f).SetEase(Ease.OutBack)).Play();
        // Values are filled right after the tween starts, so the content is already in place while
        // the dialog scales up.
        PopulateValues(card, isUpgradeView);
    }

    /// <summary>
    /// Writes the fixed heading labels, then the card details, then shows or hides the upgrade
    /// parts.
    /// </summary>
    public void PopulateValues(rCardItem card, bool isUpgradeView)
    {
        cardInfoRef.rarityLbl.text = kCard.RARITY_KEY;
        cardInfoRef.typeLbl.text = kCard.TYPE_KEY;
        cardInfoRef.scoreLbl.text = kCard.SCORE_KEY;
        cardInfoRef.occurrenceLbl.text = kCard.OCCURENCE_KEY;
        cardInfoRef.frequencyLbl.text = kCard.FREQUENCY_KEY;
        cardInfoRef.upgradeLbl.text = kCard.UPGRADE_KEY;
        cardInfoRef.upgradeGivesLbl.text = kCard.UPGRADE_GIVES_KEY;
        cardInfoRef.useText.text = kCard.USE_KEY;
        // The dialog's own card item is drawn using the data model of the card passed in; the
        // passed rCardItem itself is not changed here.
        UpdateCardInfo(cardInfoRef.card, card.dataModel);
        // The upgrade view shows the bottom container and score gain but does not touch the
        // occurrence and frequency upgrade texts; the other branch hides all four.
        if (isUpgradeView)
        {
            cardInfoRef.bottomContainer.SetActive(true);
            cardInfoRef.scoreUpgradeText.gameObject.SetActive(true);
        }
        else
        {
            cardInfoRef.bottomContainer.SetActive(false);
            cardInfoRef.scoreUpgradeText.gameObject.SetActive(false);
            cardInfoRef.occurrenceUpgradeText.gameObject.SetActive(false);
            cardInfoRef.frequencyUpgradeText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Chooses rarity text, sprite, score type and level colour by card.Type, treating any type
    /// other than Rare, Epic or Legendary as common. It then fills progress, letter stats,
    /// description and costs.
    /// </summary>
    public void UpdateCardInfo(rCardItem cardItem, mCard card)
    {
        cardInfoRef.title.text = kCard.LEVEL_KEY + " " + card.Level;
        // Default colour, which the common branch keeps because it sets no colour of its own.
        Color levelTextColor = kCard.COMMON_LEVEL_COLOR;
        Singleton<cCards>.Instance.SetLetterAngleAndPosition(cardItem.cardText.gameObject, card.Type);
        if (card.Type == CardType.Rare)
        {
            cardInfoRef.rarityText.text = kCard.RARE_KEY;
            cardItem.cardImage.sprite = cardItem.rareCardRef;
            cardInfoRef.typeText.text = kCard.BASE_SCORE_KEY;
            levelTextColor = kCard.RARE_LEVEL_COLOR;
        }
        else if (card.Type == CardType.Epic)
        {
            cardInfoRef.rarityText.text = kCard.EPIC_KEY;
            cardItem.cardImage.sprite = cardItem.epicCardRef;
            cardInfoRef.typeText.text = kCard.LETTER_MULTIPLIER_KEY;
            // Epic and Legendary show CurrentScore as a multiplier, so 3 reads "3x". They also
            // switch on a glow object and enable its TweenFading only when the component is
            // present and off.
            cardItem.multiplierText.transform.localPosition = new Vector3(0, 101f, 0);
            cardItem.cardImage.transform.localScale = new Vector3(1, 0.98f, 1);
            levelTextColor = kCard.EPIC_LEVEL_COLOR;
            
            cardItem.multiplierText.text = card.CurrentScore + "x";
            var glow = cardItem.epicCardGlow.GetComponent<TweenFading>();
            cardItem.epicCardGlow.gameObject.SetActive(true);
            if (glow != null && !glow.enabled)
            {
                glow.enabled = true;
            }
        }
        else if (card.Type == CardType.Legendary)
        {
            cardInfoRef.rarityText.text = kCard.LEGENDARY_KEY;
            cardItem.cardImage.sprite = cardItem.legendaryCardRef;
            cardInfoRef.typeText.text = kCard.WORD_MULTIPLIER_KEY;
            cardItem.multiplierText.transform.localPosition = new Vector3(-29, 95f, 0);
            levelTextColor = kCard.LEGENDARY_LEVEL_COLOR;
            cardItem.multiplierText.text = card.CurrentScore + "x";
            var glow = cardItem.legendaryCardGlow.GetComponent<TweenFading>();
            cardItem.legendaryCardGlow.gameObject.SetActive(true);
            if (glow != null && !glow.enabled)
            {
                glow.enabled = true;
            }

            // Legendary also turns on a shine object and enables its TweenShinning in the same
            // way.
            var shine = cardItem.legendaryCardShine.GetComponent<TweenShinning>();
            cardItem.legendaryCardShine.gameObject.SetActive(true);
            if (shine != null && !shine.enabled)
            {
                shine.enabled = true;
            }
        }
        else
        {
            cardItem.cardImage.sprite = cardItem.commonCardRef;
            cardInfoRef.rarityText.text = kCard.COMMON_KEY;
            cardInfoRef.typeText.text = kCard.BASE_SCORE_KEY;
        }

        // The sprite was just swapped by rarity, so the image is resized to that sprite's own
        // size.
        cardItem.cardImage.SetNativeSize();
        // Requirements for reaching the next level: a level 3 card reads the entry for level 4.
        var cardLvlProgress = Singleton<cGameMetaData>.Instance.GetCardLevelProgress(card.Type, card.Level+1);
        cardItem.progressText.text = card.NoOfCards + "/" + cardLvlProgress.NoOfCardsRequired;
        cardItem.cardText.text = card.CardName;
        // The float casts make the division fractional, so 7 owned of 10 required fills 0.7, with
        // "7/10" shown above.
        cardItem.progress.value = ((float)card.NoOfCards / (float)cardLvlProgress.NoOfCardsRequired);
        // Only the first character of the name is looked up. With an empty or null name, the
        // frequency and occurrence texts keep what they already held.
        char c = ' ';
        if (!string.IsNullOrEmpty(card.CardName))
        {
            c = card.CardName.ToCharArray()[0];
            cardInfoRef.frequencyText.text = string.Empty + Singleton<cGameMetaData>.Instance.GetLetterOccuranceFrequency(c) + "%";
            // The same percentage shown as frequency is turned into a label here.
            cardInfoRef.occurrenceText.text = GetOccurenceTitle(Singleton<cGameMetaData>.Instance.GetLetterOccuranceFrequency(c));
        }

        if (kCard.infoDictionary.ContainsKey(kCard.INFO_KEY + card.CardName))
        {
            cardInfoRef.description.text = kCard.infoDictionary[kCard.INFO_KEY + card.CardName];
        }
        else
        {
            cardInfoRef.description.text = kCard.DESCRIPTION_KEY;
        }

        cardInfoRef.scoreText.text = string.Empty + card.CurrentScore;
        // ScoreUpgrade is shown with a plus sign, so 5 reads "+5".
        cardInfoRef.scoreUpgradeText.text = "+" + card.ScoreUpgrade;
        // XP gain and coin cost come from the same next-level entry that UpgradeClicked checks the
        // player's coins against.
        cardInfoRef.upgradeXP.text = string.Empty + cardLvlProgress.XPGain;
        cardInfoRef.upgradeCoins.text = string.Empty + cardLvlProgress.CoinsRequired;
        cardItem.levelText.text = kCard.LEVEL_KEY + " " + card.Level;
        cardItem.levelText.color = levelTextColor;

        // Ready means owned copies at least equal the requirement, so 10 of 10 counts. Ready cards
        // get a green arrow and bar, start the upgrade animation and are remembered for Close.
        // Otherwise the visuals turn blue and any running animation is stopped.
        if (card.NoOfCards >= cardLvlProgress.NoOfCardsRequired)
        {
            cardItem.arrow.sprite = cardItem.greenArrowRef;
            cardItem.progressBar.sprite = cardItem.greenFillBarRef;
            currentAnimCard = cardItem;
            Singleton<cCards>.Instance.PlayUpgradeAnimation(cardItem);
        }
        else
        {
            cardItem.arrow.sprite = cardItem.blueArrowRef;
            cardItem.progressBar.sprite = cardItem.blueFillBarRef;
            Singleton<cCards>.Instance.StopUpgradeAnimation(cardItem);
        }
    }

    /// <summary>
    /// Thresholds are checked from the highest down: 7.0 gives Very Frequent, 3.0 and exactly 1.97
    /// give Frequent, and 1.5 gives Infrequent.
    /// </summary>
    string GetOccurenceTitle(float occurencePercentage)
    {
        string occurrenceText = kCard.INFREQUENT_OCCURANCE;
        if (occurencePercentage >= 5.98f)
        {
            occurrenceText = kCard.VERY_FREQUENT_OCCURANCE;
        }
        else if (occurencePercentage >= 1.97f)
        {
            occurrenceText = kCard.FREQUENT_OCCURANCE;
        }
        return occurrenceText;
    }

    /// <summary>
    /// Stops the upgrade animation first if UpdateCardInfo started one, then destroys the dialog.
    /// Open must have run, since cardInfo is set only there.
    /// </summary>
    public void Close()
    {
        if (currentAnimCard != null)
        {
            Singleton<cCards>.Instance.StopUpgradeAnimation(currentAnimCard);
            currentAnimCard = null;
        }
        UnityEngine.Object.Destroy(cardInfo.gameObject);
    }
}
