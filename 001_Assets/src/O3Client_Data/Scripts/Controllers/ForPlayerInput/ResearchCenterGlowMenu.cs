using UnityEngine;

/// <summary>
/// The glow behind an active boost's button in the research center: pulses while enabled
/// </summary>
public class ResearchCenterGlowMenu : MonoBehaviour
{
	public float pulseSpeed = 2.0f;
	public float minAlpha = 0.3f;
	
	private UISprite glowSprite;
	
	void OnEnable()
	{
		glowSprite = GetComponent<UISprite>();
	}
	
	void Update()
	{
		if (glowSprite != null)
		{
			glowSprite.alpha = Mathf.Lerp(minAlpha, 1.0f, (Mathf.Sin(Time.time * pulseSpeed) + 1.0f) * 0.5f);
		}
	}
	
	void OnDisable()
	{
		if (glowSprite != null)
		{
			glowSprite.alpha = 1.0f;
		}
	}
}
