using UnityEngine;

/*
 * The circle that closes over the screen before a scene change (fade in) and opens after it (fade out).
 */
public class SceneChangeCircleAnimation : MonoBehaviour
{
	public float fadeInTime = 0.8f;
	public float fadeOutTime = 0.8f;
	public Vector3 closedScale = Vector3.zero;
	public Vector3 openScale = new Vector3(30f, 30f, 1f);

	public void StartFadeIn(bool fadeAudio)
	{
		transform.localScale = openScale;
		TweenScale.Begin(gameObject, fadeInTime, closedScale);
	}

	public void StartFadeOut()
	{
		transform.localScale = closedScale;
		TweenScale.Begin(gameObject, fadeOutTime, openScale);
	}

	public float GetFadeInTime()
	{
		return fadeInTime;
	}
}
