/*
 * Unity component with a serialized string path field; its per-frame Update method has an empty
 * body.
 */
using UnityEngine;

public class ScreenCapture:MonoBehaviour {

	public string path;

	void Update()
	{
		
	}
	
	
}
