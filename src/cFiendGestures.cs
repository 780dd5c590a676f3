/*
 * Drives the player's and the opponent's fiend animations during a match. Open stores two Animator
 * arrays indexed by FiendsAnimIndex values and resets the counters. UpdateFiendsAnimation is fed
 * the scores and, after enough calls in a score-gap or inactivity state, asks
 * PlayFiendAnimForCatagory for a reaction. That method picks a random winning and a random losing
 * animation for the category, gives each to a side by who leads, stops what was showing and
 * activates only the new animator. Apart from Open and Close, each public method does nothing
 * while the gestures are closed.
 */
using UnityEngine;
using System.Collections.Generic;

public enum FiendAnimationCatagory
{
	/// <summary>
	/// Each category maps to its animation choices in InitFiendsAnimListForCatagory; RESULT_SHOW
	/// and REMATCH_SUCCESS play even while another reaction is recorded.
	/// </summary>
	GAP_25_TO_50_POINTS,
	GAP_50_PLUS_POINTS,
	LENGTH_3_TO_4,
	LENGTH_5_PLUS,
	RESULT_SHOW,
	TURN_CHANGE,
	INACTIVITY,
    BLITZ_MODE,
    MATCH_FOUND,
    REMATCH_SUCCESS
}

public class cFiendGestures : Singleton<cFiendGestures>
{
    /// <summary>
    /// Index of the animation shown for each side; while either one is non-zero, ordinary reactions
    /// are skipped.
    /// </summary>
    private int playerAnimationIndex;
    private int opponentAnimationIndex;

	/// <summary>
	/// Counts consecutive calls with a gap of 25 to 50; a reaction fires on the call that takes it
	/// past fiendsGapAnimDelay, which is the 11th with the delay at 10, and then counting restarts
	/// from zero.
	/// </summary>
	private int last25PlusGapFiendsAnimTime;
	private int fiendsGapAnimDelay = 10;

	/// <summary>
	/// Same counter for gaps above 50; entering either band resets the other band's counter.
	/// </summary>
	private int last50PlusGapFiendsAnimTime;

	/// <summary>
	/// lastActivityCounter fires on reaching this value, so the 10th qualifying call on the
	/// player's turn plays the inactivity reaction.
	/// </summary>
	private int lastActvityDelay = 10;
	[HideInInspector]
	public int lastActivityCounter;

	private bool isIdleState = true;
    private Animator[] playerFiendsAnimators;
    private Animator[] opponentFiendsAnimators;

	private bool isOpen;

    public void Open(Animator[] _playerFiendsAnimators, Animator[] _opponentFiendsAnimators)
    {
		// Drops the animators of any earlier match before the new arrays are stored.
		Close();
        playerFiendsAnimators = _playerFiendsAnimators;
        opponentFiendsAnimators = _opponentFiendsAnimators;
        playerAnimationIndex = 0;
        opponentAnimationIndex = 0;

		last25PlusGapFiendsAnimTime = 0;
		last50PlusGapFiendsAnimTime = 0;
		lastActivityCounter = 0;

		isOpen = true;
	}

	public void Close ()
	{
        playerFiendsAnimators = null;
        opponentFiendsAnimators = null;
		isOpen = false;
	}

    public void UpdateFiendsAnimation(int playerPoints, int opponentsPoints)
	{
		if (!isOpen)
			return;

		// Absolute score difference. For example, 40 against 75 gives 35, which is in the 25 to 50
		// band; the opponent leads, so forWining is false and the player gets a losing animation.
		int gap = playerPoints - opponentsPoints;
		if(gap < 0)
		{
			gap *= -1;
		}

		// Exactly 25 and exactly 50 both belong to this band, 51 and above go to the next one, and
		// anything under 25 falls through to the turn check.
		if(gap >= 25 && gap <= 50)
		{
			last50PlusGapFiendsAnimTime = 0;
			last25PlusGapFiendsAnimTime ++;
			if(last25PlusGapFiendsAnimTime > fiendsGapAnimDelay)
			{
				last25PlusGapFiendsAnimTime = 0;
				bool forWining = false;
				if(playerPoints > opponentsPoints)
				{
					forWining = true;
				}
                PlayFiendAnimForCatagory(FiendAnimationCatagory.GAP_25_TO_50_POINTS, forWining);
			}
		}
		else if(gap > 50)
		{
			last25PlusGapFiendsAnimTime = 0;
			last50PlusGapFiendsAnimTime ++;
			if(last50PlusGapFiendsAnimTime > fiendsGapAnimDelay)
			{
				last50PlusGapFiendsAnimTime = 0;
				bool forWining = false;
				if(playerPoints > opponentsPoints)
				{
					forWining = true;
				}
                PlayFiendAnimForCatagory(FiendAnimationCatagory.GAP_50_PLUS_POINTS, forWining);
			}
		}
                else if (Singleton<cWordsBoard>.Instance.IsPlayerTurn)
		{
			// With a gap under 25, each call during the player's turn counts toward the inactivity
			// reaction.
			lastActivityCounter ++;
			if(lastActivityCounter >= lastActvityDelay)
			{
				lastActivityCounter = 0;

				// INACTIVITY only lists a winning option, so passing true gives the player
				// WISEDOM; the opponent's list is empty, which yields -1 and leaves that side
				// alone.
				PlayFiendAnimForCatagory(FiendAnimationCatagory.INACTIVITY, true);
			}

		}
		else
		{
			// Outside the player's turn with a small gap, the inactivity count starts over.
			lastActivityCounter = 0;
		}
	}

