/*
 * Drives the loading screen already placed in the scene. Open finds the rLoading component on the
 * object named Loading, plays a timed logo tween that then calls cLoading.LoadingStart, and starts
 * a coroutine that fills the bar, shows the network connection state and rotates tips. Close hides
 * the bar and moves the logo off screen. After that tween it fades the background, reports
 * completion to cLoading and destroys the screen object. Open must run before Close, since Close
 * uses the reference Open stores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class cLoadingView {

	private rLoading loadingRef;
	private List<string> tipText;

	/// <summary>
	/// Each loop step adds the last frame's delta time times this factor, so fill speed depends on
	/// frame time as well as the 0.03 s wait.
	/// </summary>
	private float loadingBarFactor = 0.3f;

	private int tipsIndex;
	private int tipTimeCounter;

	public cLoadingView ()
	{

	}

	public void Open()
	{

		this.loadingRef = GameObject.Find ("Loading").GetComponent<rLoading>();

		tipText = Singleton <cEconomyReader>.Instance.LoadingTextList;

		Sequence loadingPanelSequence = DOTween.Sequence();

        loadingPanelSequence.AppendInterval(1f);
	    
		loadingPanelSequence.AppendCallback( () => {
			Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.LoadingStartSfx);
		});

		if ( !Singleton <cMasterPrefs>.Instance.IsTutorialCompleted )
		{
		loadingPanelSequence.Append( loadingRef.logo.transform.DOLocalMoveY(280f, 0.6f).SetEase(Ease.OutBack));
		}
		else
		{
		loadingPanelSequence.Append( loadingRef.logo.transform.DOLocalMoveY(280f, 0.6f).SetEase(Ease.OutBack));
		}

		loadingPanelSequence.AppendInterval(.15f)
		.AppendCallback( () => LoadingStart())
		.Play();

		loadingRef.StartCoroutine(this.StartLoadingBar());



		tipsIndex = Random.Range (0, tipText.Count);
		tipTimeCounter = 0;
	}

	void FadeOutVelvoMexSplash()
	{
		loadingRef.ExtendedSplash.CrossFadeAlpha (0f, 0.1f, false);
		loadingRef.velvomexLogo.CrossFadeAlpha (0f, 0.1f, false);
	}


	private void PlayLoadingSound()
	{
		Singleton<cGameAudio>.Instance.PlaySFX(kAudio.SFX.LoadingStartSfx);
	}

	void LoadingStart()
	{
        Singleton<cLoading>.Instance.LoadingStart();
	}

	private IEnumerator StartLoadingBar()
	{
        // Waiting one frame lets Open finish setting tipsIndex and tipTimeCounter before the loop
        // reads them.
        yield return null;
		
		while (loadingRef.loadingSprite.fillAmount < 1)
		{
			yield return new WaitForSeconds(0.03f);
			loadingRef.loadingSprite.fillAmount += Time.deltaTime * loadingBarFactor;
            loadingRef.loadingText.text = PhotonNetwork.connectionStateDetailed.ToString();
			
			// The counter starts at 0, so the first tip shows on the first step, then a new one
			// every 40 steps.
			if ( tipTimeCounter % 40 == 0 )
			{
			SetTips();
			}			
			tipTimeCounter ++;
		}
		
	}

	private void SetTips()
	{
		// The modulo wraps the index; with 5 tips, index 7 shows tip 2.
		loadingRef.loadingTipsText.text = tipText[tipsIndex%tipText.Count];
		tipsIndex++;
	}

	public void Close()
	{	
		loadingRef.loadingBar.SetActive(false);

		Sequence closeLoading = DOTween.Sequence();
		closeLoading.Append(loadingRef.logo.transform.DOLocalMoveY(1000, 0.7f).SetEase(Ease.InBack))
		.Play();
		cLoading.Instance.StartCoroutine(DestroyGameObject());

	}

	public IEnumerator DestroyGameObject ()
	{
		// Waits out the 0.7 s close tween; the later 0.5 s wait outlasts the 0.3 s fade before the
		// object is destroyed.
		yield return new WaitForSeconds(0.7f);
		loadingRef.Bg.CrossFadeAlpha (0, 0.3f, false);
		LoadingAnimationCompleted();
		yield return new WaitForSeconds(0.5f);
		GameObject.Destroy(loadingRef.gameObject);
	}

	public void LoadingAnimationCompleted()
	{
		Singleton<cLoading>.Instance.LoadingAnimationCompleted();
	}
}
