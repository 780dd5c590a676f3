/// <summary>
/// Tutorial steps in the order they are played; cTutorial.tutorialSteps counts through these
/// numbers and other classes test some of them as plain ints.
/// </summary>
public enum TutorialState
{
	welcomeScreen = 0,
	tutorialStartPromptIntro = 1,
	tutorialBoardLoadedPanLettersToPosition = 2,
	tutorialWordMakingPrompt = 3,
	tutorialLetterPlaceAnimationDisplayed = 4,
	tutorialLettersWaitingForAnimationCompletePrompt = 5,
	tutorialBoardReversedToNormal = 6,
	tutorialMessageForGameStart = 7,
	tutorialBoardLoadedGoToBeginning = 8,
	tutorialSecondLettersWaitingForAnimationPrompt = 9,
	tutorialSecondBoardPanEnd = 10,
	tutorialShowsHelpOfScore = 11,
	tutorialClickOnsEnter = 12,
	tutorialRoomSelectionDisplayed = 13,
	tutorialVictoryChestAdded = 14,
	tutorialPromptShowChest = 15,
	tutorialPromptFightButton = 16,
	tutorialPromptUnlockButton = 17,
	tutorialShowsSecondRoomWinRequirement = 18,
	tutorialRoomSelectionSecondmessage = 19,
	rewardBoxAniamtionDisplayed = 20,
	tutorialPromptResult = 21,
	tutorialResultScreenDisplayed = 22,
	tutorialDisplaysMainHudresultsButton = 23,
	tutorialMainHudMessageForCards = 24,
	tutorialCardSectionResultButtonClicked = 25
}
