using UnityEngine;

/// <summary>
/// Moves the isometric camera (this object is the parent of the main camera): one finger drags the view over the ground,
/// the zoom is the orthographic size of the camera between its limits, and it can zoom in or out by itself.
/// A touch that starts on the 2D GUI does not move the camera.
/// </summary>
public class IsometricCameraJalvovik : MonoBehaviour
{
	// While the camera is being moved to a point by code, touches are not taken as clicks.
	[HideInInspector]
	public bool isForceCentralizingCamera = false;

	public float minZoom = 6f;
	public float maxZoom = 20f;
	public float autoZoomSpeed = 8f;
	// The camera stays above this area of the ground.
	public float panLimit = 48f;

	private Transform myTransform;
	private Camera myCamera;
	private GameObject secondCamera;
	private int guiLayerMask;

	private bool touchStartedInGUIObject = false;
	private bool isDragging = false;
	private Vector3 lastGroundPoint;

	private enum AutoZoom
	{
		Off,
		In,
		Out
	}
	private AutoZoom autoZoom = AutoZoom.Off;

	void Awake()
	{
		myTransform = transform;
		myCamera = GetComponentInChildren<Camera>();
		guiLayerMask = 1 << LayerMask.NameToLayer("GUI");
	}

	void Start()
	{
		if (secondCamera == null)
		{
			secondCamera = GameObject.FindGameObjectWithTag("SecondCamera");
		}
	}

	void Update()
	{
		UpdateAutoZoom();

		if (Input.GetMouseButtonDown(0))
		{
			touchStartedInGUIObject = IsPointOnGUI(Input.mousePosition);
			isDragging = GetGroundPoint(Input.mousePosition, out lastGroundPoint);
		}

		if (Input.GetMouseButton(0) && isDragging && !touchStartedInGUIObject && !isForceCentralizingCamera)
		{
			// A building that is dragged around takes the touch instead of the camera.
			if (ControllerHelper.touchClicker != null && (ControllerHelper.touchClicker.IsMovingBuilding() || ControllerHelper.touchClicker.IsMultiSelecting()))
			{
				GetGroundPoint(Input.mousePosition, out lastGroundPoint);
			}
			else
			{
				Vector3 groundPoint;
				if (GetGroundPoint(Input.mousePosition, out groundPoint))
				{
					// Keep the ground point under the finger.
					Vector3 move = lastGroundPoint - groundPoint;
					move.y = 0f;
					Vector3 position = myTransform.position + move;
					position.x = Mathf.Clamp(position.x, -panLimit, panLimit);
					position.z = Mathf.Clamp(position.z, -panLimit, panLimit);
					myTransform.position = position;
				}
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			isDragging = false;
		}
	}

	private void UpdateAutoZoom()
	{
		if (autoZoom == AutoZoom.Off || myCamera == null)
		{
			return;
		}

		float target = (autoZoom == AutoZoom.In) ? minZoom : maxZoom;
		myCamera.orthographicSize = Mathf.MoveTowards(myCamera.orthographicSize, target, autoZoomSpeed * Time.deltaTime);
		if (Mathf.Approximately(myCamera.orthographicSize, target))
		{
			autoZoom = AutoZoom.Off;
		}
	}

	private bool IsPointOnGUI(Vector3 screenPoint)
	{
		if (secondCamera == null || secondCamera.GetComponent<Camera>() == null)
		{
			return false;
		}

		RaycastHit hit;
		Ray ray = secondCamera.GetComponent<Camera>().ScreenPointToRay(screenPoint);
		return Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, guiLayerMask);
	}

	// The point of the ground plane (y = 0) under a screen point.
	private bool GetGroundPoint(Vector3 screenPoint, out Vector3 groundPoint)
	{
		groundPoint = Vector3.zero;
		if (myCamera == null)
		{
			return false;
		}

		Ray ray = myCamera.ScreenPointToRay(screenPoint);
		if (Mathf.Approximately(ray.direction.y, 0f))
		{
			return false;
		}

		float distance = -ray.origin.y / ray.direction.y;
		if (distance < 0f)
		{
			return false;
		}

		groundPoint = ray.GetPoint(distance);
		return true;
	}

	public void ResetTouchStartedInGUIObject()
	{
		touchStartedInGUIObject = false;
	}

	public void SetSecondCamera(GameObject newSecondCamera)
	{
		secondCamera = newSecondCamera;
	}

	public void StartAutoZoomingOut()
	{
		autoZoom = AutoZoom.Out;
	}

	public void StartAutoZoomingIn()
	{
		autoZoom = AutoZoom.In;
	}
}
