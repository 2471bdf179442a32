using System.Collections;
using UnityEngine;

/// <summary>
/// Slides a GUI part (a HUD corner, a submenu) between where the scene placed it and a hidden position off the
/// screen, by hideOffset from it.
/// </summary>
public class UIFrameAnimator : MonoBehaviour
{
	public Vector3 hideOffset = new Vector3(0f, -1200f, 0f);
	public float animationTime = 0.3f;

	private Vector3 showLocalPosition;
	private bool isShowPositionSet = false;

	void Awake()
	{
		SetShowPositionIfNeeded();
	}

	private void SetShowPositionIfNeeded()
	{
		if (!isShowPositionSet)
		{
			showLocalPosition = transform.localPosition;
			isShowPositionSet = true;
		}
	}

	public void StartAnimation(bool show)
	{
		StartAnimation(show, 1f, 0f);
	}

	// speed scales the animation time, delay is waited before the part starts to move
	public void StartAnimation(bool show, float speed, float delay)
	{
		SetShowPositionIfNeeded();
		StopAllCoroutines();
		Vector3 target = show ? showLocalPosition : showLocalPosition + hideOffset;
		float duration = animationTime / Mathf.Max(speed, 0.01f);
		if (delay <= 0f)
		{
			// at once, also while the part is hidden (the tutorial hides HUD corners): it is in place when shown
			TweenPosition.Begin(gameObject, duration, target);
			return;
		}
		StartCoroutine(Animate(target, duration, delay));
	}

	private IEnumerator Animate(Vector3 target, float duration, float delay)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}

		TweenPosition.Begin(gameObject, duration, target);
	}

	public void ForceShow()
	{
		SetShowPositionIfNeeded();
		ForceStop();
		transform.localPosition = showLocalPosition;
	}

	public void ForceHide()
	{
		SetShowPositionIfNeeded();
		ForceStop();
		transform.localPosition = showLocalPosition + hideOffset;
	}

	public void DoFastHide()
	{
		ForceHide();
	}

	public void ForceStop()
	{
		StopAllCoroutines();
		TweenPosition tween = GetComponent<TweenPosition>();
		if (tween != null)
		{
			tween.enabled = false;
		}
	}
}
