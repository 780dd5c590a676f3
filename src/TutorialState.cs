/// <summary>
/// Tutorial steps in the order they are played; cTutorial.tutorialSteps counts through these
/// numbers and other classes test some of them as plain ints. The count starts at 0 and is raised
/// before each step runs, so the first step is 1.
/// </summary>
public enum TutorialState
{
	welcomeScreen = 1,
	tutorialStartPromptIntro = 2,
	tutorialBoardLoadedPanLettersToPosition = 3,
	tutorialWordMakingPrompt = 4,
	tutorialLetterPlaceAnimationDisplayed = 5,
	tutorialLettersWaitingForAnimationCompletePrompt = 6,
	tutorialBoardReversedToNormal = 7,
	tutorialMessageForGameStart = 8,
	tutorialBoardLoadedGoToBeginning = 9,
	tutorialSecondLettersWaitingForAnimationPrompt = 10,
	tutorialSecondBoardPanEnd = 11,
	tutorialShowsHelpOfScore = 12,
	tutorialClickOnsEnter = 13,
	tutorialRoomSelectionDisplayed = 14,
	tutorialVictoryChestAdded = 15,
	tutorialPromptShowChest = 16,
	tutorialPromptFightButton = 17,
	tutorialPromptUnlockButton = 18,
	tutorialShowsSecondRoomWinRequirement = 19,
	tutorialRoomSelectionSecondmessage = 20,
	rewardBoxAniamtionDisplayed = 21,
	tutorialPromptResult = 22,
	tutorialResultScreenDisplayed = 23,
	tutorialDisplaysMainHudresultsButton = 24,
	tutorialMainHudMessageForCards = 25,
	tutorialCardSectionResultButtonClicked = 26
}
