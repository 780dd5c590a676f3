using UnityEngine;
using DG.Tweening;

/// <summary>
/// Slides its object in from off-screen left or right to the centre, or out from the centre, and
/// then calls back (the callback may be null). A new slide stops the one running.
/// </summary>
public class AnimateLeftRight : MonoBehaviour
{
	/// <summary>
	/// Local x of the off-screen position on the right; the left one is its mirror.
	/// </summary>
	public float offScreenX = 1500f;
	public float duration = 0.3f;

	Tween slide;

	public void AnimateRightToCenter(System.Action onComplete)
	{
		Slide(offScreenX, 0, onComplete);
	}

	public void AnimateLeftToCenter(System.Action onComplete)
	{
		Slide(-offScreenX, 0, onComplete);
	}

	public void AnimateCenterToRight(System.Action onComplete)
	{
		Slide(transform.localPosition.x, offScreenX, onComplete);
	}

	public void AnimateCenterToLeft(System.Action onComplete)
	{
		Slide(transform.localPosition.x, -offScreenX, onComplete);
	}

	void Slide(float fromX, float toX, System.Action onComplete)
	{
		slide.Kill();
		Vector3 position = transform.localPosition;
		transform.localPosition = new Vector3(fromX, position.y, position.z);
		slide = transform.DOLocalMoveX(toX, duration).SetEase(Ease.OutSine).OnComplete(() => {
			if (onComplete != null) {
				onComplete();
			}
		});
	}
}
