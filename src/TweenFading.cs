using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// While enabled, fades its Image's alpha down and back up in a loop; disabling it stops the loop
/// and restores the colour.
/// </summary>
public class TweenFading : MonoBehaviour
{
	public float minAlpha = 0.3f;
	public float duration = 0.6f;

	Image image;
	Color startColor;
	Tween fading;

	void OnEnable()
	{
		image = GetComponent<Image>();
		startColor = image.color;
		fading = image.DOFade(minAlpha, duration).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
	}

	void OnDisable()
	{
		fading.Kill();
		image.color = startColor;
	}
}
