/*
 * Builds and animates the tutorial overlay with DOTween. Open instantiates the prefab under the
 * view stack's top layer and caches its rTutorial references and the cTutorial singleton, so it
 * must run before any other method. A character with a speech bubble pops in and out, and a dark
 * background can be toggled. A pointing hand scales in and then rocks on a loop, run as a
 * coroutine hosted on the cTutorial instance because this class is not a MonoBehaviour.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
public class cTutorialView{

	private GameObject tutorial;
	private rTutorial tutorialRefs;
	private cTutorial tutorialInstance;
	Sequence handSequence;
	Coroutine handAnimationCoroutine;

	public void Open()
	{
		tutorial = MonoBehaviour.Instantiate(Resources.Load<GameObject>("MyTutorial"));
		// SetParent keeps the world position by default, so local position and scale are reset
		// right after to center the overlay at unit scale.
		tutorial.transform.SetParent(Singleton<cViewStack>.Instance.topLayer);
		tutorial.transform.localPosition = Vector3.zero;
		tutorial.transform.localScale = Vector3.one;

		tutorialRefs = tutorial.GetComponent<rTutorial>();
        tutorialInstance = cTutorial.Instance;
	}

    public void DeactivateWelcomeObject()
    {
        tutorialInstance.WelcomeDisableAnimmationCompleted();
    }

	public void PlayPopupSound(){
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.ButtonPressSfx);
	}

	public void PlaySwashSound(){
        Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.SwashSfx);
	}

	public void ActivateTutorialCompletedObject()
	{
        ActivateDarkBg(true);
        DisableTutorialCompletedObject();
	}

	void DisableTutorialCompletedObject(){
	}

	void DeactivateTutorialCompletedObject(){
		tutorialInstance.TutorialCompleted();
	}

	public void ShowFiendSpeechBubble(string message, float delay=0f)
	{
		PlaySwashSound();
		tutorialRefs.bubbleButton.enabled = true;
		tutorialRefs.FiendMessage.gameObject.SetActive(true);

		Vector3 charachterScale = new Vector3(0.26f, 0.26f, 1f);
		Vector3 bubbleScale = new Vector3(1f, 1f, 1f);

		tutorialRefs.charachter.transform.localScale = Vector3.zero;
		tutorialRefs.bubbleImage.transform.localScale = new Vector3(0, 1, 1);

		tutorialRefs.messageText.text = message;

		// After delay the character pops in over 0.35 s, then the bubble unrolls sideways over
		// 0.25 s, so with delay 0 the bubble is fully open at 0.6 s.
		DOTween.Sequence().
				AppendInterval(delay)
				.Append(tutorialRefs.charachter.transform.DOScale(charachterScale, .35f).SetEase(Ease.OutBack))
				.Append(tutorialRefs.bubbleImage.transform.DOScale(bubbleScale, .25f).SetEase(Ease.OutBack))
				.Play();
	}

	public void HideFiendSpeechBubble()
	{
		// The button is disabled at once so the bubble can't be clicked while it shrinks; the hide
		// plays bubble then character, 0.2 s each, the reverse of the show order.
		tutorialRefs.bubbleButton.enabled = false;
		DOTween.Sequence()
				.Append(tutorialRefs.bubbleImage.transform.DOScale(new Vector3(0, 1, 1), .2f).SetEase(Ease.InBack))
				.Append(tutorialRefs.charachter.transform.DOScale(Vector3.zero, .2f).SetEase(Ease.InBack))
				.Play();
	}

	public void ActivateDarkBg(bool enable)
	{
		tutorialRefs.darkBg.gameObject.SetActive(enable);
	}

	public void ActivateHand(Vector3 handPosition, float startDelay, Transform parent)
	{
		tutorialRefs.hand.gameObject.SetActive(true);
		tutorialRefs.hand.SetParent(parent);

		tutorialRefs.hand.localPosition = handPosition;
		tutorialRefs.hand.transform.localScale = Vector3.zero;

        if (handSequence != null) handSequence.Kill();
        if (handAnimationCoroutine != null) tutorialInstance.StopCoroutine(handAnimationCoroutine);

		handSequence = DOTween.Sequence();
		
        // The hand scales in over 0.2 s after startDelay, while the rocking coroutine starts now
        // and waits its own 0.3 s regardless of startDelay.
        DOTween.Sequence().AppendInterval(startDelay).Append(tutorialRefs.hand.transform.DOScale(Vector3.one, 0.2F).SetEase(Ease.OutBack))
                    .Play();

		handAnimationCoroutine = tutorialInstance.StartCoroutine(HandAnimationCoroutine());
	}

	/// <summary>
	/// Same as the overload above but keeps the hand's current parent, so handPosition is local to
	/// whatever parent an earlier call or DeactivateHand left.
	/// </summary>
	public void ActivateHand(Vector3 handPosition, float startDelay)
	{
		tutorialRefs.hand.gameObject.SetActive(true);

		tutorialRefs.hand.localPosition = handPosition;
		tutorialRefs.hand.transform.localScale = Vector3.zero;

        if (handSequence != null) handSequence.Kill();
        if (handAnimationCoroutine != null) tutorialInstance.StopCoroutine(handAnimationCoroutine);

		handSequence = DOTween.Sequence();
        DOTween.Sequence().AppendInterval(startDelay).Append(tutorialRefs.hand.transform.DOScale(Vector3.one, 0.2F).SetEase(Ease.OutBack))
                    .Play();

		handAnimationCoroutine = tutorialInstance.StartCoroutine(HandAnimationCoroutine());
	}

	public IEnumerator HandAnimationCoroutine(){
		// One cycle rotates to 0 over 1 s, holds 0.6 s and rotates back to -45 over 1 s, 2.6 s in
		// all, matching the wait so each cycle starts as the last ends.
		yield return new WaitForSeconds(.3f);
		while (true)
		{
            handSequence = DOTween.Sequence();
            handSequence.Append(tutorialRefs.hand.DORotate(new Vector3(0, 0, 0), 1F, RotateMode.Fast).SetEase(Ease.OutBack))
                        .AppendInterval(0.6F)
                        .Append(tutorialRefs.hand.DORotate(new Vector3(0, 0, -45), 1F, RotateMode.Fast).SetEase(Ease.OutBack))
                        .Play();
			
			yield return new WaitForSeconds(2.6f);
		}
	}

	public void DeactivateHand()
	{
		tutorialRefs.hand.gameObject.SetActive(false);
		// Puts the hand back under the tutorial root at -45, the pose the loop ends on.
		tutorialRefs.hand.SetParent(tutorialRefs.gameObject.transform);
        if (handSequence != null) handSequence.Kill();
		tutorialRefs.hand.localRotation = Quaternion.Euler(0, 0, -45);
        if (handAnimationCoroutine != null) tutorialInstance.StopCoroutine(handAnimationCoroutine);
	}

	public void DisableEverythingExceptTutorialObject(){
		tutorialRefs.generalTextTransform.gameObject.SetActive(false);
	}

	public void Close(){
        MonoBehaviour.Destroy(tutorial);
	}
}
