// Stand-in of the LeanTween plug-in's LTDescr: one running move of a transform.
using UnityEngine;

public class LTDescr
{
	Transform trans;
	Vector3 from;
	Vector3 to;
	float time;
	float passed;
	bool started;

	internal LTDescr(Transform trans, Vector3 to, float time)
	{
		this.trans = trans;
		this.to = to;
		this.time = time;
	}

	// Advances the move; true when it has ended or its object is gone.
	internal bool Step(float delta)
	{
		if (trans == null) return true;
		if (!started)
		{
			started = true;
			from = trans.position;
		}
		passed += delta;
		float t = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
		trans.position = from + (to - from) * t;
		return t >= 1f;
	}
}
