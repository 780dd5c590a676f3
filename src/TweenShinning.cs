using UnityEngine;
using DG.Tweening;

/// <summary>
/// While enabled, sweeps its object (a shine image) across the card from left to right in a loop;
/// disabling it stops the sweep and puts the object back.
/// </summary>
public class TweenShinning : MonoBehaviour
{
	public float distance = 400f;
	public float duration = 1.5f;

	Vector3 startPosition;
	Tween shining;

	void OnEnable()
	{
		startPosition = transform.localPosition;
		shining = transform.DOLocalMoveX(startPosition.x + distance, duration).SetEase(Ease.Linear).SetLoops(-1);
	}

	void OnDisable()
	{
		shining.Kill();
		transform.localPosition = startPosition;
	}
}
