using UnityEngine;
using DG.Tweening;

/// <summary>
/// While enabled, turns its object round and round about z; disabling it stops the turning.
/// </summary>
public class TweenRotation : MonoBehaviour
{
	/// <summary>
	/// Seconds per full turn.
	/// </summary>
	public float duration = 4f;

	Tween rotation;

	void OnEnable()
	{
		rotation = transform.DOLocalRotate(new Vector3(0, 0, -360), duration, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
	}

	void OnDisable()
	{
		rotation.Kill();
	}
}
