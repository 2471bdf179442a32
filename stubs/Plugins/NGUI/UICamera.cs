// Stand-in of NGUI's UICamera: turns the mouse or touch that Input reports into clicks on the interface's colliders.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// The camera that handles the current event.
	public static Camera currentCamera;
	// The interface object under the touch (null when nothing is touched).
	public static GameObject hoveredObject;

	static List<UICamera> list = new List<UICamera>();
	static int lastFrame = -1;
	static GameObject pressed;

	Camera mCam;

	Camera cachedCamera
	{
		get
		{
			if (mCam == null) mCam = GetComponent<Camera>();
			return mCam;
		}
	}

	void OnEnable()
	{
		list.Add(this);
		if (currentCamera == null) currentCamera = cachedCamera;
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	void Update()
	{
		// One pass a frame for all interface cameras, as one touch hits one object.
		if (lastFrame == Time.frameCount) return;
		lastFrame = Time.frameCount;

		bool down = Input.GetMouseButtonDown(0);
		bool up = Input.GetMouseButtonUp(0);
		if (!down && !up && !Input.GetMouseButton(0))
		{
			hoveredObject = null;
			return;
		}

		hoveredObject = Raycast(Input.mousePosition);
		if (down) pressed = hoveredObject;
		if (up)
		{
			// Sends only OnClick; NGUI's UICamera also sends OnPress, OnHover, OnDrag and others.
			if (pressed != null && pressed == hoveredObject)
				pressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			pressed = null;
		}
	}

	// The nearest interface collider under a screen point, through the deepest camera first.
	static GameObject Raycast(Vector3 screenPos)
	{
		List<Camera> cams = new List<Camera>();
		foreach (UICamera uc in list)
		{
			if (uc.cachedCamera != null && uc.enabled && uc.gameObject.activeInHierarchy) cams.Add(uc.cachedCamera);
		}
		cams.Sort((a, b) => b.depth.CompareTo(a.depth));
		foreach (Camera c in cams)
		{
			currentCamera = c;
			RaycastHit hit;
			if (Physics.Raycast(c.ScreenPointToRay(screenPos), out hit, Mathf.Infinity, c.cullingMask))
				return hit.collider.gameObject;
		}
		return null;
	}
}
