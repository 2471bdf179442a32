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
using UnityEngine;

// Slides (and scales) a HUD frame between where it stands in the scene (shown) and that place moved by hideOffset and
// scaled by hideScale (hidden). StartAnimation(true) brings it in, StartAnimation(false) takes it out; speed shortens the
// animation, delay waits before it starts.
public class UIFrameAnimator : MonoBehaviour
{
	public Vector3 hideOffset = new Vector3(0f, 300f, 0f);
	public Vector3 hideScale = Vector3.one;
	public float animationTime = 0.35f;
	public float fastHideSpeed = 4f;

	private Vector3 showPosition;
	private Vector3 showScale;
	private bool isShowPositionSet = false;
	private bool isAnimating = false;
	private Vector3 fromPosition;
	private Vector3 toPosition;
	private Vector3 fromScale;
	private Vector3 toScale;
	private float startTime;
	private float duration;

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
	void SetShowPositionIfNeeded()
	{
		if (!isShowPositionSet)
		{
			isShowPositionSet = true;
			showPosition = transform.localPosition;
			showScale = transform.localScale;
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
		StartCoroutine(Animate(show ? showLocalPosition : showLocalPosition + hideOffset, animationTime / Mathf.Max(speed, 0.01f), delay));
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
	public void StartAnimation(bool show, float speed, float delay)
	{
		SetShowPositionIfNeeded();
		fromPosition = transform.localPosition;
		fromScale = transform.localScale;
		toPosition = show ? showPosition : showPosition + hideOffset;
		toScale = show ? showScale : Vector3.Scale(showScale, hideScale);
		duration = animationTime / Mathf.Max(speed, 0.01f);
		startTime = Time.time + delay;
		isAnimating = true;
	}

	void Update()
	{
		if (!isAnimating || Time.time < startTime)
		{
			return;
		}
		float t = duration > 0f ? Mathf.Clamp01((Time.time - startTime) / duration) : 1f;
		transform.localPosition = Vector3.Lerp(fromPosition, toPosition, t);
		transform.localScale = Vector3.Lerp(fromScale, toScale, t);
		if (t >= 1f)
		{
			isAnimating = false;
		}
	}

	// Stops the animation where the frame stands now.
	public void ForceStop()
	{
		isAnimating = false;
	}

	// Puts the frame at its hidden place at once.
	public void ForceHide()
	{
		SetShowPositionIfNeeded();
		isAnimating = false;
		transform.localPosition = showPosition + hideOffset;
		transform.localScale = Vector3.Scale(showScale, hideScale);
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
		StartAnimation(false, fastHideSpeed, 0f);
	}
}
