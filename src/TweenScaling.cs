using UnityEngine;
using DG.Tweening;

/// <summary>
/// Gives its object one short scale pulse, up and back, when enabled or reset; isPlaying is true
/// until the pulse ends.
/// </summary>
public class TweenScaling : MonoBehaviour
{
	public float scaleFactor = 1.2f;
	public float duration = 0.1f;

	Vector3 startScale;
	Tween scaling;
	bool playing;

	void Awake()
	{
		startScale = transform.localScale;
	}

	void OnEnable()
	{
		ResetTween();
	}

	void OnDisable()
	{
		scaling.Kill();
		playing = false;
		transform.localScale = startScale;
	}

	public bool isPlaying()
	{
		return playing;
	}

	/// <summary>
	/// Starts the pulse again from the object's first scale.
	/// </summary>
	public void ResetTween()
	{
		scaling.Kill();
		transform.localScale = startScale;
		playing = true;
		scaling = transform.DOScale(startScale * scaleFactor, duration).SetLoops(2, LoopType.Yoyo).OnComplete(() => playing = false);
	}
}
