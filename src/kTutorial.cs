/*
 * Holds the tutorial speech-bubble texts in a static array. cTutorial indexes it with
 * messageIndex, one entry per bubble in the order the bubbles are shown.
 */
using UnityEngine;

public class kTutorial
{
#region TUTORIAL DATA

    /// <summary>
    /// The strings use Unity rich-text color tags and \n line breaks. Inserting or removing an
    /// entry shifts every later bubble, and the last entry is reused once the index runs past the
    /// end.
    /// </summary>
    public static string[] messageTexts = new [] {
        "<color=#ffbe13ff>Welcome!</color> \nLets start with making some words.",
        "<color=#ffbe13ff>Great job!</color> \nI think you’re ready for your <color=#ffbe13ff>first match, let’s go!</color>",
        "The aim is to make <color=#ffbe13ff>as many words as possible</color> and get a higher score than your opponent.\nGood luck!",
        "It’s the <color=#ffbe13ff>opponent’s turn</color> right now! \nDon’t worry, the game is not broken",
        "You’re doing great so far, it’s the <color=#ffbe13ff>last 30 seconds</color> now <color=#ffbe13ff>both players</color> can <color=#ffbe13ff>form as many words</color> as possible. Go crazy!!",
        "<color=#ffbe13ff>Winning</color> matches gives you <color=#ffbe13ff>victory chests!</color> Lets see what's inside it",
        "Nice! We’ve got some <color=#ffbe13ff>cards</color> to <color=#ffbe13ff>level up</color>",
        "Nice! That should definitely help with <color=#ffbe13ff>increasing</color> our <color=#ffbe13ff>score</color>",
        "Lets do another <color=#ffbe13ff>match</color>",
    };
#endregion
}
