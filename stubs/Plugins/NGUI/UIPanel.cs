// Stand-in of NGUI's UIPanel: the clipping area of a group of widgets; it keeps its alpha, depth and clip region.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	// Centre x, y and size z (width), w (height) in the panel's own space.
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
}