    public void StopFiendPrvsAnimation(int animIndex, bool isPlayerAnimation)
    {
        if (isOpen)
        {
            StopFiendPrvsAnimationView(animIndex, isPlayerAnimation);
        }
    }

    public void PlayFiendAnimForCatagory(FiendAnimationCatagory fiendAnimCatagory, bool isPlayerForWining)
    {
        if (isOpen)
        {
            bool forFinish = false;
            // Result and rematch reactions skip the busy check below and replace whatever is
            // showing.
            if(fiendAnimCatagory == FiendAnimationCatagory.REMATCH_SUCCESS || fiendAnimCatagory == FiendAnimationCatagory.RESULT_SHOW)
            {
                forFinish = true;
            }

            if(!forFinish)
            {
                // Every other category is dropped while either side still has a non-zero animation
                // index recorded.
                if(playerAnimationIndex != 0 || opponentAnimationIndex != 0)
                {
                    return;
                }
            }

            List<int> winingAnimOptions = new List<int>();
            List<int> lossingAnimOptions = new List<int>();     
            // An empty list makes GetRandomFiendAnimIndexFromList return -1, and that side is then
            // left untouched.
            InitFiendsAnimListForCatagory(fiendAnimCatagory, ref winingAnimOptions, ref lossingAnimOptions);

            int winingAnimIndex = GetRandomFiendAnimIndexFromList(winingAnimOptions);
            int lossingAnimIndex = GetRandomFiendAnimIndexFromList(lossingAnimOptions);

            int playerAnimIndex = -1;
            int opponentAnimIndex = -1;


            // The winning pick goes to the side named by isPlayerForWining. For example,
            // GAP_50_PLUS_POINTS with false gives the player SOBBING, ANGRY_EXEG or SAD_2, and the
            // opponent HAPPY or LONG_LIFE_HAPPY.
            if (isPlayerForWining)
            {
                playerAnimIndex = winingAnimIndex;
                opponentAnimIndex = lossingAnimIndex;
            }
            else
            {
                playerAnimIndex = lossingAnimIndex;
                opponentAnimIndex = winingAnimIndex;
            }

            if (playerAnimIndex != -1)
            {
                // The previous animator is reset to Idle only when a non-zero index is recorded;
                // PlayFiendAnimation then records the new index.
                if (playerAnimationIndex != 0)
                {
                    StopFiendPrvsAnimation(playerAnimationIndex, true);
                }
                PlayFiendAnimation(playerAnimIndex, true);
            }

            if (opponentAnimIndex != -1)
            {
                if (opponentAnimationIndex != 0)
                {
                    StopFiendPrvsAnimation(opponentAnimationIndex, false);
                }
                PlayFiendAnimation(opponentAnimIndex, false);
            }
        }
    }

    private int GetRandomFiendAnimIndexFromList(List<int> _list)
    {
        if (_list != null)
        {
            if (_list.Count > 0)
            {
                // With int arguments the upper bound is excluded, so each entry in the list is
                // equally likely.
                int randIndex = Random.Range(0, _list.Count);
                return (_list[randIndex]);
            }
        }
        return -1;
    }

