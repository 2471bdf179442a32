// Stand-in of NGUI's UIScrollView (this game's copy, with firstPress and DisableDraggingWhenWeAreDraggingScroll): moves its panel's content and keeps it within the panel's clip region.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	// This game's copy: marks that the next press starts a new drag from the list's top.
	public bool firstPress;

	bool mDragging;
	bool mStartKept;
	Vector3 mStartPos;

	public bool isDragging { get { return mDragging; } }

	void Awake()
	{
		KeepStart();
	}

	void KeepStart()
	{
		if (mStartKept) return;
		mStartKept = true;
		mStartPos = transform.localPosition;
	}

	// The centre of the visible area in the parent's space: the clip region of the panel where it started.
	internal Vector3 viewCentre
	{
		get
		{
			KeepStart();
			UIPanel panel = GetComponent<UIPanel>();
			Vector4 clip = panel != null ? panel.baseClipRegion : Vector4.zero;
			return new Vector3(mStartPos.x + clip.x, mStartPos.y + clip.y, mStartPos.z);
		}
	}

	// Back to the start: the list shows its first items.
	public void ResetPosition()
	{
		KeepStart();
		transform.localPosition = mStartPos;
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		Vector3 a = transform.InverseTransformPoint(absolute);
		Vector3 b = transform.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	// Shifts the content back inside the clip region when it has been moved past its edges; true when it moved.
	public bool RestrictWithinBounds(bool instant)
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (panel == null || transform.parent == null) return false;
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return false;

		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0f);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, 0f);
		foreach (UIWidget w in widgets)
		{
			foreach (Vector3 corner in w.worldCorners)
			{
				Vector3 p = transform.parent.InverseTransformPoint(corner);
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
		}
		Vector4 clip = panel.baseClipRegion;
		Vector3 centre = viewCentre;
		float dx = Constrain(min.x, max.x, centre.x - clip.z * 0.5f, centre.x + clip.z * 0.5f, false);
		float dy = Constrain(min.y, max.y, centre.y - clip.w * 0.5f, centre.y + clip.w * 0.5f, true);
		if (Mathf.Abs(dx) < 0.001f && Mathf.Abs(dy) < 0.001f) return false;
		MoveRelative(new Vector3(dx, dy, 0f));
		return true;
	}

	// The shift that brings content [cMin, cMax] inside the view [vMin, vMax]; content smaller than the view sticks to its top or left.
	static float Constrain(float cMin, float cMax, float vMin, float vMax, bool fromTop)
	{
		if (cMax - cMin <= vMax - vMin)
			return fromTop ? vMax - cMax : vMin - cMin;
		if (cMin > vMin) return vMin - cMin;
		if (cMax < vMax) return vMax - cMax;
		return 0f;
	}

	// This game's copy: ends the drag in progress, so a dragged item does not move the list too.
	public void DisableDraggingWhenWeAreDraggingScroll()
	{
		mDragging = false;
	}
}
