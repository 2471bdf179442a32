/*
 * On load, spawns the sound manager prefab if no object is tagged SoundManager, then calls
 * ControllerHelper.Init. It destroys itself when another object tagged MyDeviceOrientation exists;
 * both earlier steps still run before that check. Each frame it calls Pointer.Update.
 */
using UnityEngine;

[AddComponentMenu("Jalvovik/Misc/MyDeviceOrientation")]
public class MyDeviceOrientation : MonoBehaviour {

	public GameObject soundManager;
	
	void Awake () {
		
		if ( 	GameObject.FindGameObjectWithTag("SoundManager") == null
			&& 	soundManager != null) {
			Instantiate( soundManager );
		}
		
		ControllerHelper.Init();
		
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("MyDeviceOrientation");
		if (gameObjects != null && gameObjects.Length > 1) {
			Destroy(gameObject);
			return;
		}
	}
	
	void Update () {
		Pointer.Update();
	}		
}