    /// <summary>
    /// Appends the category's options to the two lists. Some categories give one side nothing, for
    /// example LENGTH_3_TO_4 has no losing options, so that side's pick comes back as -1.
    /// </summary>
    private void InitFiendsAnimListForCatagory(FiendAnimationCatagory fiendAnimCatagory, ref List<int> _winingAnimOptions, ref List<int> _lossingAnimOptions)
    {
        switch (fiendAnimCatagory)
        {
            case FiendAnimationCatagory.GAP_25_TO_50_POINTS:

                _winingAnimOptions.Add((int)FiendsAnimIndex.LONG_LIFE_HAPPY);
                _winingAnimOptions.Add((int)FiendsAnimIndex.BLINK);

                _lossingAnimOptions.Add((int)FiendsAnimIndex.SAD_2);
                _lossingAnimOptions.Add((int)FiendsAnimIndex.SAD);

                break;
            case FiendAnimationCatagory.GAP_50_PLUS_POINTS:

                _winingAnimOptions.Add((int)FiendsAnimIndex.HAPPY);
                _winingAnimOptions.Add((int)FiendsAnimIndex.LONG_LIFE_HAPPY);

                _lossingAnimOptions.Add((int)FiendsAnimIndex.SOBBING);
                _lossingAnimOptions.Add((int)FiendsAnimIndex.ANGRY_EXEG);
                _lossingAnimOptions.Add((int)FiendsAnimIndex.SAD_2);
                break;
            case FiendAnimationCatagory.LENGTH_3_TO_4:

                _winingAnimOptions.Add((int)FiendsAnimIndex.HALF_BLINK);
                _winingAnimOptions.Add((int)FiendsAnimIndex.LONG_BLINK);
                _winingAnimOptions.Add((int)FiendsAnimIndex.OOOH);

                break;
            case FiendAnimationCatagory.LENGTH_5_PLUS:

                _winingAnimOptions.Add((int)FiendsAnimIndex.OOOH);
                _winingAnimOptions.Add((int)FiendsAnimIndex.LONG_LIFE_HAPPY);
                _winingAnimOptions.Add((int)FiendsAnimIndex.BLINK);
                

                _lossingAnimOptions.Add((int)FiendsAnimIndex.WISEDOM);
                _lossingAnimOptions.Add((int)FiendsAnimIndex.ANGRY);
                _lossingAnimOptions.Add((int)FiendsAnimIndex.SAD);
                break;
            case FiendAnimationCatagory.RESULT_SHOW:

                _winingAnimOptions.Add((int)FiendsAnimIndex.HAPPY);
                _winingAnimOptions.Add((int)FiendsAnimIndex.LONG_LIFE_HAPPY);

                _lossingAnimOptions.Add((int)FiendsAnimIndex.SOBBING);
                
                _lossingAnimOptions.Add((int)FiendsAnimIndex.SAD_2);
                _lossingAnimOptions.Add((int)FiendsAnimIndex.SAD);
                
                break;
            case FiendAnimationCatagory.TURN_CHANGE:

                _winingAnimOptions.Add((int)FiendsAnimIndex.BLINK);

                _lossingAnimOptions.Add((int)FiendsAnimIndex.ANGRY);

                break;
            case FiendAnimationCatagory.INACTIVITY:

                _winingAnimOptions.Add((int)FiendsAnimIndex.WISEDOM);
               
                break;
            case FiendAnimationCatagory.BLITZ_MODE:

                _winingAnimOptions.Add((int)FiendsAnimIndex.BLINK);
               
                _lossingAnimOptions.Add((int)FiendsAnimIndex.BLINK);
               
                break;
            case FiendAnimationCatagory.MATCH_FOUND:

                _winingAnimOptions.Add((int)FiendsAnimIndex.HAPPY);
               
                _lossingAnimOptions.Add((int)FiendsAnimIndex.HAPPY);
               
                break;
            case FiendAnimationCatagory.REMATCH_SUCCESS:

                _winingAnimOptions.Add((int)FiendsAnimIndex.BLINK);
               
                _lossingAnimOptions.Add((int)FiendsAnimIndex.NORMAL);
               
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Records the index for the given side before showing it, which is what the busy check in
    /// PlayFiendAnimForCatagory reads.
    /// </summary>
    private void PlayFiendAnimation(int animIndex, bool isPlayerAnimation)
    {
        if (isPlayerAnimation)
        {
            playerAnimationIndex = animIndex;
        }
        else
        {
            opponentAnimationIndex = animIndex;
        }

        if (isOpen)
        {
            PlayFiendAnimationView(animIndex, isPlayerAnimation);
        }
    }

    //this function can be used by room selecttion for showing fiends reaction
    public void PlayFiendAnimation(int animIndex, string parentName)
    {
        if (isOpen)
        {
            //assuming parent having name not containing player are opponents
            bool isPlayerAnimation = false;
            // Contains is case-sensitive here, so a parent name with "Player" but no lowercase
            // "player" is treated as the opponent.
            if(parentName.Contains("player"))
            {
                isPlayerAnimation = true;
            }

            if (isPlayerAnimation)
            {
                playerAnimationIndex = animIndex;
            }
            else
            {
                opponentAnimationIndex = animIndex;
            }

            // For indices at or above SOBBING's value, the animator one slot lower on the same
            // side is first reset to Idle; when that lower slot is SOBBING, its tear animators are
            // stopped as well.
            if(animIndex >= (int)FiendsAnimIndex.SOBBING)
            {
                StopFiendPrvsAnimation(animIndex - 1, isPlayerAnimation);
            }

            PlayFiendAnimationView(animIndex, isPlayerAnimation);
        }
    }

    private void StopFiendPrvsAnimationView(int animIndex, bool isPlayerAnimation)
    {
        // Defaults to the opponent's array and switches to the player's when asked; animIndex has
        // to fall inside the chosen array.
        Animator[] targetAnimators = opponentFiendsAnimators;
        if (isPlayerAnimation)
        {
            targetAnimators = playerFiendsAnimators;
        }

        targetAnimators[animIndex].Play("Idle");

        // Crying uses two extra tear animators at kHud indices, so they are reset together with
        // it.
        if(animIndex == (int)FiendsAnimIndex.SOBBING)
        {
            targetAnimators[kHud.CRYING_CHILD_TEARS_INDEX].Play("Idle");     // for stop eyes tear left animation
            targetAnimators[kHud.CRYING_CHILD_TEARS_RIGHT_INDEX].Play("Idle");     // for stop eyes tear right animation
        }
    }

    //can be used to show fiend view individually for player or opponent
    private void PlayFiendAnimationView(int animIndex, bool isPlayerAnimation)
    {
        Animator[] targetAnimators = opponentFiendsAnimators;
        if (isPlayerAnimation)
        {
            targetAnimators = playerFiendsAnimators;
        }

		//for removing any bug, first set all fiend deactivate, than activate only what is required
       for(int i = 0 ; i < targetAnimators.Length ; i++)
       {
            targetAnimators[i].gameObject.SetActive(false);
       }

        // Only the requested animator is switched back on, so each side shows one fiend at a time,
        // plus the tears for SOBBING.
        targetAnimators[animIndex].gameObject.SetActive(true);

        // Play with layer -1 and time 0 restarts the named state from the beginning, so repeating
        // the same reaction replays it.
        switch (animIndex)
        {
            // NORMAL is only made visible, and its animator keeps whatever state it is in.
            case (int)FiendsAnimIndex.NORMAL:
                break;
            case (int)FiendsAnimIndex.ANGRY:
                targetAnimators[animIndex].Play("Angry", -1, 0);
                break;
            case (int)FiendsAnimIndex.SOBBING:
                targetAnimators[animIndex].Play("Crying", -1, 0);
                // The tear animators were deactivated by the loop above, so they are switched on
                // again here before playing.
                targetAnimators[kHud.CRYING_CHILD_TEARS_INDEX].gameObject.SetActive(true);
                targetAnimators[kHud.CRYING_CHILD_TEARS_INDEX].Play("Tears1", -1, 0);
                targetAnimators[kHud.CRYING_CHILD_TEARS_RIGHT_INDEX].gameObject.SetActive(true);
                targetAnimators[kHud.CRYING_CHILD_TEARS_RIGHT_INDEX].Play("Tears1", -1, 0);
                break;
            case (int)FiendsAnimIndex.HAPPY:
                targetAnimators[animIndex].Play("Dancing2", -1, 0);
                break;
            case (int)FiendsAnimIndex.ANGRY_EXEG:
                targetAnimators[animIndex].Play("AngryExegerated", -1, 0);
                break;
            case (int)FiendsAnimIndex.HALF_BLINK:
                targetAnimators[animIndex].Play("HalfEyesClosed1", -1, 0);
                break;
            case (int)FiendsAnimIndex.LONG_BLINK:
                targetAnimators[animIndex].Play("HalfClosedUpper", -1, 0);
                break;
            case (int)FiendsAnimIndex.LONG_LIFE_HAPPY:
                targetAnimators[animIndex].Play("HappLaugh", -1, 0);
                break;
            case (int)FiendsAnimIndex.WISEDOM:
                targetAnimators[animIndex].Play("Nervous", -1, 0);
                break;
            case (int)FiendsAnimIndex.OOOH:
                targetAnimators[animIndex].Play("OOOH", -1, 0);
                break;
            case (int)FiendsAnimIndex.SAD:
                targetAnimators[animIndex].Play("Sad", -1, 0);
                break;
            case (int)FiendsAnimIndex.SAD_2:
                targetAnimators[animIndex].Play("Sad2", -1, 0);
                break;
            // State names do not always match the enum names: BLINK plays ThumbsUp here, and
            // WISEDOM plays Nervous.
            case (int)FiendsAnimIndex.BLINK:
                targetAnimators[animIndex].Play("ThumbsUp", -1, 0);
                break;
            default:
                break;
        }
    }
}
