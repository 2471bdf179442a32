// Stand-in of NGUI's UICenterOnChild: on a grid inside a scroll view, glides the view until a chosen child sits in its centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;

	public void CenterOn(Transform target)
	{
		UIScrollView view = GetComponentInParent<UIScrollView>();
		if (view == null || target == null) return;

		Transform panel = view.transform;
		Vector3 inPanel = panel.InverseTransformPoint(target.position);
		Vector3 pos = view.viewCentre - Vector3.Scale(panel.localScale, inPanel);
		pos.z = panel.localPosition.z;
		SpringPanel.Begin(view.gameObject, pos, springStrength).onFinished = onFinished;
	}
}
