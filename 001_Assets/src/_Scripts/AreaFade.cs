using UnityEngine;

/// <summary>
/// Fades the ground area of a building (its "Area" child) in and out: shown while a building is placed or moved,
/// so the player sees where the buildings stand.
/// </summary>
[AddComponentMenu("Jalvovik/3DSprites/AreaFade")]
public class AreaFade : MonoBehaviour
{
	public static float alphaValueShow = 100f / 255f;

	private Renderer myRenderer;
	private Color currentColor = new Color(1f, 1f, 1f, 0f);
	private Color toColor;
	private bool isActive = false;

	private float lerpValue = 0f;
	private float colorChangeSpeed = 10f;
	private float colorChangeSpeedShow = 10f;
	private float colorChangeSpeedHide = 5f;

	void Awake()
	{
		myRenderer = GetComponent<Renderer>();
		if (myRenderer != null)
		{
			// The area starts hidden in its own colour.
			currentColor = myRenderer.sharedMaterial != null ? myRenderer.sharedMaterial.color : Color.white;
			currentColor.a = 0f;
			ApplyColor(currentColor);
		}
	}

	void Update()
	{
		if (!isActive)
		{
			return;
		}

		lerpValue += Time.deltaTime * colorChangeSpeed;
		currentColor = Color.Lerp(currentColor, toColor, Mathf.Clamp01(lerpValue));
		if (lerpValue >= 1f)
		{
			currentColor = toColor;
			isActive = false;
		}
		ApplyColor(currentColor);
	}

	public void SetColor(Color col, bool speedFlag, bool forceColor)
	{
		if (forceColor)
		{
			isActive = false;
			currentColor = col;
			ApplyColor(currentColor);
			return;
		}

		toColor = col;
		colorChangeSpeed = speedFlag ? colorChangeSpeedShow : colorChangeSpeedHide;
		lerpValue = 0f;
		isActive = true;
		if (myRenderer != null && col.a > 0f)
		{
			myRenderer.enabled = true;
		}
	}

	public Color GetColor()
	{
		return currentColor;
	}

	private void ApplyColor(Color col)
	{
		if (myRenderer == null)
		{
			return;
		}

		myRenderer.material.color = col;
		// A transparent area needs no drawing.
		myRenderer.enabled = col.a > 0.01f;
	}
}
