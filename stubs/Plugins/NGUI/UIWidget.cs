// Stand-in of NGUI's UIWidget: the base of labels, sprites and textures; it keeps its colour, depth, size and pivot.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	[SerializeField] int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public int width { get { return mWidth; } set { mWidth = Mathf.Max(2, value); } }

	public int height { get { return mHeight; } set { mHeight = Mathf.Max(2, value); } }

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public virtual Texture mainTexture { get { return null; } set { } }

	// Drawn this frame: enabled, in an active hierarchy and not faded out.
	public bool isVisible
	{
		// Unlike NGUI, this ignores panel clipping and the panel's alpha.
		get { return enabled && gameObject.activeInHierarchy && mColor.a > 0.001f; }
	}

	// The widget's rectangle in world space (bottom-left, top-left, top-right, bottom-right), placed by its pivot.
	internal Vector3[] worldCorners
	{
		get
		{
			int p = (int)mPivot;
			float x0 = -(p % 3) * 0.5f * mWidth;
			float y1 = (p / 3) * 0.5f * mHeight;
			float x1 = x0 + mWidth;
			float y0 = y1 - mHeight;
			return new Vector3[]
			{
				transform.TransformPoint(x0, y0, 0f),
				transform.TransformPoint(x0, y1, 0f),
				transform.TransformPoint(x1, y1, 0f),
				transform.TransformPoint(x1, y0, 0f),
			};
		}
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// Snaps the widget to whole pixels at a scale of one, as the screen draws it.
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(Mathf.Sign(scale.x), Mathf.Sign(scale.y), 1f);
	}
}
