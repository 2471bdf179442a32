// Stand-in of NGUI's SpringPanel: glides a scroll view's panel to a place over the next frames, then calls its finished callback.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		// Unlike NGUI's SpringPanel, this leaves the panel's clip offset unchanged.
		Vector3 pos = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		if ((pos - target).magnitude < 0.01f)
		{
			transform.localPosition = target;
			enabled = false;
			if (onFinished != null) onFinished();
			return;
		}
		transform.localPosition = pos;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
