// Stand-in of the LeanTween plug-in: one hidden game object whose Update moves each tweened object over the frame loop's time.
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	static List<LTDescr> tweens = new List<LTDescr>();

	// Moves the object's position to the point in the time given, in a straight line.
	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		if (runner == null)
		{
			GameObject go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<LeanTween>();
		}
		LTDescr descr = new LTDescr(gameObject.transform, to, time);
		tweens.Add(descr);
		return descr;
	}

	void Update()
	{
		foreach (LTDescr descr in tweens.ToArray())
		{
			if (descr.Step(Time.deltaTime)) tweens.Remove(descr);
		}
	}
}
