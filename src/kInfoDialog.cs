/// <summary>
/// Body texts for the info dialogs on experience, gold, gems, medals and the word chest;
/// WORD_CHEST_BODY holds a {0} placeholder, so it has to be passed through string.Format with the
/// remaining word count.
/// </summary>
public class kInfoDialog
{
    //set desc text here
    public const string XP_BODY = "Experience is gained by upgrading your cards";
    public const string COINS_BODY = "Gold is used to participate in matches and upgrade cards. You can win gold by winning matches and through chests or you can buy it through the market";
    public const string GEMS_BODY = "Gems can be used to buy chests and gold from the market and to speed up chest unlocks. You can earn gems through chests or buy them from the market";
    public const string MEDALS_BODY = "Medals are indicative of your success in the game. Winning and loosing matches result in winning and loosing medals. Different rooms require different amount of medals to unlock";
    public const string WORD_CHEST_BODY = "Fill the bar by making {0} more words in matches";
}
