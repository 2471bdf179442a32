/*
 * PostData builds a throwaway object carrying this component, and Awake keeps it alive across
 * scene loads. The Post coroutine waits one frame, then destroys that object; it sends nothing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Nanigans : MonoBehaviour
{
		
	private static string _idfa;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	public static void PostData (string name, string type, string value)
	{
		GameObject go = new GameObject ();
		go.AddComponent<Nanigans> ();
		go.GetComponent<Nanigans> ().PostCoroutineStart (name, type, value);
	}

	public void PostCoroutineStart (string name, string type, string value)
	{
		 StartCoroutine (Post (name, type, value));
	}

	public IEnumerator Post (string name, string type, string value)
	{
		// Empty - do nothing
		yield return null;
		Destroy (gameObject);
	}
}
