/*
 * Init must run first: it sets the target, the camera and whether the second bar is shown, and it
 * keeps the health sprite's starting colour so the healing tint can be undone. Each LateUpdate
 * moves the bar over its target, turns it to face the camera, ends a healing tint whose time is
 * up, and destroys the bar once the target is gone. The value setters turn fractions into sprite
 * widths through SetWidth.
 */
using UnityEngine;

/*
 * The health bar over a building or unit: follows its target, shows health (and reinforcement or armour) as the
 * width of its foreground sprites, green for the own side and red in battle.
 */
public class BarHandler : MonoBehaviour
{
	public UISprite healthSprite;
	public UISprite reinforcementSprite;
	public int fullWidth = 100;
	public Vector3 offset = new Vector3(0f, 2f, 0f);
	public Color healingColor = Color.green;

	private Transform target;
	private Camera worldCam;
	private bool showReinforcement;
	/// <summary>
	/// A negative value means no healing tint is running; LateUpdate sets it back to -1 after
	/// restoring the colour.
	/// </summary>
	private float healingEndTime = -1f;
	private Color healthColor = Color.white;

	public void Init(Transform target, Camera worldCam, bool showReinforcement)
	{
		this.target = target;
		this.worldCam = worldCam;
		this.showReinforcement = showReinforcement;
		if (reinforcementSprite != null)
		{
			reinforcementSprite.gameObject.SetActive(showReinforcement);
		}
		if (healthSprite != null)
		{
			// Stored before any StartHealingEffect call, so the colour restored later is the
			// original one, not the healing colour.
			healthColor = healthSprite.color;
		}
		FollowTarget();
	}

	public void ChangeToBattleBar()
	{
		if (healthSprite != null)
		{
			healthSprite.spriteName = "HD_bar_red";
		}
	}

	public void SetBarNewValues(float healthFullness, float reinforcementFullness)
	{
		SetWidth(healthSprite, healthFullness);
		if (showReinforcement)
		{
			SetWidth(reinforcementSprite, reinforcementFullness);
		}
	}

	// showArmour: the second bar shows the unit's armour (armour battle card) as full
	public void SetBarNewValue(float fullness, bool showArmour)
	{
		SetWidth(healthSprite, fullness);
		if (reinforcementSprite != null)
		{
			// With showArmour false, the second bar still stays visible if it shows reinforcement.
			reinforcementSprite.gameObject.SetActive(showArmour || showReinforcement);
			if (showArmour)
			{
				SetWidth(reinforcementSprite, 1f);
			}
		}
	}

	public void StartHealingEffect(float duration)
	{
		healingEndTime = Time.time + duration;
		if (healthSprite != null)
		{
			healthSprite.color = healingColor;
		}
	}

	public void EndArmorCardEffect()
	{
		if (reinforcementSprite != null && !showReinforcement)
		{
			reinforcementSprite.gameObject.SetActive(false);
		}
	}

	void LateUpdate()
	{
		if (target == null)
		{
			// The bar removes itself when its target is destroyed, so its owner does not have to
			// clean it up.
			Destroy(gameObject);
			return;
		}
		FollowTarget();

		if (healingEndTime >= 0f && Time.time >= healingEndTime)
		{
			healingEndTime = -1f;
			if (healthSprite != null)
			{
				healthSprite.color = healthColor;
			}
		}
	}

	private void FollowTarget()
	{
		if (target == null)
		{
			return;
		}
		transform.position = target.position + offset;
		if (worldCam != null)
		{
			// Copying the camera's rotation keeps the bar flat toward the screen.
			transform.rotation = worldCam.transform.rotation;
		}
	}

	private void SetWidth(UISprite sprite, float fullness)
	{
		if (sprite != null)
		{
			// Width is fullWidth times the clamped fraction, never below 1: with 100, a fraction
			// of 0.456 gives 46, 0 or less gives 1, and 1.5 gives 100.
			sprite.width = Mathf.Max(1, Mathf.RoundToInt(fullWidth * Mathf.Clamp01(fullness)));
		}
	}
}
