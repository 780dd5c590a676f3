/*
 * Drives the first-run tutorial as a linear step machine. tutorialSteps holds the current step,
 * ExecuteTutorial runs that step's action, and ExecuteTutorialNextStep advances the step by one
 * and runs it. UI callbacks such as the welcome collider, HUD animation and speech bubble clicks
 * move the steps forward, and other steps hand work to the board, HUD, room selection or main HUD
 * singletons. Speech-bubble steps take the next text from kTutorial.messageTexts through
 * messageIndex. Open must run first, because it creates tutorialView; CompleteTutorial stores
 * completion, and TutorialCompleted closes the view and returns to room selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class cTutorial : Singleton<cTutorial> {
    public delegate void CallBackDelegate ();

    /// <summary>
    /// Set at Open from the stored completion flag, and cleared by CompleteTutorial and Close.
    /// Other classes, such as eRoomInfo, read it to block input during the tutorial.
    /// </summary>
    public bool isTutorialMode;

    public cTutorialView tutorialView;

    public string tutorialPlayerName = "You", trainerName = "Word Fiend";

    public int trainerLevel = 1, trainerTrophies = 200;
    public int tutorialBetCoins = 50;
    /// <summary>
    /// messageIndex starts at -1, so the first ShowSpeechBubble call raises it to 0 and shows the
    /// first message.
    /// </summary>
    public int messageIndex = -1, tutorialGamePlayTime = 60;

    /// <summary>
    /// Compared against TutorialState values cast to int, so the enum's numeric values decide which
    /// action runs at each count.
    /// </summary>
    public int tutorialSteps = 0;

    public cHudView hud;
    public rHud gameHudRefs;

    bool playerDidNotMoveInTime;

    public void Open () {
        // The stored flag is inverted here. A player who has already finished the tutorial gets
        // tutorial mode off, but the view is still created and opened.
        isTutorialMode = !Singleton<cMasterPrefs>.Instance.IsTutorialCompleted;

        tutorialView = new cTutorialView ();
        tutorialView.Open ();
    }

    public void ExecuteTutorial () {
        // Only the listed steps act. Any other value of tutorialSteps, including values past the
        // last case, does nothing. Nine cases call ShowSpeechBubble, which matches the nine
        // entries in messageTexts.
        switch ( tutorialSteps ) {
            case (int) TutorialState.welcomeScreen:
                Singleton<cAnalytics>.Instance.LogEvent("Tut-1");
               
                tutorialView.DeactivateWelcomeObject();
                

                break;

            case (int) TutorialState.tutorialStartPromptIntro:
                tutorialView.ActivateDarkBg(true);
                // The argument is the start delay passed on to the view's speech bubble.
                ShowSpeechBubble (0.5f);
               
                break;

            case (int) TutorialState.tutorialBoardLoadedPanLettersToPosition:
                Singleton<cAnalytics>.Instance.LogEvent("Tut-2");
                tutorialView.ActivateDarkBg (false);
                Singleton<cWordsBoard>.Instance.StartHandAnimationCoroutine ();

                break;

            case (int) TutorialState.tutorialWordMakingPrompt:
                tutorialView.ActivateDarkBg (true);
                ShowSpeechBubble (0.5f);

                break;

            case (int) TutorialState.tutorialLetterPlaceAnimationDisplayed:
                 Singleton<cAnalytics>.Instance.LogEvent("Tut-7");
                tutorialView.ActivateDarkBg (false);
                Singleton<cWordsBoard>.Instance.BoardReverseAnimationForTutorial ();
                break;

            case (int) TutorialState.tutorialLettersWaitingForAnimationCompletePrompt:
                tutorialView.ActivateDarkBg (true);
                ShowSpeechBubble (0.2f);
                break;

            case (int) TutorialState.tutorialBoardReversedToNormal:
                 Singleton<cAnalytics>.Instance.LogEvent("Tut-8");
                tutorialView.ActivateDarkBg (false);
                Singleton<cWordsBoard>.Instance.InitialAnimationCompleted ();
                break;

            case (int) TutorialState.tutorialMessageForGameStart:
                tutorialView.ActivateDarkBg (true);
                ShowSpeechBubble (0.2f);
                break;

            case (int) TutorialState.tutorialBoardLoadedGoToBeginning:
                 Singleton<cAnalytics>.Instance.LogEvent("Tut-9");
                tutorialView.ActivateDarkBg (false);
                Singleton<cHud>.Instance.ResumeGameTimer();
                break;

            case (int) TutorialState.tutorialSecondLettersWaitingForAnimationPrompt:
                tutorialView.ActivateDarkBg (true);
                ShowSpeechBubble (0.2f);
                break;

            case (int) TutorialState.tutorialSecondBoardPanEnd:
                 Singleton<cAnalytics>.Instance.LogEvent("Tut-10");
                tutorialView.ActivateDarkBg (false);
                Singleton<cHud>.Instance.ResumeGameTimer();

                break;

            case (int) TutorialState.tutorialShowsHelpOfScore:
                // This step has no action of its own and advances at once, so reaching it runs
                // whichever step follows it in the same call.
                ExecuteTutorialNextStep();
                break;

            case (int) TutorialState.tutorialClickOnsEnter:
                tutorialView.ActivateDarkBg(false);
                // The hand prompt goes to fixed coordinates handed to the view, and the second
                // argument is its start delay.
                ActivateHand(new Vector3(82, -375, 0), 0);
                break;

            case (int) TutorialState.tutorialRoomSelectionDisplayed:
                 Singleton<cAnalytics>.Instance.LogEvent("Tut-11");
                tutorialView.ActivateDarkBg(true);

                ShowSpeechBubble(0.8f);
                break;

            case (int) TutorialState.tutorialVictoryChestAdded:
                tutorialView.ActivateDarkBg (false);
                Singleton<cRoomSelection>.Instance.AddNewVictoryChest ();
                break;
            case (int) TutorialState.tutorialPromptShowChest:
                ActivateHand(new Vector3(-86, -255, 0), 0);
                break;
            case (int) TutorialState.tutorialPromptFightButton:
                 Singleton<cAnalytics>.Instance.LogEvent("Tut-12");
                ActivateHand(new Vector3(118, -95, 0), 0);
                break;
            case (int) TutorialState.tutorialPromptUnlockButton:
                 Singleton<cAnalytics>.Instance.LogEvent("Tut-13");
                ActivateHand(new Vector3(245, -95, 0), 0);
                break;

            case (int) TutorialState.tutorialShowsSecondRoomWinRequirement:
                 Singleton<cAnalytics>.Instance.LogEvent("Tut-14");
                ActivateHand(new Vector3(128, -95, 0), 0);
                break;
            
            case (int) TutorialState.tutorialRoomSelectionSecondmessage:
                 tutorialView.ActivateDarkBg(true);
                ShowSpeechBubble(0.7f);
                break;
            case (int)TutorialState.rewardBoxAniamtionDisplayed:
                Singleton<cAnalytics>.Instance.LogEvent("Tut-15");
                tutorialView.ActivateDarkBg (false);
                ActivateHand(new Vector3(-10, -400, 0), 0);
                break;
            case (int)TutorialState.tutorialPromptResult:
                Singleton<cAnalytics>.Instance.LogEvent("Tut-16");
                // The hand is hidden first, then shown at the new spot after a 0.4 start delay.
                DeactivateHand();
                ActivateHand(new Vector3(125, -215, 0), 0.4f);
                break;
            case (int)TutorialState.tutorialResultScreenDisplayed:
                 Singleton<cAnalytics>.Instance.LogEvent("Tut-17");
                tutorialView.ActivateDarkBg (true);
                ShowSpeechBubble (1f);
                break;
            case (int)TutorialState.tutorialDisplaysMainHudresultsButton:
                tutorialView.ActivateDarkBg (false);
                Singleton<cMainHud>.Instance.SelectHomeButton();
                break;
            case (int)TutorialState.tutorialMainHudMessageForCards:
                tutorialView.ActivateDarkBg (true);
                ShowSpeechBubble (1f);
                break;
            case (int)TutorialState.tutorialCardSectionResultButtonClicked:
                Singleton<cAnalytics>.Instance.LogEvent("Tut-18");
                // Completion is recorded before the hand prompt. From this point isTutorialMode is
                // false, and the stored flag turns tutorial mode off at the next Open.
                CompleteTutorial();
                tutorialView.ActivateDarkBg (false);
                ActivateHand(new Vector3(125, 0, 0), 0.4f);
            break;
            
        }
    }

    public void ExecuteTutorialNextStep () {
        // Until Open has created the view, step callbacks do nothing and the step counter stays
        // where it is.
        if ( tutorialView == null ) {
            return;
        }
        tutorialSteps++;
        ExecuteTutorial ();
    }

    public void InitializationInHud () {
        if ( hud == null ) {
            // hud is cached once from cHud, while gameHudRefs is read again on every call. If hud
            // is still null here, the next line throws.
            hud = Singleton<cHud>.Instance.hudViewInstance;
        }
        gameHudRefs = hud.gameHudRefs;
    }

    public void WelcomeColliderClicked () {
        ExecuteTutorialNextStep ();
    }

    public void WelcomeDisableAnimmationCompleted () {
        Singleton<cGame>.Instance.PrepareGameInTutorial ();
    }

    public void HudAnimationCompleted () {
        ExecuteTutorialNextStep ();
    }

    /// <summary>
    /// This always moves to the next message before showing it. ShowFiendSpeechBubble, by contrast,
    /// shows the current index again.
    /// </summary>
    private void ShowSpeechBubble (float startdelay = 1) {
        messageIndex++;
        ShowFiendSpeechBubble (startdelay);
    }

    public void ActivateHand ( Vector3 handPosition, float startDelay = 0 ) {
        if ( tutorialView != null ) {
            tutorialView.ActivateHand ( handPosition, startDelay );
        }
    }

    public void ActivateHand ( Vector3 handPosition, float startDelay, Transform parent ) {
        if ( tutorialView != null ) {
            tutorialView.ActivateHand ( handPosition, startDelay, parent );
        }
    }

    public void ShowFiendSpeechBubble (float startDelay) {
        if ( tutorialView != null ) {
            // Clamp: with nine messages, a tenth bubble call sets messageIndex to 9, which is
            // pulled back to 8, so the last message repeats instead of indexing out of range.
            if ( messageIndex >= kTutorial.messageTexts.Length ) {
                messageIndex = kTutorial.messageTexts.Length - 1;
            }
            tutorialView.ShowFiendSpeechBubble ( kTutorial.messageTexts[messageIndex], startDelay );
        }
    }

    public void FiendSpeechBubbleClicked () {
        // The current bubble is hidden before the step advances; a following bubble step then
        // shows a fresh one.
        tutorialView.HideFiendSpeechBubble ();
        ExecuteTutorialNextStep ();
    }

    public void DisableWelcomeObject () {
        tutorialView.DeactivateWelcomeObject ();
    }

    public void DeactivateHand () {
        if ( tutorialView != null ) {
            tutorialView.DeactivateHand ();
        }
    }

    public void ThreeSecondMoveAnimationCompleted () {
        // This reads hud, so InitializationInHud must have run before this callback arrives.
        hud.gameHudRefs.player.gameObject.SetActive (true);
    }

    public void ChooseLayoutDisableAnimationCompleted () {
        Singleton<cGame>.Instance.PlayerGameLoaded ();
    }

    public void CompleteTutorial () {
        // Completion is persisted, but unlike Close this leaves the view open and tutorialSteps
        // unchanged.
        Singleton<cMasterPrefs>.Instance.IsTutorialCompleted = true;
        isTutorialMode = false;
    }

    public void TutorialCompleted () {
        Singleton<cAnalytics>.Instance.LogEvent("New Tutorial:End_23");
        Close ();
        Singleton<cViewStack>.Instance.CleanStack ();
        Singleton<cGame>.Instance.ExecuteGameState ();
        Singleton<cMainHud>.Instance.ActiveMainHud (true);
        Singleton<cGame>.Instance.LoadRespectiveGameobject (GameState.RoomSelection);
    }

    public void Close () {
       
        // Clears tutorial mode without touching the stored completion flag. tutorialView must
        // exist, so Open must have run before this.
        isTutorialMode = false;
        
        tutorialView.Close();
       
    }
}
