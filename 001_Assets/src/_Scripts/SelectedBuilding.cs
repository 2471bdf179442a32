using UnityEngine;

/// <summary>
/// The marker of the selected building (the object tagged "SelectedBuilding"): it follows the selected building,
/// shows its shooting range and, while the building is placed or moved, a plane that is green on a free spot and red otherwise.
/// </summary>
public class SelectedBuilding : MonoBehaviour
{
	// Set these from inspector.
	public GameObject rangeCircle;
	public GameObject placementPlane;
	public Color freeColor = new Color(0f, 1f, 0f, 0.5f);
	public Color blockedColor = new Color(1f, 0f, 0f, 0.5f);

	private Transform myTransform;
	private Transform followTransform;
	private bool isTweenOn = false;
	private bool isPlaneShown = false;
	private bool isPlaceFree = true;

	// Pulse of the range circle while the building is selected.
	private float tweenTime = 0f;
	private float tweenSpeed = 4f;
	private float tweenScaleFactor = 0.03f;
	private Vector3 rangeLocalScale = Vector3.one;

	void Awake()
	{
		myTransform = transform;
		if (rangeCircle != null)
		{
			rangeCircle.SetActive(false);
		}
		if (placementPlane != null)
		{
			placementPlane.SetActive(false);
		}
	}

	void Update()
	{
		if (!isTweenOn)
		{
			return;
		}

		// The selected building may be gone (destroyed or sold).
		if (followTransform == null)
		{
			StopSelectedBuildingTween();
			return;
		}

		myTransform.position = followTransform.position;

		if (rangeCircle != null && rangeCircle.activeSelf)
		{
			tweenTime += Time.deltaTime * tweenSpeed;
			rangeCircle.transform.localScale = rangeLocalScale * (1f + Mathf.Sin(tweenTime) * tweenScaleFactor);
		}
	}

	public void StartSelectedBuildingTween(float shootingDistance, Transform plane)
	{
		followTransform = plane;
		isTweenOn = true;
		tweenTime = 0f;

		if (plane != null)
		{
			myTransform.position = plane.position;
		}

		// Only the buildings that shoot have a range to show.
		if (rangeCircle != null)
		{
			if (shootingDistance > 0f)
			{
				rangeLocalScale = Vector3.one * shootingDistance;
				rangeCircle.transform.localScale = rangeLocalScale;
				rangeCircle.SetActive(true);
			}
			else
			{
				rangeCircle.SetActive(false);
			}
		}
	}

	public void StopSelectedBuildingTween()
	{
		isTweenOn = false;
		followTransform = null;

		if (rangeCircle != null)
		{
			rangeCircle.SetActive(false);
		}
		HidePlane();
	}

	public void ShowPlane(bool isPlaceEmpty)
	{
		isPlaneShown = true;
		isPlaceFree = isPlaceEmpty;

		if (placementPlane != null)
		{
			placementPlane.SetActive(true);
			Renderer planeRenderer = placementPlane.GetComponent<Renderer>();
			if (planeRenderer != null)
			{
				planeRenderer.material.color = isPlaceEmpty ? freeColor : blockedColor;
			}
		}
	}

	public void HidePlane()
	{
		isPlaneShown = false;
		isPlaceFree = true;

		if (placementPlane != null)
		{
			placementPlane.SetActive(false);
		}
	}

	// True while the building is dragged over a spot where it cannot stand (the plane is red).
	public bool IsFar()
	{
		return isPlaneShown && !isPlaceFree;
	}
}
