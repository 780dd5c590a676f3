/// <summary>
/// Sound names. Each value is also the name of its clip in Resources, so renaming one means
/// renaming the clip.
/// </summary>
public class kAudio
{
    /// <summary>
    /// Enum members are numbered 0, 1, 2 and so on in the order they are declared, so AddXpSfx is 0
    /// and YourTurnSfx is 45. Adding a member anywhere but the end shifts the number of every
    /// member after it.
    /// </summary>
    public enum SFX
    {
        AddXpSfx,
        BackButtonSfx,
        BookSelectionSfx,
        ButtonPressSfx,
        BuyWithGemsSfx,
        BuyingGold,
        CancelMatch,
        CardSelect,
        CardTickSfx,
        CardUpgrade,
        CardUpgradeStat,
        ChestIncommingSfx,
        ChestOpenedSfx,
        ChestPopUp,
        ChestUnlock,
        CoinsCardPopUp,
        CoinsSfx,
        CommonCardPopUp,
        Draw,
        EpicCardPopUp,
        FindingOpponent,
        GemsCardPopUp,
        GeneralMenuSound,
        InCorrectWord,
        LegendaryCardPopUp,
        LettersSound3,
        LettersSound4,
        LettersSound5,
        LettersSound6,
        LoadingStartSfx,
        OpeningSfx,
        OpponentFound,
        RareCardPopUp,
        SameWord,
        SideScroll,
        StatSelect,
        SwashSfx,
        TickSfx,
        TileTurningSound,
        TilesFallDown,
        TilesFallDownWin,
        TurnEndSfx,
        UsingGems,
        YouLose,
        YouWin,
        YourTurnSfx
    }

    /// <summary>
    /// The same numbering holds here, from backgroundMusic at 0 to ResultScreenBackgroundMusic at
    /// 3, so a new track added at the end keeps the others' numbers.
    /// </summary>
    public enum BackgroundMusic
    {
        backgroundMusic,
        BattleBackgroundMusic,
        ChestOpeningBackgroundMusic,
        ResultScreenBackgroundMusic
    }
}
